/*
 * Describes a port by type, instance and channel count; the string constructor parses the type
 * name into PortType and then delegates.
 */
using System;

namespace Jalvirio.WATSON
{
    public class Port : IPort
    {
        public Port(string portType, byte instance, byte channels) : this(MapPortType(portType), instance, channels)
        {
        }

        public Port(PortType portType, byte instance, byte channels)
        {
            Type = portType;
            Instance = instance;
            Channels = channels;
        }
        public PortType Type { get; }

        public byte Instance { get; set; }

        public byte Channels { get; }

        /// <summary>
        /// The interface method forwards to the private static parser.
        /// </summary>
        PortType IPort.MapPortType(string type)
        {
            return MapPortType(type);
        }

        public override string ToString()
        {
            // With Instance 1 and Channels 2, the text is the PortType name followed by ".1.2".
            return Type + "." + Instance + "." + Channels;
        }

        private static PortType MapPortType(string type)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException for an unknown name; it
            // also accepts a numeric string.
            return (PortType)Enum.Parse(typeof(PortType), type);
        }
    }
}
