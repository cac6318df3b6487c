/*
 * Callbacks the view models make to the host about channel items. A false result from OnRemove,
 * OnRemoveModule or OnActivatedItemChanged cancels the removal or deselects the item.
 */
namespace IxvoDor.Interface1
{
    public interface IChannelParameterControlInterop
    {
        bool OnSelect(string moduleId, string channelIndex);

        bool OnUnSelect(string moduleId, string channelIndex);

        bool OnRemove(string moduleId, string channelIndex);

        bool OnRemoveModule(string moduleId);

        bool OnActivatedItemChanged(string moduleId,string channelIndex);

        void OnChannelModeChanged(int mode);

        string OnGetChannelName(string moduleId,string channelIndex);
    }
}
