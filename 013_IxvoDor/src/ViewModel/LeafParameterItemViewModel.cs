/*
 * One channel row in the tree. IsSelected drives the display values: border, background, text
 * colour and font style are computed from it on read and announced again whenever it is set. State
 * is the check flag: setting it true also sets the parent group's State, and clearing it resets
 * the stored text colour to black. Activation and removal go through the host interop, which can
 * refuse either. A persistence leaf takes its ModuleId from PersistenceModuleGuid rather than from
 * its group.
 */
using System.Collections.Generic;
using IxvoDor.Interface1;
using System.Windows.Media;
using System.Windows;

namespace IxvoDor.ViewModel
{
    public class LeafParameterItemViewModel : ParameterItemViewModel
    {
        #region Constructor

        public LeafParameterItemViewModel(IChannelParameterControlInterop interop,
                                          ViewModelBase parent,
                                          string name,
                                          string channelIndex,
                                          bool clossButtonVisible)
            : base(interop,parent,name)
        {
            _channelIndex = channelIndex;
            _state = false;
            _textColor = Colors.Black;
            _isSelected = false;
            // A new leaf starts unchecked, unselected and black, and its close button follows the
            // constructor argument.
            _closeButtonVisible = clossButtonVisible;
        }

        #endregion

        #region Property Name

        private static class PropertyName
        {
            public const string State = "State";
            public const string TextColor = "TextColor";
            public const string TextFontSize = "TextFontSize";
            public const string TextFontStyle = "TextFontStyle";
            public const string BorderThickness = "BorderThickness";
            public const string BorderColor = "BorderColor";
            public const string BackGroundColor = "BackGroundColor";
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Selected gives 2 and unselected gives 0. There is no backing field, so the IsSelected
        /// setter raises the change for it.
        /// </summary>
        public int BorderThickness
        {
            get
            {
                if (_isSelected)
                    return 2;
                else
                    return 0;
            }
        }

        public Color BorderColor
        {
            get
            {
                if (_isSelected)
                    return Color.FromRgb(200, 200, 200);
                else
                    return Colors.White;
            }
        }
        public Color BackGroundColor
        {
            get
            {
                if (_isSelected)
                    return Color.FromRgb(70, 70, 70);
                else
                    return Colors.White;
            }
        }

        public bool State
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state == value)
                    return;

                _state = value;
                // The stored colour is reset before the State notification, so the TextColor
                // change is announced first.
                if(!_state)
                    TextColor = Colors.Black;

                // Checking cascades upward: the group's State setter raises its own notification
                // only if the group was unchecked.
                if (_state == true && Parent != null)
                {
                    GroupParameterItemViewModel g = Parent as GroupParameterItemViewModel;
                    g.State = true;
                }

                OnPropertyChanged(PropertyName.State);
            }
        }

        public string ChannelIndex
        {
            get
            {
                return _channelIndex;
            }
        }
 
        /// <summary>
        /// While selected, the getter returns the fixed highlight whatever is stored. The setter
        /// still stores the value and notifies only when the stored colour changes. Example:
        /// setting red on a selected leaf keeps showing the highlight until IsSelected turns false.
        /// </summary>
        public Color TextColor
        {
            get
            {
                if (_isSelected)
                    return Color.FromRgb(255, 255, 128);
                else
                    return _textColor;
            }
            set
            {
                if (_textColor == value)
                    return;

                _textColor = value;
                OnPropertyChanged(PropertyName.TextColor);
            }
        }

        /// <summary>
        /// Both branches give 12, so selection does not change the size.
        /// </summary>
        public int TextFontSize
        {
            get
            {
                if (_isSelected)
                    return 12;
                else
                    return 12;
            }
        }

        public FontStyle TextFontStyle
        {
            get
            {
                if (_isSelected)
                    return FontStyles.Italic;
                else
                    return FontStyles.Normal;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            // There is no equality check, so every assignment announces all six derived display
            // properties, even when the value is unchanged.
            set
            {
                _isSelected = value;

                OnPropertyChanged(PropertyName.BorderThickness);
                OnPropertyChanged(PropertyName.BorderColor);
                OnPropertyChanged(PropertyName.BackGroundColor);
                OnPropertyChanged(PropertyName.TextColor);
                OnPropertyChanged(PropertyName.TextFontSize);
                OnPropertyChanged(PropertyName.TextFontStyle);
            }
        }

        public override string ModuleId
        {
            get
            {
                // Lookup order: PersistenceModuleGuid for a persistence leaf, then the parent
                // group's ModuleId, and otherwise an empty string.
                if (_isPersistenceLeaf)
                    return PersistenceModuleGuid;

                GroupParameterItemViewModel g = Parent as GroupParameterItemViewModel;
                if (g != null)
                    return g.ModuleId;

                return "";
            }
        }

        public bool CloseButtonVisible
        {
            get
            {
                return _closeButtonVisible;
            }
            set
            {
                _closeButtonVisible = value;
            }
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Never sets IsSelected to true; it only clears it when the host rejects the activation.
        /// Without an interop nothing happens.
        /// </summary>
        public void OnSelectedItemChanged()
        {
            if (Interop != null)
            {
                bool bAccepted = Interop.OnActivatedItemChanged(ModuleId, ChannelIndex);
                if (bAccepted == false)
                {
                    IsSelected = false;
                }
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// A disabled leaf does nothing, and a false from OnRemove stops the removal. Otherwise the
        /// parent group removes the leaf by channel index, searching its nested groups as well.
        /// </summary>
        protected override void RemoveItem()
        {
            if (!Enabled)
                return;

            bool bRemove = true;
            if (Interop != null)
            {
                bRemove = Interop.OnRemove(ModuleId, ChannelIndex);
            }
            if(!bRemove)
                return;

            GroupParameterItemViewModel g = Parent as GroupParameterItemViewModel;
            if (g != null)
            {
                g.Remove(ChannelIndex);
            }
        }
        #endregion

        #region Private Member

        private Color _textColor;
        private bool _state;
        private bool _isSelected;
        private readonly string _channelIndex;
        private bool _isPersistenceLeaf = false;
        private bool _closeButtonVisible = true;
        #endregion

        #region Persistence

        /// <summary>
        /// Plain flag. It switches ModuleId to PersistenceModuleGuid and makes the control track
        /// PersistenceIndex on check changes.
        /// </summary>
        public bool IsPersistenceLeaf
        {
            get
            {
                return _isPersistenceLeaf;
            }
            set
            {
                _isPersistenceLeaf = value;
            }
        }

        private string _isPersistenceIndex = "";
        private string _persistenceModuleGuid = "";

        public string PersistenceModuleGuid
        {
            get
            {
                return _persistenceModuleGuid;
            }
            set
            {
                _persistenceModuleGuid = value;
            }
        }

        /// <summary>
        /// The string the control adds to or removes from its persistence list when this leaf is
        /// checked or unchecked. It defaults to empty.
        /// </summary>
        public string PersistenceIndex
        {
            get
            {
                return _isPersistenceIndex;
            }
            set
            {
                _isPersistenceIndex = value;
            }
        }
        #endregion
    }
}
