/*
 * Gives CDI recorder errors an int-based enum whose device members copy the one-byte CdiErrorCodes
 * values by cast, so a device byte converts straight across: CdiErrorCodes.AccInvalidIndex is
 * 0xB0, and (CDIRecorderErrorCodes)(int)0xB0 is EC_AccInvalidIndex. Values that do not fit a byte
 * exist only here: 0xFE for encrypted files, the memory session codes from 0x201 to 0x209, and
 * 0x300. Gaps stay unnamed, so casting 0x202 or 0x203 gives a value with no member, and ToString
 * then prints the number. Changing a value in CdiErrorCodes changes the matching member here with
 * it.
 */
using System;

namespace BRALADOR.Common
{
    /// <summary>
    /// Provides error codes for CDI/Recorder.
    /// </summary>
    public enum CDIRecorderErrorCodes
    {
        /// <summary>
        /// No error.
        /// </summary>
        EC_NoError = 0,
        // Application error 0xA0 - 0xAF
        /// <summary>
        /// Read error.
        /// </summary>
        EC_AppReadError = (int)CdiErrorCodes.AppReadError,
        /// <summary>
        /// Write error.
        /// </summary>
        EC_AppWriteError = (int)CdiErrorCodes.AppWriteError,
        /// <summary>
        /// Internal module failure.
        /// </summary>
        EC_AppModuleFailure = (int)CdiErrorCodes.AppModuleFailure,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        EC_AppReserved3 = (int)CdiErrorCodes.AppReserved3,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        EC_AppReserved4 = (int)CdiErrorCodes.AppReserved4,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        EC_AppReserved5 = (int)CdiErrorCodes.AppReserved5,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        EC_AppReserved6 = (int)CdiErrorCodes.AppReserved6,
        /// <summary>
        /// Device busy.
        /// </summary>
        EC_AppBusy = (int)CdiErrorCodes.AppBusy,
        /// <summary>
        /// Version conflict.
        /// </summary>
        EC_AppVersionConflict = (int)CdiErrorCodes.AppVersionConflict,
        /// <summary>
        /// Feature not supported.
        /// </summary>
        EC_AppFeatureNotSupported = (int)CdiErrorCodes.AppFeatureNotSupported,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        EC_AppUserSpecific10 = (int)CdiErrorCodes.AppUserSpecific10,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        EC_AppUserSpecific11 = (int)CdiErrorCodes.AppUserSpecific11,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        EC_AppUserSpecific12 = (int)CdiErrorCodes.AppUserSpecific12,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        EC_AppUserSpecific13 = (int)CdiErrorCodes.AppUserSpecific13,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        EC_AppUserSpecific14 = (int)CdiErrorCodes.AppUserSpecific14,
        /// <summary>
        /// Internal error or not further specified error.
        /// </summary>
        EC_AppUnknownError = (int)CdiErrorCodes.AppUnknownError,

        // Access error 0xB0 - 0xBF
        /// <summary>
        /// Invalid index.
        /// </summary>
        EC_AccInvalidIndex = (int)CdiErrorCodes.AccInvalidIndex,
        /// <summary>
        /// Write length error.
        /// </summary>
        EC_AccWriteLengthError = (int)CdiErrorCodes.AccWriteLengthError,
        /// <summary>
        /// Access to specified memory slot is denied.
        /// </summary>
        EC_AccInvalidSlot = (int)CdiErrorCodes.AccInvalidSlot,
        /// <summary>
        /// Access type conflicts with previous defined access type.
        /// </summary>
        EC_AccTypeConflict = (int)CdiErrorCodes.AccTypeConflict,
        /// <summary>
        /// Access to specified area is denied.
        /// </summary>
        EC_AccInvalidArea = (int)CdiErrorCodes.AccInvalidArea,
        /// <summary>
        /// State is currently changing -> try again.
        /// For example between parameter operation modes.
        /// </summary>
        EC_AccStateConflict = (int)CdiErrorCodes.AccStateConflict,
        /// <summary>
        /// Access denied due to missing autorization.
        /// </summary>
        EC_AccAccessDenied = (int)CdiErrorCodes.AccAccessDenied,
        /// <summary>
        /// Index out of supported range (local data base only).
        /// </summary>
        EC_AccInvalidRange = (int)CdiErrorCodes.AccInvalidRange,
        /// <summary>
        /// Parameter not supported.
        /// </summary>
        EC_AccInvalidParameter = (int)CdiErrorCodes.AccInvalidParameter,
        /// <summary>
        /// Invalid type.
        /// </summary>
        EC_AccInvalidType = (int)CdiErrorCodes.AccInvalidType,
        EC_AccBackup = (int)CdiErrorCodes.AccBackup,
        /// <summary>
        /// Device specific, see 0xBB.
        /// </summary>
        EC_AccUserSpecific11 = (int)CdiErrorCodes.AccUserSpecific11,
        /// <summary>
        /// Device specific, see 0xBB.
        /// </summary>
        EC_AccUserSpecific12 = (int)CdiErrorCodes.AccUserSpecific12,
        /// <summary>
        /// Device specific, see 0xBB.
        /// </summary>
        EC_AccUserSpecific13 = (int)CdiErrorCodes.AccUserSpecific13,
        /// <summary>
        /// Input too low, for example when trying to write an invalid input.
        /// </summary>
        EC_AccInputTooLow = (int)CdiErrorCodes.AccInputTooLow,
        /// <summary>
        /// Input too high.
        /// </summary>
        EC_AccInputTooHigh = (int)CdiErrorCodes.AccInputTooHigh,

        // Comm error 0xC0 - 0xCF
        /// <summary>
        /// Read constrain conflict.
        /// </summary>
        EC_ResReadConstrainConflict = (int)CdiErrorCodes.ResReadConstrainConflict,
        /// <summary>
        /// Write constrain conflict.
        /// </summary>
        EC_ResWriteConstrainConflict = (int)CdiErrorCodes.ResWriteConstrainConflict,
        /// <summary>
        /// Requested reource is blocked, e.g. by another host.
        /// </summary>
        EC_ResResourceBusy = (int)CdiErrorCodes.ResResourceBusy,
        /// <summary>
        /// Requested reource is not available.
        /// </summary>
        EC_ResResourceUnavailable = (int)CdiErrorCodes.ResResourceUnavailable,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        EC_ResReserved4 = (int)CdiErrorCodes.ResReserved4,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        EC_ResReserved5 = (int)CdiErrorCodes.ResReserved5,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        EC_ResReserved6 = (int)CdiErrorCodes.ResReserved6,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        EC_ResReserved7 = (int)CdiErrorCodes.ResReserved7,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        EC_ResUserSpecific8 = (int)CdiErrorCodes.ResUserSpecific8,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        EC_ResUserSpecific9 = (int)CdiErrorCodes.ResUserSpecific9,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        EC_ResUserSpecific10 = (int)CdiErrorCodes.ResUserSpecific10,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        EC_ResUserSpecific11 = (int)CdiErrorCodes.ResUserSpecific11,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        EC_ResUserSpecific12 = (int)CdiErrorCodes.ResUserSpecific12,
        /// <summary>
        /// Communication error which we are not able to be specified further.
        /// </summary>
        EC_ResCommunicationError = (int)CdiErrorCodes.ResCommunicationError,
        /// <summary>
        /// Check sum error in checksum touchpoint.
        /// </summary>
        EC_ResChecksumError = (int)CdiErrorCodes.ResChecksumError,
        /// <summary>
        /// Communication pack is not initialized.
        /// </summary>
        EC_ResUninitialized = (int)CdiErrorCodes.ResUninitialized,

        /// <summary>
        /// Encrypted file is not allowed to be read or written.
        /// </summary>
        EC_AppEncryption = 0xFE,

        // RSG_MEMORY
        /// <summary>
        /// The command ID is not available.
        /// </summary>
        EC_RSG_MEMORY_WrongCommand = 0x201,
        /// <summary>
        /// Receiving the package information failed.
        /// </summary>
        EC_RSG_MEMORY_NoMoreData = 0x204,
        /// <summary>
        /// The session ID is wrong.
        /// </summary>
        EC_RSG_MEMORY_WrongSessionID = 0x205,
        /// <summary>
        /// The maximum Number of sessions is exceeded.
        /// </summary>
        EC_RSG_MEMORY_NoMoreSessions = 0x206,
        /// <summary>
        /// The session is not opened.
        /// </summary>
        EC_RSG_MEMORY_SessionNotOpened = 0x207,
        /// <summary>
        /// The file is not found
        /// </summary>
        EC_RSG_MEMORY_FileNotFound = 0x208,
        /// <summary>
        /// The SD Card is not available.
        /// </summary>
        EC_RSG_MEMORY_SDNotAvailable = 0x209,

        // RES ONLY
        /// <summary>
        /// The opc-command was not executed, an error code will be provided in the oDi engine
        /// </summary>
        EC_RES_ONLY_OPC_Commands	     = 0x300,
    }
}
