using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Custom Connection exception class.
    /// </summary>
    [Serializable]
    public class ConnectionException : Exception
    {
        /// <summary>
        /// Constructor for complete exception.
        /// </summary>
        /// <param name="message"></param>
        public ConnectionException(string message) : base (message)
        { }
        /// <summary>
        /// Constructor for message and inner exception.
        /// </summary>
        /// <param name="message">Exception message text.</param>
        /// <param name="inner">Inner exception.</param>
        public ConnectionException(string message, Exception inner) : base (message, inner)
        { }
        /// <summary>
        /// Constructor for serialized exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ConnectionException(SerializationInfo info, StreamingContext context) : base (info, context)
        { }
    }
}
