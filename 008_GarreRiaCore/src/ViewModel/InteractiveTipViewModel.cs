/*
 * View model for a tip with a message and one button. SetInfo copies the text and callback from an
 * InteractiveTipInfo, and ResetInfo clears them. The button command is created on first read and
 * reads the callback only when it runs, so its effect follows the latest SetInfo. Unlike the
 * two-button tip, it never hides itself.
 */
using System.Windows.Input;
using GarreRia.Core.Model;
using GarreRia.Core.Utility;

namespace GarreRia.Core.ViewModel
{
    /// <summary>
    /// 单按钮交互提示：按钮只调用回调，隐藏由回调自己完成。
    /// </summary>
    internal class InteractiveTipViewModel : ViewModelBase
    {
        private string _stateMsg = "";
        private string _btnMsg = "";
        private OnInteractiveTipBtnClick _btnClick;
        private ICommand _btnCommand;

        public string StateMsg
        {
            get => _stateMsg;
            set
            {
                if (_stateMsg == value)
                {
                    return;
                }
                _stateMsg = value;
                OnPropertyChanged(PropertyName.StateMsg);
            }
        }

        public string BtnMsg
        {
            get => _btnMsg;
            set
            {
                if (_btnMsg == value)
                {
                    return;
                }
                _btnMsg = value;
                OnPropertyChanged(PropertyName.BtnMsg);
            }
        }

        public ICommand BtnCommand
        {
            // Before any SetInfo, or after ResetInfo, the callback is null and a click does
            // nothing.
            get { return _btnCommand ?? (_btnCommand = new RelayCommand<object>(p => _btnClick?.Invoke())); }
        }

        /// <summary>
        /// A null info leaves the current tip as it is.
        /// </summary>
        public void SetInfo(InteractiveTipInfo info)
        {
            // Each field of the info is copied even when null, so a null text replaces the current
            // one.
            if (info != null)
            {
                StateMsg = info.StateMsg;
                BtnMsg = info.BtnMsg;
                _btnClick = info.BtnClick;
            }
        }

        public void ResetInfo()
        {
            StateMsg = "";
            BtnMsg = "";
            _btnClick = null;
        }

        private static class PropertyName
        {
            public const string StateMsg = "StateMsg";
            public const string BtnMsg = "BtnMsg";
        }
    }
}
