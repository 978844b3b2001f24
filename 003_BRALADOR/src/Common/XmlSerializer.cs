/*
 * Wraps the framework XmlSerializer, named in full because this class shares its name, to write
 * and read objects as XML. The file overloads accept only ModelBase types, and the reader
 * overloads pass an empty default namespace.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using BRALADOR.Models.Baseclasses;

namespace BRALADOR.Common
{
  public static class XmlSerializer
  {
    public static void Serialize<T>(T obj, FileInfo file, XmlSerializerNamespaces @namespace = null) where T : ModelBase
    {
      // Creates any missing parent folders; FileMode.Create then overwrites any existing file.
      if(file.DirectoryName != null)Directory.CreateDirectory(file.DirectoryName);
      var ser = new System.Xml.Serialization.XmlSerializer(typeof(T));

      using (var fs = new FileStream(file.FullName, FileMode.Create))
      {
        if (@namespace != null) { ser.Serialize(fs, obj, @namespace); }
        else { ser.Serialize(fs, obj); }
      }
    }

    public static void Serialize<T>(T obj, XmlWriter writer, XmlRootAttribute root = null, XmlSerializerNamespaces @namespace = null)
    {
      // A null root keeps the root element the framework derives from T; the one-argument
      // constructor used then reuses the serializer it generated for T.
      var ser = root == null ? new System.Xml.Serialization.XmlSerializer(typeof(T)) : new System.Xml.Serialization.XmlSerializer(typeof(T), root);
      if (@namespace != null) { ser.Serialize(writer, obj, @namespace); }
      else { ser.Serialize(writer, obj); }
    }

    public static T Deserialize<T>(FileInfo file) where T : ModelBase
    {
      var ser = new System.Xml.Serialization.XmlSerializer(typeof(T));

      // FileMode.Open throws if the file does not exist; reading needs no write access.
      using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
      {
        return (T)ser.Deserialize(fs);
      }
    }

    public static T Deserialize<T>(XmlReader reader)
    {
      var ser = new System.Xml.Serialization.XmlSerializer(typeof(T), "");
      return (T)ser.Deserialize(reader);
    }

    public static object Deserialize(Type type, XmlReader reader)
    {
      var ser = new System.Xml.Serialization.XmlSerializer(type, "");
      return ser.Deserialize(reader);
    }
  }
}
