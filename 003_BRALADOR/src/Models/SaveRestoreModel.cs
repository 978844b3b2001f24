/*
 * Holds a saved set of device parameters for a later restore, tagged with the device's internal
 * name and main release version. Each SaveRestoreParameterSet pairs a parameter name with its
 * value and a write order. The model is written as XML, with each set as a ParameterKeyValuePair
 * element. Every constructor points Location at a fresh temporary path ending in ".xml" and starts
 * with an empty list.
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
        // Path.GetTempFileName creates an empty temp file, and the appended extension makes
        // Location a separate path next to that file.
        Location = Path.GetTempFileName() + ".xml";

        SaveRestoreParameterSets = new List<SaveRestoreParameterSet>();
    }

    public SaveRestoreModel(string name)
    {
        Name = name;

        Location = Path.GetTempFileName() + ".xml";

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
