namespace Jalvirio.WATSON.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The library's strings, from Strings.resx.
    /// </summary>
    internal static class Strings
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Jalvirio.WATSON.Resources.Strings", typeof(Strings).Assembly));

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to The configuration has no property '{0}'.
        /// </summary>
        internal static string ConfigurationPropertyNotFoundExceptionMsg => ResourceManager.GetString("ConfigurationPropertyNotFoundExceptionMsg", Culture);
    }
}
