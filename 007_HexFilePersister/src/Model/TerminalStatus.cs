using System;
using System.Linq;

namespace HexFilePersister.Model
{
    /// <summary>
    /// 终端参数状态条目
    /// </summary>
    [Serializable]
    public class TerminalStatusItem : ItemModelData
    {
        private string _functionCodeId = null;    /// 参数id
        /// <summary>
        /// Starts as TerminalType.None until a caller assigns a type.
        /// </summary>
        private TerminalType _terminalType;/// 终端类型

        /// <summary>
        /// 初始化TerminalStatusItem类的新实例.
        /// </summary>
        public TerminalStatusItem()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// 初始化TerminalStatusItem类的新实例
        /// </summary>
        /// <param name="functionCodeId">The parameter id.</param>
        public TerminalStatusItem(string functionCodeId)
        {
            _functionCodeId = functionCodeId;
            _terminalType = TerminalType.None;
        }

        /// <summary>
        /// Gets or sets the function code identifier.
        /// </summary>
        /// <value>The function code identifier.</value>
        public string FunctionCodeId
        {
            get { return _functionCodeId; }
            set { _functionCodeId = value; }
        }

        /// <summary>
        /// Gets or sets the terminal type.
        /// </summary>
        /// <value>The type.</value>
        public TerminalType TerminalType
        {
            get { return _terminalType; }
            set { _terminalType = value; }
        }
    }

    /// <summary>
    /// 终端参数基本状态描述项
    /// </summary>
    [Serializable]
    public class TerminalFunctionStatusItem : TerminalStatusItem
    {
        /// <summary>
        /// Defaults to 0 for every new item, so several items share one order until callers assign
        /// distinct values.
        /// </summary>
        private int _parserOrder = 0;  /// 解释顺序

        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalFunctionStatusItem"/> class.
        /// </summary>
        public TerminalFunctionStatusItem()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalFunctionStatusItem"/> class.
        /// </summary>
        /// <param name="functionCodeId">The function code id.</param>
        public TerminalFunctionStatusItem(string functionCodeId)
            : base(functionCodeId)
        {
            _parserOrder = 0;
        }

        /// <summary>
        /// Gets or sets the parser order.
        /// </summary>
        /// <value>The parser order.</value>
        public int ParserOrder
        {
            get { return _parserOrder; }
            set { _parserOrder = value; }
        }
    }
	
    /// <summary>
    /// 终端状态参数集合
    /// </summary>
    [Serializable]
    public class TerminalFunctionStatus : CollectionModelData
    {
        private bool _ignoreFunction0 = false; /// 忽略定义的Function 0

        /// <summary>
        /// Gets or sets a value indicating whether [ignore function0].
        /// </summary>
        /// <value><c>true</c> if [ignore function0]; otherwise, <c>false</c>.</value>
        public bool IgnoreFunction0
        {
            get { return _ignoreFunction0; }
            set { _ignoreFunction0 = value; }
        }

        /// <summary>
        /// Adds the action terminal function status.
        /// </summary>
        /// <param name="terminalFunctionStatus">The action terminal function status.</param>
        /// <returns></returns>
        public bool AddTerminalFunctionStatus(TerminalFunctionStatusItem terminalFunctionStatus)
        {
            // A null argument throws NullReferenceException here rather than returning false.
            if (FindTerminalFunctionStatus(terminalFunctionStatus.FunctionCodeId))
            {
                return false;
            }
            Collection.Add(terminalFunctionStatus);
            return true;
        }

        /// <summary>
        /// Adds the action terminal function status.
        /// </summary>
        /// <param name="functionCodeId">The function code id.</param>
        /// <returns></returns>
        public bool AddTerminalFunctionStatus(string functionCodeId)
        {
            if (FindTerminalFunctionStatus(functionCodeId))
            {
                return false;
            }
            var terminalFunctionStatus = new TerminalFunctionStatusItem(functionCodeId);
            Collection.Add(terminalFunctionStatus);
            return true;
        }

        private bool FindTerminalFunctionStatus(string functionCodeId)
        {
            // The cast assumes only TerminalFunctionStatusItem entries are stored; another type in
            // Collection throws InvalidCastException.
            return Collection.Any(terminalFunctionStatus => ((TerminalFunctionStatusItem) terminalFunctionStatus).FunctionCodeId == functionCodeId);
        }
    }

    /// <summary>
    /// 终端参数状态描述集合
    /// </summary>
    [Serializable]
    public class TerminalStatus : CollectionModelData
    {
        /// <summary>
        /// Adds the terminal action item.
        /// </summary>
        /// <param name="terminalStatus">The terminal status.</param>
        /// <returns></returns>
        public bool AddTerminalStatus(TerminalStatusItem terminalStatus)
        {
            // Duplicates are detected by FunctionCodeId only, with ordinal comparison; a
            // TerminalFunctionStatusItem is also accepted here, since it derives from
            // TerminalStatusItem.
            if (FindTerminalStatus(terminalStatus.FunctionCodeId))
            {
                return false;
            }
            Collection.Add(terminalStatus);
            return true;
        }

        /// <summary>
        /// Adds the terminal action item.
        /// </summary>
        /// <param name="functionCodeId">The function code id.</param>
        /// <returns></returns>
        public bool AddTerminalStatus(string functionCodeId)
        {
            if (FindTerminalStatus(functionCodeId))
            {
                return false;
            }
            var terminalStatus = new TerminalStatusItem(functionCodeId);
            Collection.Add(terminalStatus);
            return true;
        }

        private bool FindTerminalStatus(string functionCodeId)
        {
            // Every entry must be a TerminalStatusItem or subclass, otherwise the cast throws.
            return Collection.Any(terminalStatus => ((TerminalStatusItem) terminalStatus).FunctionCodeId == functionCodeId);
        }
    }

    /// <summary>
    /// 终端数据描述
    /// </summary>
    [Serializable]
    public class TerminalInfo
    {
        private TerminalStatus _status = null;    /// 状态描述
        private TerminalFunctionStatus _functionStatus = null;    /// 基本功能码的状态描述

        /// <summary>
        /// 初始化TerminalInfo类的新实例.
        /// </summary>
        public TerminalInfo()
        {
            // Both collections are created up front so that Status and FunctionStatus are never
            // null unless a caller assigns null through the setters.
            _status = new TerminalStatus();
            _functionStatus = new TerminalFunctionStatus();
        }

        /// <summary>
        /// Gets or sets the function status.
        /// </summary>
        /// <value>The function status.</value>
        public TerminalFunctionStatus FunctionStatus
        {
            get { return _functionStatus; }
            set { _functionStatus = value; }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public TerminalStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
