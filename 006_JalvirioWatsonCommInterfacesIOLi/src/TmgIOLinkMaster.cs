/*
 * Adapts the TMG USB IO-Link master wrapper to IOLinkMasterBase. It uses the master whose DLL name
 * holds the configured COM port, and one of that master's two ports, picked by the IO-Link pin.
 * DoOpenConnection finds and creates the master, sets the port to IO-Link operate and polls ISDU
 * index 0 until the device answers or Timeout passes; reads, writes, process data and events open
 * the connection on demand first. Every DLL result and ISDU error goes through CheckReturnCode,
 * which turns failure codes into IOLinkInterfaceException. StartTransparentMode and the fallback
 * command use _ioLinkMaster and _ioLinkPort directly, so they need an earlier open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Jalvirio.Logging;
using Jalvirio.WATSON;

namespace Jalvirio.Watson.CommInterfaces.IOLink
{
    public readonly struct TransparentModeConfig
    {
        public TransparentModeConfig(uint baudRate, bool initiateWakeUp,
            byte[] returnPattern, byte[] startPattern, uint tMinWait,
            uint tStartPowerDown, uint tReturnPowerDown, TransmissionFlags transmissionFlags,
            uint tRecover, uint tWaitReturn, uint tWakeup) 
        {
            BaudRate = baudRate;
            InitiateWakeUp = initiateWakeUp;
            // Patterns are zero-padded to the fixed 32- and 16-byte buffers the master takes,
            // while the lengths keep the real sizes: a 3-byte start pattern becomes 16 bytes with
            // StartPatternLength 3. A return pattern over 32 bytes or a start pattern over 16
            // gives a negative array size and throws.
            ReturnPattern = returnPattern.Concat(new byte[32 - returnPattern.Length]).ToArray();
            ReturnPatternLength = (byte)returnPattern.Length;
            StartPattern = startPattern.Concat(new byte[16 - startPattern.Length]).ToArray();
            StartPatternLength = (byte)startPattern.Length;
            MinWait = tMinWait;
            StartPowerDown = tStartPowerDown;
            ReturnPowerDown = tReturnPowerDown;
            TransmissionFlags = transmissionFlags;
            Recover = tRecover;
            WaitReturn = tWaitReturn;
            Wakeup = tWakeup;
        }

        /// <summary>
        ///   Transparent Mode Baudrate (4800, 38400 or 230400baud)
        /// </summary>
        public uint BaudRate { get; }

        /// <summary>
        ///   Wake up pulses will be transmitted.
        /// </summary>
        public bool InitiateWakeUp { get; }

        /// <summary>
        ///   Return Pattern
        /// </summary>
        public byte[] ReturnPattern { get; }

        /// <summary>
        ///   Number of Octets of the return pattern (1..32)
        /// </summary>
        public byte ReturnPatternLength { get; }

        /// <summary>
        ///   Start pattern
        /// </summary>
        public byte[] StartPattern { get; }

        /// <summary>
        ///   Number of Octets of the Start Pattern (1..16)
        /// </summary>
        public byte StartPatternLength { get; }

        /// <summary>
        ///   Minimum Timing Distance between Messages.
        /// </summary>
        public uint MinWait { get; }

        /// <summary>
        ///   Power Down Interval on Device Start
        /// </summary>
        public uint StartPowerDown { get; }

        /// <summary>
        ///   Power Down Interval on Device Return
        /// </summary>
        public uint ReturnPowerDown { get; }

        /// <summary>
        ///   Transmission Flags
        /// </summary>
        public TransmissionFlags TransmissionFlags { get; }

        /// <summary>
        ///  Recover Time when the Device is started.
        /// </summary>
        public uint Recover { get; }

        /// <summary>
        ///    Max. Waiting Time to Return to Application Mode
        /// </summary>
        public uint WaitReturn { get; }

        /// <summary>
        /// Wake-up time, passed to the master as TWakeup.
        /// </summary>
        public uint Wakeup { get; }
    }

    public class TmgIOLinkMaster : IOLinkMasterBase
    {
        /// <summary>
        /// Only used to list the masters on USB when the connection opens.
        /// </summary>
        public readonly TMGIOLUSBIF20.clsTMGIOLUSBIF20 _tmgIOLinkModem; 
        /// <summary>
        /// The master matched by COM port; null until DoOpenConnection runs, and still set after a
        /// failed open.
        /// </summary>
        public TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsUSBIOLMaster _ioLinkMaster;
        /// <summary>
        /// Port[0] for Pin4, Port[1] for any other pin; set once IOL_Create has succeeded.
        /// </summary>
        public TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort _ioLinkPort;
        /// <summary>
        /// Set only after the ISDU poll in DoOpenConnection succeeds; cleared by a timeout and by
        /// DoCloseConnection.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// The int is cast to IOLinkPin unchecked, and any value other than Pin4 ends up on port 1.
        /// </summary>
        public TmgIOLinkMaster(int serialPort, int ioLinkPin, uint timeout = 3000, ILogger logger = null) 
            : this(serialPort, (IOLinkPin)ioLinkPin, timeout, logger) {}

        public TmgIOLinkMaster(int serialPort, IOLinkPin ioLinkPin = IOLinkPin.Pin4, uint timeout = 3000, ILogger logger = null) : base(logger: logger)
        {
            SerialPort = serialPort;
            IOLinkPin = ioLinkPin;
            // Milliseconds, 3000 by default; bounds how long DoOpenConnection polls the device.
            Timeout = TimeSpan.FromMilliseconds(timeout);
            _tmgIOLinkModem = new TMGIOLUSBIF20.clsTMGIOLUSBIF20();
        }

        public int SerialPort { get; }
        public IOLinkPin IOLinkPin { get; }
        public TimeSpan Timeout { get; }
        public override bool IsConnectionOpen => _isConnected;

        /// <summary>
        /// The TMG DLL offers no write to direct parameter page 1, so this member and the two below
        /// throw NotSupportedException; the page can still be read through
        /// ReadDirectParameterPage1.
        /// </summary>
        [Obsolete("Write access to Direct Parameter Page 1 is not supported by TMG dll")]
        public int WriteMasterCycleTime(CycleTime time) => throw new NotSupportedException("Write access to Direct Parameter Page 1 is not supported by TMG dll");

        [Obsolete("Write access to Direct Parameter Page 1 is not supported by TMG dll")]
        public int WriteRevisionId(RevisionId revision) => throw new NotSupportedException("Write access to Direct Parameter Page 1 is not supported by TMG dll");

        [Obsolete("Write access to Direct Parameter Page 1 is not supported by TMG dll")]
        public int WriteDeviceId(uint deviceId) => throw new NotSupportedException("Write access to Direct Parameter Page 1 is not supported by TMG dll");

        public void StartTransparentMode(TransparentModeConfig config)
        {
            Logger.InfoCall(config);
            // The port leaves IO-Link operate before the transparent settings are sent to the
            // master.
            _ioLinkPort.Configuration.Deactivate();
            
            _ioLinkMaster.Transparent.Baudrate = config.BaudRate;
            // Convert.ToUInt32 gives 1 for true and 0 for false.
            _ioLinkMaster.Transparent.InitiateWakeup = Convert.ToUInt32(config.InitiateWakeUp);
            // Same port choice as in DoOpenConnection: 0 for Pin4, 1 otherwise.
            _ioLinkMaster.Transparent.Port = (uint)(IOLinkPin == IOLinkPin.Pin4 ? 0 : 1);
            _ioLinkMaster.Transparent.ReturnPattern = config.ReturnPattern;
            _ioLinkMaster.Transparent.ReturnPatternLength = config.ReturnPatternLength;
            _ioLinkMaster.Transparent.StartPattern = config.StartPattern;
            _ioLinkMaster.Transparent.StartPatternLength = config.StartPatternLength;
            _ioLinkMaster.Transparent.TMinWait = config.MinWait;
            _ioLinkMaster.Transparent.TPowerDown1 = config.StartPowerDown;
            _ioLinkMaster.Transparent.TPowerDown2 = config.ReturnPowerDown;
            // Only the low 8 bits of the flags reach the master.
            _ioLinkMaster.Transparent.TransmissionFlags = (byte)config.TransmissionFlags;
            _ioLinkMaster.Transparent.TRecover1 = config.Recover;
            _ioLinkMaster.Transparent.TWaitReturn = config.WaitReturn;
            _ioLinkMaster.Transparent.TWakeup = config.Wakeup;

            // The master takes all the settings in one call; a failing result throws through
            // CheckReturnCode.
            var errCode = _ioLinkMaster.Transparent.Activate();
            CheckReturnCode(errCode);
            Logger.InfoReturn();
        }

        protected override void DoWriteFallbackCommand()
        {
            Logger.DebugCall();
            var errCode = _ioLinkPort.IOL_SetCommand(TMGIOLUSBIF20.clsTMGIOLUSBIF20.eCommand.FALLBACK);
            CheckReturnCode(errCode);
            // Gives the master 100 ms to put the command on the line before the caller goes on.
            Thread.Sleep(TimeSpan.FromMilliseconds(100));
            Logger.Trace("Wait time to make sure that the fallback command has been sent.");
            Logger.DebugReturn(); 
        }

        protected override void DoOpenConnection()
        {
            Logger.DebugCall();
            // A second open does nothing, so the on-demand opens in the Do* members cost nothing
            // once connected.
            if (IsConnectionOpen)
            {
                Logger.Debug("Connection is already open!");
                Logger.DebugReturn();
                return;
            }

            try
            {
                Logger.Debug($"Call: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.GetUSBMaster)}()");
                var ioLinkMasters = _tmgIOLinkModem.GetUSBMaster();
                // Takes the first master whose name contains "COM" plus the port number. Because
                // this is a substring test, port 1 also matches a name holding COM12 when that
                // master is listed first.
                _ioLinkMaster = ioLinkMasters.FirstOrDefault(x => x.Name.Contains($"COM{SerialPort}"));
                Logger.Debug($"Return: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.GetUSBMaster)}()");

                // Caught below, where _ioLinkMaster is still null, so no destroy is attempted.
                if (_ioLinkMaster == null) throw new IOLinkInterfaceException($"No IO-Link master found on COM-Port: {SerialPort}");

                // Stores the DLL handle in the master; a DLL result of 0 is reported as
                // WrongDevice.
                var errCode = _ioLinkMaster.IOL_Create();
                CheckReturnCode(errCode);

                _ioLinkPort = IOLinkPin == IOLinkPin.Pin4 ? _ioLinkMaster.Port[0] : _ioLinkMaster.Port[1];
                // Clear resets the mode to DEACTIVATED, then the mode is raised to IOLINK_OPERATE
                // before the single IOL_SetPortConfig call sends it.
                _ioLinkPort.Configuration.Clear();
                _ioLinkPort.Configuration.ConfiguredMode = TMGIOLUSBIF20.clsTMGIOLUSBIF20.eConfiguredMode.IOLINK_OPERATE;
                var retCode = _ioLinkPort.Configuration.IOL_SetPortConfig();

                CheckReturnCode(retCode);

                // Polls ISDU index 0, subindex 0 every 20 ms until the DLL call returns OK; with
                // the default 3000 ms that is at most about 150 attempts. Only the DLL result is
                // tested, not the ISDU error, and an exception from the read leaves the loop at
                // once through TryCatch.
                var start = DateTime.Now;
                
                while (DateTime.Now - start < Timeout)
                {
                    var dummyData = Array.Empty<byte>();
                    var dummyErrorCode = 0;
                    var result = TryCatch(() => _ioLinkPort.IOL_ReadReq(0, 0, ref dummyData, ref dummyErrorCode));
                    
                    if (!result.Equals(TMGIOLUSBIF20.clsTMGIOLUSBIF20.eError.OK))
                    {
                        Logger.Debug($"Read error in {nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.IOL_ReadReq)}: {result}"); 
                        Thread.Sleep(20);
                    }
                    else
                    {
                        _isConnected = true;
                        return;
                    }
                }

                // The timeout exception is caught just below, which destroys the master and
                // rethrows the exception wrapped in CommInterfaceException.
                _isConnected = false;
                Logger.Error($"Open Connection timed out after {Timeout}");
                throw new IOLinkInterfaceException($"Open Connection timed out after {Timeout}");
            }
            catch (IOLinkInterfaceException exception)
            {
                // The connection never opened, so only the master created above is released.
                _ioLinkMaster?.IOL_Destroy();
                // Callers see CommInterfaceException with the IO-Link error as its InnerException.
                throw new CommInterfaceException("IO-Link Interface Exception", exception);
            }
            catch (Exception exception)
            {
                // The connection never opened, so only the master created above is released.
                _ioLinkMaster?.IOL_Destroy();
                throw new CommInterfaceException("Unexpected Exception", exception);
            }

            Logger.DebugReturn();
        }

        protected override void DoCloseConnection()
        {
            Logger.DebugCall();
            if (!IsConnectionOpen)
            {
                Logger.Debug("Connection is already closed!");
                Logger.DebugReturn();
                return;
            }

            Logger.Debug($"Call: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.clsPortConfiguration)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.clsPortConfiguration.Deactivate)}()");
            _ioLinkPort.Configuration.Deactivate();
            Logger.Debug($"Return: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.clsPortConfiguration)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.clsPortConfiguration.Deactivate)}()");

            Logger.Debug($"Call: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsUSBIOLMaster)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsUSBIOLMaster.IOL_Destroy)}()");
            var errCode = _ioLinkMaster.IOL_Destroy();
            CheckReturnCode(errCode);
            Logger.Debug($"Return: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsUSBIOLMaster)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsUSBIOLMaster.IOL_Destroy)}()");

            _isConnected = false;
            Logger.DebugReturn();
        }

        protected override byte[] DoRead(IOLinkParameterAddress address)
        {
            Logger.DebugCall(address);
            // Opens on demand, so open failures surface here as CommInterfaceException.
            if (!IsConnectionOpen) DoOpenConnection();
            
            var data = Array.Empty<byte>();
            var error = 0;
            Logger.Debug($"Call: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.IOL_ReadReq)}()");
            // On return, data holds the bytes read and error packs the ISDU ErrorCode into the
            // high byte and AdditionalCode into the low byte; for example, 0x80 and 0x11 give
            // 0x8011.
            var errCode = TryCatch(() => _ioLinkPort.IOL_ReadReq(address.Index, address.SubIndex, ref data, ref error));
            Logger.Debug($"Return: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.IOL_ReadReq)}()");
            // ResponseCode changes only when the error value is a defined IOLinkErrorCode;
            // otherwise it keeps its last value.
            ResponseCode = Enum.IsDefined(typeof(IOLinkErrorCode), (ushort)error) ? (IOLinkErrorCode)(ushort)error : ResponseCode;
            // The DLL result is checked first, then the ISDU error; either one throws when it
            // names a failure.
            CheckReturnCode(errCode);
            CheckReturnCode(error);
            
            Logger.DebugReturn(data);
            return data;
        }

        protected override void DoWrite(IOLinkParameterAddress address, byte[] data)
        {
            Logger.DebugCall(address, data);
            if (!IsConnectionOpen) DoOpenConnection();
            
            var error = 0;
            Logger.Debug($"Call: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.IOL_WriteReq)}()");
            // The wrapper pads data to 256 bytes, so more than 256 bytes throws there. This call
            // is not wrapped in TryCatch, so such exceptions reach the caller unwrapped.
            var errCode = _ioLinkPort.IOL_WriteReq(address.Index, address.SubIndex, ref data, ref error);
            Logger.Debug($"Return: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.IOL_WriteReq)}()");
            ResponseCode = Enum.IsDefined(typeof(IOLinkErrorCode), (ushort)error) ? (IOLinkErrorCode)(ushort)error : ResponseCode;
            CheckReturnCode(errCode);
            CheckReturnCode(error);
        }

        protected override byte[] DoReadProcessData()
        {
            Logger.DebugCall();
            if (!IsConnectionOpen) DoOpenConnection();
            
            Logger.Debug($"Call: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.IOL_ReadInputs)}()");
            var errorCode = _ioLinkPort.IOL_ReadInputs();
            Logger.Debug($"Return: {typeof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort)}.{nameof(TMGIOLUSBIF20.clsTMGIOLUSBIF20.clsPort.IOL_ReadInputs)}()");
            // Here ResponseCode is taken from the DLL result, not from an ISDU error.
            ResponseCode = Enum.IsDefined(typeof(IOLinkErrorCode), (ushort)errorCode) ? (IOLinkErrorCode)(ushort)errorCode : ResponseCode;
            CheckReturnCode(errorCode);
            
            // The wrapper's buffer holds 32 bytes, and only the Length bytes the DLL reported are
            // returned.
            var result = _ioLinkPort.Inputs.Data.Take((int)_ioLinkPort.Inputs.Length).ToArray();
            Logger.DebugReturn(result);
            return result;
        }

        protected override bool DoIsProcessDataValid()
        {
            Logger.DebugCall();
            if (!IsConnectionOpen) DoOpenConnection();
            // No device access happens here: the flag comes from the status of the last
            // IOL_ReadInputs or IOL_ReadEvent, and it is false before either has run.
            var result = _ioLinkPort.DeviceState.PDValid;
            Logger.DebugReturn(result);
            return result;
        }

        protected override bool DoIsEventPending()
        {
            Logger.DebugCall();
            if (!IsConnectionOpen) DoOpenConnection();
            var result = _ioLinkPort.DeviceState.EventAvailable;
            Logger.DebugReturn(result);
            return result;
        }

        protected override List<IOLinkEvent> DoReadEvents()
        {
            Logger.DebugCall();
            if (!IsConnectionOpen) DoOpenConnection();
            
            var result = new List<IOLinkEvent>();
            // Each IOL_ReadEvent writes its status into this port's DeviceState, so the loop ends
            // once the master reports no further event. If no earlier read set the flag, the list
            // is empty.
            while (DoIsEventPending())
            {
                var eRet = _ioLinkMaster.LastEvent.IOL_ReadEvent(ref _ioLinkPort.DeviceState);
                CheckReturnCode(eRet);

                var lastEvent = _ioLinkMaster.LastEvent;
                // Rebuilds the qualifier byte with Mode in bits 7-6, Type in bits 5-4,
                // LocalGenerated in bit 3 and Instance in bits 2-0. For example, Mode 2, Type 3,
                // local and Instance 4 give 0x80 | 0x30 | 0x08 | 0x04 = 0xBC.
                var qualifier = new IOLinkEventQualifier((byte)(((byte)lastEvent.Mode << 6) | ((byte)lastEvent.Type << 4) |
                                              (byte)(Convert.ToByte(lastEvent.LocalGenerated) << 3) |
                                              (byte)lastEvent.Instance));
                result.Add(new IOLinkEvent(qualifier, lastEvent.EventCode));
            }
            
            Logger.DebugReturn(result);
            return result;
        }

        /// <summary>
        /// ISDU error values arrive as int and are checked in the same way as DLL results.
        /// </summary>
        private void CheckReturnCode(int code) => CheckReturnCode((TMGIOLUSBIF20.clsTMGIOLUSBIF20.eError)code);
        private void CheckReturnCode(TMGIOLUSBIF20.clsTMGIOLUSBIF20.eError code)
        {
            Logger.Debug($"Call: {this}.{nameof(CheckReturnCode)}({code})");
            // A code whose low 16 bits are zero counts as success.
            if ((ushort)code == 0) return;
            // A code whose low 16 bits name an IOLinkErrorCode throws inside CheckErrorCode, with
            // the IO-Link description.
            if (Enum.IsDefined(typeof(IOLinkErrorCode), (ushort)code)) CheckErrorCode((IOLinkErrorCode)(ushort)code);
            // Negative codes are DLL errors, meaning the command never reached the master.
            if ((int)code < 0)
            {
                var message =
                    $"TMG IO-Link Master DLL Exception, the command has not been transmitted to the IO-Link master: {code} -> {((TmgErrorCode) code).GetDescription()}";
                Logger.Warn(message);
                throw new IOLinkInterfaceException(message);
            }
            
            // Positive codes below 100 are service results the master refused, for example 7 when
            // it is not an IOLinkErrorCode. Codes of 100 and above that are not IOLinkErrorCode
            // values pass without an exception.
            if ((int) code < 100)
            {
                var message =
                    $"TMG IO-Link Master Exception, a service which has been received from the DLL cannot be executed: {code} -> {((TmgErrorCode) code).GetDescription()}";
                Logger.Warn(message);
                throw new IOLinkInterfaceException(message);
            }
            
            Logger.Debug($"Return: {this}.{nameof(CheckReturnCode)}()");
        }

        /// <summary>
        /// Lets IOLinkInterfaceException through unchanged and wraps any other exception in one, so
        /// callers handle a single exception type.
        /// </summary>
        private static T TryCatch<T>(Func<T> func)
        {
            try
            {
                return func.Invoke();
            }
            catch (IOLinkInterfaceException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IOLinkInterfaceException("Unexpected Exception", exception);
            }
        }
    }
    
    internal static class TmgIOLinkMasterExtension
    {
        public static string GetDescription(this TmgErrorCode code)
        {
            var type = typeof(TmgErrorCode);
            // A value with no named member, such as an unlisted number, finds no member and gives
            // an empty string, and so does a member without a DescriptionAttribute.
            var memInfo = type.GetMember(code.ToString());
            if (memInfo.Length == 0) return string.Empty;
            var attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? ((DescriptionAttribute)attributes.First()).Description : string.Empty;
        }
    }
}
