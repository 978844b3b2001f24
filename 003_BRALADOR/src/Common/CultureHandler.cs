/*
 * Applies the language stored in the settings (Settings.xml, element SelectedLanguage: "Fr" or
 * "En", any case) to the current thread as fr-FR or en-US. Before any settings exist the language
 * is English. A new language is stored at once and takes effect on the restart the settings page
 * asks for.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using BRALADOR.Common.Resources;

namespace BRALADOR.Common
{
    public static class CultureHandler
    {
        /// <summary>
        /// Sets the thread's culture and UI culture and returns it; at startup the culture also
        /// becomes the default of every new thread.
        /// </summary>
        public static CultureInfo UpdateDefinedCulture(bool startup = false)
        {
            var culture = CultureInfo.GetCultureInfo(string.Equals(StoredLanguage(), "Fr", StringComparison.OrdinalIgnoreCase) ? "fr-FR" : "en-US");

            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            if (startup)
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
            }
            return culture;
        }

        private static string StoredLanguage()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Strings.SettingsPath, "Settings.xml");
            try
            {
                var settings = new XmlDocument();
                settings.Load(path);
                return settings.DocumentElement?["SelectedLanguage"]?.InnerText;
            }
            catch (Exception exception) when (exception is IOException || exception is XmlException || exception is UnauthorizedAccessException)
            {
                return null;
            }
        }
    }
}
