/*
 * Values equal PortType's, so Resistance2Wire (14) casts to PortType.Rtd2Wire.
 */
namespace Jalvirio.WATSON
{
    public enum MultimeterPortTypes : byte
    {
        Resistance2Wire = 14,
        Resistance4Wire = 16,
        Voltmeter = 25,
        Ammeter = 26,
        AmpmeterIn = 27,
        AmpmeterOut = 28,
    }
}
