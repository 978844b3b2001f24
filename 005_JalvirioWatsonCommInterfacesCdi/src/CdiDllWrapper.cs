/*
 * Loads the native protocol library from the application folder and binds its exports to
 * delegates. It exposes connect, disconnect, parameter read and write, and raw tunnel and flash
 * frame calls over one serial port. Connect runs Initialize once, starts the port and stores the
 * port number as DeviceHandle. Every data call checks that handle and the initialized flag first.
 * It then copies managed bytes into unmanaged buffers, lets the native function fill a reply
 * buffer and its length, turns defined error codes into CdiDllException and keeps the reply in
 * CommandResponse. Dispose disconnects and then frees the library.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using JetBrains.Annotations;


namespace Jalvirio.Watson.CommInterfaces.Cdi;

[PublicAPI]
public class CdiDllWrapper : IDisposable
{
  #region DLL Imports

  [DllImport("kernel32.dll")]
  private static extern IntPtr LoadLibrary(string dllFilePath);

  [DllImport("kernel32.dll")]
  private static extern bool FreeLibrary(IntPtr libPtr);

  [DllImport("kernel32.dll")]
  private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

  #endregion

  #region Private constants

  /// <summary>
  /// Resolved against the application base directory rather than the working directory, so the
  /// existence check and LoadLibrary see the same absolute path.
  /// </summary>
  private static readonly string DllName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CDIProtocolDLL.dll");

  #endregion

  #region Constructors

  /// <summary>
  /// Only loads the library and stores the settings; nothing is sent to the device until Connect. A
  /// missing file gives DllNotFoundException, and a zero LoadLibrary result gives
  /// BadImageFormatException.
  /// </summary>
  public CdiDllWrapper(int comPort, int baudRate, bool dtr, bool rts, int timeout = 3000, int retryCount = 3, bool logEnabled = false)
  {
    if (!File.Exists(DllName))
      throw new DllNotFoundException($"{DllName} was not found.");

    //  Let us change the working directory so DLL dependencies are easier to resolve
    string currentWorkingDirectory = Environment.CurrentDirectory;
    // The current directory is one of the places Windows searches for a loaded library's
    // dependencies, so it points at the application folder for this one LoadLibrary call only; the
    // change is process-wide, which is why it is restored right after.
    Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
    _libPtr = LoadLibrary(DllName); // From this point, the DLL must be found
    Environment.CurrentDirectory = currentWorkingDirectory; // As soon as feasible, set the work directory back to the original.

    // Now continue as usual:
    if (_libPtr == IntPtr.Zero)
      throw new BadImageFormatException($"{DllName} or any of it's dependencies could not be loaded.");

    // Marshal.GetDelegateForFunctionPointer throws when GetProcAddress returns zero, so a library
    // lacking any of the exports looked up here makes the constructor throw.
    _cdiInitCommunication = Marshal.GetDelegateForFunctionPointer<CdiInitCommunication>(GetProcAddress(_libPtr, "CDI_InitCommunication"));
    _cdiGetDllVersion = Marshal.GetDelegateForFunctionPointer<CdiGetDllVersion>(GetProcAddress(_libPtr, "CDI_GetDLLVersion"));
    _cdiStart = Marshal.GetDelegateForFunctionPointer<CdiStart>(GetProcAddress(_libPtr, "CDI_Start"));
    _cdiStop = Marshal.GetDelegateForFunctionPointer<CdiStop>(GetProcAddress(_libPtr, "CDI_Stop"));

    _cdiGetParameter = Marshal.GetDelegateForFunctionPointer<CdiGetParameter>(GetProcAddress(_libPtr, "CDI_GetParameter"));
    _cdiSetParameter = Marshal.GetDelegateForFunctionPointer<CdiSetParameter>(GetProcAddress(_libPtr, "CDI_SetParameter"));
    _cdiSendTunnel = Marshal.GetDelegateForFunctionPointer<CdiSendTunnel>(GetProcAddress(_libPtr, "CDI_SendTunnel"));
    _cdiSendFlash = Marshal.GetDelegateForFunctionPointer<CdiSendFlash>(GetProcAddress(_libPtr, "CDI_SendFlash"));

    _cdiReadParameter = Marshal.GetDelegateForFunctionPointer<CdiReadParameter>(GetProcAddress(_libPtr, "CDI_ReadParameter"));
    _cdiWriteParameter = Marshal.GetDelegateForFunctionPointer<CdiWriteParameter>(GetProcAddress(_libPtr, "CDI_WriteParameter"));

    _cdiRegisterOnDisconnectPhysicalLayer = Marshal.GetDelegateForFunctionPointer<CdiRegisterOnDisconnectPhysicalLayer>(GetProcAddress(_libPtr, "CDI_RegisterOnDisconnectPhysicalLayer"));
    _cdiUnregisterOnDisconnectPhysicalLayer = Marshal.GetDelegateForFunctionPointer<CdiUnregisterOnDisconnectPhysicalLayer>(GetProcAddress(_libPtr, "CDI_UnregisterOnDisconnectPhysicalLayer"));
    _cdiRegisterCyclicClient = Marshal.GetDelegateForFunctionPointer<CdiRegisterCyclicClient>(GetProcAddress(_libPtr, "CDI_RegisterCyclicClient"));

    // Stored only after the library and its exports were bound; Initialize passes them to the
    // native init call on the first Connect.
    ComPort = comPort;
    BaudRate = baudRate;
    Dtr = dtr;
    Rts = rts;
    Timeout = timeout;
    RetryCount = retryCount;
    LogEnabled = logEnabled;
  }

  #endregion

  #region Private structs and delegates

  /// <summary>
  /// Splits a 16-bit short id: the low byte becomes paramId, and the high byte is masked into three
  /// fields that keep their bit positions, e.g. 0x1234 gives paramId 0x34, rfu 0x10, subId 0x00 and
  /// slotId 0x02.
  /// </summary>
  internal struct PidShort
  {
    public byte paramId;
    public byte rfu;
    public byte subId;
    public byte slotId;

    public PidShort(ushort paramId)
    {
      this.paramId = (byte)paramId;
      rfu = (byte)((paramId >> 8) & 0x30);
      subId = (byte)((paramId >> 8) & 0x0C);
      slotId = (byte)((paramId >> 8) & 0x07);
    }
  }

  /// <summary>
  /// Passed by value to the native read and write functions; as a C# struct it has sequential
  /// layout, so the field order and sizes here are what the native side receives.
  /// </summary>
  internal readonly struct PidLong
  {
    public readonly ushort blockId;
    public readonly byte instance;
    public readonly ushort parameterId;
    public readonly byte arrayId;

    public PidLong(ushort block, ushort parameter, byte array, byte instance)
    {
      this.instance = instance;
      blockId = block;
      arrayId = array;
      parameterId = parameter;
    }

    /// <summary>
    /// Note the argument order of the constructor: block, parameter, array, then instance, which
    /// differs from the field order.
    /// </summary>
    public static explicit operator PidLong(CdiParameterIndex pid)
    {
      return new PidLong(pid.BlockId, pid.ParamId, pid.ArrayId, pid.Instance);
    }
  }

  /// <summary>
  /// Mirrors the native buffer descriptor: a pointer followed by a 16-bit byte count. The caller
  /// allocates and frees dataBytes; for replies the native function writes numberOfBytes, and only
  /// that many bytes are copied back.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  protected struct ByteArray
  {
    public IntPtr dataBytes;
    public ushort numberOfBytes;
  }

  private delegate uint CdiExtraSettings(string cdiAdlAddress);

  private delegate uint CdiGetDllVersion(StringBuilder dllVersion);

  /// <summary>
  /// The [In, Out] ref lets the native side read the caller's buffer pointer and write the reply
  /// length back; cidResponse, sta and error are filled by the call and read afterwards.
  /// </summary>
  private delegate uint CdiGetParameter(int deviceHandle, PidShort pid, [In, Out] ref ByteArray data, ref byte cidResponse, ref byte sta, ref uint error);

  private delegate uint CdiInitCommunication(int comPort, int baudRate, int timeout, int retryCount, bool enableLog, bool dtr, bool rts);

  private delegate uint CdiReadParameter(int deviceHandle, PidLong pid, [In, Out] ref ByteArray data, ref byte cidResponse, ref byte sta, ref uint error);

  private delegate int CdiReceiveCyclic(int deviceHandle, uint time, [MarshalAs(UnmanagedType.LPStruct)] ByteArray cyclicData, int tmTime, byte cidResponse, byte sta);

  private delegate uint CdiRegisterCyclicClient(int deviceHandle, CdiReceiveCyclic callbackFunction);

  private delegate uint CdiRegisterOnDisconnectPhysicalLayer(OnDisconnectPhysicalLayerDelegate callbackFunction);

  private delegate uint CdiSendFlash(int deviceHandle, ByteArray dataSend, [In, Out] ref ByteArray dataReceive, ref byte cidResponse, ref byte sta, ref uint error);

  private delegate uint CdiSendTunnel(int deviceHandle, ByteArray dataSend, [In, Out] ref ByteArray dataReceive, ref byte cidResponse, ref byte sta, ref uint error);

  private delegate uint CdiSetParameter(int deviceHandle, PidShort pid, ByteArray data, ref byte cidResponse, ref byte sta, ref uint error);

  private delegate uint CdiStart(int comPort);

  private delegate uint CdiStop(int comPort);

  private delegate uint CdiUnregisterOnDisconnectPhysicalLayer(OnDisconnectPhysicalLayerDelegate callbackFunction);

  private delegate uint CdiWriteParameter(int deviceHandle, PidLong pid, ByteArray data, ref byte cidResponse, ref byte sta, ref uint error);

  private delegate bool OnDisconnectPhysicalLayerDelegate(int handle);

  #endregion

  #region Destructor

  /// <summary>
  /// Runs Dispose when the object is collected without an explicit Dispose, so the port is stopped
  /// and the library freed. A failed stop is dropped here: an exception must not leave the
  /// finalizer thread.
  /// </summary>
  ~CdiDllWrapper()
  {
    try
    {
      Dispose();
    }
    catch (CdiDllException)
    {
    }
  }

  #endregion

  #region Public properties

  public int ComPort { get; private set; }
  public int BaudRate { get; private set; }
  public bool Dtr { get; private set; }
  public bool Rts { get; private set; }
  public int Timeout { get; private set; }
  public int RetryCount { get; private set; }
  public bool LogEnabled { get; private set; }
  /// <summary>
  /// Zero means no connection; Connect sets it to ComPort and Disconnect resets it to zero.
  /// </summary>
  public int DeviceHandle { get; private set; }
  public bool IsHandleValid => DeviceHandle != 0;
  public bool IsInitialized { get; private set; }

  /// <summary>
  /// lock(this) takes the same monitor as the Synchronized methods, so this check does not
  /// interleave with Connect, Disconnect or Dispose, and calling it from inside them works because
  /// the monitor is reentrant.
  /// </summary>
  public bool IsConnected
  {
    get
    {
      lock (this)
      {
        return IsHandleValid;
      }
    }
  }

  /// <summary>
  /// Reply details of the last data call that got past the error check; a call that throws leaves
  /// the previous value in place.
  /// </summary>
  public CdiCommandResponse CommandResponse { get; private set; }

  #endregion

  #region Commands Available

  /// <summary>
  ///   Connects using the settings configured in the constructor.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void Connect()
  {
    // Returns early when already connected, so repeated calls neither reinitialize nor restart the
    // port.
    if (IsConnected)
      return;

    // Must run before _cdiStart; it does nothing when an earlier initialization succeeded and no
    // Disconnect has reset the flag since.
    Initialize();

    uint returnCode = _cdiStart(ComPort);

    // StartErrorEngineStarted means the port's engine runs already, so the port can be used as
    // it is. Any other nonzero code throws here before DeviceHandle is set, so a failed start
    // leaves the wrapper unconnected but still initialized.
    if (returnCode != (uint)CdiDllErrorCodes.StartErrorEngineStarted)
      CheckReturnCode(returnCode);

    // connect succeeded -->
    DeviceHandle = ComPort;
  }

  /// <summary>
  ///   Disconnect the device
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void Disconnect()
  {
    if (!IsConnected)
    {
      // if disconnect was called without valid connection, only reset the initialization
      IsInitialized = false;
      return;
    }

    // If the stop call fails, CheckReturnCode throws before the handle and flag are reset, so the
    // wrapper still reports itself connected.
    uint returnCode = _cdiStop(ComPort);
    CheckReturnCode(returnCode);

    DeviceHandle = 0;
    IsInitialized = false;
  }

  [Obsolete("No longer supported by new Contoso devices, hence not implemented")]
  public void SetParameter(ushort pid, byte[] value, int valueOffset, int valueLength)
  {
    throw new NotImplementedException();
  }

  [Obsolete("No longer supported by new Contoso devices, hence not implemented")]
  public byte[] GetParameter(CdiParameterIndex pid)
  {
    throw new NotImplementedException();
  }

  /// <summary>
  /// Exceptions are not wrapped here: a CdiDllException for a defined error code or a marshalling
  /// exception reaches the caller as thrown.
  /// </summary>
  public void WriteParameter(CdiParameterIndex paramIndex, byte[] value, int valueOffset, int valueLength)
  {
    CheckConnected();

    PidLong pid = (PidLong)paramIndex;
    ByteArray arr = new();
    try
    {
      uint error = 0;
      byte cidResponse = 0, sta = 0;

      #region defensive check

      // Shrinks the length to what the array holds after the offset, e.g. a 10-byte array, offset
      // 4 and length 8 gives length 6.
      if (valueOffset + valueLength > value.Length)
        valueLength = value.Length - valueOffset;

      #endregion

      // Allocated inside the try so the finally frees it even when Copy or the native call throws;
      // arr starts zeroed, so nothing is freed if the allocation itself fails.
      arr.dataBytes = Marshal.AllocHGlobal(valueLength);
      Marshal.Copy(value, valueOffset, arr.dataBytes, valueLength);
      arr.numberOfBytes = (ushort)valueLength;

      _cdiWriteParameter(DeviceHandle, pid, arr, ref cidResponse, ref sta, ref error);

      // Only codes defined in CdiDllErrorCodes throw; any other error value is kept in
      // CommandResponse, reduced to its low 16 bits by the ushort cast.
      CheckForDllErrorCode(error);
      CommandResponse = new CdiCommandResponse(cidResponse, sta, (ushort)error, null);
    }
    finally
    {
      if (arr.dataBytes != IntPtr.Zero)
        Marshal.FreeHGlobal(arr.dataBytes);
    }
  }

  /// <summary>
  /// Every exception, including the CdiDllException raised for a defined error code, is wrapped in
  /// a new CdiDllException, so the specific cause is found in InnerException.
  /// </summary>
  public byte[] ReadParameter(CdiParameterIndex paramIndex)
  {
    CheckConnected();

    PidLong pid = (PidLong)paramIndex;
    ByteArray arr = new();
    try
    {
      byte cidResponse = 0, sta = 0;
      uint error = 0;

      // Reply buffer of 0xFFF (4095) bytes; the native function reports the used length in
      // numberOfBytes.
      arr.dataBytes = Marshal.AllocHGlobal(0xFFF);

      _cdiReadParameter(DeviceHandle, pid, ref arr, ref cidResponse, ref sta, ref error);

      CheckForDllErrorCode(error);

      // A reported length of zero yields an empty array.
      byte[] returnData = new byte[arr.numberOfBytes];
      Marshal.Copy(arr.dataBytes, returnData, 0, returnData.Length);

      CommandResponse = new CdiCommandResponse(cidResponse, sta, (ushort)error, returnData);

      return returnData;
    }
    catch (Exception ex)
    {
      throw new CdiDllException("CDI DLL Exception!", ex);
    }
    finally
    {
      if (arr.dataBytes != IntPtr.Zero)
        Marshal.FreeHGlobal(arr.dataBytes);
    }
  }

  /// <summary>
  /// Sends a raw frame and returns the raw reply; exceptions reach the caller unwrapped, as in
  /// WriteParameter.
  /// </summary>
  public byte[] SendTunnel(byte[] frame)
  {
    CheckConnected();

    ByteArray sendArr = new(), receiveArr = new();
    try
    {
      byte cidResponse = 0, sta = 0;
      uint error = 0;

      // A null frame fails on frame.Length before any unmanaged memory is allocated.
      sendArr.dataBytes = Marshal.AllocHGlobal(frame.Length);
      Marshal.Copy(frame, 0, sendArr.dataBytes, frame.Length);
      sendArr.numberOfBytes = (ushort)frame.Length;

      // Reply buffer of 2040 bytes (2048 minus 8); the reply length comes back in
      // receiveArr.numberOfBytes.
      receiveArr.dataBytes = Marshal.AllocHGlobal(2048 - 8);

      _cdiSendTunnel(DeviceHandle, sendArr, ref receiveArr, ref cidResponse, ref sta, ref error);

      CheckForDllErrorCode(error);

      byte[] returnData = new byte[receiveArr.numberOfBytes];
      Marshal.Copy(receiveArr.dataBytes, returnData, 0, returnData.Length);

      CommandResponse = new CdiCommandResponse(cidResponse, sta, (ushort)error, returnData);

      return returnData;
    }
    finally
    {
      // Each buffer is checked on its own, because the send buffer can already be allocated when
      // the receive allocation throws.
      if (sendArr.dataBytes != IntPtr.Zero)
        Marshal.FreeHGlobal(sendArr.dataBytes);

      if (receiveArr.dataBytes != IntPtr.Zero)
        Marshal.FreeHGlobal(receiveArr.dataBytes);
    }
  }

  /// <summary>
  /// Same sequence as SendTunnel, with the same buffer sizes, error check and CommandResponse
  /// handling, but calls the flash export.
  /// </summary>
  public byte[] SendFlash(byte[] frame)
  {
    CheckConnected();

    ByteArray sendArr = new(), receiveArr = new();
    try
    {
      byte cidResponse = 0, sta = 0;
      uint error = 0;

      sendArr.dataBytes = Marshal.AllocHGlobal(frame.Length);
      Marshal.Copy(frame, 0, sendArr.dataBytes, frame.Length);
      sendArr.numberOfBytes = (ushort)frame.Length;

      receiveArr.dataBytes = Marshal.AllocHGlobal(2048 - 8);

      _cdiSendFlash(DeviceHandle, sendArr, ref receiveArr, ref cidResponse, ref sta, ref error);

      CheckForDllErrorCode(error);

      byte[] returnData = new byte[receiveArr.numberOfBytes];
      Marshal.Copy(receiveArr.dataBytes, returnData, 0, returnData.Length);

      CommandResponse = new CdiCommandResponse(cidResponse, sta, (ushort)error, returnData);

      return returnData;
    }
    finally
    {
      if (sendArr.dataBytes != IntPtr.Zero)
        Marshal.FreeHGlobal(sendArr.dataBytes);

      if (receiveArr.dataBytes != IntPtr.Zero)
        Marshal.FreeHGlobal(receiveArr.dataBytes);
    }
  }

  #endregion

  #region Destruction and cleanup

  /// <summary>
  /// Disconnect runs before FreeLibrary because it calls _cdiStop, which lives in the library;
  /// zeroing _libPtr lets later calls, including the finalizer's, skip freeing it again.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void Dispose()
  {
    try
    {
      if (IsConnected)
        Disconnect();
    }
    finally
    {
      // The library is freed even when the stop fails.
      if (_libPtr != IntPtr.Zero)
      {
        FreeLibrary(_libPtr);
        _libPtr = IntPtr.Zero;
      }
    }
  }

  #endregion

  #region Private logic

  /// <summary>
  ///   Initializes the communication
  /// </summary>
  private void Initialize()
  {
    // Once set, the flag stays until Disconnect clears it, so the native init and version calls
    // run once per connection cycle.
    if (IsInitialized) return;

    // The constructor settings reach the native library here; a nonzero return throws and leaves
    // IsInitialized false, so the next Connect tries again.
    uint returnCode = _cdiInitCommunication(ComPort, BaudRate, Timeout, RetryCount, LogEnabled, Dtr, Rts);
    CheckReturnCode(returnCode);

    var versionStr = new StringBuilder(256);
    returnCode = _cdiGetDllVersion(versionStr);
    CheckReturnCode(returnCode);

    // Reached only after both native calls returned zero.
    IsInitialized = true;
  }

  /// <summary>
  /// Zero means success. A code defined in CdiDllErrorCodes throws with its name and hex value; any
  /// other nonzero code throws with its decimal value, e.g. an undefined 5 gives "Error Code: 5".
  /// </summary>
  private static void CheckReturnCode(uint code)
  {
    if (code == 0) return;

    CheckForDllErrorCode(code);

    throw new CdiDllException($"Error Code: {code}");
  }

  /// <summary>
  /// Values that are not defined members of the enum return without throwing, which is how the data
  /// calls go on to store them in CommandResponse.
  /// </summary>
  private static void CheckForDllErrorCode(uint code)
  {
    if (Enum.IsDefined(typeof(CdiDllErrorCodes), code))
      throw new CdiDllException($"CDI DLL Error: {(CdiDllErrorCodes)code} (0x{code:X})");
  }

  private void CheckHandleValid()
  {
    if (!IsHandleValid)
      throw new CdiDllException($"Handle is not valid: {DeviceHandle}");
  }

  private void CheckInitialized()
  {
    if (!IsInitialized)
      throw new CdiDllException("CDI communication is not initialized");
  }

  /// <summary>
  /// Every data call runs this first, so it throws CdiDllException before any unmanaged memory is
  /// allocated unless the handle is nonzero and initialization is complete.
  /// </summary>
  private void CheckConnected()
  {
    CheckHandleValid();
    CheckInitialized();
  }

  #endregion

  #region Declare DLL Functions

  /// <summary>
  /// Module handle from LoadLibrary, zero after Dispose; the delegates below point into this module
  /// and must not be called once it is freed.
  /// </summary>
  private IntPtr _libPtr;
  private readonly CdiInitCommunication _cdiInitCommunication;
  private readonly CdiGetDllVersion _cdiGetDllVersion;
  private readonly CdiRegisterOnDisconnectPhysicalLayer _cdiRegisterOnDisconnectPhysicalLayer;
  private readonly CdiUnregisterOnDisconnectPhysicalLayer _cdiUnregisterOnDisconnectPhysicalLayer;
  private readonly CdiStart _cdiStart;
  private readonly CdiStop _cdiStop;

  private readonly CdiGetParameter _cdiGetParameter;
  private readonly CdiSetParameter _cdiSetParameter;

  private readonly CdiReadParameter _cdiReadParameter;
  private readonly CdiWriteParameter _cdiWriteParameter;

  private readonly CdiSendTunnel _cdiSendTunnel;
  private readonly CdiSendFlash _cdiSendFlash;

  private readonly CdiRegisterCyclicClient _cdiRegisterCyclicClient;

  #endregion
}
