/*
 * Backs the analog-input settings page by reading and writing numeric device values through the
 * PageView passed to the constructor and held in _basePage. Most commands follow one pattern: read
 * the current value at a fixed address and show a modal dialog seeded with it. The dialog's value
 * is written back to the same address only when the dialog returns true, and a localized message
 * is shown if that write fails. The control mode chosen in the constructor decides which dialog
 * and address the calibration commands use. Every device read and write is skipped when no page
 * was supplied.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using DIDOSettingPage.Command;
using DIDOSettingPage.View.Windows;

namespace DIDOSettingPage.ViewModel
{
    /// <summary>
    /// AI设置界面模型
    /// </summary>
    class AISettingViewViewModel : ViewModelBase
    {
        /// <summary>
        /// 控制模式集合
        /// </summary>
        private Collection<ControlMode> _controlModes;
        /// <summary>
        /// 当前的控制模式
        /// </summary>
        private ControlMode _curControlModeMode;
        /// <summary>
        /// AI是否使用仿真启动
        /// </summary>
        private bool _isAIUseSimulation;
        /// <summary>
        /// AI1输入值
        /// </summary>
        private double _AI1Input;
        /// <summary>
        /// AI2输入值
        /// </summary>
        private double _AI2Input;

        /// <summary>
        /// 控制模式地址
        /// </summary>
        private readonly int ControlModeAddr = 2909;
        #region <构造>
        /// <summary>
        /// 构造
        /// </summary>
        public AISettingViewViewModel(InoFunctionDiagramControl.View.PageView basePage)
        {
            // Kept for every later read and write; it may be null, in which case the modes are
            // listed but none is selected.
            _basePage = basePage;
            _controlModes = new Collection<ControlMode> {};
            if (_controlModes != null)
            {
                // Display names come from application resources; the constructor picks these
                // entries by index 0 and 1, and the calibration commands switch on ID 1.
                _controlModes.Add(new ControlMode { ID = 1, Name = (string)Application.Current.FindResource("TorqueMode") });//扭矩模式
                _controlModes.Add(new ControlMode { ID = 2, Name = (string)Application.Current.FindResource("SpeedMode") });//速度模式
            }

            if (basePage != null)
            {
                var controlModeVal = basePage.ReadVariableValue(ControlModeAddr.ToString()); //读取控制模式
                // The cast truncates toward zero, so a read of 1.9 becomes 1 and selects torque
                // mode.
                int controlMode = (int) controlModeVal;

                // Only exactly 1 selects torque mode; any other value, including 0 or 2, selects
                // speed mode.
                if (controlMode == 1)
                {
                    CurControlModeMode = ControlModes[0];
                }
                else
                {
                    CurControlModeMode = ControlModes[1];
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取和设置控制模式集合
        /// </summary>
        public Collection<ControlMode> ControlModes
        {
            get { return _controlModes; }
            set
            {
                _controlModes = value;
                this.OnPropertyChanged("ControlModes");
            }
        }

        /// <summary>
        /// 获取和设置当前控制模式
        /// </summary>
        public ControlMode CurControlModeMode
        {
            get { return _curControlModeMode; }
            set
            {
                _curControlModeMode = value;
                // Only raises the notification: choosing another mode is not written back to
                // address 2909, it only changes which dialog and address the calibration commands
                // use.
                this.OnPropertyChanged("CurControlModeMode");
            }
        }

        /// <summary>
        /// 获取和设置是否使用仿真启动
        /// </summary>
        public bool IsAIUseSimulation
        {
            get { return _isAIUseSimulation; }
            set
            {
                // Assigning the current value again does nothing, so the device is written only
                // when the state really changes.
                if (_isAIUseSimulation != value)
                {
                    if (_basePage != null)
                    {
                        // Writes 1 when enabling and 0 when disabling, to address 850, before the
                        // field itself is updated.
                        _basePage.WriteVal(850, value ? 1 : 0);
                    }

                    if (value)
                    {
                        // On enabling, the simulated inputs are read back from addresses 851 and
                        // 852, so the bound fields start from the device's values.
                        UpdateAIInputVal();
                    }

                    _isAIUseSimulation = value;
                    // Fires after the device write and the read-back, only on a real change.
                    this.OnPropertyChanged("IsAIUseSimulation");
                }
            }
        }

        /// <summary>
        /// 获取或设置AI1输入值
        /// </summary>
        public double AI1Input
        {
            get { return _AI1Input; }
            set
            {
                // Stores and notifies only; nothing reaches the device until the OnClickAI1Input
                // command runs.
                _AI1Input = value;
                this.OnPropertyChanged("AI1Input");
            }
        }

        /// <summary>
        /// 获取或设置AI2输入值
        /// </summary>
        public double AI2Input
        {
            get { return _AI2Input; }
            set
            {
                _AI2Input = value;
                this.OnPropertyChanged("AI2Input");
            }
        }

        //更新AI输入值
        private void UpdateAIInputVal()
        {
            if (_basePage != null)
            {
                // These are the same addresses DownLoadAI1Input and DownLoadAI2Input write to, so
                // this reads back what those commands set.
                var value = _basePage.ReadVal(851);
                AI1Input = value;

                value = _basePage.ReadVal(852);
                AI2Input = value;
            }
        }

        #region<AI1输入值写入命令>
        private RelayCommand _onClickAI1Input;
        public ICommand OnClickAI1Input
        {
            get
            {
                // Each command in this class is created on first access and cached in its field;
                // none has a predicate, so all stay enabled and never raise CanExecuteChanged.
                if (_onClickAI1Input == null)
                {
                    _onClickAI1Input = new RelayCommand(() => DownLoadAI1Input());
                }

                return _onClickAI1Input;
            }
        }

        /// <summary>
        /// 下载AI1仿真设定值
        /// </summary>
        private void DownLoadAI1Input()
        {
            if (_basePage == null)
            {
                return;
            }

            // Sends the value currently bound to AI1Input; a failed write shows a message and
            // leaves AI1Input as it is.
            var res = _basePage.WriteVal(851, AI1Input);
            if (!res)
            {
                // FindResource throws when the key is absent, so each message key used here must
                // exist in the application resources.
                MessageBox.Show((string) (Application.Current.FindResource("AI1SimulationSetting_fail")));
            }
        }
        #endregion //AI1输入值写入命令


        #region<AI2输入值写入命令>
        private RelayCommand _onClickAI2Input;
        public ICommand OnClickAI2Input
        {
            get
            {
                if (_onClickAI2Input == null)
                {
                    // The AI2 commands mirror the AI1 commands and differ in address and message
                    // key.
                    _onClickAI2Input = new RelayCommand(() => DownLoadAI2Input());
                }

                return _onClickAI2Input;
            }
        }

        /// <summary>
        /// 下载AI2仿真设定值
        /// </summary>
        private void DownLoadAI2Input()
        {
            if (_basePage == null)
            {
                return;
            }

            // Same as DownLoadAI1Input, but sends AI2Input to address 852.
            var res = _basePage.WriteVal(852,AI2Input);
            if (!res)
            {
                MessageBox.Show((string) (Application.Current.FindResource("AI2SimulationSetting_fail"))); //"AI2仿真值写入失败"
            }
        }
        #endregion //AI2输入值写入命令


        #region <AI1偏差>
        private RelayCommand _onClickAI1Offset;
        public ICommand OnClickAI1Offset
        {
            get
            {
                if (_onClickAI1Offset == null)
                {
                    // Opens a dialog seeded with the current device value instead of writing
                    // directly.
                    _onClickAI1Offset = new RelayCommand(() => DownLoadAI1Offset());
                }

                return _onClickAI1Offset;
            }
        }

        private void DownLoadAI1Offset()
        {
            if (_basePage == null)
            {
                return;
            }

            // The offset is read by address string and written by integer address; the read value
            // is truncated to int to seed the dialog, so 12.7 becomes 12.
            var code = _basePage.ReadVariableValue("818");
            OffsetSettingWindow win = new OffsetSettingWindow((int) code);
            // ShowDialog blocks until the window closes; only a true result writes, while false or
            // null leaves the device untouched.
            bool? result = win.ShowDialog();
            if (result == true)
            {
                var succ = _basePage.WriteVal(818,win.OffsetVal);
                if (!succ)
                {
                    MessageBox.Show((string) (Application.Current.FindResource("AI1OffsetSetting_fail")));//"AI1偏差值写入失败"
                }
            }
        }
        #endregion //AI1偏差命令


        #region <AI2偏差>
        private RelayCommand _onClickAI2Offset;
        public ICommand OnClickAI2Offset
        {
            get
            {
                if (_onClickAI2Offset == null)
                {
                    _onClickAI2Offset = new RelayCommand(() => DownLoadAI2Offset());
                }

                return _onClickAI2Offset;
            }
        }

        private void DownLoadAI2Offset()
        {
            if (_basePage == null)
            {
                return;
            }

            // Same flow as DownLoadAI1Offset, using address 823.
            var code = _basePage.ReadVariableValue("823");
            OffsetSettingWindow win = new OffsetSettingWindow((int)code);
            bool? result = win.ShowDialog();
            if (result == true)
            {
                var succ = _basePage.WriteVal(823,win.OffsetVal);
                if (!succ)
                {
                    MessageBox.Show((string)(Application.Current.FindResource("AI2OffsetSetting_fail")));//"AI2偏差值写入失败"
                }
            }
        }
        #endregion //AI2偏差命令


        #region <AI1死区>
        private RelayCommand _onClickAI1DeadArea;
        public ICommand OnClickAI1DeadArea
        {
            get
            {
                if (_onClickAI1DeadArea == null)
                {
                    _onClickAI1DeadArea = new RelayCommand(() => DownLoadAI1DeadArea());
                }

                return _onClickAI1DeadArea;
            }
        }

        /// <summary>
        /// 下载AI1死区值
        /// </summary>
        private void DownLoadAI1DeadArea()
        {
            if (_basePage == null)
            {
                return;
            }

            // Unlike the offset dialog, the dead-zone dialog receives the read value unconverted,
            // as a double.
            var res = _basePage.ReadVariableValue("821");
            DeadAreaSettingWindow win = new DeadAreaSettingWindow(res);
            bool? result = win.ShowDialog();
            if (result == true)
            {
                bool succ = _basePage.WriteVal(821, win.DeadAreaVal);
                if (!succ)
                {
                    MessageBox.Show((string)(Application.Current.FindResource("AI1DeadZone_fail")));//"AI1死区值写入失败"
                }
            }
        }
        #endregion //AI1死区命令


        #region <AI2死区>
        private RelayCommand _onClickAI2DeadArea;
        public ICommand OnClickAI2DeadArea
        {
            get
            {
                if (_onClickAI2DeadArea == null)
                {
                    _onClickAI2DeadArea = new RelayCommand(() => DownLoadAI2DeadArea());
                }

                return _onClickAI2DeadArea;
            }
        }

        /// <summary>
        /// 下载AI2死区值
        /// </summary>
        private void DownLoadAI2DeadArea()
        {
            if (_basePage == null)
            {
                return;
            }

            // Same flow as DownLoadAI1DeadArea, using address 826.
            var res = _basePage.ReadVariableValue("826");
            DeadAreaSettingWindow win = new DeadAreaSettingWindow(res);
            bool? result = win.ShowDialog();
            if (result == true)
            {
                bool succ = _basePage.WriteVal(826, win.DeadAreaVal);
                if (!succ)
                {
                    MessageBox.Show((string)(Application.Current.FindResource("AI2DeadZone_fail")));//"AI2死区值写入失败"
                }
            }
        }
        #endregion //AI2死区命令


        #region <AI1校准>
        private RelayCommand _onClickAI1Standard;
        public ICommand OnClickAI1Standard
        {
            get
            {
                if (_onClickAI1Standard == null)
                {
                    _onClickAI1Standard = new RelayCommand(() => DownLoadAI1Standard());
                }

                return _onClickAI1Standard;
            }
        }

        /// <summary>
        /// 下载AI1校准值
        /// </summary>
        private void DownLoadAI1Standard()
        {
            if (_basePage == null)
            {
                return;
            }

            double res = 0.0;
            // CurControlModeMode is set by the constructor whenever a page was given, so it is set
            // once the check above passes; ID 1 selects torque calibration, and any other ID
            // selects speed calibration.
            switch (CurControlModeMode.ID)
            {
                case 1://扭矩
                    // Torque calibration is read from and written to 849, and the read double goes
                    // straight to the dialog.
                    res = _basePage.ReadVariableValue("849");
                    TorqueStandardSettingWindow win1 = new TorqueStandardSettingWindow(res);
                    bool? result1 = win1.ShowDialog();
                    if (result1 == true)
                    {
                        var succ = _basePage.WriteVal(849, win1.StandardVal);
                        if (!succ)
                        {
                            MessageBox.Show((string)(Application.Current.FindResource("AI1Calibration_fail")));//"AI1校准值写入失败"
                            return;
                        }
                    }
                    break;

                default://转速
                    res = _basePage.ReadVariableValue("848");
                    // Speed calibration uses 848 and truncates the read value to int for the
                    // dialog, so 1500.6 becomes 1500.
                    SpeedStandardSettingWindow win2 = new SpeedStandardSettingWindow((int) res);
                    bool? result2 = win2.ShowDialog();
                    if (result2 == true)
                    {
                        var succ = _basePage.WriteVal(848, win2.StandardVal);
                        if (!succ)
                        {
                            MessageBox.Show((string)(Application.Current.FindResource("AI1Calibration_fail")));//"AI1校准值写入失败"
                        }
                    }
                    break;
            }
        }
        #endregion //AI1校准命令


        #region <AI2校准>
        private RelayCommand _onClickAI2Standard;
        public ICommand OnClickAI2Standard
        {
            get
            {
                if (_onClickAI2Standard == null)
                {
                    _onClickAI2Standard = new RelayCommand(() => DownLoadAI2Standard());
                }

                return _onClickAI2Standard;
            }
        }

        /// <summary>
        /// 下载AI2校准值
        /// </summary>
        private void DownLoadAI2Standard()
        {
            if (_basePage == null)
            {
                return;
            }

            double res = 0.0;
            // Uses the same mode choice, dialogs and addresses 849 and 848 as DownLoadAI1Standard;
            // only the failure message keys differ.
            switch (CurControlModeMode.ID)
            {
                case 1://扭矩
                    res = _basePage.ReadVariableValue("849");
                    TorqueStandardSettingWindow win1 = new TorqueStandardSettingWindow(res);
                    bool? result1 = win1.ShowDialog();
                    if (result1 == true)
                    {
                        var succ = _basePage.WriteVal(849, win1.StandardVal);
                        if (!succ)
                        {
                            MessageBox.Show((string)(Application.Current.FindResource("AI2Calibration_fail")));//"AI2校准值写入失败"
                            return;
                        }
                    }
                    break;

                default://转速
                    res = _basePage.ReadVariableValue("848");
                    SpeedStandardSettingWindow win2 = new SpeedStandardSettingWindow((int) res);
                    bool? result2 = win2.ShowDialog();
                    if (result2 == true)
                    {
                        var succ = _basePage.WriteVal(848, win2.StandardVal);
                        if (!succ)
                        {
                            MessageBox.Show((string)(Application.Current.FindResource("AI2Calibration_fail")));//"AI2校准值写入失败"
                        }
                    }
                    break;
            }
        }
        #endregion //AI2校准命令


        #region <AI1滤波>
        private RelayCommand  _onClickAI1WaveFilter;
        public ICommand OnClickAI1WaveFilter
        {
            get
            {
                if (_onClickAI1WaveFilter == null)
                {
                    _onClickAI1WaveFilter = new RelayCommand(() => DownLoadAI1WaveFilter());
                }

                return _onClickAI1WaveFilter;
            }
        }

        /// <summary>
        /// 下载AI1滤波值
        /// </summary>
        private void DownLoadAI1WaveFilter()
        {
            if (_basePage == null)
            {
                return;
            }

            // The AI1 filter value is read from and written to 819, and the read double is passed
            // unchanged to the dialog.
            var res = _basePage.ReadVariableValue("819");
            WaveFilterSettingWindow win = new WaveFilterSettingWindow(res);
            bool? result = win.ShowDialog();
            if (result == true)
            {
                bool succ = _basePage.WriteVal(819, win.WaveFilterVal);
                if (!succ)
                {
                    MessageBox.Show((string)(Application.Current.FindResource("AI1Filter_fail")));//"AI1滤波值写入失败"
                }
            }
        }
        #endregion //AI1滤波命令


        #region <AI2滤波>
        private RelayCommand _onClickAI2WaveFilter;
        public ICommand OnClickAI2WaveFilter
        {
            get
            {
                if (_onClickAI2WaveFilter == null)
                {
                    _onClickAI2WaveFilter = new RelayCommand(() => DownLoadAI2WaveFilter());
                }

                return _onClickAI2WaveFilter;
            }
        }

        /// <summary>
        /// 下载AI2滤波值
        /// </summary>
        private void DownLoadAI2WaveFilter()
        {
            if (_basePage == null)
            {
                return;
            }

            // Same flow as DownLoadAI1WaveFilter, using address 824.
            var res = _basePage.ReadVariableValue("824");
            WaveFilterSettingWindow win = new WaveFilterSettingWindow(res);
            bool? result = win.ShowDialog();
            if (result == true)
            {
                bool succ = _basePage.WriteVal(824, win.WaveFilterVal);
                if (!succ)
                {
                    MessageBox.Show((string)(Application.Current.FindResource("AI2Filter_fail")));//"AI2滤波值写入失败"
                }
            }
        }
        #endregion //AI2滤波命令
        #region <AI1零漂>

        private RelayCommand _onClickAI1ZeroAdjust;
        public ICommand OnClickAI1ZeroAdjust
        {
            get
            {
                if (_onClickAI1ZeroAdjust == null)
                {
                    // No dialog here: the command writes 1 to address 3338 and reports success or
                    // failure with a localized message.
                    _onClickAI1ZeroAdjust = new RelayCommand(() => 
                    {
                        if (_basePage != null)
                        {
                            bool succ = _basePage.WriteVal(3338,1);
                            if (succ)
                            {
                                MessageBox.Show((string)(Application.Current.FindResource("AI1ZeroDriftCorrection_suc")));//"AI1零漂校正成功"
                            }
                            else
                            {
                                MessageBox.Show((string)(Application.Current.FindResource("AI1ZeroDriftCorrection_fail")));//"AI1零漂校正失败"
                            }
                        }
                    });
                }

                return _onClickAI1ZeroAdjust;
            }
        }

        #endregion //AI1零漂命令


        #region <AI2零漂>
        private RelayCommand _onClickAI2ZeroAdjust;
        public ICommand OnClickAI2ZeroAdjust
        {
            get
            {
                if (_onClickAI2ZeroAdjust == null)
                {
                    _onClickAI2ZeroAdjust = new RelayCommand(() => 
                    {
                        if (_basePage != null)
                        {
                            // Writes 2 to the same address 3338 that the AI1 command writes 1 to;
                            // only the value differs between the two commands.
                            bool succ = _basePage.WriteVal(3338, 2);
                            if (succ)
                            {
                                MessageBox.Show((string)(Application.Current.FindResource("AI2ZeroDriftCorrection_suc")));//"AI2零漂校正成功"
                            }
                            else
                            {
                                // This failure key is spelled differently from its AI1 counterpart
                                // and must match the resource name exactly, or FindResource
                                // throws.
                                MessageBox.Show((string)(Application.Current.FindResource("AI2ZeroDirftCorrection_fail")));//"AI2零漂校正失败"
                            }
                        }
                    });
                }

                return _onClickAI2ZeroAdjust;
            }
        }
        #endregion //AI2零漂命令
    }
}
