/*
 * Reuses PortType values: VoltageOut is 0 and VoltageSense is 22.
 */
namespace Jalvirio.WATSON
{
    public enum PowerSupplyPortTypes : byte
    {
        VoltageOut = PortType.VoltageOut,
        VoltageSense = PortType.VoltageSense,
    }
}
