/*
 * Translates HART condensed status mapping codes to and from command 231 device status codes
 * through a single four-entry table. The forward direction indexes the table. The reverse
 * direction searches its values, so both directions stay in step when the table changes.
 */
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Jalvirio.WATSON
{
    /// <summary>
    /// Provies helper methods for the HART condensed status mapping codes.
    /// </summary>
    public static class HartCondensedStatusExtensionMethods
    {
        /// <summary>
        /// gets the command 231 device status equivalent to value of this
        /// </summary>
        /// <param name="statusSignal"></param>
        /// <returns>command 231 device status equivalent to value of this enumeration</returns>
        public static HartCommand231DeviceStatusCodes ToCmd231DeviceStatus(this HartCondensedStatusMappingCodes statusSignal)
        {
            // A code not in the table throws KeyNotFoundException.
            return condensedToCmd231[statusSignal];
        }

        /// <summary>
        /// gets the condensed status mapping codes equivalent to value of this
        /// </summary>
        /// <param name="diagStatusSignal"></param>
        /// <returns>condensed status mapping codes equivalent to value of this enumeration</returns>
        public static HartCondensedStatusMappingCodes ToCondensedStatus(this HartCommand231DeviceStatusCodes diagStatusSignal)
        {
            // Each value appears once, so the reverse result is unique; a status not in the table
            // returns default(HartCondensedStatusMappingCodes).
            return condensedToCmd231.FirstOrDefault(diag => diag.Value == diagStatusSignal).Key;
        }

        /// <summary>
        /// Values must stay distinct for the reverse lookup to remain one-to-one.
        /// </summary>
        private static readonly Dictionary<HartCondensedStatusMappingCodes, HartCommand231DeviceStatusCodes> condensedToCmd231 =
            new Dictionary<HartCondensedStatusMappingCodes, HartCommand231DeviceStatusCodes>
            {
                { HartCondensedStatusMappingCodes.NetworkActive, HartCommand231DeviceStatusCodes.ConfigurationChange },
                { HartCondensedStatusMappingCodes.NetworkFailure, HartCommand231DeviceStatusCodes.CommunicationError },
                { HartCondensedStatusMappingCodes.DeviceFailure, HartCommand231DeviceStatusCodes.MalfunctionOccurred },
                { HartCondensedStatusMappingCodes.OK, HartCommand231DeviceStatusCodes.OkIdle }
            };
    }
}
