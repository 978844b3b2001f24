/*
 * Reuses PortType values: AnalogBus is 29 and Connect is 30.
 */
namespace Jalvirio.WATSON
{
    public enum SwitchPortTypes : byte
    {
        AnalogBus = PortType.AnalogBus,
        Connect = PortType.Connect,
    }
}
