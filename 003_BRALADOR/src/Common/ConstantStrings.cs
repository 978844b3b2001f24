namespace BRALADOR.Common
{
    /// <summary>
    /// Fixed texts of the device models: limit and unit kinds, the separator of joined lists, and
    /// the UniqueNames of the parameters that a write handles specially (clock, protection,
    /// active SI instance, tag).
    /// </summary>
    public static class ConstantStrings
    {
        public const string Constant = "Constant";
        public const string Selection = "Selection";
        public const string ListSeparator = "; ";

        public const string VARIABLE_BATermLocalTime = "WR_LocalTime";
        public const string VARIABLE_BATermUTCTime = "WR_UTCTime";
        public const string VARIABLE_WriteProtectionBit = "WR_LockingState";
        public const string VARIABLE_ApplicationProtector2Bit = "WR_ApplicationProtector";
        public const string ACTIVE_SI_INSTANCE = "WR_ActiveSiInstance";
        public const string VARIABLE_NAME_WithLength = "001";
        public const string ENP_DEVICE_TAG_ROOT = "ENP_DeviceTagRoot";
    }
}
