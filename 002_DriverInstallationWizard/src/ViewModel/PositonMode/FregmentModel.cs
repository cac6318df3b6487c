/*
 * Wraps one VariableInfo_Iner as a bindable row. It copies the variable's name, address, default,
 * unit, current, minimum and maximum at construction and keeps no reference to the source.
 * CurrentVal silently ignores values outside [MinVal, MaxVal] and updates IsDifferDefault on each
 * accepted value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using InoFunctionDiagramControl.Interface;
namespace DriverInstallationWizard.ViewModel.PositonMode
{
    public class FregmentModel:INotifyPropertyChanged
    {
        string _funcName;
        public FregmentModel(VariableInfo_Iner functionCode)
        {
            _funcName = functionCode.Name;
            _addr = functionCode.Addr;
            _defaultVal = functionCode.DefaultVal;
            _unitName = functionCode.UnitName;
            // The initial value is taken without a range check. IsDifferDefault starts false and
            // is recomputed only when CurrentVal is next set.
            _currentVal = functionCode.CurentVal;
            _minVal = functionCode.MinVal;
            _maxVal = functionCode.MaxVal;
            _isDifferDefault = false;
        }
        public string FuncName
        {
            get { return _funcName; }
            set
            {
                _funcName = value;
                OnPropertyChanged("FuncName");
            }
        }
        string _unitName;
        public string UnitName
        {
            get { return _unitName; }
            set
            {
                _unitName = value;
                OnPropertyChanged("UnitName");
            }
        }
        bool _isDifferDefault;
        public bool IsDifferDefault
        {
            get { return _isDifferDefault; }
            set
            {
                _isDifferDefault = value;
                OnPropertyChanged("IsDifferDefault");
            }
        }
        int _addr;
        public int Addr
        {
            get { return _addr; }
            set
            {
                if (_addr == value)
                    return;
                _addr = value;
                OnPropertyChanged("Addr");
            }
        }
        double _currentVal;
        public double CurrentVal
        {
            get { return _currentVal; }
            set
            {
                // A rejected value leaves the field unchanged and raises no event. For example,
                // with Min 0 and Max 100, setting 150 keeps the old value.
                if(value > MaxVal || value <MinVal)
                    return;
                // Values within 0.000001 of the default count as equal to it. For example, with a
                // default of 10, the value 10.0000005 clears the flag.
                if (Math.Abs(_defaultVal - value) > 0.000001)
                    IsDifferDefault = true;
                else IsDifferDefault = false;

                _currentVal = value;
                OnPropertyChanged("CurrentVal");
            }
        }
        double _minVal;
        /// <summary>
        /// Changing MinVal or MaxVal does not re-check the value already held in CurrentVal.
        /// </summary>
        public double MinVal
        {
            get { return _minVal; }
            set
            {
                _minVal = value;
                OnPropertyChanged("MinVal");
            }
        }
        double _maxVal;
        public double MaxVal
        {
            get { return _maxVal; }
            set
            {
                _maxVal = value;
                OnPropertyChanged("MaxVal");
            }
        }
        /// <summary>
        /// Fixed at construction and used only for the IsDifferDefault comparison.
        /// </summary>
        readonly double _defaultVal;

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
