/*
 * Behavior codes, each with a one-letter alias of the same value; Good sits at 0xFF, well apart
 * from the others.
 */
namespace Jalvirio.WATSON
{
    public enum DiagnosticBehavior : byte
    {
        Alarm = 0,
        A = 0,
        Warning = 1,
        W = 1,
        LoggingOnly = 5,
        L = 5,
        Disabled = 2,
        D = 2,
        LastUsableValue = 6,
        V = 6,
        SimulatedOutputValue = 7,
        S = 7,
        Good = 0xFF,
        G = 0xFF,
    }
}
