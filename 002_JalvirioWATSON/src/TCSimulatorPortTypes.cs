/*
 * Shares PortType values: VoltageOut is 0 and VoltageSense is 22.
 */
namespace Jalvirio.WATSON
{
    public enum TCSimulatorPortTypes : byte
    {
        VoltageOut = PortType.VoltageOut,
        VoltageSense = PortType.VoltageSense,
    }
}
