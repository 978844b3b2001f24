/*
 * Defines CdiDeviceErrorCodess, an int-based copy of the one-byte device codes. EC_NoError is 0,
 * and every other member casts the matching CdiErrorCodes member, covering application codes 0xA0
 * to 0xAF, access codes 0xB0 to 0xBF and communication codes 0xC0 to 0xCF. Because names and
 * values match the device part of CDIRecorderErrorCodes, an (int) cast between the two enums keeps
 * the name for any of these codes. The recorder's extra codes, 0xFE and above, have no member here
 * and stay unnamed after such a cast. A device byte such as 0xC2 becomes EC_ResResourceBusy.
 */
using System;
namespace BRALADOR.Common
{
    /// <summary>
    /// Enum CdiDeviceErrorCodes
    /// </summary>
    public enum CdiDeviceErrorCodess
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
        /// <summary>
        /// Copies CdiErrorCodes.AccBackup (0xBA), which has no summary in any of the three enums.
        /// It sits between EC_AccInvalidType at 0xB9 and EC_AccUserSpecific11 at 0xBB, so with it
        /// the access block 0xB0 to 0xBF has no gap. A device byte of 0xBA cast to this enum
        /// therefore yields a named member rather than a bare number.
        /// </summary>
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
    }
}
