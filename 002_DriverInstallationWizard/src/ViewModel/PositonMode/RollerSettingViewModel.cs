using System;
using System.Windows;
using MessageBox = System.Windows.Forms.MessageBox;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Pitch and speed ratio for the roller feed mechanism; the wizard passes all three to the
    /// roller convert page on Next.
    /// </summary>
    class RollerSettingViewModel : ViewModelWizardBase
    {
        private double _pitch = 1.0;
        private int _speedRateNumerator = 1;
        private int _speedRateDenominator = 1;

        public RollerSettingViewModel()
        {
        }

        #region Public Properties

        public double Pitch
        {
            get { return _pitch; }
            set
            {
                // Changes of 0.0001 or less are ignored and raise no notification.
                if (Math.Abs(value - _pitch) > 0.0001)
                {
                    _pitch = value;
                    OnPropertyChanged("Pitch");
                }
            }
        }

        public int SpeedRateNumerator
        {
            get { return _speedRateNumerator; }
            set { _speedRateNumerator = value; OnPropertyChanged("SpeedRateNumerator"); }
        }

        public int SpeedRateDenominator
        {
            get { return _speedRateDenominator; }
            set { _speedRateDenominator = value; OnPropertyChanged("SpeedRateDenominator"); }
        }
        #endregion


        #region Public Methods
        public override bool IsValid()
        {
            // The denominator must not be zero; a zero shows the NotZero message and fails the
            // step.
            if (SpeedRateDenominator == 0)
            {
                MessageBox.Show((String)System.Windows.Application.Current.FindResource("NotZero"));
                return false;
            }
            return true;
        }
        #endregion
    }
}
