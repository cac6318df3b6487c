/*
 * Host callbacks made on each select or unselect; returning false refuses, and the checkbox is put
 * back.
 */
namespace RenroTia.Interface1
{
    public interface IChannelControlInterop
    {
        bool OnSelect(string moduleId, int channelIndex);

        bool OnUnSelect(string moduleId, int channelIndex);
    }
}
