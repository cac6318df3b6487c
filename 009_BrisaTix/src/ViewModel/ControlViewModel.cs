/*
 * Coordinates two independent channel lists, A1 and A2, behind one view and one calculate button.
 * Every update, release and selection call is routed to the list that owns the item, and then
 * EnabledButton is re-announced so that bindings read it again. The button is enabled only while
 * each list has exactly one selected channel. OnBodeCalculate then gathers those two channel
 * indices, A1 first, and passes them to the interop object.
 */
using System.Windows;
using System.Collections.Generic;
using BrisaTix.Model;
using BrisaTix.Interface1;

namespace BrisaTix.ViewModel
{
    public class ControlViewModel : ViewModelBase
    {
        private readonly IBodeChannelControlInterop _interop;
        private readonly ControlItemViewModel _controlItemViewModelA1;
        private readonly ControlItemViewModel _controlItemViewModelA2;


        /// <summary>
        /// A null interop is accepted; OnBodeCalculate then does nothing once its enable check
        /// passes.
        /// </summary>
        public ControlViewModel(IBodeChannelControlInterop interop)
        {
            _interop = interop;
            _controlItemViewModelA1 = new ControlItemViewModel();
            _controlItemViewModelA2 = new ControlItemViewModel();
        }


        public ControlItemViewModel ControlItemViewModelA1
        {
            get { return _controlItemViewModelA1; }
        }


        public ControlItemViewModel ControlItemViewModelA2
        {
            get { return _controlItemViewModelA2; }
        }

        public void UpdateViewModel(ChannelInfo channelInfo)
        {
            // Both lists are built from the same ChannelInfo, but each creates its own item
            // objects, which is what lets the ownership lookups below tell them apart.
            _controlItemViewModelA1.UpdateViewModel(channelInfo);
            _controlItemViewModelA2.UpdateViewModel(channelInfo);
            OnPropertyChanged("EnabledButton");
        }

        public void Release()
        {
            _controlItemViewModelA1.Release();
            _controlItemViewModelA2.Release();
            OnPropertyChanged("EnabledButton");
        }


        /// <summary>
        /// Item双击事件，设置item为选择状态并添加到已选列表
        /// </summary>
        /// <param name="itemViewModel">双击Item</param>
        public void OnItemDblClick(LeafItemViewModel itemViewModel)
        {
            // A1 is searched first, and A2 only when A1 does not own the item; an item that
            // belongs to neither list changes nothing apart from the notification.
            bool bFind = FindInControlItemViewModel(_controlItemViewModelA1, itemViewModel);
            if (bFind)
            {
                _controlItemViewModelA1.OnItemDblClick(itemViewModel);
            }
            else
            {
                bool bFindA2 = FindInControlItemViewModel(_controlItemViewModelA2, itemViewModel);
                if (bFindA2)
                {
                    _controlItemViewModelA2.OnItemDblClick(itemViewModel);
                }
            }
            OnPropertyChanged("EnabledButton");
        }

        /// <summary>
        /// Item选择，添加到已选列表
        /// </summary>
        /// <param name="itemViewModel">选择Item</param>
        public void OnItemChecked(LeafItemViewModel itemViewModel)
        {
            bool bFind = FindInControlItemViewModel(_controlItemViewModelA1, itemViewModel);
            if (bFind)
            {
                _controlItemViewModelA1.OnItemChecked(itemViewModel);
            }
            else
            {
                bool bFindA2 = FindInControlItemViewModel(_controlItemViewModelA2, itemViewModel);
                if (bFindA2)
                {
                    _controlItemViewModelA2.OnItemChecked(itemViewModel);
                }
            }
            OnPropertyChanged("EnabledButton");
        }

        /// <summary>
        /// Item取消选择，从已选列表中移除
        /// </summary>
        /// <param name="itemViewModel">取消选择Item</param>
        public void OnItemUnChecked(LeafItemViewModel itemViewModel)
        {
            bool bFind = FindInControlItemViewModel(_controlItemViewModelA1, itemViewModel);
            if (bFind)
            {
                _controlItemViewModelA1.OnItemUnChecked(itemViewModel);
            }
            else
            {
                bool bFindA2 = FindInControlItemViewModel(_controlItemViewModelA2, itemViewModel);
                if (bFindA2)
                {
                    _controlItemViewModelA2.OnItemUnChecked(itemViewModel);
                }
            }
            OnPropertyChanged("EnabledButton");
        }

        /// <summary>
        /// 计算按钮是否使能
        /// </summary>
        public bool EnabledButton
        {
            get
            {
                // The value is computed on every read and has no backing field, so the explicit
                // OnPropertyChanged calls are what refresh the bound button.
                return IsEnabled();
            }
        }

        /// <summary>
        /// 计算Bode图
        /// </summary>
        public void OnBodeCalculate()
        {
            // The check is repeated here, so a calculate request made while the selection counts
            // are wrong shows a message instead of calling the interop.
            if (IsEnabled() == false)
            {
                string strError = "Be sure the channel count of A1 and A2 is 1.";
                MessageBox.Show(strError);
                return;
            }
            if (_interop != null)
            {
                IList<int> channelIndexCollection = new List<int>();
                // Once the enable check has passed, each dictionary holds one key, so the list has
                // exactly two entries. Selecting channel 3 in A1 and channel 5 in A2 gives [3, 5].
                // The two keys may be equal, because the lists keep separate dictionaries.
                foreach (var item in _controlItemViewModelA1.SelectedCollection)
                {
                    var key = item.Key;
                    channelIndexCollection.Add(key);
                }
                foreach (var item in _controlItemViewModelA2.SelectedCollection)
                {
                    var key = item.Key;
                    channelIndexCollection.Add(key);
                }
                _interop.OnBodeCalculate(channelIndexCollection);
            }
        }


        private bool FindInControlItemViewModel(ControlItemViewModel controlItemViewModel, LeafItemViewModel itemViewModel)
        {
            if (controlItemViewModel == null)
                return false;
            return controlItemViewModel.FindItemViewModel(itemViewModel);
        }

        private bool IsEnabled()
        {
            // Both zero selections and two or more selections in either list disable the button.
            if (_controlItemViewModelA1.SelectedCollection.Count != 1 || _controlItemViewModelA2.SelectedCollection.Count != 1)
                return false;
            return true;
        }
    }
}
