/*
 * View model for the AO settings page: four commands, one per AO offset or standard parameter,
 * each open a dialog prefilled with the value the drive page reads at that address and write the
 * dialog's value back when the user confirms. The commands share the page passed to the
 * constructor; without one they do nothing.
 */
using System.Windows.Input;
using DIDOSettingPage.Command;
using DIDOSettingPage.View.Windows;

namespace DIDOSettingPage.ViewModel
{
    /// <summary>
    /// AO设置界面模型
    /// </summary>
    class AOSettingViewViewModel : ViewModelBase
    {
        /// <summary>
        /// AO offset (mV) and standard (multiplier) parameter addresses: AO1 at 1075/1076, AO2 at
        /// 1078/1079, each after its signal selection (1074, 1077).
        /// </summary>
        private readonly int AO1OffsetAddr = 1075;
        private readonly int AO1StandardAddr = 1076;
        private readonly int AO2OffsetAddr = 1078;
        private readonly int AO2StandardAddr = 1079;

        /// <summary>
        /// Each is created on first access to the matching property and reused afterwards.
        /// </summary>
        private RelayCommand _onClickAO1Offset;
        private RelayCommand _onClickAO1Standard;
        private RelayCommand _onClickAO2Offset;
        private RelayCommand _onClickAO2Standard;

        public AOSettingViewViewModel(InoFunctionDiagramControl.View.PageView basePage)
        {
            // May be null; DownLoadOffset and DownLoadStandard then return before reading.
            _basePage = basePage;
        }

        public ICommand OnClickAO1Offset
        {
            get
            {
                if (_onClickAO1Offset == null)
                {
                    // The lambda fixes the address, so AO1's offset button always targets 1075 and
                    // AO2's targets 1078.
                    _onClickAO1Offset = new RelayCommand(() => DownLoadOffset(AO1OffsetAddr));
                }
                return _onClickAO1Offset;
            }
        }

        public ICommand OnClickAO1Standard
        {
            get
            {
                if (_onClickAO1Standard == null)
                {
                    _onClickAO1Standard = new RelayCommand(() => DownLoadStandard(AO1StandardAddr));
                }
                return _onClickAO1Standard;
            }
        }

        public ICommand OnClickAO2Offset
        {
            get
            {
                if (_onClickAO2Offset == null)
                {
                    _onClickAO2Offset = new RelayCommand(() => DownLoadOffset(AO2OffsetAddr));
                }
                return _onClickAO2Offset;
            }
        }

        public ICommand OnClickAO2Standard
        {
            get
            {
                if (_onClickAO2Standard == null)
                {
                    _onClickAO2Standard = new RelayCommand(() => DownLoadStandard(AO2StandardAddr));
                }
                return _onClickAO2Standard;
            }
        }

        /// <summary>
        /// Opens the offset dialog with the current value and writes the value on OK.
        /// </summary>
        private void DownLoadOffset(int addr)
        {
            if (_basePage == null)
            {
                return;
            }

            // The page takes the address as text, so 1075 is read as "1075".
            var code = _basePage.ReadVariableValue(addr.ToString());
            // The offset dialog takes an int, hence the cast of the read value.
            AOOffsetSettingWindow win = new AOOffsetSettingWindow((int)code);
            // ShowDialog returns a nullable bool; only true writes, so Cancel or a closed window
            // leaves the drive value as it was.
            if (win.ShowDialog() == true)
            {
                // WriteVal takes the address as an int, unlike the read above.
                _basePage.WriteVal(addr, win.OffsetVal);
            }
        }

        /// <summary>
        /// Opens the standard dialog with the current value and writes the value on OK.
        /// </summary>
        private void DownLoadStandard(int addr)
        {
            if (_basePage == null)
            {
                return;
            }

            var res = _basePage.ReadVariableValue(addr.ToString());
            // The standard dialog takes the read value as it is, without the cast used for the
            // offset.
            AOStandardSettingWindow win = new AOStandardSettingWindow(res);
            if (win.ShowDialog() == true)
            {
                _basePage.WriteVal(addr, win.StandardVal);
            }
        }
    }
}
