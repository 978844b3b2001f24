/*
 * Declares the same two ParameterType-keyed byte conversions, one for data read and one for data
 * written.
 */
using DeviceModel_WS_FDC;

namespace BRALADOR.ViewModels.Interfaces
{
    public interface ITypeConverter
    {
        byte[] ConvertRead(ParameterType type, byte[] data);

        byte[] ConvertWrite(ParameterType type, byte[] data);
    }
}
