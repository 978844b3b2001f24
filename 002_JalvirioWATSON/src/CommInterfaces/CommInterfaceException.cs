using System;

namespace Jalvirio.Watson.CommInterfaces
{
    /// <summary>
    /// A failure of a communication interface (CDI client, IO-Link master) that is not the device's own error.
    /// </summary>
    [Serializable]
    public class CommInterfaceException : Exception
    {
        public CommInterfaceException(string message) : base(message)
        {
        }

        public CommInterfaceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
