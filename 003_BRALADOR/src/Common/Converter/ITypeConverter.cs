/*
 * Declares two byte conversions keyed by ParameterType: one for data read and one for data
 * written.
 */
using DeviceModel_WS_FDC;

namespace BRALADOR.Common.Converter
{
    public interface ITypeConverter
    {
        byte[] ConvertRead(ParameterType type, byte[] data);

        byte[] ConvertWrite(ParameterType type, byte[] data);
    }
}
