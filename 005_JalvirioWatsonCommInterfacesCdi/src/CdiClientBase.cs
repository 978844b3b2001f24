/*
 * The public side of a CDI client: open and close the connection, read and write one parameter
 * addressed by block, parameter, array index and instance (the order of ICdiInterface and of the
 * native PidLong). The transport is left to the Do* members of a derived client; the reply of the
 * last call stays in Response.
 */
using Jalvirio.Logging;
using Jalvirio.WATSON;

namespace Jalvirio.Watson.CommInterfaces.Cdi;

public abstract class CdiClientBase
{
  /// <summary>
  /// A null logger is replaced by a NullLogger, so the client can always log.
  /// </summary>
  protected CdiClientBase(ILogger? logger)
  {
    Logger = logger ?? new NullLogger();
  }

  protected ILogger Logger { get; }

  /// <summary>
  /// The reply of the last read or write, null before the first one.
  /// </summary>
  public CdiCommandResponse? Response { get; protected set; }

  /// <summary>
  /// The device's error code in the last reply; NoError before the first one.
  /// </summary>
  public CdiErrorCodes ErrorCode => Response?.ErrorCode ?? CdiErrorCodes.NoError;

  public abstract bool IsConnectionOpen { get; }

  public void OpenConnection() => DoOpenConnection();

  public void CloseConnection() => DoCloseConnection();

  public byte[] ReadParameter(ushort blockId, ushort paramId, byte arrayId, byte instance) =>
    DoRead(new CdiParameterIndex(blockId, paramId, arrayId, instance));

  public void WriteParameter(ushort blockId, ushort paramId, byte arrayId, byte instance, byte[] data) =>
    DoWrite(new CdiParameterIndex(blockId, paramId, arrayId, instance), data);

  protected abstract void DoOpenConnection();

  protected abstract void DoCloseConnection();

  protected abstract byte[] DoSend(byte[] frame);

  protected abstract byte[] DoGet(CdiParameterIndexShort pid);

  protected abstract void DoSet(CdiParameterIndexShort pid, byte[] data);

  protected abstract byte[] DoRead(CdiParameterIndex pid);

  protected abstract void DoWrite(CdiParameterIndex pid, byte[] data);
}
