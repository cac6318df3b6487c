/*
 * Hosts an AI settings view and an AO settings view in one content area, creating each once in the
 * constructor and showing AI first. The two radio-button handlers swap which instance is shown, so
 * each view keeps its state while it is hidden.
 */
using System.Windows;
using System.Windows.Controls;
using DIDOSettingPage.View;
using DIDOSettingPage.ViewModel;
using InoFunctionDiagramControl.View;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// AIAOSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class AIAOSettingView : System.Windows.Controls.UserControl
    {
        private readonly AISettingView _aiView = null;
        private readonly AOSettingView _aoView = null;

        public AIAOSettingView()
        {
            InitializeComponent();
            _aiView = new AISettingView();
            _aoView = new AOSettingView();
            AIAOSettingContent.Content = _aiView;

        }

        /// <summary>
        /// AI选项单击
        /// </summary>
        private void AIRadio_Click(object sender, RoutedEventArgs e)
        {
            AIAOSettingContent.Content = _aiView;
        }

        /// <summary>
        /// AO选项单击
        /// </summary>
        private void AORadio_Click(object sender, RoutedEventArgs e)
        {
            AIAOSettingContent.Content = _aoView;
        }  
    }
}
