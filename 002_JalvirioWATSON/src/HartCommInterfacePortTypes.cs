/*
 * A single port-type code, value 3, stored as a byte.
 */
namespace Jalvirio.WATSON
{
    public enum HartCommInterfacePortTypes : byte
    {
        SupplyAndCommunication = 3,
    }
}
