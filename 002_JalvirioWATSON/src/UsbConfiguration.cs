/*
 * Holds USB device selection data and exchanges it with ConfigurationBase's string dictionary.
 * Port is written in decimal, the two IDs in hex and the text fields as they are, so
 * GetAllProperties output fed back into SetProperties gives the same values. Clone rebuilds the
 * instance through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;

namespace Jalvirio.WATSON
{
    public class UsbConfiguration : ConfigurationBase, ICloneable
    {
        /// <summary>
        /// The defaults leave Port and both IDs at zero and the text fields null.
        /// </summary>
        public UsbConfiguration(byte port = 0, string description = null, ushort vendorId = 0, ushort modelNumber = 0, string serialNumber = null) : base()
        {
            Port = port;
            Description = description;
            VendorId = vendorId;
            ModelNumber = modelNumber;
            SerialNumber = serialNumber;
        }

        public byte Port { get; set; }

        public string Description { get; set; }

        public ushort VendorId { get; set; }

        public ushort ModelNumber { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// The IDs print as "0x" followed by four uppercase hex digits, for example VendorId 256
        /// gives "0x0100"; the Description and SerialNumber entries may be null.
        /// </summary>
        public override Dictionary<string, string> GetAllProperties()
        {
            return new Dictionary<string, string>
            {
                { "Port", Port.ToString() },
                { "Description", Description },
                { "VendorId", "0x" + VendorId.ToString("X4") },
                { "ModelNumber", "0x" + ModelNumber.ToString("X4") },
                { "SerialNumber", SerialNumber },
            };
        }

        public override void SetProperty(string key, string value)
        {
            switch (key)
            {
                case "Port":
                    // Decimal from 0 to 255; Convert throws FormatException or OverflowException
                    // otherwise.
                    Port = Convert.ToByte(value);
                    break;
                case "Description":
                    Description = value;
                    break;
                case "VendorId":
                    // Always parsed as hex, with or without "0x", so "0100" means 256;
                    // GetAllProperties writes hex too, so a value read out and written back stays.
                    VendorId = ushort.Parse(value.Replace("0x", ""), NumberStyles.AllowHexSpecifier);
                    break;
                case "ModelNumber":
                    // Read as hex like VendorId, so a value above FFFF throws OverflowException.
                    ModelNumber = ushort.Parse(value.Replace("0x", ""), NumberStyles.AllowHexSpecifier);
                    break;
                case "SerialNumber":
                    SerialNumber = value;
                    break;
                default:
                    // Any key outside the five above throws ConfigurationException.
                    throw new ConfigurationException(string.Format(Resources.Strings.ConfigurationPropertyNotFoundExceptionMsg, key));
            }
        }

        public override void SetProperties(Dictionary<string, string> properties)
        {
            // Entries are applied in dictionary order; a failing entry leaves the earlier ones
            // applied.
            foreach (KeyValuePair<string, string> entry in properties)
            {
                SetProperty(entry.Key, entry.Value);
            }
        }

        public object Clone()
        {
            return new UsbConfiguration(Port, Description, VendorId, ModelNumber, SerialNumber);
        }
    }
}
