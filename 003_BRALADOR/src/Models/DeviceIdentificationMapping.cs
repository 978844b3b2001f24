/*
 * Describes, as XML, which device models belong to which protocol. A DeviceIdentificationMapping
 * holds a list of DeviceModelMapping entries. Each entry has a Protocol attribute and lists
 * DeviceModelItem records, whose attributes carry a device's internal name, revision, release
 * versions, module id and expanded type. Every list is created in its constructor, so a new object
 * starts with empty lists rather than null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using BRALADOR.Models.Baseclasses;

// ReSharper disable InconsistentNaming
// ReSharper disable IdentifierTypo

namespace BRALADOR.Models;

/// <summary>
/// Zuordnung zwischen Geräteklasse, Kennung und Revision
/// </summary>
[Serializable]
[SuppressMessage("Design", "CA1028:Enumerationsbasistyp in Int32 umwandeln", Justification = "<Ausstehend>")]
public partial class DeviceIdentificationMapping : ModelBase
{
    /// <summary>
    /// With no name given, each entry is written as an element named after its type, inside a
    /// DeviceModelMappings wrapper.
    /// </summary>
    [XmlArrayItem]
    public List<DeviceModelMapping> DeviceModelMappings;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceIdentificationMapping"/> class.
    /// </summary>
    public DeviceIdentificationMapping()
    {
        DeviceModelMappings = new List<DeviceModelMapping>();
    }

    public override object Clone() => MemberwiseClone();
}

/// <summary>
/// The device model mapping
/// </summary>
[Serializable]
public class DeviceModelMapping
{
    [XmlAttribute]
    public string Protocol;

    [XmlArrayItem]
    public List<DeviceModelItem> DeviceModels;

    public DeviceModelMapping()
    {
        DeviceModels = new List<DeviceModelItem>();
    }
}

/// <summary>
/// The device mapping
/// </summary>
[Serializable]
public class DeviceModelItem
{
    [XmlAttribute]
    public string DeviceInternalName;
    [XmlAttribute]
    public ushort DeviceRevision;
    [XmlAttribute]
    public string DeviceMainReleaseVersion;
    [XmlAttribute]
    public string DeviceMajorReleaseVersion;
    [XmlAttribute]
    public ushort ModuleId;
    [XmlAttribute]
    public string ExpandedDeviceType;
}
