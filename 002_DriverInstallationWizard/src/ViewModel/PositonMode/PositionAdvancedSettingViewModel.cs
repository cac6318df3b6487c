/*
 * Lets the user pick a mechanism type for the gear-ratio calculation. A command with a string
 * parameter parses a number from 0 to 5 and sets enMechanicalType, together with the image path
 * and note text taken from application resources. The wizard reads enMechanicalType when leaving
 * this page to decide which mechanism and conversion pages follow. The constructor selects 0, so
 * the initial selection is ball screw.
 */
using System.Windows;
using System.Windows.Input;
using DriverInstallationWizard.Utility;
namespace DriverInstallationWizard.ViewModel.PositonMode
{
    internal class PositionAdvancedSettingViewModel : ViewModelWizardBase
    {
        public PositionAdvancedSettingViewModel()
        {
            // Selecting 0 here gives the first display an image and note. It needs
            // Application.Current and its resources to exist at construction.
            ExecuteCommand("0");
        }

        #region Data

        ICommand _command;

        /// <summary>
        ///当前机械类型
        /// </summary>
        public MechanicalType enMechanicalType { get; set; }

        private string _imageSource;

        private string _notes;

        #endregion // Data

        /// <summary>
        /// Any selected type, including Mechanical_ELSE, is accepted.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        #region Commands
        /// <summary>
        /// 设置当前机械类型
        /// </summary>
        public ICommand Command
        {
            get {
                // The command is created on first access and reused after that.
                return
                   _command ??
                   (_command = new RelayCommand<string>(ExecuteCommand));
            }
        }
        #endregion

        /// <summary>
        /// Returns the path to the image file
        /// to display for this instance.
        /// </summary>
        public string ImgSource
        {
            get { return _imageSource; }
            set
            {
                if (value != _imageSource)
                {
                    _imageSource = value;
                    OnPropertyChanged("ImgSource");
                }
            }
        }
        public string Notes
        {
            get { return _notes; }
            set
            {
                if (value != _notes)
                {
                    _notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }
        /// <summary>
        /// 执行在界面上的选择机械类型
        /// </summary>
        /// <param name="parameter">机械类型</param>
        private void ExecuteCommand(string parameter)
        {
            // Parsing a null, non-numeric or out-of-short-range parameter throws. Numbers outside
            // 0 to 5 reach the default case and keep the previous selection.
            short nType = short.Parse(parameter);
            
            switch (nType)
            {
                case 0:
                    enMechanicalType = MechanicalType.Mechanical_BallScrew;
                    // The image paths are relative strings, and each note comes from a resource
                    // key matched to its case.
                    ImgSource = @"../../res/image/丝杠_B.png";
                    Notes = (string)Application.Current.FindResource("CalcGearRation1");
                    break;
                case 1:
                    enMechanicalType = MechanicalType.Mechanical_CircularTable;
                    ImgSource = @"../../res/image/圆形台_B.png";
                    Notes = (string)Application.Current.FindResource("CalcGearRation2");                    
                    break;
                case 2:
                    enMechanicalType = MechanicalType.Mechanical_BandCarrier;
                    ImgSource = @"../../res/image/传送带_B.png";
                    Notes = (string)Application.Current.FindResource("CalcGearRation3");
                    break;
                case 3:
                    enMechanicalType = MechanicalType.Mechanical_Gear;
                    ImgSource = @"../../res/image/齿条齿轮_B.png";
                    Notes = (string)Application.Current.FindResource("CalcGearRation4");
                    break;
                case 4:
                    enMechanicalType = MechanicalType.Mechanical_Roller;
                    ImgSource = @"../../res/image/辊轴进给_B.png";
                    Notes = (string)Application.Current.FindResource("CalcGearRation5");
                    break;
                case 5:
                    // For this type the wizard appends no mechanism or conversion page.
                    enMechanicalType = MechanicalType.Mechanical_ELSE;
                    ImgSource = @"../../res/image/其他.png";
                    Notes = (string)Application.Current.FindResource("CalcGearRation6");
                    break;
                default:
                    break;
            }
        }
    }
}
