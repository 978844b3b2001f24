/*
 * Holds error log entries for XML storage. ErrorLogMsg carries a time, a numeric level and a
 * description, and ErrorLog collects these entries in a list. ErrorLog implements
 * IXmlSerializable, so XmlSerializer leaves all reading and writing to its ReadXml and WriteXml
 * methods. As a result, the XmlArray attribute on ErrorLogs does not shape the output.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRALADOR.Models;

/// <summary>
/// The error log message class
/// </summary>
[XmlRoot("ErrorLogMsg")]
public class ErrorLogMsg
{
    private DateTime _time;
    private int _errorLevel;
    private string _description;

    public ErrorLogMsg(DateTime time, int errorlevel, string description)
    {
        Time = time;
        ErrorLevel = errorlevel;
        Description = description;
    }

    [XmlElement("Time")]
    public DateTime Time
    {
        get => _time;
        set => _time = value;
    }
    [XmlElement("ErrorLevel")]
    public int ErrorLevel
    {
        get => _errorLevel;
        set => _errorLevel = value;
    }

    [XmlElement("Description")]
    public string Description
    {
        get => _description;
        set => _description = value;
    }
}

/// <summary>
/// The error log model
/// </summary>
[XmlRoot("ErrorLog")]
public class ErrorLog : IXmlSerializable
{
    [XmlArray("ErrorLogs")]
    public List<ErrorLogMsg> ErrorLogs;

    /// <summary>
    /// ErrorLogs stays null until a caller assigns a list.
    /// </summary>
    public ErrorLog()
    {
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
    }

    public void WriteXml(XmlWriter writer)
    {
    }
}
