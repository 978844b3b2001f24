using System.Configuration;
using System.Reflection;
using BRALADOR.Properties;

namespace CustomerResources
{
    /// <summary>
    /// The customer's branding: tool title, accent colour and about text, as the application
    /// settings (Properties/Settings) define them.
    /// </summary>
    public static class AssemblyConfig
    {
        public static string GetToolTitle() => Value(nameof(Settings.Title));

        /// <summary>
        /// A colour such as "#FF004990", readable by WPF and by MigraDoc.
        /// </summary>
        public static string GetBackground() => Value(nameof(Settings.Background));

        public static string GetAboutText() => Value(nameof(Settings.About));

        private static string Value(string setting) =>
            typeof(Settings).GetProperty(setting).GetCustomAttribute<DefaultSettingValueAttribute>().Value;
    }
}
