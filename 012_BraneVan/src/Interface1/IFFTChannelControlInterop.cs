/*
 * Host callbacks whose false result refuses selecting or deselecting a channel.
 */
using BraneVan.Model;

namespace BraneVan.Interface1
{
    public interface IFFTChannelControlInterop
    {
        bool OnSelect(int channelIndex);
        bool OnUnSelect(int channelIndex);
    }


}
