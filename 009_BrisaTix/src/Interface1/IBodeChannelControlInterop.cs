using System.Collections.Generic;

namespace BrisaTix.Interface1
{
    /// <summary>
    /// 需要计算Bode图通道控件接口类
    /// </summary>
    public interface IBodeChannelControlInterop
    {
        /// <summary>
        /// 计算Bode图
        /// </summary>
        void OnBodeCalculate(IList<int> channelIndexCollection);
    }
}
