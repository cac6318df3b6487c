/*
 * Code-behind for a WPF user control; the constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// InteractiveTipPlusControl.xaml 的交互逻辑
    /// </summary>
    public partial class InteractiveTipPlusControl : UserControl
    {
        public InteractiveTipPlusControl()
        {
            InitializeComponent();
        }
    }
}
