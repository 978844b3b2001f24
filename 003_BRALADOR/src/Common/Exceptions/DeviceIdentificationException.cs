using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BRALADOR.Common.Exceptions
{
    /// <summary>
    /// Custom DeviceIdentification exception class.
    /// </summary>
    [Serializable]
    public class DeviceIdentificationException : Exception
    {
        /// <summary>
        /// Constructor for complete exception.
        /// </summary>
        /// <param name="message"></param>
        public DeviceIdentificationException(string message) : base (message)
        { }
        /// <summary>
        /// Constructor for message and inner exception.
        /// </summary>
        /// <param name="message">Exception message text.</param>
        /// <param name="inner">Inner exception.</param>
        public DeviceIdentificationException(string message, Exception inner) : base (message, inner)
        { }
        /// <summary>
        /// Constructor for serialized exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public DeviceIdentificationException(SerializationInfo info, StreamingContext context) : base (info, context)
        { }
    }
}
