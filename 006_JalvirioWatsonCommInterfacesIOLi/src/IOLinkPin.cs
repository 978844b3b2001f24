/*
 * Names the two connector pins; each byte value equals its pin number.
 */
namespace Jalvirio.Watson.CommInterfaces.IOLink
{
    public enum IOLinkPin : byte
    {
        Pin2 = 0x02,
        Pin4 = 0x04
    }
}
