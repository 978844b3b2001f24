/*
 * The device model: the description of one device type (TMT72, TMT82_SIL, ...) that BRALADOR
 * reads from its embedded XML files. A device has parameters, each with its CDI address, type,
 * access levels, enumeration, limits and unit, and a tree of menus whose items refer to parameters,
 * buttons, submenus or diagnostic settings. Visibility names the Conditionals rule that decides
 * whether an item is shown.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DeviceModel_WS_FDC
{
    [Serializable]
    [XmlRoot("DeviceModel")]
    public class DeviceModel
    {
        [XmlAttribute] public string DeviceInternalName { get; set; }
        [XmlAttribute] public byte DeviceMainReleaseVersion { get; set; }
        [XmlAttribute] public byte DeviceMajorReleaseVersion { get; set; }
        [XmlAttribute] public ushort ModuleId { get; set; }
        [XmlAttribute] public bool IsHmi20 { get; set; }
        [XmlAttribute] public string Communication { get; set; }
        [XmlAttribute] public string ServiceInterface { get; set; }
        [XmlAttribute] public string GeniXMLDate { get; set; }
        [XmlAttribute] public string GeniXMLBuildNumber { get; set; }

        public List<Parameter> Parameters { get; set; } = new List<Parameter>();

        public List<Menu> Menus { get; set; } = new List<Menu>();
    }

    /// <summary>
    /// The types of parameter values. The device models use the CDI names (UINT8, ..., BYTEARRAY);
    /// the other names are the same types as the program's parts call them, and a name of the same
    /// type has the same value.
    /// </summary>
    public enum ParameterType
    {
        UINT8 = 1, UInt8 = UINT8, t_unsigned8 = UINT8,
        UINT16 = 2, UInt16 = UINT16, t_unsigned16 = UINT16,
        UINT32 = 3, UInt32 = UINT32, t_unsigned32 = UINT32,
        t_unsigned64 = 4,
        INT8 = 5, Int8 = INT8,
        INT16 = 6, Int16 = INT16, t_integer16 = INT16,
        INT32 = 7, Int32 = INT32, t_integer32 = INT32, Integer = INT32,
        t_integer64 = 8,
        FLOAT = 9, Float = FLOAT, t_float = FLOAT,
        DOUBLE = 10, Double = DOUBLE, t_double = DOUBLE,
        STRING = 11, String = STRING, t_string = STRING, Latin = STRING,
        PACKEDSTRING = 12, PackedString = PACKEDSTRING, Ascii = PACKEDSTRING,
        FLOATSTRING = 13,
        BYTEARRAY = 14, ByteArray = BYTEARRAY, Binary = BYTEARRAY, Array8 = BYTEARRAY,
        UINT32ARRAY = 15, Uint32Array = UINT32ARRAY,
        ENUM8 = 16, Enum8 = ENUM8, t_enum = ENUM8, Enum = ENUM8,
        ENUM16 = 17, Enum16 = ENUM16,
        ENUM32 = 18, Enum32 = ENUM32,
        BITENUM8 = 19, BitEnum8 = BITENUM8, t_bitEnum = BITENUM8,
        BITENUM16 = 20, BitEnum16 = BITENUM16,
        BITENUM32 = 21, BitEnum32 = BITENUM32,
        StructBitEnum8 = 23,
        t_ostring = 24,
        t_visiblestring = 25,
        t_date = 26, Date = t_date,
        t_bin = 27, Bit = t_bin,
        t_booleanT = 28, Bool = t_booleanT,
        t_unsignedT16 = 29,
        t_unsignedT32 = 30,
        t_unsignedT64 = 31,
        t_timeValue = 32,
        t_timeDifference = 33,
        Hex = 34,
        Label = 35,
        Unit = 36,
        Fingerprint = 37,
        Version = 38
    }

    /// <summary>
    /// User levels, lowest first: a level may see what any lower one sees.
    /// </summary>
    public enum UserLevelAccessCode
    {
        Always,
        EndUser,
        Service,
        Manufacturing,
        Development,
        Debug
    }

    public enum UpdateBehavior
    {
        Static,
        Dynamic
    }

    public class Text
    {
        [XmlAttribute] public string LanguageCode { get; set; }
        [XmlAttribute] public string LongText { get; set; }
    }

    public class Labels
    {
        [XmlAttribute] public bool LanguageNeutral { get; set; }

        [XmlElement("Text")] public List<Text> Texts { get; set; } = new List<Text>();
    }

    public class AffectedParameter
    {
        [XmlAttribute] public string Name { get; set; }
    }

    public class Visibility
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public UserLevelAccessCode VisibleForUserLevel { get; set; }

        [XmlArrayItem("AffectedParameter")]
        public List<AffectedParameter> AffectedParameters { get; set; } = new List<AffectedParameter>();
    }

    public class Writability
    {
        [XmlAttribute] public string Name { get; set; }

        [XmlArrayItem("AffectedParameter")]
        public List<AffectedParameter> AffectedParameters { get; set; } = new List<AffectedParameter>();
    }

    public class AccessLevel
    {
        /// <summary>
        /// "ReadAccessLevel" or "WriteAccessLevel" for a parameter, "Write" for a diagnostic setting column.
        /// </summary>
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public UserLevelAccessCode Value { get; set; }
    }

    public class ArrayItem
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Value { get; set; }
    }

    public class EnumListItem
    {
        [XmlAttribute] public uint EnumListValue { get; set; }
        [XmlAttribute] public string EnumListElement { get; set; }
        public Labels Labels { get; set; }
        public Visibility Visibility { get; set; }

        [XmlIgnore] public bool IsChecked { get; set; }
    }

    public class SelectorEntry
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Value { get; set; }
        [XmlAttribute] public string Type { get; set; }
    }

    /// <summary>
    /// A limit or a unit: a constant (Value), or one entry of SelectionItems chosen by the enum
    /// element of the SelectorParameter.
    /// </summary>
    public class Selector
    {
        [XmlAttribute] public string Type { get; set; }
        [XmlAttribute] public string Value { get; set; }
        [XmlAttribute] public string SelectorParameter { get; set; }

        [XmlArrayItem("SelectorEntry")]
        public List<SelectorEntry> SelectionItems { get; set; } = new List<SelectorEntry>();
    }

    public class Parameter : ICloneable
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string UniqueName { get; set; }
        [XmlAttribute] public string Address { get; set; }
        [XmlAttribute] public ParameterType Type { get; set; }
        [XmlAttribute] public ushort BlockIndex { get; set; }
        [XmlAttribute] public ushort Index { get; set; }
        [XmlAttribute] public byte ArrayIndex { get; set; }
        [XmlAttribute] public byte Instance { get; set; }
        [XmlAttribute] public ushort ByteSize { get; set; }
        [XmlAttribute] public ushort WriteToDevicePriority { get; set; }
        [XmlAttribute] public string IsSafetyRelevant { get; set; }
        [XmlAttribute] public string Description { get; set; }
        [XmlAttribute] public string UnitType { get; set; }
        [XmlAttribute] public string ConstantUnit { get; set; }
        [XmlAttribute] public string UnitParameterName { get; set; }
        [XmlAttribute] public string DisplayFormat { get; set; } = string.Empty;
        [XmlAttribute] public bool ConfigChangedCounter { get; set; }
        [XmlAttribute] public bool IsUsedInSi { get; set; }
        [XmlAttribute] public bool InMenu { get; set; }
        [XmlAttribute] public bool InDownloadList { get; set; }
        [XmlAttribute] public bool InUploadList { get; set; }
        [XmlAttribute] public bool DynamicInSi { get; set; }
        [XmlAttribute] public UpdateBehavior UpdateBehavior { get; set; }

        public Labels Labels { get; set; }
        public Labels Help { get; set; }
        public Visibility Visibility { get; set; }
        public Writability Writability { get; set; }

        [XmlArrayItem("AccessLevel")]
        public List<AccessLevel> AccessLevels { get; set; } = new List<AccessLevel>();

        [XmlArrayItem("EnumListItem")]
        public List<EnumListItem> EnumList { get; set; } = new List<EnumListItem>();

        [XmlArrayItem("FieldbusSpecific")]
        public List<ArrayItem> FieldbusSpecifics { get; set; } = new List<ArrayItem>();

        [XmlArrayItem("Default")]
        public List<ArrayItem> Defaults { get; set; } = new List<ArrayItem>();

        public Selector Minimum { get; set; }
        public Selector Maximum { get; set; }
        public Selector Unit { get; set; }

        [XmlArrayItem("Lock")]
        public List<string> Locks { get; set; } = new List<string>();

        [XmlArrayItem("ResetLevel")]
        public List<string> ResetLevels { get; set; } = new List<string>();

        /// <summary>
        /// The value last read from or written to the device; not part of the model file.
        /// </summary>
        [XmlIgnore] public object Value { get; set; }

        public object Clone() => MemberwiseClone();
    }

    /// <summary>
    /// An entry of a menu.
    /// </summary>
    public abstract class Item
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public bool IsReadOnlyInMenu { get; set; }
    }

    /// <summary>
    /// A parameter shown in a menu; Name is the parameter's UniqueName.
    /// </summary>
    public class ParameterReference : Item
    {
    }

    public class Menu : Item
    {
        [XmlAttribute] public short Level { get; set; }
        [XmlAttribute] public string RootMenuName { get; set; }
        [XmlAttribute] public string ParentMenuName { get; set; }

        public Labels Labels { get; set; }
        public Visibility Visibility { get; set; }

        /// <summary>
        /// The parameters that the rules of this menu's items read.
        /// </summary>
        [XmlArrayItem("AffectedParameter")]
        public List<AffectedParameter> UsedParameters { get; set; } = new List<AffectedParameter>();

        [XmlArrayItem("ParameterReference", typeof(ParameterReference))]
        [XmlArrayItem("Menu", typeof(Menu))]
        [XmlArrayItem("Button", typeof(Button))]
        [XmlArrayItem("DiagnosticSetting", typeof(DiagnosticSetting))]
        public List<Item> Items { get; set; } = new List<Item>();
    }

    /// <summary>
    /// A button that writes parameters (by its Name, see ButtonViewModel).
    /// </summary>
    public class Button : Item
    {
        public Labels Labels { get; set; }
        public Visibility Visibility { get; set; }

        [XmlArrayItem("Parameter")]
        public List<Parameter> ParametersToWrite { get; set; } = new List<Parameter>();
    }

    /// <summary>
    /// One row of a diagnostic table: the diagnostic behaviour and the status signal of one event.
    /// </summary>
    public class DiagnosticSetting : Item
    {
        public Labels Labels { get; set; }
        public DiagnosticStatusItem DiagnosticBehaviour { get; set; }
        public DiagnosticStatusItem StatusSignal { get; set; }
    }

    /// <summary>
    /// A 4-bit setting kept in a bitmap parameter at Byte*8+Bit, with its choices and access levels.
    /// </summary>
    public class DiagnosticStatusItem
    {
        [XmlAttribute] public byte Byte { get; set; }
        [XmlAttribute] public byte Bit { get; set; }

        [XmlArrayItem("EnumListItem")]
        public List<EnumListItem> EnumList { get; set; } = new List<EnumListItem>();

        [XmlArrayItem("AccessLevel")]
        public List<AccessLevel> AccessLevels { get; set; } = new List<AccessLevel>();
    }
}
