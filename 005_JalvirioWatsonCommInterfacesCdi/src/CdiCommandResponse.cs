using Jalvirio.WATSON;

namespace Jalvirio.Watson.CommInterfaces.Cdi;

/// <summary>
/// The reply of one CDI command: response CID, status byte, error value and the data bytes.
/// </summary>
public class CdiCommandResponse
{
  public CdiCommandResponse(byte cid, byte sta, ushort error, byte[]? data)
  {
    Cid = cid;
    Sta = sta;
    Error = error;
    Data = data;
  }

  public byte Cid { get; }
  public byte Sta { get; }
  public ushort Error { get; }
  public byte[]? Data { get; }

  /// <summary>
  /// The device's error code: the low byte of the error value.
  /// </summary>
  public CdiErrorCodes ErrorCode => (CdiErrorCodes)(byte)Error;

  public override string ToString() =>
    $"Cid=0x{Cid:X2}, Sta=0x{Sta:X2}, Error={ErrorCode}, Data=[{(Data == null ? "" : string.Join(", ", Data))}]";
}
