/*
 * Lets the user pick a product line, list its experts and accept one by double-click. The dialog
 * closes with DialogResult true only when the chosen expert is online; otherwise it shows a
 * localized message from the application resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarreRia.Core.ViewModel;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// QueryExpertWindow.xaml 的交互逻辑
    /// </summary>
    public partial class QueryExpertWindow : System.Windows.Window
    {
        public QueryExpertWindow()
        {
            InitializeComponent();

            QueryExpertViewModel viewModel = new QueryExpertViewModel();
            DataContext = viewModel;

            // The view model's constructor has already loaded the product lines, so index 0 picks
            // the first one when any were returned.
            ListProductLines.SelectedIndex = 0;
        }

        #region event handler

        //查询
        private void BTN_Click_AddPerson(object sender, RoutedEventArgs e)
        {
            QueryExpertViewModel viewModel = DataContext as QueryExpertViewModel;
            if (viewModel!=null)
            {
                // A null selection is handled in the view model, which logs it and returns.
                viewModel.QueryProductLineExpert(ListProductLines.SelectedItem);
            }
        }

        private void ListExperts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //处理列表空白区域若双击则会关闭界面问题
            if (e.OriginalSource.GetType()!=typeof(ScrollViewer))
            {
                ExpertViewModel selectedExpert = ListExpert.SelectedItem as ExpertViewModel;
                if (selectedExpert!=null)
                {
                    //添加状态判断
                    if (selectedExpert.Status.ToLower()=="online")
                    {
                        // Reached only when the lowercased Status is "online", so "Online" and
                        // "ONLINE" pass too; Status comes from the view model's status reply.
                        DialogResult = true;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show((string)Application.Current.FindResource("msgInviteedPersonStatusAbnormal"));
                    }
                }
            }
           
        }

        #endregion event handler


    }
}
