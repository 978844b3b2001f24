/*
 * The managed side of the TMG USB IO-Link master DLL (TMGIOLUSBIF20.DLL) over the declarations of
 * clsTMGIOLUSBIF20_DLL: the masters found on USB, each with its ports, its last event and its
 * transparent-mode settings. Every call returns the DLL's result as eError: negative values are
 * DLL errors, 0 is OK, small positive values are service results (see TmgErrorCode).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jalvirio.Watson.CommInterfaces.IOLink.TMGIOLUSBIF20
{
    public class clsTMGIOLUSBIF20
    {
        /// <summary>
        /// The DLL's result codes; the values other than OK are those of TmgErrorCode.
        /// </summary>
        public enum eError
        {
            OK = 0
        }

        /// <summary>
        /// Commands of IOL_SetCommand.
        /// </summary>
        public enum eCommand : uint
        {
            FALLBACK = 1
        }

        /// <summary>
        /// Port modes of the port configuration (TargetMode).
        /// </summary>
        public enum eConfiguredMode : byte
        {
            DEACTIVATED = 0,
            IOLINK_OPERATE = 3
        }

        /// <summary>
        /// Bits of the status word that IOL_ReadInputs and IOL_ReadEvent deliver.
        /// </summary>
        private const uint StatusProcessDataValid = 1, StatusEventAvailable = 2;

        private const int EntrySize = 64, MaxEntries = 31;

        /// <summary>
        /// The masters plugged in on USB, each named by the DLL (the name holds its COM port).
        /// </summary>
        public List<clsUSBIOLMaster> GetUSBMaster()
        {
            var list = new clsTMGIOLUSBIF20_DLL.TDeviceIdentification { Entries = new byte[EntrySize * MaxEntries] };
            int count = clsTMGIOLUSBIF20_DLL.IOL_GetUSBDevices(ref list, MaxEntries);
            return Enumerable.Range(0, Math.Max(0, count))
                .Select(i => new clsUSBIOLMaster(Encoding.ASCII.GetString(list.Entries, i * EntrySize, EntrySize).TrimEnd('\0')))
                .ToList();
        }

        public struct TDeviceState
        {
            public bool PDValid;
            public bool EventAvailable;

            internal void Update(uint status)
            {
                PDValid = (status & StatusProcessDataValid) != 0;
                EventAvailable = (status & StatusEventAvailable) != 0;
            }
        }

        public class clsUSBIOLMaster
        {
            internal clsUSBIOLMaster(string name)
            {
                Name = name;
                Port = new[] { new clsPort(this, 0), new clsPort(this, 1) };
                LastEvent = new clsEvent(this);
                Transparent = new clsTransparent(this);
            }

            public string Name { get; }

            /// <summary>
            /// The DLL's handle of the master, 0 before IOL_Create and after IOL_Destroy.
            /// </summary>
            public int Handle { get; private set; }

            public clsPort[] Port { get; }

            public clsEvent LastEvent { get; }

            public clsTransparent Transparent { get; }

            public eError IOL_Create()
            {
                string device = Name;
                int result = clsTMGIOLUSBIF20_DLL.IOL_Create(ref device);
                if (result <= 0)
                    return (eError)(result == 0 ? (int)TmgErrorCode.WrongDevice : result);
                Handle = result;
                return eError.OK;
            }

            public eError IOL_Destroy()
            {
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_Destroy(Handle);
                Handle = 0;
                return result;
            }
        }

        public class clsPort
        {
            private readonly clsUSBIOLMaster master;
            private readonly uint number;

            /// <summary>
            /// Updated from the status word of each IOL_ReadInputs and IOL_ReadEvent.
            /// </summary>
            public TDeviceState DeviceState;

            internal clsPort(clsUSBIOLMaster master, uint number)
            {
                this.master = master;
                this.number = number;
                Configuration = new clsPortConfiguration(this);
                Inputs = new clsProcessData();
            }

            public clsPortConfiguration Configuration { get; }

            public clsProcessData Inputs { get; }

            public eError IOL_SetCommand(eCommand command) =>
                (eError)clsTMGIOLUSBIF20_DLL.IOL_SetCommand(master.Handle, number, (uint)command);

            /// <summary>
            /// Reads an ISDU; data gets the bytes read, error the ISDU error (ErrorCode, AdditionalCode).
            /// </summary>
            public eError IOL_ReadReq(ushort index, byte subIndex, ref byte[] data, ref int error)
            {
                var parameter = new clsTMGIOLUSBIF20_DLL.TParameter { Result = new byte[256], Index = index, SubIndex = subIndex };
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_ReadReq(master.Handle, number, ref parameter);
                data = parameter.Result.Take(parameter.Length).ToArray();
                error = (parameter.ErrorCode << 8) | parameter.AdditionalCode;
                return result;
            }

            /// <summary>
            /// Writes an ISDU; error gets the ISDU error (ErrorCode, AdditionalCode).
            /// </summary>
            public eError IOL_WriteReq(ushort index, byte subIndex, ref byte[] data, ref int error)
            {
                var parameter = new clsTMGIOLUSBIF20_DLL.TParameter
                {
                    Result = data.Concat(new byte[256 - data.Length]).ToArray(), Index = index, SubIndex = subIndex, Length = (byte)data.Length
                };
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_WriteReq(master.Handle, number, ref parameter);
                error = (parameter.ErrorCode << 8) | parameter.AdditionalCode;
                return result;
            }

            public eError IOL_ReadInputs()
            {
                var data = new clsTMGIOLUSBIF20_DLL.TProcessData { ProcessData = new byte[32] };
                uint length = 0, status = 0;
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_ReadInputs(master.Handle, number, ref data, ref length, ref status);
                Inputs.Data = data.ProcessData;
                Inputs.Length = length;
                DeviceState.Update(status);
                return result;
            }

            public class clsPortConfiguration
            {
                private readonly clsPort port;

                internal clsPortConfiguration(clsPort port)
                {
                    this.port = port;
                }

                public eConfiguredMode ConfiguredMode { get; set; }

                /// <summary>
                /// Resets the configuration to a deactivated port; nothing is sent.
                /// </summary>
                public void Clear() => ConfiguredMode = eConfiguredMode.DEACTIVATED;

                /// <summary>
                /// Sends the configuration to the master.
                /// </summary>
                public eError IOL_SetPortConfig()
                {
                    var configuration = new clsTMGIOLUSBIF20_DLL.TPortConfiguration
                    {
                        TargetMode = (byte)ConfiguredMode, FunctionID = new byte[2], VendorID = new byte[2], DeviceID = new byte[3], SerialNumber = new byte[16]
                    };
                    return (eError)clsTMGIOLUSBIF20_DLL.IOL_SetPortConfig(port.master.Handle, port.number, ref configuration);
                }

                /// <summary>
                /// Switches the port off.
                /// </summary>
                public eError Deactivate()
                {
                    Clear();
                    return IOL_SetPortConfig();
                }
            }
        }

        public class clsProcessData
        {
            public byte[] Data { get; internal set; } = new byte[32];

            public uint Length { get; internal set; }
        }

        public class clsEvent
        {
            private readonly clsUSBIOLMaster master;

            internal clsEvent(clsUSBIOLMaster master)
            {
                this.master = master;
            }

            public ushort Number { get; private set; }
            public ushort Port { get; private set; }
            public ushort EventCode { get; private set; }
            public byte Instance { get; private set; }
            public byte Mode { get; private set; }
            public byte Type { get; private set; }
            public bool LocalGenerated { get; private set; }

            /// <summary>
            /// Takes the next event of the master; deviceState gets the status that comes with it.
            /// </summary>
            public eError IOL_ReadEvent(ref TDeviceState deviceState)
            {
                var ioLinkEvent = new clsTMGIOLUSBIF20_DLL.TEvent();
                uint status = 0;
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_ReadEvent(master.Handle, ref ioLinkEvent, ref status);
                Number = ioLinkEvent.Number;
                Port = ioLinkEvent.Port;
                EventCode = ioLinkEvent.EventCode;
                Instance = ioLinkEvent.Instance;
                Mode = ioLinkEvent.Mode;
                Type = ioLinkEvent.Type;
                LocalGenerated = ioLinkEvent.LocalGenerated != 0;
                deviceState.Update(status);
                return result;
            }
        }

        public class clsTransparent
        {
            private readonly clsUSBIOLMaster master;

            internal clsTransparent(clsUSBIOLMaster master)
            {
                this.master = master;
            }

            public uint Baudrate { get; set; }
            public uint InitiateWakeup { get; set; }
            public uint Port { get; set; }
            public byte[] ReturnPattern { get; set; } = new byte[32];
            public uint ReturnPatternLength { get; set; }
            public byte[] StartPattern { get; set; } = new byte[16];
            public uint StartPatternLength { get; set; }
            public uint TMinWait { get; set; }
            public uint TPowerDown1 { get; set; }
            public uint TPowerDown2 { get; set; }
            public uint TransmissionFlags { get; set; }
            public uint TRecover1 { get; set; }
            public uint TWaitReturn { get; set; }
            public uint TWakeup { get; set; }

            /// <summary>
            /// Sends the settings to the master, which then passes the port's data through.
            /// </summary>
            public eError Activate()
            {
                var parameter = new clsTMGIOLUSBIF20_DLL.TTransparentParameter
                {
                    TPowerDown1 = TPowerDown1, TRecover1 = TRecover1, InitiateWakeup = InitiateWakeup, TWakeup = TWakeup,
                    TransmissionFlags = TransmissionFlags, Baudrate = Baudrate, StartPatternLength = StartPatternLength,
                    TMinWait = TMinWait, TWaitReturn = TWaitReturn, ReturnPatternLength = ReturnPatternLength,
                    TPowerDown2 = TPowerDown2, StartPattern = StartPattern, ReturnPattern = ReturnPattern
                };
                return (eError)clsTMGIOLUSBIF20_DLL.IOL_SetTransparentMode(master.Handle, Port, ref parameter);
            }
        }
    }
}
