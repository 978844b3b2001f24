/*
 * Internal is 0, so it is the default when unset.
 */
namespace Jalvirio.WATSON
{
    public enum SenseType : byte
    {
        Internal,
        External
    }
}
