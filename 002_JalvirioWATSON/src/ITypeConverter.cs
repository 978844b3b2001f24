/*
 * Declares separate byte-level conversions of parameter data for reading and writing.
 */
namespace Jalvirio.WATSON
{
    public interface ITypeConverter
    {
        byte[] ConvertRead(ParameterTypes type, byte[] data);
        byte[] ConvertWrite(ParameterTypes type, byte[] data);
    }
}
