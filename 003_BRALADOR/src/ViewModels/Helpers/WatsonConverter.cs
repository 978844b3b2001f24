/*
 * Translates the device model's parameter type enumeration into the ParameterTypes enumeration,
 * which is aliased here as ParameterType. The conversion is a stateless switch with one case per
 * listed source member, and it returns the matching target member. Two source members share a
 * target, so the mapping is not one-to-one. Any source value without a case throws rather than
 * returning a default.
 */
using ParameterType = Jalvirio.WATSON.ParameterTypes;
using System;
using System.Windows;

namespace BRALADOR.ViewModels.Helpers
{
    public class WatsonConverter
    {
        public static ParameterType ConvertToWatsonParameterType(DeviceModel_WS_FDC.ParameterType parameterType)
        {
            // The source uses width-tagged names such as UINT8 and INT8, while the target uses
            // .NET-style names such as Byte and SByte; each case pairs them by width and
            // signedness.
            switch(parameterType)
            {
                case DeviceModel_WS_FDC.ParameterType.UINT8:
                    return ParameterType.Byte;
                case DeviceModel_WS_FDC.ParameterType.UINT16:
                    return ParameterType.UInt16;
                case DeviceModel_WS_FDC.ParameterType.UINT32:
                    return ParameterType.UInt32;
                case DeviceModel_WS_FDC.ParameterType.UINT32ARRAY:
                    return ParameterType.Uint32Array;
                case DeviceModel_WS_FDC.ParameterType.INT8:
                    return ParameterType.SByte;
                case DeviceModel_WS_FDC.ParameterType.INT16:
                    return ParameterType.Int16;
                case DeviceModel_WS_FDC.ParameterType.INT32:
                    return ParameterType.Int32;
                case DeviceModel_WS_FDC.ParameterType.ENUM8:
                    // The enum and bit-enum kinds keep their widths one to one: 8, 16 and 32 map
                    // to Enum8/16/32 and BitEnum8/16/32.
                    return ParameterType.Enum8;
                case DeviceModel_WS_FDC.ParameterType.ENUM16:
                    return ParameterType.Enum16;
                case DeviceModel_WS_FDC.ParameterType.ENUM32:
                    return ParameterType.Enum32;
                case DeviceModel_WS_FDC.ParameterType.BITENUM8:
                    return ParameterType.BitEnum8;
                case DeviceModel_WS_FDC.ParameterType.BITENUM16:
                    return ParameterType.BitEnum16;
                case DeviceModel_WS_FDC.ParameterType.BITENUM32:
                    return ParameterType.BitEnum32;
                case DeviceModel_WS_FDC.ParameterType.BYTEARRAY:
                    return ParameterType.ByteArray;
                case DeviceModel_WS_FDC.ParameterType.FLOAT:
                    return ParameterType.Float;
                case DeviceModel_WS_FDC.ParameterType.DOUBLE:
                    return ParameterType.Double;
                case DeviceModel_WS_FDC.ParameterType.STRING:
                    return ParameterType.String;
                case DeviceModel_WS_FDC.ParameterType.PACKEDSTRING:
                    return ParameterType.PackedString;
                // FLOATSTRING has no target member of its own and maps to String, the same as
                // STRING, so a converted String value no longer shows which source type it came
                // from.
                case DeviceModel_WS_FDC.ParameterType.FLOATSTRING:
                    return ParameterType.String;
                // Any value that is not listed above, including an integer cast to the enum, ends
                // in NotSupportedException.
                default:
                    throw new NotSupportedException("FDCConverter: Parameter was not found in list!");
            }
        }
       
    }
}
