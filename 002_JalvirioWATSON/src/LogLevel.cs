/*
 * Ranks log severity from Trace at 0 up to Fatal at 5, so levels can be ordered by comparison.
 */
namespace Jalvirio.Logging
{
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5
    }
}
