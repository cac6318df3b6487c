using System;
using System.Linq;

namespace HexFilePersister.Model
{
    /// <summary>
    /// 特殊功能数据结构
    /// </summary>
    [Serializable]
    public class SpecialFunctionalityItem : ItemModelData
    {
        /// <summary>
        /// Id is the key for duplicate checks in SpecialFunctionality; Address is a string and is
        /// not checked for uniqueness.
        /// </summary>
        private int _id;                        /// 编号
        private string _name;                   /// 名称
        private string _address;                /// 地址
        private string _unit;                   /// 单位
        private string _comment;                /// 说明

        /// <summary>
        /// 初始化SpecialFunctionalityItem类的新实例.
        /// </summary>
        public SpecialFunctionalityItem()
            : this(0)
        {
        }

        /// <summary>
        /// 初始化SpecialFunctionalityItem类的新实例
        /// </summary>
        /// <param name="id">The id.</param>
        public SpecialFunctionalityItem(int id)
        {
            _id = id;
            _name = string.Empty;
            _address = string.Empty;
            _unit = string.Empty;
            _comment = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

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
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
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
    }

    /// <summary>
    /// 特殊功能集合
    /// </summary>
    [Serializable]
    public class SpecialFunctionality : CollectionModelData
    {
        /// <summary>
        /// Adds the special functionality item.
        /// </summary>
        /// <param name="item">The special functionality item.</param>
        /// <returns></returns>
        public bool AddSpecialFunctionalityItem(SpecialFunctionalityItem item)
        {
            // A null item throws NullReferenceException here instead of returning false;
            // Collection is assumed non-null, unlike OscChannel which checks it.
            if (FindSpecialFunctionalityItem(item.Id)) //存在特殊功能项
            {
                return false;
            }
            Collection.Add(item);
            return true;
        }

        /// <summary>
        /// Adds the special functionality item.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public bool AddSpecialFunctionalityItem(int id)
        {
            // Refuses an id already present, so each id appears at most once; the new item has
            // empty name, address, unit and comment.
            if (FindSpecialFunctionalityItem(id)) //存在特殊功能项
            {
                return false;
            }
            var item = new SpecialFunctionalityItem(id);
            Collection.Add(item);
            return true;
        }

        private bool FindSpecialFunctionalityItem(int id)
        {
            // The cast assumes only SpecialFunctionalityItem entries are stored; any other item
            // type throws InvalidCastException.
            return Collection.Any(item => ((SpecialFunctionalityItem) item).Id == id);
        }
    }
}
