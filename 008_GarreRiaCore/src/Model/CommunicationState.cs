/*
 * Two connection states; the host receives the integer value, 0 or 1.
 */
namespace GarreRia.Core.Model
{
    /// <summary>
    /// 远程连接状态，以整数值报给上位机。
    /// </summary>
    public enum CommunicationState
    {
        DISCONNECTED = 0,
        CONNECTED = 1,
    }
}
