using System;
using System.Collections.Generic;
using System.Linq;

namespace HexFilePersister.Model
{
    /// <summary>
    /// 设备数据
    /// </summary>
    [Serializable]
    public class DeviceModel : ICloneable
    {
        private int _moduleId = 0;
        private string _deviceType = null;                     /// 机型
        private string _version = null;                        /// 版本
        private bool _standard = true;                         /// 是否标准模板
        /// <summary>
        /// Set at construction to local time; nothing in this class updates it when the model
        /// changes, so callers must set ModifiedTime themselves.
        /// </summary>
        private DateTime _modifiedTime = DateTime.Now;        /// 最近修改时间
        private HexFilePersister.Model.Language _language = Language.Chinese;                 /// 显示语言
        private bool _isMultiShaft = false;  /// 表示带多轴特性的机型
        private DeviceTag _deviceTag = null;                   /// 设备标签

        /// <summary>
        /// Readonly list: the setter refills this instance instead of replacing it.
        /// </summary>
        private readonly IList<FunctionCodeGroup> _functionCodeGroupCollection = null;  /// 机型的参数组集合
        private TerminalInfo _terminalInfo = null;             /// 终端参数集合
        private FaultInfoCollection _faultInfoCollection = null;           /// 故障集合
        private StateInfo _stateInfo = null;                   /// 状态集合
        private OscChannel _oscChannel = null;                 /// 示波器通道集合
        private ControllerCommand _controllerCommand = null;   /// 控制命令集合
        private SoftwareVersion _softwareVersion = null;       /// 软件版本集合
        private AddressMapping _addressMapping = null;         /// 地址映射集合
        private ShortCutMenu _shortCutMenu = null;             /// 快捷菜单集合
        private DebuggerAssistant _debuggerAssistant = null;   /// 调试助手集合
        private SpecialFunctionality _specialFunctionality = null; /// 特殊功能集合
        private Shaft _shaft = null;                           /// 轴模型数据

        /// <summary>
        /// 初始化DeviceModel类的新实例.
        /// </summary>
        public DeviceModel()
            : this(0)
        {

        }

        /// <summary>
        /// 初始化DeviceModel类的新实例
        /// </summary>
        /// <param name="moduleId">模板Id</param>
        public DeviceModel(int moduleId)
        {
            _moduleId = moduleId;
            _deviceType = string.Empty;
            _version = string.Empty;
            _standard = true;
            _modifiedTime = DateTime.Now;
            _language = Language.Chinese;
            _isMultiShaft = false;
            // Every sub-collection is created here, so a freshly built model never exposes a null
            // part; only the setters can make one null.
            _deviceTag = new DeviceTag();

            _functionCodeGroupCollection = new List<FunctionCodeGroup>();
            _terminalInfo = new TerminalInfo();
            _faultInfoCollection = new FaultInfoCollection();
            _controllerCommand = new ControllerCommand();
            _stateInfo = new StateInfo();
            _oscChannel = new OscChannel();
            _softwareVersion = new SoftwareVersion();
            _addressMapping = new AddressMapping();
            _shortCutMenu = new ShortCutMenu();
            _debuggerAssistant = new DebuggerAssistant();
            _specialFunctionality = new SpecialFunctionality();
            _shaft = new Shaft();
        }

        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        /// <value>The module id.</value>
        public int ModuleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        /// <summary>
        /// Gets or sets the device model.
        /// </summary>
        /// <value>The device model.</value>
        public string DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// true, 标准模板，false，非标准模板.
        /// </summary>
        public bool Standard
        {
            get { return _standard; }
            set { _standard = value; }
        }

        /// <summary>
        /// Gets or sets the modified time.
        /// </summary>
        /// <value>The modified time.</value>
        public DateTime ModifiedTime
        {
            get { return _modifiedTime; }
            set { _modifiedTime = value; }
        }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public Language Language
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi shaft.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is multi shaft; otherwise, <c>false</c>.
        /// </value>
        public bool IsMultiShaft
        {
            get { return _isMultiShaft; }
            set { _isMultiShaft = value; }
        }

        /// <summary>
        /// Gets or sets the device tag.
        /// </summary>
        /// <value>The device tag.</value>
        public DeviceTag DeviceTag
        {
            get { return _deviceTag; }
            set { _deviceTag = value; }
        }

        /// <summary>
        /// Gets or sets the terminal information.
        /// </summary>
        /// <value>The terminal information.</value>
        public TerminalInfo TerminalInfo
        {
            get { return _terminalInfo; }
            set { _terminalInfo = value; }
        }

        /// <summary>
        /// Gets or sets the fault info collection.
        /// </summary>
        /// <value>The fault info collection.</value>
        public FaultInfoCollection FaultInfoCollection
        {
            get { return _faultInfoCollection; }
            set { _faultInfoCollection = value; }
        }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>The Status.</value>
        public StateInfo StateInfo
        {
            get { return _stateInfo; }
            set { _stateInfo = value; }
        }

        /// <summary>
        /// Gets or sets the controller command.
        /// </summary>
        /// <value>The controller command.</value>
        public ControllerCommand ControllerCommand
        {
            get { return _controllerCommand; }
            set { _controllerCommand = value; }
        }

        /// <summary>
        /// Gets or sets the osc channel.
        /// </summary>
        /// <value>The osc channel.</value>
        public OscChannel OscChannel
        {
            get { return _oscChannel; }
            set { _oscChannel = value; }
        }

        /// <summary>
        /// Gets or sets the software version.
        /// </summary>
        /// <value>The software version.</value>
        public SoftwareVersion SoftwareVersion
        {
            get { return _softwareVersion; }
            set { _softwareVersion = value; }
        }

        /// <summary>
        /// Gets or sets the address mapping.
        /// </summary>
        /// <value>The address mapping.</value>
        public AddressMapping AddressMapping
        {
            get { return _addressMapping; }
            set { _addressMapping = value; }
        }

        /// <summary>
        /// Gets or sets the shortCutMenu.
        /// </summary>
        /// <value>The shortCutMenu.</value>
        public ShortCutMenu ShortCutMenu
        {
            get { return _shortCutMenu; }
            set { _shortCutMenu = value; }
        }

        /// <summary>
        /// Gets or sets the debugger assistant.
        /// </summary>
        /// <value>The debugger assistant.</value>
        public DebuggerAssistant DebuggerAssistant
        {
            get { return _debuggerAssistant; }
            set { _debuggerAssistant = value; }
        }

        /// <summary>
        /// Gets or sets the special functionality.
        /// </summary>
        /// <value>The special functionality.</value>
        public SpecialFunctionality SpecialFunctionality
        {
            get { return _specialFunctionality; }
            set { _specialFunctionality = value; }
        }

        /// <summary>
        /// Gets or sets the shaft.
        /// </summary>
        /// <value>The shaft.</value>
        public Shaft Shaft
        {
            get { return _shaft; }
            set { _shaft = value; }
        }

        /// <summary>
        /// Gets or sets the device function code group collection.
        /// </summary>
        /// <value>The device function code group collection.</value>
        public IList<FunctionCodeGroup> FunctionCodeGroupCollection
        {
            get { return _functionCodeGroupCollection; }
            set
            {
                // A null value leaves the model with no groups. Each group is copied by
                // FunctionCodeGroup.Clone, which gives each copy its own FunctionCode list.
                var source = value != null ? value.ToList() : null;
                _functionCodeGroupCollection.Clear();
                if (source != null)
                {
                    foreach (FunctionCodeGroup functionCodeGroup in source)
                    {
                        // A null group in the source list throws NullReferenceException here,
                        // after the old contents are already gone.
                        var tmpFunctionCodeGroup = functionCodeGroup.Clone() as FunctionCodeGroup;
                        _functionCodeGroupCollection.Add(tmpFunctionCodeGroup);
                    }
                }
            }
        }

        /// <summary>
        /// 添加参数组
        /// </summary>
        /// <param name="functionCodeGroup">参数组</param>
        /// <returns></returns>
        public bool AddFunctionCodeGroup(FunctionCodeGroup functionCodeGroup)
        {
            if (functionCodeGroup == null)
            {
                return false;
            }
            // Group ids must be unique under ordinal, case-sensitive comparison; a second group
            // with the same Id is refused, not merged.
            if (FindFunctionCodeGroup(functionCodeGroup.Id)) //存在参数组
            {
                return false;
            }
            if (_functionCodeGroupCollection != null)
            {
                _functionCodeGroupCollection.Add(functionCodeGroup);
            }
            return true;
        }

        /// <summary>
        /// Adds the function code group.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <returns></returns>
        public bool AddFunctionCodeGroup(string groupId)
        {
            if (FindFunctionCodeGroup(groupId))//相同参数组存在
            {
                return false;
            }
            var functionCodeGroup = new FunctionCodeGroup(groupId);
            // The list is always created in the constructor, so this check never skips the add.
            if (_functionCodeGroupCollection != null)
            {
                _functionCodeGroupCollection.Add(functionCodeGroup);
            }
            return true;
        }

        /// <summary>
        /// Compares the specified device model.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        public static bool Compare(DeviceModel deviceModel, string deviceType)
        {
            if (deviceModel == null)
            {
                return false;
            }
            // Matches on DeviceType alone with ordinal comparison; ModuleId and Version play no
            // part.
            return deviceModel.DeviceType == deviceType;
        }

        #region ICloneable Members
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Shallow copy: the clone shares the group list, TerminalInfo, fault, state, channel
            // and all other collections with the original. Editing any of them through the clone
            // changes the original, so a deep copy must be built field by field.
            var clone = MemberwiseClone() as DeviceModel;
            return clone;
        }

        #endregion

        private bool FindFunctionCodeGroup(string groupid)
        {
            if (_functionCodeGroupCollection == null) //为空表示没有相应的参数组
            {
                return false;
            }
            return _functionCodeGroupCollection.Any(functionCodeGroup => functionCodeGroup.Id == groupid);
        }
    }
}
