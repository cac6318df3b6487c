using System.Windows;

namespace InoFunctionDiagramControl.Control.Graphics
{
    /// <summary>
    /// A plain marker element placed by name in a view.
    /// </summary>
    public class Dot : FrameworkElement
    {
    }
}
