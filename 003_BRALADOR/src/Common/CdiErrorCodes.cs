/*
 * Defines the one-byte CDI error codes, grouped by the high hex digit: 0xA_ for application
 * errors, 0xB_ for access errors and 0xC_ for communication and resource errors, with 0x00 for no
 * error. The low digit picks the member, so 0xB6 is entry 6 of the access group, AccAccessDenied.
 * CDIRecorderErrorCodes and CdiDeviceErrorCodess cast these members to int for their own values,
 * so this enum is the single source of those numbers and a change here moves them too. The byte
 * base type caps every code at 0xFF. A byte outside the named ranges, such as 0x50, still casts
 * but has no name.
 */
using System;

namespace BRALADOR.Common
{
    /// <summary>
    /// Enum CdiErrorCodes
    /// </summary>
    public enum CdiErrorCodes : byte
    {
        /// <summary>
        /// No error.
        /// </summary>
        NoError = 0x00,

        // Application error 0xA0 - 0xAF
        /// <summary>
        /// Read error.
        /// </summary>
        AppReadError = 0xA0,
        /// <summary>
        /// Write error.
        /// </summary>
        AppWriteError = 0xA1,
        /// <summary>
        /// Internal module failure.
        /// </summary>
        AppModuleFailure = 0xA2,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        AppReserved3 = 0xA3,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        AppReserved4 = 0xA4,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        AppReserved5 = 0xA5,
        /// <summary>
        /// Reserved byte, see 0xA3.
        /// </summary>
        AppReserved6 = 0xA6,
        /// <summary>
        /// Device busy.
        /// </summary>
        AppBusy = 0xA7,
        /// <summary>
        /// Version conflict.
        /// </summary>
        AppVersionConflict = 0xA8,
        /// <summary>
        /// Feature not supported.
        /// </summary>
        AppFeatureNotSupported = 0xA9,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        AppUserSpecific10 = 0xAA,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        AppUserSpecific11 = 0xAB,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        AppUserSpecific12 = 0xAC,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        AppUserSpecific13 = 0xAD,
        /// <summary>
        /// Device specific, see 0xAA.
        /// </summary>
        AppUserSpecific14 = 0xAE,
        /// <summary>
        /// Internal error or not further specified error.
        /// </summary>
        AppUnknownError = 0xAF,

        // Access error 0xB0 - 0xBF
        /// <summary>
        /// Invalid index.
        /// </summary>
        AccInvalidIndex = 0xB0,
        /// <summary>
        /// Write length error.
        /// </summary>
        AccWriteLengthError = 0xB1,
        /// <summary>
        /// Access to specified memory slot is denied.
        /// </summary>
        AccInvalidSlot = 0xB2,
        /// <summary>
        /// Access type conflicts with previous defined access type.
        /// </summary>
        AccTypeConflict = 0xB3,
        /// <summary>
        /// Access to specified area is denied.
        /// </summary>
        AccInvalidArea = 0xB4,
        /// <summary>
        /// State is currently changing -> try again.
        /// For example between parameter operation modes.
        /// </summary>
        AccStateConflict = 0xB5,
        /// <summary>
        /// Access denied due to missing autorization.
        /// </summary>
        AccAccessDenied = 0xB6,
        /// <summary>
        /// Index out of supported range (local data base only).
        /// </summary>
        AccInvalidRange = 0xB7,
        /// <summary>
        /// Parameter not supported.
        /// </summary>
        AccInvalidParameter = 0xB8,
        /// <summary>
        /// Invalid type.
        /// </summary>
        AccInvalidType = 0xB9,
        /// <summary>
        /// 0xBA is the one access code without a summary; the recorder and device enums copy it
        /// through EC_AccBackup. Keeping it gives every byte from 0xB0 to 0xBF a name, so
        /// Enum.IsDefined is true across the whole access block.
        /// </summary>
        AccBackup = 0xBA,
        /// <summary>
        /// Device specific, see 0xBB.
        /// </summary>
        AccUserSpecific11 = 0xBB,
        /// <summary>
        /// Device specific, see 0xBB.
        /// </summary>
        AccUserSpecific12 = 0xBC,
        /// <summary>
        /// Device specific, see 0xBB.
        /// </summary>
        AccUserSpecific13 = 0xBD,
        /// <summary>
        /// Input too low, for example when trying to write an invalid input.
        /// </summary>
        AccInputTooLow = 0xBE,
        /// <summary>
        /// Input too high.
        /// </summary>
        AccInputTooHigh = 0xBF,

        // Comm error 0xC0 - 0xCF
        /// <summary>
        /// Read constrain conflict.
        /// </summary>
        ResReadConstrainConflict = 0xC0,
        /// <summary>
        /// Write constrain conflict.
        /// </summary>
        ResWriteConstrainConflict = 0xC1,
        /// <summary>
        /// Requested reource is blocked, e.g. by another host.
        /// </summary>
        ResResourceBusy = 0xC2,
        /// <summary>
        /// Requested reource is not available.
        /// </summary>
        ResResourceUnavailable = 0xC3,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        ResReserved4 = 0xC4,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        ResReserved5 = 0xC5,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        ResReserved6 = 0xC6,
        /// <summary>
        /// Reserved byte, see 0xC4.
        /// </summary>
        ResReserved7 = 0xC7,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        ResUserSpecific8 = 0xC8,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        ResUserSpecific9 = 0xC9,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        ResUserSpecific10 = 0xCA,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        ResUserSpecific11 = 0xCB,
        /// <summary>
        /// Device specific, see 0xC8.
        /// </summary>
        ResUserSpecific12 = 0xCC,
        /// <summary>
        /// Communication error which we are not able to be specified further.
        /// </summary>
        ResCommunicationError = 0xCD,
        /// <summary>
        /// Check sum error in checksum touchpoint.
        /// </summary>
        ResChecksumError = 0xCE,
        /// <summary>
        /// Communication pack is not initialized.
        /// </summary>
        ResUninitialized = 0xCF,
    }
}
