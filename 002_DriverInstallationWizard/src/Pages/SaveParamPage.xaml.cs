/*
 * Lists function-code parameters grouped by category and lets the user save them to an .inoparam
 * file or download them to the drive. Add, Remove and AddCategory edit DataList, which a
 * ListCollectionView grouped by Name feeds to ParamList; Add also records each address and value
 * in the static DicAllSettingVal. Both buttons walk DataList, skip rows whose IsVariable is false
 * and hand address/value pairs to the enclosing PageView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DriverInstallationWizard.Define;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// Interaction logic for SaveParamPage.xaml
    /// </summary>
    public partial class SaveParamPage : UserControl
    {
        public static bool IsBrakeResistor { get; set; }
        /// <summary>
        /// Shared by every instance and never cleared here; keyed by parameter address, holding the
        /// last value passed to Add for it.
        /// </summary>
        public static Dictionary<int, double> DicAllSettingVal = new Dictionary<int, double>();
        #region Constructor
        public SaveParamPage()
        {
            InitializeComponent();
            _myViewModel.DataList = new ObservableCollection<CFunParam>();
            _myViewModel.SourceViewList = new ListCollectionView(_myViewModel.DataList);
            var group = new PropertyGroupDescription("Name");
            _myViewModel.SourceViewList.GroupDescriptions.Add(group);
            ParamList.ItemsSource = _myViewModel.SourceViewList;
            // The grouping's GroupNames is kept so categories can be registered ahead of their
            // rows; an explicitly named group is shown even while it has no items.
            _clusters = group.GroupNames;
        }
        #endregion

        #region Public methods
        public void Add(Collection<CFunParam> lstVar)
        {
            foreach (var var in lstVar)
            {
                string strCategory = var.Name;
                if (!_clusters.Contains(var.Name))
                {
                    _clusters.Add(strCategory);
                }
              
                _myViewModel.DataList.Add(var);

                int addr = var.Addr;
                double curVal = var.CurentVal;
                // Duplicate addresses stay as separate rows, but the dictionary keeps the last
                // value: rows for address 5 with values 1 then 3 leave two rows and
                // DicAllSettingVal[5] equal to 3.
                if (DicAllSettingVal.ContainsKey(addr))
                {
                    DicAllSettingVal[addr] = curVal;
                }
                else
                {
                    DicAllSettingVal.Add(addr, curVal);
                }
            }
        }

        /// <summary>
        /// Matching uses exact, case-sensitive Name; removed rows keep their entries in
        /// DicAllSettingVal, and the category stays among the group names.
        /// </summary>
        public void Remove(string strCategory)
        {
            // The index only advances when nothing was removed, because removal shifts the next
            // row into slot i; with names X, X, Y and category X, both X rows go at i = 0 and Y
            // stays.
            for (int i = 0; i < _myViewModel.DataList.Count; )
            {
                var CFunParam = _myViewModel.DataList[i];
                if (CFunParam.Name.Equals(strCategory))
                {
                    _myViewModel.DataList.Remove(CFunParam);
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Registers a category with no rows yet, ignoring names already present so no duplicate
        /// group appears.
        /// </summary>
        public void AddCategory(string strCategory)
        {
            if (!_clusters.Contains(strCategory))
            {
                _clusters.Add(strCategory);
            }
        }
        #endregion
        private readonly MyViewModel _myViewModel = new MyViewModel();

        private ObservableCollection<object> _clusters;

        /// <summary>
        /// 功能码参数量数据保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Saving goes through the enclosing PageView; without one the click does nothing.
            var parent = Helper.FindVisualParent<PageView>(this);
            if (parent != null)
            {
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                var filter = "inoparam Files ";
                filter += "|*.inoparam";
                filter += "|inoparam (*.inoparam)|*.inoparam||";
                saveFileDialog.Filter = filter;
                // The suggested file name is the current local time as fourteen digits, year down
                // to seconds.
                saveFileDialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var loadFileName = saveFileDialog.FileName;
                    var lstVar = new Collection<VariableInfo_Iner>();
                    foreach (var lstParam in _myViewModel.DataList)
                    {
                        if (lstParam.IsVariable == false)//顺便过滤'可选配功能码参数量'
                            continue;

                        var var = new VariableInfo_Iner();
                        var.Addr = lstParam.Addr;
                        var.CurentVal = lstParam.CurentVal;
                        lstVar.Add(var);
                    }
                    // Only each row's address and current value are written; Name and FunDesc are
                    // left out.
                    parent.SaveVariables(loadFileName, lstVar);
                }
            }
        }
        /// <summary>
        /// 功能码参数量下载上位机数据至驱动器按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            var parent = Helper.FindVisualParent<PageView>(this);
            if (parent != null)
            {
                // Same filtering as saving, but the pairs go straight to the drive as an array
                // instead of a file.
                var lstVar = new List<VariableInfo_Iner>();
                foreach (var lstParam in _myViewModel.DataList)
                {
                    if (lstParam.IsVariable == false)//顺便过滤'可选配功能码参数量'
                        continue;
                    var var = new VariableInfo_Iner();
                    var.Addr = lstParam.Addr;
                    var.CurentVal = lstParam.CurentVal;
                    lstVar.Add(var);

                }
                parent.DownloadVariables(lstVar.ToArray());
            }
        }
    }
    /// <summary>
    /// 设定值参数实体
    /// </summary>
    public class CFunParam
    {
        /// <summary>
        /// Rows count as variables unless a caller clears IsVariable, so both buttons include them
        /// by default.
        /// </summary>
        public CFunParam()
        {
            IsVariable = true;
        }
        public string Name
        {
            get;
            set;
        }
        public string FunDesc
        {
            get;
            set;
        }
        public bool IsVariable
        {
            get;
            set;
        }

        public double CurentVal
        {
            get;
            set;
        }

        public int Addr
        {
            get;
            set;
        }

    }
    /// <summary>
    /// View and View Model
    /// </summary>
    public class MyViewModel
    {
        public string FilterText
        {
            get;
            set;
        }

        public ICollectionView SourceViewList
        {
            get;
            set;
        }

        public ObservableCollection<CFunParam> DataList
        {
            get;
            set;
        }
    }
}
