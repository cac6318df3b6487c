/*
 * Code-behind for a user control whose content is defined entirely in its XAML, loaded by
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// Interaction logic for InteractiveTipControl.xaml
    /// </summary>
    public partial class InteractiveTipControl : UserControl
    {
        public InteractiveTipControl()
        {
            InitializeComponent();
        }
    }
}
