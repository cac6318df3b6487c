using System;
using System.Windows;

namespace DriverInstallationWizard
{
    internal class LanguageHelper
    {
        /// <summary>
        /// 加载语言文件
        /// </summary>
        /// <param name="languagefileName"></param>
        public static void LoadLanguageFile(string languagefileName)
        {
            // A host without a WPF Application gets one, kept alive until shut down explicitly, so
            // Application.Current and its resources exist for FindResource.
            if (Application.Current == null)
            {
                Application app = new Application();
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
            // Slot 0 holds the language dictionary: the first load adds it, later loads replace it.
            if (Application.Current.Resources.MergedDictionaries.Count == 0)
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(languagefileName, UriKind.RelativeOrAbsolute) });
            }
            else
            {
                Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary { Source = new Uri(languagefileName, UriKind.RelativeOrAbsolute) };
            }
        }
    }
}
