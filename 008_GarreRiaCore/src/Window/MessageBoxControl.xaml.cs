/*
 * Code-behind for a message user control. Its layout comes wholly from the XAML loaded by
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// Interaction logic for MessageBoxControl.xaml
    /// </summary>
    public partial class MessageBoxControl : UserControl
    {
        public MessageBoxControl()
        {
            InitializeComponent();
        }
    }
}
