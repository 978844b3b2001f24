using System;

namespace Jalvirio.Watson.CommInterfaces.IOLink
{
    /// <summary>
    /// An IO-Link master or device refused a service.
    /// </summary>
    [Serializable]
    public class IOLinkInterfaceException : CommInterfaceException
    {
        public IOLinkInterfaceException(string message) : base(message)
        {
        }

        public IOLinkInterfaceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
