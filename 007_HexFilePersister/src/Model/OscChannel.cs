using System;
using System.Linq;

namespace HexFilePersister.Model
{
    /// <summary>
    /// 示波器通道数据结构
    /// </summary>
    [Serializable]
    public class OscChannelData : ItemModelData
    {
        /// <summary>
        /// Id is the channel address and the key for duplicate checks in OscChannel.
        /// </summary>
        private int _id = 0;                             /// 通道地址
        private string _name = null;                     /// 通道名称
        /// <summary>
        /// Minimum and Maximum are kept as strings and are not parsed or checked against each other
        /// here, so a minimum above the maximum is stored as given.
        /// </summary>
        private string _minimum = null;                  /// 最小值
        private string _maximum = null;                  /// 最大值
        private int _precision = 0;                     /// 精度
        private SignedType _signedType = SignedType.Unsigned;         /// 符号类型
        /// <summary>
        /// The three Show flags are independent; a channel may appear in the real-time view, the
        /// trigger recording and the trigger conditions in any mix, and all start false.
        /// </summary>
        private bool _showInRealTimeOsc = false;        /// 是否添加到实时示波通道
        private bool _showInTriggerOsc = false;        /// 是否添加到录波示波
        private bool _showInTriggerCondition = false;  /// 是否添加到录波触发条件

        /// <summary>
        /// 初始化OscChannelData类的新实例.
        /// </summary>
        public OscChannelData()
            : this(0)
        {

        }

        /// <summary>
        /// 初始化OscChannelData类的新实例
        /// </summary>
        /// <param name="id">The Id.</param>
        public OscChannelData(int id)
        {
            _id = id;
            _name = string.Empty;
            _minimum = string.Empty;
            _maximum = string.Empty;
            _precision = 0;
            _signedType = SignedType.Unsigned;
            _showInRealTimeOsc = false;
            _showInTriggerOsc = false;
            _showInTriggerCondition = false;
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
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>The maximum.</value>
        public string Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>The minimum.</value>
        public string Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        /// <summary>
        /// Gets or sets the precision.
        /// </summary>
        /// <value>The precision.</value>
        public int Precision
        {
            get { return _precision; }
            set { _precision = value; }
        }

        /// <summary>
        /// Gets or sets the type of the signed.
        /// </summary>
        /// <value>The type of the signed.</value>
        public SignedType SignedType
        {
            get { return _signedType; }
            set { _signedType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show in real time osc].
        /// </summary>
        /// <value><c>true</c> if [show in real time osc]; otherwise, <c>false</c>.</value>
        public bool ShowInRealTimeOsc
        {
            get { return _showInRealTimeOsc; }
            set { _showInRealTimeOsc = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show in trigger osc].
        /// </summary>
        /// <value><c>true</c> if [show in trigger osc]; otherwise, <c>false</c>.</value>
        public bool ShowInTriggerOsc
        {
            get { return _showInTriggerOsc; }
            set { _showInTriggerOsc = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show in trigger condition].
        /// </summary>
        /// <value><c>true</c> if [show in trigger condition]; otherwise, <c>false</c>.</value>
        public bool ShowInTriggerCondition
        {
            get { return _showInTriggerCondition; }
            set { _showInTriggerCondition = value; }
        }
    }

    /// <summary>
    /// 示波器通道集合
    /// </summary>
    [Serializable]
    public class OscChannel : CollectionModelData
    {
        /// <summary>
        /// Adds the Osc Channel Data.
        /// </summary>
        /// <param name="channelData">The channel data.</param>
        /// <returns></returns>
        public bool AddChannelData(OscChannelData channelData)
        {
            if (channelData == null)
            {
                return false;
            }
            // Two channels may not share one Id; the first one added keeps the address and later
            // ones are refused.
            if (FindChannelData(channelData.Id) != null) //重复地址,不能进行添加
            {
                return false;
            }
            // If Collection is null the item is silently dropped, yet the method still returns
            // true, so true does not prove the channel was stored.
            if (Collection != null)
            {
                Collection.Add(channelData);
            }
            return true;
        }

        /// <summary>
        /// Adds the Osc Channel Data.
        /// </summary>
        /// <param name="id">The Channel Id.</param>
        /// <returns></returns>
        public bool AddChannelData(int id)
        {
            // Same rule for the id overload: duplicate ids return false and nothing is created.
            if (FindChannelData(id) != null) //重复地址,不能进行添加
            {
                return false;
            }
            var channelData = new OscChannelData(id);
            if (Collection != null)
            {
                Collection.Add(channelData);
            }
            return true;
        }


        /// <summary>
        /// Finds the channel data.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public OscChannelData FindChannelData(int id)
        {
            if (Collection == null)
            {
                return null;
            }
            // OfType skips entries that are not OscChannelData instead of throwing, so foreign
            // items never cause a false duplicate. Returns the first match in insertion order, or
            // null if none.
            return Collection.OfType<OscChannelData>().FirstOrDefault(channelData => channelData.Id == id);
        }
    }
}
