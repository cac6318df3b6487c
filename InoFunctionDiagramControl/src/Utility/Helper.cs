using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace InoFunctionDiagramControl.Utility
{
    /// <summary>
    /// Visual tree look-ups.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The first ancestor of type T in the visual tree, or null.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child is Visual ? VisualTreeHelper.GetParent(child) : null;
            while (parent != null)
            {
                T found = parent as T;
                if (found != null)
                {
                    return found;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }

        /// <summary>
        /// Every descendant of type T in the visual tree, depth first; never null.
        /// </summary>
        public static List<T> FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            List<T> list = new List<T>();
            if (parent == null)
            {
                return list;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T;
                if (found != null)
                {
                    list.Add(found);
                }
                list.AddRange(FindVisualChild<T>(child));
            }
            return list;
        }
    }
}
