using Jalvirio.WATSON;

namespace Jalvirio.Watson.CommInterfaces.Cdi;

public static class CdiErrorCodesExtensions
{
  /// <summary>
  /// The group of the code (its upper nibble) and its value, e.g. "Access error 0xB0".
  /// </summary>
  public static string GetDescription(this CdiErrorCodes code)
  {
    string group = ((byte)code >> 4) switch
    {
      0x0 => "No error",
      0xA => "Application error",
      0xB => "Access error",
      0xC => "Resource error",
      _ => "Unknown error"
    };
    return $"{group} 0x{(byte)code:X2}";
  }
}
