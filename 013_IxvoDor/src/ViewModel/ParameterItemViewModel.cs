/*
 * Base for every node in the channel tree. It holds the host interop, parent and display name, and
 * exposes Enabled and Visible, which notify only on a real change. It resolves Width through its
 * parent and offers one lazily built command whose "Remove" parameter calls the subclass's
 * RemoveItem.
 */
using System.Windows.Input;
using IxvoDor.Interface1;
using IxvoDor.Utility;

namespace IxvoDor.ViewModel
{
    public abstract class ParameterItemViewModel : ViewModelBase
    {
        #region Fields
        private readonly IChannelParameterControlInterop _interop = null;
        private readonly string _name;
        private readonly ViewModelBase _parent = null;
        private ICommand _command = null;
        private bool _enabled = false;
        private bool _visible = false;
        #endregion

        #region PropertyName
        /// <summary>
        /// Names passed to OnPropertyChanged; they must match the property names for bindings to
        /// refresh.
        /// </summary>
        private static class PropertyName
        {
            public const string Enabled = "Enabled";
            public const string Visible = "Visible";
        }
        #endregion

        /// <summary>
        /// New items start enabled and visible regardless of the controller's current Enabled or
        /// Visible, which are pushed only when those setters run.
        /// </summary>
        protected ParameterItemViewModel(IChannelParameterControlInterop interop, ViewModelBase parent, string name)
        {
            this._interop = interop;
            this._parent = parent;
            this._name = name;
            this._enabled = true;
            this._visible = true;
        }

        #region Properties
        protected IChannelParameterControlInterop Interop
        {
            get
            {
                return _interop;
            }
        }

        public abstract string ModuleId { get; }

        public ViewModelBase Parent
        {
            get
            {
                return _parent;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                OnPropertyChanged(PropertyName.Enabled);
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                OnPropertyChanged(PropertyName.Visible);
            }
        }

        /// <summary>
        /// Under a group, the group's Width is returned; directly under ControlParameterViewModel,
        /// its MaximumItemWidth; under any other parent, 200. UpdateWidthChanged notifies leaves so
        /// that this getter is re-read.
        /// </summary>
        public int Width
        {
            get
            {
                if ((_parent as GroupParameterItemViewModel) != null)
                {
                    var groupParameterItemViewModel = (_parent as GroupParameterItemViewModel);
                    return groupParameterItemViewModel.Width;
                }
                else if ((_parent as ControlParameterViewModel) != null)
                {
                    var controlParameterItemViewModel = (_parent as ControlParameterViewModel);
                    return controlParameterItemViewModel.MaximumItemWidth;
                }
                return 200;
            }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Built on first read and reused afterwards; the null predicate makes it always
        /// executable.
        /// </summary>
        public ICommand Command
        {
            get
            {
                if (_command == null)
                {
                    _command = new RelayCommand<string>(ExecuteCommand, null);
                }
                return _command;
            }
        }
        #endregion

        #region Command Execute

        /// <summary>
        /// Only the exact ordinal string "Remove" acts; any other parameter, null included, is
        /// ignored.
        /// </summary>
        private void ExecuteCommand(string parameter)
        {
            if ((string.CompareOrdinal(parameter, "Remove") == 0))
            {
                RemoveItem();
            }
        }
        #endregion

        protected abstract void RemoveItem();
    }
}
