/*
 * Device status codes with one-letter aliases; the values run 0 to 6 and 8, with 7 unused.
 */
namespace Jalvirio.WATSON
{
    public enum HartCommand231DeviceStatusCodes : byte
    {
        Failure = 1,
        F = 1,
        FunctionCheck = 2,
        C = 2,
        MaintenanceRequired = 3,
        M = 3,
        OutOfSpecification = 8,
        S = 8,

        OkIdle = 0,
        ConfigurationChange = 4,
        CommunicationError = 5,
        MalfunctionOccurred = 6,
    }
}
