/*
 * Loads a language resource dictionary into the application's merged resources, where lookups such
 * as FindResource find the localized strings.
 */
using System; 
using System.Windows;
 

namespace DIDOSettingPage.ViewModel
{
    internal class LanguageHelper
    {
        /// <summary>
        /// 加载语言文件
        /// </summary>
        /// <param name="languagefileName"></param>
        public static void LoadLanguageFile(string languagefileName)
        {
            // Without a running application, one is created, which sets Application.Current.
            // OnExplicitShutdown keeps it from shutting down when its windows close.
            if (Application.Current == null)
            {
                Application app = new Application();
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
            // Later calls replace only slot 0, so the new language takes the old one's place and
            // any other merged dictionaries are kept.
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
