using System;
using System.IO;
using System.Windows;
using System.Windows.Data;
using Norremex.GH57.Properties;

namespace Norremex.Languages
{
    /// <summary>
    /// Points the application's xmlLanguageProvider at the language file of
    /// Settings.Default.DefaultLanguage (Languages\name.xml beside the program), else at English.
    /// </summary>
    public class CulturesHelper
    {
        public const string DefaultLanguage = "en-US";

        public CulturesHelper()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
            string file = Path.Combine(folder, Settings.Default.DefaultLanguage + ".xml");
            if (string.IsNullOrEmpty(Settings.Default.DefaultLanguage) || !File.Exists(file))
                file = Path.Combine(folder, DefaultLanguage + ".xml");

            XmlDataProvider provider = (XmlDataProvider)Application.Current.FindResource("xmlLanguageProvider");
            provider.Source = new Uri(file);
        }
    }
}
