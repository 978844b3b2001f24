/*
 * Its90 is 0, so it is the default value when unset.
 */
namespace Jalvirio.WATSON
{
    public enum TCScale : byte
    {
        Its90,
        Ipts68,
    }
}
