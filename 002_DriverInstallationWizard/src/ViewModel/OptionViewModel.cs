/*
 * Wraps a display name and a value for combo box items and tracks selection with change
 * notification. CompareTo orders options that have an explicit sort value first, by that value.
 * Options without one follow, in ordinal order of their display names.
 */
using System;
using System.ComponentModel;


namespace DriverInstallationWizard.ViewModel
{
    /// <summary>
    /// Represents an option to be presented in combo box controls.
    /// </summary>
    public class OptionViewModel<TValue> : INotifyPropertyChanged, IComparable<OptionViewModel<TValue>>
    {
        /// <summary>
        /// int.MinValue means "no sort value", so an option given int.MinValue explicitly sorts as
        /// if it had none.
        /// </summary>
        private const int UNSET_SORT_VALUE = int.MinValue;

        private readonly string _displayName;
        private bool _isSelected;
        private readonly int _sortValue;
        private readonly TValue _value;

        public OptionViewModel(string displayName, TValue value)
            : this(displayName, value, UNSET_SORT_VALUE)
        {

        }

        public OptionViewModel(string displayName, TValue value, int sortValue)
        {
            _displayName = displayName;
            _value = value;
            _sortValue = sortValue;
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Assigning the current value again raises no PropertyChanged.
                if (value == _isSelected)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public int SortValue
        {
            get
            {
                return _sortValue;
            }
        }

        internal TValue GetValue()
        {
            return _value;
        }
        /// <summary>
        /// Example: sort values 2 and 5 give 2 before 5. An option with 5 comes before an unsorted
        /// option named "A". Two unsorted options named "B" and "a" give "B" first, because the
        /// ordinal order of 'B' is below 'a'. A null other returns -1, placing this option first.
        /// </summary>
        public int CompareTo(OptionViewModel<TValue> other)
        {
            if (other == null)
                return -1;

            if (SortValue == UNSET_SORT_VALUE && other.SortValue == UNSET_SORT_VALUE)
            {
                return string.Compare(DisplayName, other.DisplayName, StringComparison.Ordinal);
            }

            if (SortValue != UNSET_SORT_VALUE && other.SortValue != UNSET_SORT_VALUE)
            {
                return SortValue.CompareTo(other.SortValue);
            }

            if (SortValue != UNSET_SORT_VALUE && other.SortValue == UNSET_SORT_VALUE)
            {
                return -1;
            }

            return 1;
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no handler attached, nothing is raised.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion //INotifyPropertyChanged Members
    }
}
