/*
 * Holds serial-port settings and exchanges them with ConfigurationBase's string dictionary.
 * GetAllProperties writes each property with its ToString, and SetProperty parses the same forms
 * back, so a dictionary that is read out can be written back unchanged. Clone copies every field
 * into a new instance through the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Jalvirio.WATSON
{
    public class SerialConfiguration : ConfigurationBase, ICloneable
    {
        /// <summary>
        /// The defaults are port 1, 9600 baud, 8 data bits, one stop bit, DTR and RTS off, a read
        /// timeout of 3500 and a write timeout of 100.
        /// </summary>
        public SerialConfiguration(ushort port = 1, uint baudRate = 9600, byte dataBits = 8, bool dtrEnabled = false, int readTimeout = 3500, bool rtsEnabled = false, StopBits stopBits = StopBits.One, int writeTimeout = 100) : base()
        {
            Port = port;
            BaudRate = baudRate;
            DataBits = dataBits;
            DtrEnable = dtrEnabled;
            ReadTimeout = readTimeout;
            RtsEnable = rtsEnabled;
            StopBits = stopBits;
            WriteTimeout = writeTimeout;
        }

        public ushort Port { get; set; }

        public uint BaudRate { get; set; }

        public byte DataBits { get; set; }

        public bool DtrEnable { get; set; }

        public int ReadTimeout { get; set; }

        public bool RtsEnable { get; set; }

        public StopBits StopBits { get; set; }

        public int WriteTimeout { get; set; }

        public override Dictionary<string, string> GetAllProperties()
        {
            return new Dictionary<string, string>
            {
                { "Port", Port.ToString() },
                { "BaudRate", BaudRate.ToString() },
                { "DataBits", DataBits.ToString() },
                { "DtrEnable", DtrEnable.ToString() },
                { "ReadTimeout", ReadTimeout.ToString() },
                { "RtsEnable", RtsEnable.ToString() },
                { "StopBits", StopBits.ToString() },
                { "WriteTimeout", WriteTimeout.ToString() },
            };
        }

        public override void SetProperty(string key, string value)
        {
            switch (key)
            {
                case "Port":
                    // Convert throws FormatException for a non-number and OverflowException for a
                    // value out of range, for example "70000" for the ushort port.
                    Port = Convert.ToUInt16(value);
                    break;
                case "BaudRate":
                    BaudRate = Convert.ToUInt32(value);
                    break;
                case "DataBits":
                    DataBits = Convert.ToByte(value);
                    break;
                case "DtrEnable":
                    // Convert.ToBoolean accepts "True" or "False" in any case, which matches what
                    // bool.ToString writes.
                    DtrEnable = Convert.ToBoolean(value);
                    break;
                case "ReadTimeout":
                    ReadTimeout = Convert.ToInt32(value);
                    break;
                case "RtsEnable":
                    RtsEnable = Convert.ToBoolean(value);
                    break;
                case "StopBits":
                    // Parses by enum name, as StopBits.ToString writes it, for example "One";
                    // Enum.Parse also accepts a number and throws ArgumentException for an unknown
                    // name.
                    StopBits = (StopBits)Enum.Parse(typeof(StopBits), value);
                    break;
                case "WriteTimeout":
                    WriteTimeout = Convert.ToInt32(value);
                    break;
                default:
                    // Any key outside the eight above throws ConfigurationException.
                    throw new ConfigurationException(string.Format(Resources.Strings.ConfigurationPropertyNotFoundExceptionMsg, key));
            }
        }

        public override void SetProperties(Dictionary<string, string> properties)
        {
            // Entries are applied in dictionary order; when one fails, the earlier ones stay set.
            foreach (KeyValuePair<string, string> entry in properties)
            {
                SetProperty(entry.Key, entry.Value);
            }
        }

        public object Clone()
        {
            return new SerialConfiguration(Port, BaudRate, DataBits, DtrEnable, ReadTimeout, RtsEnable, StopBits, WriteTimeout);
        }
    }
}
