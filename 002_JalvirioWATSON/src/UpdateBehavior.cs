/*
 * Static is 0, so it is the default value when unset.
 */
namespace Jalvirio.WATSON
{
    public enum UpdateBehavior : byte
    {
        Static,
        Dynamic
    }
}
