/*
 * Location method codes numbered without gaps from 0 to 8; NoFix is zero, so it is also the
 * default value.
 */
namespace Jalvirio.WATSON
{
    public enum HartLocationMethodCodes : byte
    {
        NoFix = 0,
        GpsOrSpsFix = 1,
        DifferentialGpsFix = 2,
        PpsFix = 3,
        RtkFixedSolution = 4,
        RtkFloatSolution = 5,
        EstimatedDeadReckoning = 6,
        ManualInputMode = 7,
        SimulationMode = 8,
    }
}
