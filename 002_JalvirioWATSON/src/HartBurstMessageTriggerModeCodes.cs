/*
 * Trigger mode codes, numbered without gaps from 0 to 4.
 */
namespace Jalvirio.WATSON
{
    public enum HartBurstMessageTriggerModeCodes : byte
    {
        Continuous = 0,
        Window = 1,
        Rising = 2,
        Falling = 3,
        OnChange = 4,
    }
}
