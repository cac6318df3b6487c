namespace HexFilePersister
{
    /// <summary>
    /// 变址结构
    /// </summary>
    public class RelatedAddress
    {
        private int _address = 0;  /// 地址
        /// <summary>
        /// The offset is kept apart from the base address; this class never adds the two, so
        /// callers combine them, for example address 100 with offset 2 gives 102.
        /// </summary>
        private int _relatedOffsetAddress = 0; /// 偏移量

        /// <summary>
        /// 初始化RelatedAddress类的新实例.
        /// </summary>
        public RelatedAddress()
        {
            _address = 0;
            _relatedOffsetAddress = 0;
        }

        /// <summary>
        /// 初始化RelatedAddress类的新实例
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="relatedOffsetAddress">The related offset address.</param>
        public RelatedAddress(int address, int relatedOffsetAddress)
        {
            _address = address;
            _relatedOffsetAddress = relatedOffsetAddress;
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        public int Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Gets or sets the related offset address.
        /// </summary>
        /// <value>The related offset address.</value>
        public int RelatedOffsetAddress
        {
            get { return _relatedOffsetAddress; }
            set { _relatedOffsetAddress = value; }
        }
    }
}
