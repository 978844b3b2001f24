/*
 * Declares the managed side of a native IO-Link USB interface library: packed structs that mirror
 * its native records, and P/Invoke entry points that all bind to TMGIOLUSBIF20.DLL. A device is
 * opened by name through IOL_Create, and most other calls take an int Handle, with port-specific
 * calls adding a uint Port. Every call returns an int, and results come back through ref
 * parameters that the native code may overwrite. Every struct uses sequential layout with Pack =
 * 1, so fields sit back to back with no padding. Every fixed array field must be allocated at its
 * SizeConst length before its struct is passed.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalvirio.Watson.CommInterfaces.IOLink.TMGIOLUSBIF20
{
    /// <summary>
    /// Has no instance state; every member is a static extern declaration or a nested struct.
    /// </summary>
    internal class clsTMGIOLUSBIF20_DLL
    {
        /// <summary>
        /// Packed to 13 bytes: three status bytes, a 4-byte int and a 4-byte uint, then two more
        /// bytes. Without Pack = 1 the int would be aligned from offset 3 to offset 4, and the size
        /// and offsets would no longer match this packed form.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TBLOBStatus
        {
            public byte executedState;
            public byte errorCode;
            public byte additionalCode;
            public int dllReturnValue;
            public uint Position;
            public byte PercentComplete;
            public byte nextState;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TCustomerData
        {

            /// <summary>
            /// Exactly 16 bytes inline; allocate Data with 16 elements to match SizeConst before
            /// passing the struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TDeviceIdentification
        {

            /// <summary>
            /// A single flat buffer of 64 * 31 = 1984 bytes. IOL_GetUSBDevices receives it by
            /// reference together with a separate entry count, and nothing here splits it into
            /// entries.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64 * 31)]
            public byte[] Entries;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TDllInfo
        {

            /// <summary>
            /// With no CharSet on the layout, char arrays marshal as one-byte ANSI characters, so
            /// this struct is 60 bytes. new string(Build) keeps any trailing NUL characters, so
            /// they must be trimmed when showing the text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] Build;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] Datum;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] Version;
        }

        /// <summary>
        /// 11 bytes: three ushorts take offsets 0 to 5, followed by five single bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TEvent
        {
            public ushort Number;
            public ushort Port;
            public ushort EventCode;
            public byte Instance;
            public byte Mode;
            public byte Type;
            public byte PDValid;
            public byte LocalGenerated;
        }

        /// <summary>
        /// 25 bytes in all: the two ints sit at offsets 3 and 7, nextState at 11, and the nested
        /// 13-byte TBLOBStatus is laid inline from offset 12.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TFWUpdateState
        {
            public byte executedState;
            public byte errorCode;
            public byte additionalCode;
            public int dllReturnValue;
            public int blobReturnValue;
            public byte nextState;
            public TBLOBStatus BlobStatus;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TFwUpdateInfo
        {
            public ushort vendorID;
            public byte fwPasswordRequired;

            /// <summary>
            /// 32 * 2 + 1 = 65 one-byte characters, stored inline in the struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32 * 2 + 1)]
            public char[] hwKey;
            public uint pFirmware;
            public uint fwLength;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct THardwareInfo
        {
            public uint InfoVersion;
            public uint PowerSource;
            public uint PowerLevel;
        }

        /// <summary>
        /// VBByRefStr passes Device as a writable ANSI buffer and copies any change the native side
        /// makes back into the caller's string. SetLastError = true on each import means
        /// Marshal.GetLastWin32Error can be read straight after a call.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_Create", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_Create([MarshalAs(UnmanagedType.VBByRefStr)] ref string Device);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_Destroy", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_Destroy(int Handle);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_SetPortConfig", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_SetPortConfig(int Handle, uint Port, ref TPortConfiguration pPortConfig);

        /// <summary>
        /// 29 bytes: a 10-byte and a 16-byte array, then three status bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TInfoEx
        {

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] COM;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] DirectParameterPage;
            public byte ActualMode;
            public byte DeviceStatus;
            public byte CurrentBaudrate;
        }

        /// <summary>
        /// OnlyStatus uses the default bool marshaling for P/Invoke, a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_GetModeEx", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_GetModeEx(int Handle, uint Port, ref TInfoEx pInfo, bool OnlyStatus);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_SetCommand", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_SetCommand(int Handle, uint Port, uint Command);

        /// <summary>
        /// 19 bytes: a 13-character ANSI Version array followed by six single-byte version fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMasterInfo
        {

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public char[] Version;
            public byte Major;
            public byte Minor;
            public byte Build;
            public byte MajorRevisionIOLStack;
            public byte MinorRevisionIOLStack;
            public byte BuildRevisionIOLStack;
        }

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_GetMasterInfo", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_GetMasterInfo(int Handle, ref TMasterInfo pMasterInfo);

        /// <summary>
        /// Takes no Handle, so it needs no device to be opened first.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_GetDLLInfo", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_GetDLLInfo(ref TDllInfo DllInfo);

        /// <summary>
        /// 262 bytes: the 256-byte Result buffer comes first, then a ushort and four bytes.
        /// IOL_ReadReq and IOL_WriteReq both pass this struct by ref, so the native side may write
        /// back into any field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TParameter
        {

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] Result;
            public ushort Index;
            public byte SubIndex;
            public byte Length;
            public byte ErrorCode;
            public byte AdditionalCode;
        }

        /// <summary>
        /// 31 bytes. For example, FunctionID starts at offset 5, VendorID at 8, DeviceID at 10 and
        /// SerialNumber at 13, and the two length bytes sit at 29 and 30.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPortConfiguration
        {
            public byte PortModeDetails;
            public byte TargetMode;
            public byte CRID;
            public byte DSConfigure;
            public byte Synchronisation;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] FunctionID;
            public byte InspectionLevel;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] VendorID;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] DeviceID;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;
            public byte InputLength;
            public byte OutputLength;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TProcessData
        {

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ProcessData;
        }

        /// <summary>
        /// 32 * 18 = 576 bytes, against 32 bytes in TProcessData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TProcessDataAll
        {

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32 * 18)]
            public byte[] ProcessData;
        }

        /// <summary>
        /// Length and Status are passed by ref so the native call can update the caller's
        /// variables.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_ReadOutputs", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_ReadOutputs(int Handle, uint Port, ref TProcessData pData, ref uint Length, ref uint Status);

        /// <summary>
        /// This binds to the same native IOL_ReadInputs entry point as IOL_ReadInputs below. It
        /// differs only in passing a 576-byte buffer instead of a 32-byte one. The native side gets
        /// only a pointer, so the larger buffer is needed whenever more than 32 bytes may come
        /// back.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_ReadInputs", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_ReadAllInputs(int Handle, uint Port, ref TProcessDataAll pData, ref uint Length, ref uint Status);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_ReadInputs", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_ReadInputs(int Handle, uint Port, ref TProcessData pData, ref uint Length, ref uint Status);

        /// <summary>
        /// Length is passed by value here, unlike the reads, so the caller states how many bytes of
        /// the 32-byte buffer to send.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_WriteOutputs", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_WriteOutputs(int Handle, uint Port, ref TProcessData pData, uint Length);

        /// <summary>
        /// Aliases the native IOL_WriteOutputs entry point with the 576-byte buffer type. The
        /// Length argument is the caller's only size hint.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_WriteOutputs", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_WriteAllOutputs(int Handle, uint Port, ref TProcessDataAll pData, uint Length);

        /// <summary>
        /// Combines a write and a read in one call. The outgoing buffer takes its length by value,
        /// while the incoming buffer's length and Status are passed by ref and may be updated.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_TransferProcessData", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_TransferProcessData(int Handle, uint Port, ref TProcessData pDataOut, uint LengthOut, ref TProcessData pDataIn, ref uint LengthIn, ref uint Status);

        /// <summary>
        /// The file name goes out as a writable ANSI buffer, and the sample time is passed by ref,
        /// so both caller variables may change.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_StartDataLogging", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_StartDataLogging(int Handle, uint Port, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pFileName, ref uint pSampleTimeMs);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_StopDataLogging", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_StopDataLogging(int Handle);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_ReadReq", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_ReadReq(int Handle, uint Port, ref TParameter pParameter);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_WriteReq", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_WriteReq(int Handle, uint Port, ref TParameter pParameter);

        /// <summary>
        /// Takes no Port, so the port an event belongs to comes back in TEvent.Port. TmgErrorCode
        /// names -8 for a read when no event is present.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_ReadEvent", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_ReadEvent(int Handle, ref TEvent pEvent, ref uint Status);

        /// <summary>
        /// MaxNumberOfEntries is a separate count from the fixed 1984-byte buffer.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_GetUSBDevices", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_GetUSBDevices(ref TDeviceIdentification pDeviceList, int MaxNumberOfEntries);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_DS_Command", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_DS_Command(int Handle, uint Port, uint DSCommand);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_GetHWInfo", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_GetHWInfo(int Handle, ref THardwareInfo Info);

        /// <summary>
        /// 92 bytes: eleven 4-byte uints (44 bytes), then a 16-byte and a 32-byte pattern array.
        /// TransmissionFlags is a uint here, so a byte-sized flag value needs a widening cast.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TTransparentParameter
        {
            public uint TPowerDown1;
            public uint TRecover1;
            public uint InitiateWakeup;
            public uint TWakeup;
            public uint TransmissionFlags;
            public uint Baudrate;
            public uint StartPatternLength;
            public uint TMinWait;
            public uint TWaitReturn;
            public uint ReturnPatternLength;
            public uint TPowerDown2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] StartPattern;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ReturnPattern;
        }

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_SetTransparentMode", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_SetTransparentMode(int Handle, ref TTransparentParameter pParameter);

        /// <summary>
        /// Overloads the previous declaration by adding Port, and binds to the separate native
        /// IOL_SetTransparentModeExt entry point.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_SetTransparentModeExt", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_SetTransparentMode(int Handle, uint Port, ref TTransparentParameter pParameter);

        /// <summary>
        /// IOL_SetCustomerData and IOL_GetCustomerData share the same 16-byte TCustomerData layout.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_SetCustomerData", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_SetCustomerData(int Handle, ref TCustomerData pCustomerData);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_GetCustomerData", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_GetCustomerData(int Handle, ref TCustomerData pCustomerData);

        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_FwUpdateStart", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_FwUpdateStart(int Handle, uint Port, ref TFwUpdateInfo pFwUpdateInfo);

        /// <summary>
        /// Unlike IOL_FwUpdateStart, this passes a file name as a writable ANSI buffer and also
        /// takes a TFWUpdateState by ref.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_FwUpdateStartByMetafile", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_FwUpdateStartByMetafile(int Handle, uint Port, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Filename, ref TFwUpdateInfo FwUpdateInfo, ref TFWUpdateState pFWUpdateState);

        /// <summary>
        /// The password is passed through a writable ANSI buffer. The shared TFWUpdateState, with
        /// its nested TBLOBStatus, is passed by ref.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_FwUpdateContinue", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_FwUpdateContinue(int Handle, uint Port, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Password, ref TFWUpdateState FWUpdateState);

        /// <summary>
        /// Takes no Port, only the handle and the update state struct.
        /// </summary>
        [DllImport("TMGIOLUSBIF20.DLL", EntryPoint = "IOL_FwUpdateAbort", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int IOL_FwUpdateAbort(int Handle, ref TFWUpdateState pUpdateState);
    }
}
