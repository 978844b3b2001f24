/*
 * Burst control codes; On and TokenPassingDataLinkLayerOnly share the value 1.
 */
namespace Jalvirio.WATSON
{
    public enum HartBurstModeControlCodes : byte
    {
        Off = 0,
        TokenPassingDataLinkLayerOnly = 1,
        On = 1,
        TdmaDataLinkLayerOnly = 2,
        TdmaTokenPassingDataLinkLayers = 3,
        HartIPConnection = 4,
    }
}
