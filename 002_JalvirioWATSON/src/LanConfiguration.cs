/*
 * Holds an IPv4 address, subnet mask and gateway as byte arrays, plus a port, and exchanges them
 * as text through ConfigurationBase's property dictionary. Both constructors and SetProperty parse
 * dotted text the same way, and GetAllProperties joins with dots, so a dictionary that is read out
 * and written back gives the same values. Clone builds a new instance through the byte-array
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalvirio.WATSON
{
    public class LanConfiguration : ConfigurationBase, ICloneable
    {
        /// <summary>
        /// A null array is replaced with the same defaults the string constructor uses; arrays
        /// passed in are kept as given, not copied.
        /// </summary>
        public LanConfiguration(byte[] ipAddress, byte[] subnetMask, byte[] gatewayAddress, ushort port = 80)
        {
            IPAddress = ipAddress ?? new byte[] { 192, 168, 99, 2 };
            SubnetMask = subnetMask ?? new byte[] { 255, 255, 255, 0 };
            GatewayAddress = gatewayAddress ?? new byte[] { 192, 168, 99, 1 };
            Port = port;
        }

        public LanConfiguration(string ipAddress = "192.168.99.2", string subnetMask = "255.255.255.0", string gatewayAddress = "192.168.99.1", string port = "80")
        {
            IPAddress = ipAddress.Split('.').Select(s => Convert.ToByte(s)).ToArray();
            SubnetMask = subnetMask.Split('.').Select(s => Convert.ToByte(s)).ToArray();
            GatewayAddress = gatewayAddress.Split('.').Select(s => Convert.ToByte(s)).ToArray();
            Port = Convert.ToUInt16(port);
        }

        public byte[] IPAddress { get; set; }

        public byte[] SubnetMask { get; set; }

        public byte[] GatewayAddress { get; set; }

        public ushort Port { get; set; }

        public override Dictionary<string, string> GetAllProperties()
        {
            return new Dictionary<string, string>
            {
                { "IPAddress", string.Join(".", IPAddress) },
                { "SubnetMask", string.Join(".", SubnetMask) },
                { "GatewayAddress", string.Join(".", GatewayAddress) },
                { "Port", Port.ToString() },
            };
        }

        /// <summary>
        /// Keys must match case exactly and are the ones GetAllProperties writes; any other key
        /// throws ConfigurationException.
        /// </summary>
        public override void SetProperty(string key, string value)
        {
            switch (key)
            {
                case "IPAddress":
                    IPAddress = value.Split('.').Select(s => Convert.ToByte(s)).ToArray();
                    break;
                case "SubnetMask":
                    SubnetMask = value.Split('.').Select(s => Convert.ToByte(s)).ToArray();
                    break;
                case "GatewayAddress":
                    GatewayAddress = value.Split('.').Select(s => Convert.ToByte(s)).ToArray();
                    break;
                case "Port":
                    Port = Convert.ToUInt16(value);
                    break;
                default:
                    throw new ConfigurationException(string.Format(Resources.Strings.ConfigurationPropertyNotFoundExceptionMsg, key));
            }
        }

        /// <summary>
        /// Entries are applied in dictionary order; if one throws, the ones before it stay applied.
        /// </summary>
        public override void SetProperties(Dictionary<string, string> properties)
        {
            foreach (KeyValuePair<string, string> entry in properties)
            {
                SetProperty(entry.Key, entry.Value);
            }
        }

        public object Clone()
        {
            // The clone holds the same array objects, so changing an element in one shows in the
            // other, while assigning a new array to a property does not.
            return new LanConfiguration(IPAddress, SubnetMask, GatewayAddress, Port);
        }
    }
}
