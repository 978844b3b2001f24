/*
 * Holds a saved set of device parameters for a later restore, tagged with the device's internal
 * name and main release version. Each SaveRestoreParameterSet pairs a parameter name with its
 * value and a write order. The model is written as XML, with each set as a ParameterKeyValuePair
 * element. A constructor without a location points Location at a fresh temporary path ending in
 * ".xml"; every constructor starts with an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using BRALADOR.Models.Baseclasses;
// ReSharper disable InconsistentNaming

namespace BRALADOR.Models;

[Serializable]
public partial class SaveRestoreModel : ModelBase
{
    private byte _deviceMainReleaseVersion;
    private string _deviceInternalName;
    private List<SaveRestoreParameterSet> _saveRestoreParameterSets;

    public SaveRestoreModel()
    {
        // A random name in the temp folder; no file is created for it.
        Location = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");

        SaveRestoreParameterSets = new List<SaveRestoreParameterSet>();
    }

    public SaveRestoreModel(string name)
    {
        Name = name;

        Location = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");

        SaveRestoreParameterSets = new List<SaveRestoreParameterSet>();
    }


    public SaveRestoreModel(string name, string location)
        : base(location)
    {
        Name = name;

        SaveRestoreParameterSets = new List<SaveRestoreParameterSet>();
    }

    public override object Clone() => MemberwiseClone();

    [XmlAttribute]
    public byte DeviceMainReleaseVersion
    {
        get => _deviceMainReleaseVersion;
        set => _deviceMainReleaseVersion = value;
    }

    [XmlAttribute]
    public string DeviceInternalName
    {
        get => _deviceInternalName;
        set => _deviceInternalName = value;
    }

    [XmlArrayItem("ParameterKeyValuePair")]
    public List<SaveRestoreParameterSet> SaveRestoreParameterSets
    {
        get => _saveRestoreParameterSets;
        set => _saveRestoreParameterSets = value;
    }
}

[Serializable]
public class SaveRestoreParameterSet
{
    [XmlAttribute("Name")]
    public string NameWithPrefixAndInstance { get; set; }

    /// <summary>
    /// Because the type is object, XmlSerializer records the value's runtime type in an xsi:type
    /// attribute.
    /// </summary>
    [XmlElement("Value")]
    public object Value { get; set; }

    [XmlElement("WriteOrder")]
    public ushort WriteOrder { get; set; }
}
