/*
 * View model for a tip with a message and two buttons. SetInfo copies texts and callbacks from an
 * InteractivePlusTipInfo, and ResetInfo blanks them. Each button command is built once, on first
 * read, and looks up its callback field only when executed. So a SetInfo or ResetInfo made after
 * binding still decides what a click does, and with no callback a click only hides the tip.
 */
using System;
using System.Windows.Input;
using GarreRia.Core.Model;
using GarreRia.Core.Utility;

namespace GarreRia.Core.ViewModel
{
    /// <summary>
    /// 双按钮交互提示：按下任一按钮先隐藏提示（构造时给的动作），再调用该按钮的回调。
    /// </summary>
    internal class InteractiveTipPlusViewModel : ViewModelBase
    {
        /// <summary>
        /// This may be null; then a click runs only the callback.
        /// </summary>
        private readonly Action _hide;
        private string _stateMsg = "";
        private string _leftBtnMsg = "";
        private string _rightBtnMsg = "";
        private OnInteractiveTipBtnClick _leftBtnClick;
        private OnInteractiveTipBtnClick _rightBtnClick;
        private ICommand _leftBtnCommand;
        private ICommand _rightBtnCommand;

        public InteractiveTipPlusViewModel(Action hide)
        {
            _hide = hide;
        }

        public string StateMsg
        {
            get => _stateMsg;
            set
            {
                // Equal values return early, so setting the same text twice notifies bindings only
                // once.
                if (_stateMsg == value)
                {
                    return;
                }
                _stateMsg = value;
                OnPropertyChanged(PropertyName.StateMsg);
            }
        }

        public string LeftBtnMsg
        {
            get => _leftBtnMsg;
            set
            {
                if (_leftBtnMsg == value)
                {
                    return;
                }
                _leftBtnMsg = value;
                OnPropertyChanged(PropertyName.LeftBtnMsg);
            }
        }

        public string RightBtnMsg
        {
            get => _rightBtnMsg;
            set
            {
                if (_rightBtnMsg == value)
                {
                    return;
                }
                _rightBtnMsg = value;
                OnPropertyChanged(PropertyName.RightBtnMsg);
            }
        }

        public ICommand LeftBtnCommand
        {
            // The same command instance is returned on every read, so bindings made at different
            // times share it.
            get { return _leftBtnCommand ?? (_leftBtnCommand = new RelayCommand<object>(p => Click(_leftBtnClick))); }
        }

        public ICommand RightBtnCommand
        {
            get { return _rightBtnCommand ?? (_rightBtnCommand = new RelayCommand<object>(p => Click(_rightBtnClick))); }
        }

        /// <summary>
        /// A null info leaves the current tip as it is.
        /// </summary>
        public void SetInfo(InteractivePlusTipInfo info)
        {
            if (info != null)
            {
                StateMsg = info.StateMsg;
                LeftBtnMsg = info.LeftBtnMsg;
                RightBtnMsg = info.RightBtnMsg;
                _leftBtnClick = info.LeftBtnClick;
                _rightBtnClick = info.RightBtnClick;
            }
        }

        /// <summary>
        /// Leaves the tip blank; after this, both buttons still hide the tip but call nothing.
        /// </summary>
        public void ResetInfo()
        {
            StateMsg = "";
            LeftBtnMsg = "";
            RightBtnMsg = "";
            _leftBtnClick = null;
            _rightBtnClick = null;
        }

        private void Click(OnInteractiveTipBtnClick click)
        {
            // The callback is taken before hiding, since hiding may reset it; hiding comes first so
            // a tip the callback shows is not hidden again.
            _hide?.Invoke();
            click?.Invoke();
        }

        /// <summary>
        /// These names are passed to OnPropertyChanged and must match the public property names, or
        /// bindings will not refresh.
        /// </summary>
        private static class PropertyName
        {
            public const string StateMsg = "StateMsg";
            public const string LeftBtnMsg = "LeftBtnMsg";
            public const string RightBtnMsg = "RightBtnMsg";
        }
    }
}
