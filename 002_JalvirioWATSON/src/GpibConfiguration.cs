/*
 * Holds the adapter and address bytes for one GPIB connection and exchanges them with the
 * configuration system as string pairs. GetAllProperties writes both values as decimal strings
 * under the keys Adapter and Address. SetProperty and SetProperties parse such strings back, so
 * the two directions round-trip. Clone copies both bytes into a new instance.
 */
using System;
using System.Collections.Generic;
using Jalvirio.WATSON.Quantities;

// ReSharper disable once CheckNamespace
namespace Jalvirio.WATSON
{
    /// <summary>
    ///     Provides the connection configuration for a Gpib device.
    /// </summary>
    public class GpibConfiguration  : ConfigurationBase, ICloneable
    {
        /// <summary>
        ///     Constructs a <see cref="GpibConfiguration"/> with 
        ///     the provided parameters.
        /// </summary>
        /// <param name="adapter">
        ///     The device adapter to which the device is connected.
        /// </param>
        /// <param name="address">
        ///     The device address on its GPIB connection.
        /// </param>
        public GpibConfiguration(byte adapter=default(byte), byte address=default(byte))
        {
            Adapter = adapter;
            Address = address;
        }

        /// <summary>
        ///     Gets the device's GPIB adapter.
        /// </summary>
        public byte Adapter { get; set; }

        /// <summary>
        ///     Gets the device's GPIB address.
        /// </summary>
        public byte Address { get; set; }

        /// <inheritdoc/>
        public override Dictionary<string, string> GetAllProperties()
        {
            // These keys must match the case labels in SetProperty, so a dictionary read out here
            // can be fed straight back in.
            return new Dictionary<string, string>
            {
                {"Adapter", Adapter.ToString()},
                {"Address", Address.ToString()}
            };
        }

        /// <inheritdoc/>
        public override void SetProperty(string key, string value)
        {
            switch (key)
            {
                case "Adapter":
                    // Convert.ToByte throws for text that is not a number or lies outside 0 to
                    // 255, so "256" raises OverflowException; a null string yields 0.
                    Adapter = Convert.ToByte(value);
                    break;
                case "Address":
                    Address = Convert.ToByte(value);
                    break;
                default:
                    // Keys are matched exactly and case-sensitively; any other key throws
                    // ConfigurationException with the key in its message.
                    throw new ConfigurationException(string.Format(Resources.Strings.ConfigurationPropertyNotFoundExceptionMsg, key));
            }
        }

        /// <inheritdoc/>
        public override void SetProperties(Dictionary<string, string> properties)
        {
            // Applies entries one at a time, so when one entry throws, the entries before it are
            // already applied.
            foreach (var prop in properties)
                SetProperty(prop.Key, prop.Value);
        }

        /// <inheritdoc/>
        public object Clone()
        {
            // Both properties are bytes, so the copy shares no state with the original.
            return new GpibConfiguration(Adapter, Address);
        }
    }
}
