/*
 * Adapts the native wrapper to the CdiClientBase contract for one serial port. Opening and closing
 * call Connect and Disconnect, and their failures are rewrapped as CommInterfaceException.
 * Parameter reads and writes open the connection on demand and call the wrapper. They then copy
 * its CommandResponse into Response and throw CdiInterfaceException when that response carries an
 * error. Short-id get and set, and plain send, always throw NotImplementedException.
 */
using System;
using Jalvirio.Logging;
using Jalvirio.WATSON;

namespace Jalvirio.Watson.CommInterfaces.Cdi;

/// <summary>
///   Extend the ICommInterface implementation with logic for serial port communications with serial COM protocol.
/// </summary>
public class CdiSerialClient : CdiClientBase
{
  private readonly CdiDllWrapper _cdiDllWrapper;

  /// <summary>
  /// The wrapper is created at once, so a missing or unloadable native library fails here,
  /// unwrapped; DTR and RTS are always passed as false.
  /// </summary>
  public CdiSerialClient(int comPort, int baudRate, int retries = 3, int timeout = 3000, bool enableDllLog = false,
                         ILogger? logger = default)
    : base(logger)
  {
    ComPort = comPort;
    BaudRate = baudRate;
    Retries = retries;
    Timeout = timeout;
    IsDllLogEnabled = enableDllLog;
    _cdiDllWrapper = new CdiDllWrapper(comPort, baudRate, false, false, timeout, retries, enableDllLog);
  }

  /// <summary>
  /// The null check covers a constructor that threw before the field was set, since the finalizer
  /// still runs for such an object.
  /// </summary>
  ~CdiSerialClient()
  {
    _cdiDllWrapper?.Disconnect();
  }

  #region Public properties

  /// <summary>
  /// Asked from the wrapper on each read, under its lock, rather than cached here.
  /// </summary>
  public override bool IsConnectionOpen => _cdiDllWrapper.IsConnected;
  public int ComPort { get; }
  public int BaudRate { get; }
  public int Retries { get; }
  public int Timeout { get; }
  public bool IsDllLogEnabled { get; }

  #endregion

  #region CDI Command execution

  protected override void DoOpenConnection()
  {
    Logger.Debug($"Call: {typeof(CdiDllWrapper)}.{nameof(CdiDllWrapper.Connect)}()");
    // Any exception from Connect, native or not, surfaces as CommInterfaceException.
    TryCatchComm(() => _cdiDllWrapper.Connect());
    Logger.Debug($"Return: {typeof(CdiDllWrapper)}.{nameof(CdiDllWrapper.Connect)}()");
  }

  protected override void DoCloseConnection()
  {
    Logger.Debug($"Call: {typeof(CdiDllWrapper)}.{nameof(CdiDllWrapper.Disconnect)}");
    TryCatchComm(() => _cdiDllWrapper.Disconnect());
    Logger.Debug($"Return: {typeof(CdiDllWrapper)}.{nameof(CdiDllWrapper.Disconnect)}");
  }

  #endregion

  #region Protected methods

  protected override byte[] DoSend(byte[] frame)
  {
    throw new NotImplementedException("Not supported by the underlying CDIProtocolDLL");
  }

  protected override byte[] DoGet(CdiParameterIndexShort pid)
  {
    throw new NotImplementedException("No longer supported by new Contoso devices, hence not implemented");
  }

  protected override void DoSet(CdiParameterIndexShort pid, byte[] data)
  {
    throw new NotImplementedException("No longer supported by new Contoso devices, hence not implemented");
  }

  protected override byte[] DoRead(CdiParameterIndex pid)
  {
    Logger.Debug($"Call: {nameof(CdiDllWrapper)}.{nameof(CdiDllWrapper.ReadParameter)}({pid})");

    // Opens lazily; a failed open throws CommInterfaceException rather than CdiInterfaceException.
    if (!IsConnectionOpen)
      DoOpenConnection();

    // ReadParameter already wraps its errors in a CdiDllException, and TryCatch wraps that again,
    // so the native cause sits two InnerException levels below the CdiInterfaceException.
    byte[] received = TryCatch(() => _cdiDllWrapper.ReadParameter(pid));
    // Reached only when the wrapper call returned, so Response holds the reply of this call.
    Response = _cdiDllWrapper.CommandResponse!;
    CheckResponse();

    Logger.Debug(
      $"Return: {nameof(CdiDllWrapper)}.{nameof(CdiDllWrapper.ReadParameter)}(returned {Response})");

    return received;
  }

  protected override void DoWrite(CdiParameterIndex pid, byte[] data)
  {
    // Bytes are joined as decimal values, e.g. 1, 2 and 255 log as [1, 2, 255].
    Logger.Debug(
      $"Call: {typeof(CdiDllWrapper)}.{nameof(CdiDllWrapper.WriteParameter)}({pid}, [{string.Join(", ", data)}])");

    if (!IsConnectionOpen)
      DoOpenConnection();

    TryCatch(() => _cdiDllWrapper.WriteParameter(pid, data, 0, data.Length));
    Response = _cdiDllWrapper.CommandResponse!;
    CheckResponse();

    Logger.Debug(
      $"Return: {nameof(CdiDllWrapper)}.{nameof(CdiDllWrapper.WriteParameter)}(returned {Response})");
  }

  #endregion

  /// <summary>
  /// Returns on NoError; otherwise it logs a warning and throws CdiInterfaceException carrying
  /// the full response.
  /// </summary>
  private void CheckResponse()
  {
    if (Response!.ErrorCode == CdiErrorCodes.NoError) return;

    Logger.Warn($"CDI Response Error: {ErrorCode} -> {ErrorCode.GetDescription()}");
    throw new CdiInterfaceException($"CDI Response Error: {ErrorCode} -> {ErrorCode.GetDescription()}", Response!);
  }

  /// <summary>
  /// Used only for opening and closing and gives CommInterfaceException, while TryCatch gives
  /// CdiInterfaceException for reads and writes.
  /// </summary>
  private static void TryCatchComm(Action func)
  {
    try
    {
      func();
    }
    catch (CdiDllException ex)
    {
      throw new CommInterfaceException("CDI DLL Exception", ex);
    }
    catch (Exception ex)
    {
      throw new CommInterfaceException("Unexpected Exception", ex);
    }
  }

  private static T TryCatch<T>(Func<T> func)
  {
    try
    {
      return func.Invoke();
    }
    catch (CdiDllException ex)
    {
      throw new CdiInterfaceException("CDI DLL Exception", ex);
    }
    catch (Exception ex)
    {
      throw new CdiInterfaceException("Unexpected Exception", ex);
    }
  }

  private static void TryCatch(Action func)
  {
    try
    {
      func();
    }
    catch (CdiDllException ex)
    {
      throw new CdiInterfaceException("CDI DLL Exception", ex);
    }
    catch (Exception ex)
    {
      throw new CdiInterfaceException("Unexpected Exception", ex);
    }
  }
}
