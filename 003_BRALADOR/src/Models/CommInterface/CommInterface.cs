/*
 * Holds a communication interface's name, prefix, Uid and Configuration, raising a change
 * notification when Configuration or Uid is set, and reads and writes itself as XML. WriteXml
 * writes Name, Prefix and Uid as attributes and then passes Configuration to Common.XmlSerializer.
 * ReadXml reads those same attribute names and then deserializes a Configuration element, so the
 * two methods must stay in step. Every constructor creates a new Configuration.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace BRALADOR.Models.CommInterface
{
    [Serializable]
    public class CommInterface : BRALADOR.Models.Baseclasses.ModelBase, IXmlSerializable
    {
        private string uid;
        private Configuration configuration;

        public Configuration Configuration { get => configuration; set
            {
                configuration = value;
                OnPropertyChanged(nameof(Configuration));
            } }

        public string Uid { get => uid; set { uid = value; OnPropertyChanged(nameof(Uid)); } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommInterface() {
            // This constructor sets no Name, Prefix or Uid.
            Configuration = new Configuration();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommInterface(string name)
        {
            this.Name = name;
            // The one-argument constructor always uses the prefix "BRALADOR".
            Prefix = "BRALADOR";
            Configuration = new Configuration();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommInterface(string name, string prefix, string location) : base(location)
        {
            this.Name = name;
            this.Prefix = prefix;
            Configuration = new Configuration();
        }

        public override object Clone()
        {
            var clone = (CommInterface)MemberwiseClone();
            clone.configuration = (Configuration)configuration?.Clone();
            return clone;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Xml.Schema.XmlSchema GetSchema() => null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReadXml(XmlReader reader)
        {
            // Attributes must be read while the reader still sits on the element's start tag; a
            // missing attribute gives null.
            this.Name = reader.GetAttribute("Name");
            this.Prefix = reader.GetAttribute("Prefix");
            this.Uid = reader.GetAttribute("Uid");
            // Moves forward to the next element named Configuration, which the serializer below
            // reads from.
            reader.ReadToFollowing("Configuration");
            XmlSerializer serializer = new XmlSerializer(typeof(BRALADOR.Models.CommInterface.Configuration));
            this.Configuration = (BRALADOR.Models.CommInterface.Configuration)serializer.Deserialize(reader);
            // Consumes this element's end tag, so the outer reader goes on with the next element.
            reader.ReadEndElement();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Name", this.Name);
            writer.WriteAttributeString("Prefix", this.Prefix);
            // Attributes must be written before the Configuration content below.
            writer.WriteAttributeString("Uid", this.Uid);
            Common.XmlSerializer.Serialize(this.Configuration, writer);
        }
    }
}
