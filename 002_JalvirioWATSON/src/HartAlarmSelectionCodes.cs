/*
 * Byte codes, with 0 and 1 first and the rest at 239 and 250 to 253.
 */
namespace Jalvirio.WATSON
{
    public enum HartAlarmSelectionCodes : byte
    {
        High = 0,
        Low = 1,
        HoldLastOutputValue = 239,
        NotUsed = 250,
        None = 251,
        Unknown = 252,
        Special = 253,
    }
}
