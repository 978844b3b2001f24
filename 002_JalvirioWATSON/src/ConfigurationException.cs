using System;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Thrown when a configuration is given a property it does not have.
    /// </summary>
    [Serializable]
    public class ConfigurationException : Exception
    {
        public ConfigurationException(string message) : base(message)
        {
        }
    }
}
