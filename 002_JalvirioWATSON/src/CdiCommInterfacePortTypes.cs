/*
 * Byte codes for three port roles; their values run 6 to 8, not in declaration order.
 */
namespace Jalvirio.WATSON
{
    public enum CdiCommInterfacePortTypes : byte
    {
        CdiVcc = 7,
        CdiGnd = 8,
        CdiRxTx = 6,
    }
}
