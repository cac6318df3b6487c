using System;
using System.Linq;
using HexFilePersister;

namespace HexFilePersister.Model
{
    /// <summary>
    /// 状态描述
    /// </summary>
    [Serializable]
    public class StateInfo : CollectionModelData
    {
        private string _address = null;        //状态字地址
        private string _name = null;           //状态字名

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 添加一个状态项.
        /// 重复性的Value不影响程序的执行
        /// </summary>
        /// <param name="stateItem">状态项，包含Value, Name, Comment</param>
        /// <returns>true,添加成功，false, 添加失败</returns>
        public bool AddStateItem(StateItem stateItem)
        {
            // Unlike the other collections, duplicates are accepted here: Value is never checked,
            // so two items may share one position and both are kept in insertion order.
            Collection.Add(stateItem);
            return true;
        }

        /// <summary>
        /// 添加一个状态项.
        /// </summary>
        /// <param name="value">新添加状态项Value属性值</param>
        /// <returns>true,添加成功，false, 添加失败</returns>
        public bool AddStateItem(int value)
        {
            // Always returns true; a null item in the other overload is also added without a
            // check.
            StateItem stateItem = new StateItem(value);
            Collection.Add(stateItem);
            return true;
        }

        /// <summary>
        /// No method in this class calls this lookup, so it has no effect on adding.
        /// </summary>
        private bool FindStateItem(int value)
        {
            // The cast assumes every entry is a StateItem; any other item type in Collection makes
            // this throw InvalidCastException.
            return Collection.Any(stateItem => ((StateItem) stateItem).Value == value);
        }
    }
}
