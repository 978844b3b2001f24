namespace Common.Resources
{
    /// <summary>
    /// Fixed names the device navigation compares with: the stored basic mode, the prefix of the
    /// Conditionals classes (followed by the device's internal name) and the CDI interface's type.
    /// </summary>
    public static class Resources
    {
        public static string modeEndUser => "MODE_SHORT_BASIC_MODE";

        public static string conditionsClassName => "Obvofen.Conditionals.Conditionals_";

        public static string cdiTypeStr => "CDI Serial Bus Interface";

        public static string msgReadingMenu => BRALADOR.Properties.Resources.ResourceManager.GetString("msgReadingMenu");
    }
}
