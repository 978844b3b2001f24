/*
 * Reads the text attached to IO-Link error code and device status enum fields through reflection,
 * and exposes their numeric values. Each lookup finds the enum member by its name, reads the
 * IncidentAttribute or DefinitionAttribute on it and returns the attribute's text. When the
 * attribute is absent, it returns an empty string.
 */
using System.Linq;
using System.Reflection;

namespace Jalvirio.WATSON
{
    public static class IOLinkInterfaceExtension
    {
        /// <summary>
        /// Gets the error incident associated with the provided IO-Link error code.
        /// </summary>
        public static string GetIncident(this IOLinkErrorCode code)
        {
            var type = typeof(IOLinkErrorCode);

            // GetMember uses the name from ToString; a value that matches no named member yields
            // an empty array and so an empty text.
            var memInfo = type.GetMember(code.ToString());
            if (memInfo.Length == 0) return string.Empty;

            var attrs = memInfo[0].GetCustomAttributes(typeof(IncidentAttribute), false);

            // Only the first attribute found is used; its ToString returns the stored text.
            return attrs.Length != 0 ? attrs.First().ToString() : string.Empty;
        }

        /// <summary>
        /// Gets the error description associated with the provided IO-Link error code.
        /// </summary>
        public static string GetDefinition(this IOLinkErrorCode code)
        {
            var type = typeof(IOLinkErrorCode);

            var memInfo = type.GetMember(code.ToString());
            if (memInfo.Length == 0) return string.Empty;

            var attrs = memInfo[0].GetCustomAttributes(typeof(DefinitionAttribute), false);

            return attrs.Length != 0 ? attrs.First().ToString() : string.Empty;
        }

        /// <summary>
        /// Gets the incident and error description associated with the provided IO-Link error code.
        /// </summary>
        public static string GetDescription(this IOLinkErrorCode code)
        {
            // Joins the two parts with a CRLF line break; with neither attribute present, the
            // result is just that line break.
            return GetIncident(code) + "\r\n" + GetDefinition(code);
        }

        /// <summary>
        /// Gets the ushort value of the provided IO-Link error code.
        /// </summary>
        public static ushort GetValue(this IOLinkErrorCode code)
        {
            // Returns the enum's underlying number.
            return (ushort) code;
        }

        /// <summary>
        /// Gets the error description associated with the provided IO-Link device status.
        /// </summary>
        public static string GetDefinition(this IOLinkDeviceStatus status)
        {
            var type = typeof(IOLinkDeviceStatus);

            var memInfo = type.GetMember(status.ToString());

            var attrs = memInfo[0].GetCustomAttributes(typeof(DefinitionAttribute), false);

            return attrs.Length != 0 ? attrs.First().ToString() : string.Empty;
        }

        /// <summary>
        /// Gets the byte value of the provided IO-Link device status.
        /// </summary>
        public static byte GetValue(this IOLinkDeviceStatus status)
        {
            // Returns the enum's underlying byte value.
            return (byte)status;
        }
    }
}
