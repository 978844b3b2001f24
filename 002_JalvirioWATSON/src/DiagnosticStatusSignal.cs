/*
 * Status signal codes with one-letter aliases, where Good is 0xFF. The same names carry other
 * numbers than in DiagnosticCodeStatusSignal, for example Failure is 0x03 here and 4 there, so
 * converting between the two needs a mapping, not a cast.
 */
namespace Jalvirio.WATSON
{
    public enum DiagnosticStatusSignal : byte
    {
        Failure = 0x03,
        F = 0x03,
        FunctionCheck = 0x05,
        C = 0x05,
        OutOfSpecification = 0x04,
        S = 0x04,
        M = 0x01,
        MaintenanceRequired = 0x01,
        NotCategorized = 0x00,
        N = 0x00,
        G = 0xFF,
        Good = 0xFF,

        NotCorrectSecurityCode = 0x06,
        NetworkFailure = 0x07,
        LowPriorityDataMessage = 0x08,
        NonSpecificFunctionalNoCode = 0x09,
        NoSignal = 0x0A,
        NotImplemented = 0x0B,
    }
}
