/*
 * Plain data carriers for the three kinds of tip: message text, button captions and click
 * callbacks. SetInfo on the single- and two-button view models copies these into their own state,
 * while MessageBoxTipInfo carries only the message.
 */
using GarreRia.Core.Model;

namespace GarreRia.Core.ViewModel
{
    /// <summary>
    /// 单按钮交互提示的内容。
    /// </summary>
    internal class InteractiveTipInfo
    {
        public string StateMsg { get; set; }

        public string BtnMsg { get; set; }

        public OnInteractiveTipBtnClick BtnClick { get; set; }
    }

    /// <summary>
    /// 双按钮交互提示的内容。
    /// </summary>
    internal class InteractivePlusTipInfo
    {
        public string StateMsg { get; set; }

        public string LeftBtnMsg { get; set; }

        public string RightBtnMsg { get; set; }

        public OnInteractiveTipBtnClick LeftBtnClick { get; set; }

        public OnInteractiveTipBtnClick RightBtnClick { get; set; }
    }

    /// <summary>
    /// 消息提示的内容。
    /// </summary>
    internal class MessageBoxTipInfo
    {
        public string StateMsg { get; set; }
    }
}
