/*
 * Holds three enums: button sets for message dialogs, dialog results, and WatsonCommands. The
 * XmlEnum attributes on WatsonCommands fix the text each member has when serialized with
 * XmlSerializer.
 */
namespace BRALADOR.Common.Messaging
{
    public enum MessageButton
    {
        OK,
        OKCancel,
        YesNoCancel,
        YesNo
    }

    public enum MessageResult
    {
        Ok,
        Cancel,
        Yes,
        No
    }
    /// <summary>
    /// XML text comes from the attribute, not the member name, and three differ:
    /// ReadAllSelectedParameters is written as ReadAllSelectedParameter, ReadAllParameter as
    /// ReadAllParameters, and ReadAllDynamicParameter as ReadAllDynamicParameters. Renaming a
    /// member leaves existing XML readable; changing an attribute does not.
    /// </summary>
    public enum WatsonCommands
    {
        [System.Xml.Serialization.XmlEnum("WriteSelectedParameters")]
        WriteSelectedParameters,
        [System.Xml.Serialization.XmlEnum("WriteAllParameters")]
        WriteAllParameters,
        [System.Xml.Serialization.XmlEnum("ReadAllSelectedParameter")]
        ReadAllSelectedParameters,
        [System.Xml.Serialization.XmlEnum("ReadAllParameters")]
        ReadAllParameter,
        [System.Xml.Serialization.XmlEnum("ReadAllDynamicParameters")]
        ReadAllDynamicParameter,
        [System.Xml.Serialization.XmlEnum("ReadCyclically")]
        ReadCyclically,
        [System.Xml.Serialization.XmlEnum("ReadMenuCyclically")]
        ReadMenuCyclically,
        [System.Xml.Serialization.XmlEnum("SetReadCycleTimer")]
        SetReadCycleTimer,
        [System.Xml.Serialization.XmlEnum("WriteReturn")]
        WriteReturn,
        [System.Xml.Serialization.XmlEnum("RunBatch")]
        RunBatch
    }
}
