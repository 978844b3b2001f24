using System;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Locks for write operation.
    /// </summary>
    [Flags]
    public enum WriteProtectionLocks : byte
    {
        /// <summary>
        /// Flags combine, for example HwLock with SwLock gives 3.
        /// </summary>
        None = 0,
        HwLock = 1 << 0,
        SwLock = 1 << 1,
        SilLock = 1 << 2
    }
}
