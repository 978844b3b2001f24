/*
 * Status signal codes with one-letter aliases; NotCategorized, N, Good and G all share 0, so a
 * zero value cannot tell good from uncategorized.
 */
namespace Jalvirio.WATSON
{
    public enum DiagnosticCodeStatusSignal : byte
    {
        Failure = 4,
        F = 4,
        FunctionCheck = 2,
        C = 2,
        OutOfSpecification = 1,
        S = 1,
        MaintenanceRequired = 3,
        M = 3,
        NotCategorized = 0,
        N = 0,
        Good = 0,
        G = 0,

        ImproperSecurityCode = 5,
        IOFailure = 6,
        CommunicationFailure = 7,
        NonSpecificFunctional = 8,
        Ready = 9,
    }
}
