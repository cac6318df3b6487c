using System;

namespace HexFilePersister.Model
{
    /// <summary>
    /// 状态项
    /// </summary>
    [Serializable]
    public class StateItem : ItemModelData
    {
        /// <summary>
        /// The parameterless constructor sets Value to -1, so a state item created without a
        /// position starts outside the non-negative range of bit positions.
        /// </summary>
        private string _comment = null;        /// 说明
        private int _value = 0;                /// 状态位置
        private string _name = null;

        /// <summary>
        /// 初始化StateItem类的新实例.
        /// </summary>
        public StateItem()
            : this(-1)
        {

        }

        /// <summary>
        /// 初始化StateItem类的新实例
        /// </summary>
        /// <param name="value">The value.</param>
        public StateItem(int value)
        {
            // Name and Comment start as empty strings rather than null, so readers can use them
            // without a null check until a caller assigns null.
            _comment = string.Empty;
            _value = value;
            _name = string.Empty;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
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
}
