using System;
using System.Collections.Generic;
using System.Linq;

namespace HexFilePersister.Model
{
    /// <summary>
	/// 功能码组，类似第12组
	/// </summary>
    [Serializable]
    public class FunctionCodeGroup : ICloneable
    {
        private string _comment = null; /// 说明
        private string _id = null;      /// 表示参数组状态
        private string _name = null;    /// 名称
        /// <summary>
        /// Readonly: the list object never changes, so the setter below can only refill it and
        /// callers holding the old reference see the new contents.
        /// </summary>
        private readonly IList<FunctionCode> _functionCodeCollection = null;    /// 一组功能码集合

        /// <summary>
		/// 初始化FunctionCodeGroup类的新实例.
        /// </summary>
        public FunctionCodeGroup()
            : this(string.Empty)
        {

        }

        /// <summary>
        /// 初始化FunctionCodeGroup类的新实例
        /// </summary>
        /// <param name="id">The id.</param>
        public FunctionCodeGroup(string id)
        {
            _id = id;
            _comment = string.Empty;
            _name = string.Empty;
            _functionCodeCollection = new List<FunctionCode>();
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the function codes.
        /// </summary>
        /// <value>The function codes.</value>
        public IList<FunctionCode> FunctionCodeCollection
        {
            get { return _functionCodeCollection; }
            // Assigning copies each code by its Clone, so later edits to the source list or its
            // codes do not reach this group. Assigning null just empties the list.
            set
            {
                if (_functionCodeCollection != null)
                {
                    var source = value != null ? value.ToList() : null;
                    _functionCodeCollection.Clear();
                    if (source != null)
                    {
                        foreach (FunctionCode functionCode in source)
                        {
                            // A null element in the source list throws NullReferenceException
                            // here, after the list has already been cleared, leaving the group
                            // partly filled.
                            var tmpFunctionCode = functionCode.Clone() as FunctionCode;
                            _functionCodeCollection.Add(tmpFunctionCode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            if (_functionCodeCollection != null)
            {
                _functionCodeCollection.Clear();
            }
        }

        /// <summary>
        /// 添加一个功能码.
        /// </summary>
        /// <param name="functionCode">The function code.</param>
        /// <returns>true,添加成功，false, 添加失败</returns>
        public bool AddFunctionCode(FunctionCode functionCode)
        {
            if (functionCode == null)
            {
                return false;
            }
            // Ids are compared with ==, so matching is ordinal and case-sensitive; "a" and "A"
            // count as different codes.
            if (FindFunctionCode(functionCode.Id)) //存在参数组
            {
                return false;
            }
            // The list is always created in the constructor, so this check never blocks the add;
            // true means the code was stored.
            if (_functionCodeCollection != null)
            {
                _functionCodeCollection.Add(functionCode);
            }
            return true;
        }

        /// <summary>
        /// 添加一个功能码.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public FunctionCode AddFunctionCode(string id)
        {
            // Returns null on a duplicate id, so callers must check the result before using it; a
            // null id is allowed and counts as a duplicate of another null id.
            if (FindFunctionCode(id)) //存在当前ID
            {
                return null;
            }
            var functionCode = new FunctionCode(id);
            if (_functionCodeCollection != null) 
            {
                _functionCodeCollection.Add(functionCode);
            }
            return functionCode;
        }

        private bool FindFunctionCode(string id)
        {
            if (_functionCodeCollection == null) //为空表示没有相应的参数组
            {
                return false;
            }
            return _functionCodeCollection.Any(functionCode => functionCode.Id == id);
        }

        /// <summary>
        /// Compares the specified function code group.
        /// </summary>
        /// <param name="functionCodeGroup">The function code group.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static bool Compare(FunctionCodeGroup functionCodeGroup, string id)
        {
            if (functionCodeGroup == null)
            {
                return false;
            }
            // Ordinal string equality; a null id matches only a group whose Id is also null.
            return functionCodeGroup.Id == id;
        }

        #region ICloneable Members
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The clone gets its own FunctionCode list, filled with copies of the codes by the
            // FunctionCodeCollection setter, so adding or removing codes does not touch the original.
            var clone = new FunctionCodeGroup(_id)
            {
                Comment = _comment,
                Name = _name,
                FunctionCodeCollection = _functionCodeCollection
            };
            return clone;
        }

        #endregion
    }
}
