/*
 * Reuses PortType values but is declared out of numeric order. The sense and source lines are 17
 * to 20 and the RTD wiring ports 14 to 16, then 23 and 24.
 */
namespace Jalvirio.WATSON
{
    public enum TemperatureSimulatorPortTypes : byte
    {
        Sense1 = PortType.RtdSense1,
        Sense2 = PortType.RtdSense2,
        Source1 = PortType.RtdSource1,
        Source2 = PortType.RtdSource2,
        Rtd2Wire = PortType.Rtd2Wire,
        Rtd3Wire = PortType.Rtd3Wire,
        Rtd4Wire = PortType.Rtd4Wire,
        Capacity2Wire = PortType.Capacity2Wire,
        Rtd4WireDekade = PortType.Rtd4WireDekade
    }
}
