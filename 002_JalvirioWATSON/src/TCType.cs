/*
 * Values follow declaration order from TypeB at 0 to TypeX at 16, so TypeM is 13, after TypeU.
 */
namespace Jalvirio.WATSON
{
    public enum TCType : byte
    {
        TypeB,
        TypeC,
        TypeD,
        TypeE,
        TypeF,
        TypeJ,
        TypeK,
        TypeL,
        TypeN,
        TypeR,
        TypeS,
        TypeT,
        TypeU,
        TypeM,
        TypeG,
        TypeG2,
        TypeX
    }
}
