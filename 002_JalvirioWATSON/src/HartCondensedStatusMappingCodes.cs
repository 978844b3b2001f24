/*
 * Mapping codes with one-letter aliases of equal value; 2 is unused, and 7 to 10 have no alias.
 */
namespace Jalvirio.WATSON
{
    public enum HartCondensedStatusMappingCodes : byte
    {
        NoEffect = 0,
        MaintenanceRequired = 1,
        Failure = 3,
        OutOfSpecification = 4,
        FunctionCheck = 5,
        NotDefined = 6,

        N = 0,
        M = 1,
        F = 3,
        S = 4,
        C = 5,
        U = 6,

        NetworkActive = 7,
        NetworkFailure = 8,
        DeviceFailure = 9,
        OK = 10,
    }
}
