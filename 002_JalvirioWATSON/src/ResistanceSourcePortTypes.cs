/*
 * Mirrors PortType's three RTD wiring ports, with values 14, 15 and 16.
 */
namespace Jalvirio.WATSON
{
    public enum ResistanceSourcePortTypes : byte
    {
        Rtd2Wire = PortType.Rtd2Wire,
        Rtd3Wire = PortType.Rtd3Wire,
        Rtd4Wire = PortType.Rtd4Wire,
    }
}
