using System;

namespace GarreRia.Core.Interface
{
    /// <summary>
    /// 上位机通讯接口，由上位机实现。
    /// </summary>
    public interface ICommunicationInterop
    {
        /// <summary>
        /// 写日志。
        /// </summary>
        /// <param name="code">日志码（消息服务0~4，房间服务5~9）。</param>
        /// <param name="message">日志内容。</param>
        /// <param name="time">时间。</param>
        void WriteLog(int code, string message, DateTime time);

        /// <summary>
        /// 连接状态改变。
        /// </summary>
        /// <param name="state">CommunicationState 的整数值。</param>
        /// <param name="errorMessage">错误信息。</param>
        void OnConnectionChanged(int state, string errorMessage);

        /// <summary>
        /// 收到远程命令。
        /// </summary>
        /// <param name="sNet">网络号。</param>
        /// <param name="dst">目标机地址。</param>
        /// <param name="data">数据。</param>
        void OnRecvData(string sNet, string dst, string data);

        /// <summary>
        /// 远程调试室关闭。
        /// </summary>
        /// <param name="debugBreak">是否由调试断开引起。</param>
        /// <returns>true: 允许关闭。</returns>
        bool OnClose(bool debugBreak);
    }
}
