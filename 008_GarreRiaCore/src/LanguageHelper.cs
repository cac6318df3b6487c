/*
 * Switches the application's language resources by loading a resource dictionary from the given
 * path or URI into merged-dictionary slot 0, replacing what was there rather than adding to it.
 */
using System;
using System.Windows;

namespace GarreRia.Core
{
    internal class LanguageHelper
    {
        public static void LoadLanguageFile(string languagefileName)
        {
            // A new Application becomes Application.Current, so the lines below work even when no
            // WPF application is running yet.
            if (Application.Current==null)
            {
                new Application();
            }

            if (Application.Current.Resources.MergedDictionaries.Count==0)
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(languagefileName, UriKind.RelativeOrAbsolute) }); 
            }
            else
            {
                Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary() { Source = new Uri(languagefileName, UriKind.RelativeOrAbsolute) };
            }
           
        }
    }
}
