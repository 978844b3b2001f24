/*
 * Applies the language chosen in the settings ("Fr" or "En", any case) to the current thread as
 * fr-FR or en-US. The settings come from the registered settings view model, else from
 * Settings.xml; before either exists the language is English.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using BRALADOR.Common.Resources;
using BRALADOR.Models;
using BRALADOR.ViewModels;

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
            string language = ViewModelProvider.GetInstance<ApplicationSettingsViewModel>()?.SelectedLanguage ?? StoredLanguage();
            var culture = CultureInfo.GetCultureInfo(string.Equals(language, "Fr", StringComparison.OrdinalIgnoreCase) ? "fr-FR" : "en-US");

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
            var file = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Strings.SettingsPath, "Settings.xml"));
            try
            {
                return file.Exists ? XmlSerializer.Deserialize<ApplicationSettings>(file).SelectedLanguage : null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
