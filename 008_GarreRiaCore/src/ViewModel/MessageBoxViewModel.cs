/*
 * Holds the single text shown by a message box and raises a change notification only when that
 * text actually changes.
 */
namespace GarreRia.Core.ViewModel
{
    internal class MessageBoxViewModel : ViewModelBase
    {
        private string _stateMsg;

        public string StateMsg
        {
            get => _stateMsg;
            set
            {
                // Skipping equal values keeps bindings from refreshing on repeated assignments,
                // such as ResetInfo on an already empty message.
                if (_stateMsg == value)
                {
                    return;
                }
                _stateMsg = value;

                OnPropertyChanged(PropertyName.StateMsg);
            }
        }

        public MessageBoxViewModel()
        {
            _stateMsg = "";
        }

        public void SetInfo(MessageBoxTipInfo info)
        {
            // A null info leaves the current text unchanged.
            if (info != null)
            {
                StateMsg = info.StateMsg;
            }
        }

        public void ResetInfo()
        {
            StateMsg = "";
        }

        private static class PropertyName
        {
            public const string StateMsg = "StateMsg";
        }
    }
}
