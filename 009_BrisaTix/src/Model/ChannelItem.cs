/*
 * Plain data carriers for the channel list: ChannelItem holds one entry's display name, checked
 * flag and channel index, and ChannelInfo wraps the list of those entries that the view models
 * read when they rebuild.
 */
using System.Collections.Generic;

namespace BrisaTix.Model
{
    /// <summary>
    /// 通道控件树状结构项
    /// </summary>
    /// <remarks>
    /// Item类,包含文件名，通道是否选择信息
    /// </remarks>
    public class ChannelItem
    {
        private string _name;
        private bool _state;
        private int _channelIndex;


        public ChannelItem()
        {
            _name = "";
            _state = false;
            // The index stays -1 until a caller assigns one.
            _channelIndex = -1;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public bool State
        {
            get { return _state; }
            set { _state = value; }
        }


        public int ChannelIndex
        {
            get { return _channelIndex; }
            set { _channelIndex = value; }
        }
    }

    /// <summary>
    /// 通道控件树状结构参数类
    /// </summary>
    /// <remarks>
    /// 参数类
    /// </remarks>
    public class ChannelInfo
    {
        private readonly IList<ChannelItem> _collection;


        public ChannelInfo()
        {
            // The list reference never changes after construction; callers fill it through
            // Collection.
            _collection = new List<ChannelItem>();
        }

        public IList<ChannelItem> Collection
        {
            get { return _collection; }
        }
    }
}
