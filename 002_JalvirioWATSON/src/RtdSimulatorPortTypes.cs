/*
 * Reuses PortType values 14 to 20: three RTD wiring ports plus two sense lines and two source
 * lines.
 */
namespace Jalvirio.WATSON
{
    public enum RtdSimulatorPortTypes : byte
    {
        Rtd2Wire = PortType.Rtd2Wire,
        Rtd3Wire = PortType.Rtd3Wire,
        Rtd4Wire = PortType.Rtd4Wire,
        Sense1 = PortType.RtdSense1,
        Sense2 = PortType.RtdSense2,
        Source1 = PortType.RtdSource1,
        Source2 = PortType.RtdSource2,
    }
}
