/*
 * Stores a device interface's named settings in a string-to-object dictionary and raises a
 * property-change notification when the dictionary is replaced. XML serialization goes through
 * IXmlSerializable: WriteXml writes each value as a KV element, or as a nested Configuration, and
 * ReadXml rebuilds the dictionary from those elements. ToString gives a one-line summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRALADOR.Models.Baseclasses;

namespace BRALADOR.Models.CommInterface
{
    [Serializable]
    public class Configuration : ModelBase, IXmlSerializable
    {
        public Configuration()
        {
            ConfigProperties = new Dictionary<string,object>();
        }

        public Configuration(Dictionary<string,object> config)
        {
            // Keeps the caller's dictionary instance, so later changes made through either
            // reference are seen by both.
            ConfigProperties = config;
        }

        /// <summary>
        /// This dictionary holds the actual configuration name (the key)
        /// and the value associated with it.
        /// </summary>
        private Dictionary<string,object> configProperties;
        public Dictionary<string,object> ConfigProperties
        {
            get => configProperties;
            set
            {
                configProperties = value;
                OnPropertyChanged("ConfigProperties");
            }
        }

        public override string ToString()
        {
            // Each value's own ToString is used, so a nested Configuration shows as nested braces,
            // for example {Port=COM1,Config={Baud=9600}}.
            return "{" + string.Join(",", ConfigProperties.Select(x => x.Key.ToString() + "=" + x.Value.ToString())) + "}";
        }

        /// <summary>
        /// A copy with its own dictionary of the same values.
        /// </summary>
        public override object Clone()
        {
            var clone = (Configuration)MemberwiseClone();
            clone.configProperties = new Dictionary<string, object>(configProperties);
            return clone;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            bool isEmpty = reader.IsEmptyElement;
            // The Prefix attribute must be read before Read() moves the reader past the start
            // element.
            Prefix = reader.GetAttribute("Prefix");
            reader.Read();
            if (isEmpty)
            {
                return;
            }
            while (reader.Name == "KV")		//KeyValuePair
            {
                // Entries are added to the current dictionary, so a duplicate key makes
                // Dictionary.Add throw.
                ConfigProperties.Add(reader.GetAttribute("Key"), reader.ReadElementString());
                // A nested Configuration element, as WriteXml writes it, is only checked for right
                // after a KV element; it is kept under the key "Configuration".
                if (reader.Name == "Configuration" && reader.IsStartElement())
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                    Configuration value = (Configuration)serializer.Deserialize(reader);
                    ConfigProperties.Add("Configuration", value);
                }
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // An empty dictionary writes nothing, not even Prefix.
            if (ConfigProperties.Count != 0)
            {
                writer.WriteAttributeString("Prefix", Prefix);
                foreach (KeyValuePair<string, object> kvp in ConfigProperties)
                {
                    // Only an exact Configuration type takes this branch, and its key is not
                    // written.
                    if(kvp.Value.GetType() == typeof(Configuration))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                        serializer.Serialize(writer, kvp.Value);
                    }
                    else
                    {
                        writer.WriteStartElement("KV");
                        writer.WriteAttributeString("Key", kvp.Key);
                        writer.WriteString(kvp.Value.ToString());
                        writer.WriteEndElement();
                    }
                }
            }
        }      
    }
}
