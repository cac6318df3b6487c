using System.Windows.Controls;

namespace InoFunctionDiagramControl.View
{
    /// <summary>
    /// A control the host tells, through OnDestroyWindow, before it drops its connection.
    /// </summary>
    public class UserControlDisposeBase : UserControl
    {
        /// <summary>
        /// Called once before the host goes away; the base does nothing.
        /// </summary>
        public virtual void OnDestroyWindow()
        {
        }
    }
}
