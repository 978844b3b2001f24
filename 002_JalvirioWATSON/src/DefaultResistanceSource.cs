using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalvirio.WATSON.Quantities;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the Resistance Source.
/// Device that supplies the DUT with resistance.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultResistanceSource : IResistanceSource
{
    /// <summary>
    /// Ports is assigned twice; the later assignment with seven ports is the one that remains.
    /// </summary>
    public DefaultResistanceSource()
    {
        Id = "Default Resistance Source";
        Ports = null;
        // The limits are null, not zero, so range checks must handle null.
        MaxResistance = null;
        MinResistance = null;
        Ports = new List<IPort>()
        {
            new Port(PortType.RtdSourceHigh, 0, 1),
            new Port(PortType.RtdSourceLow, 0, 1),
            new Port(PortType.RtdSenseHigh, 0, 1),
            new Port(PortType.RtdSenseLow, 0, 1),
            new Port(PortType.Rtd2Wire, 0, 1),
            new Port(PortType.Rtd3Wire, 0, 1),
            new Port(PortType.Rtd4Wire, 0, 1)
        }.AsReadOnly();
    }

    /// <summary>
    /// The configuration argument is unused; only the id changes.
    /// </summary>
    public DefaultResistanceSource(IConfiguration config, string id) : this()
    {
        Id = id;
    }
    /// <summary>
    /// The maximum resistance to set
    /// </summary>
    public Resistance<Ohm> MaxResistance { get; }
    /// <summary>
    /// The minimum resistance to set
    /// </summary>
    public Resistance<Ohm> MinResistance { get; }
    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a ResistanceSource to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

    /// <summary>
    /// Get the value of the current resistance.
    /// </summary>
    /// <returns>The value of the resistance.</returns>
    public Resistance<Ohm> GetResistance()
    {
        // Always returns zero ohms.
        return (Resistance<Ohm>)0;
    }

    /// <summary>
    /// Set the value of the resistance.
    /// </summary>
    /// <param name="value">The new value of the resistance.</param>
    public void SetResistance(Resistance<Ohm> value)
    {
    }

    /// <summary>
    /// Get the accuracy of the resistance source value.
    /// </summary>
    /// <param name="resistance">The value of the resistance source.</param>
    /// <returns>The accuracy of the new value to use as tolerance.</returns>
    public Resistance<Ohm> GetAccuracy(Resistance<Ohm> resistance)
    {
        // Zero accuracy, in whole ohms, unlike the micro-ohm unit the multimeter uses.
        return (Resistance<Ohm>)0;
    }

	/// <summary>
	/// Get the the port that corresponds to the given port type.
	/// </summary>
	/// <param name="type">The port type.</param>
	/// <returns>The port object.</returns>
	public IPort GetPort(ResistanceSourcePortTypes type)
    {

        // The byte comparison requires ResistanceSourcePortTypes to match PortType numbering.
        return Ports.ToList().Find(x => (byte)x.Type == (byte)type);
    }

    /// <summary>
    /// Get the the port that corresponds to the given port type.
    /// </summary>
    /// <param name="type">The port type.</param>
    /// <returns>The port object.</returns>
    public List<IPort> GetPorts(ResistanceSourcePortTypes type)
    {
        // Returns a new list, empty when no port matches.
        return Ports.ToList().FindAll(x => (byte)x.Type == (byte)type);
    }

	/// <summary>
	/// Waits for a condition to happen.
	/// </summary>
	/// <param name="condition">The condition to wait for.</param>
	/// <param name="timeout">The timeout in ms.</param>
	public void WaitFor(System.Func<bool> condition, uint timeout)
    {
    }

    /// <summary>
    /// Open the communication channel with the DUT.
    /// </summary>
    public void OpenConnection()
    {
    }

    /// <summary>
    /// Checks if a communication channel can be opened to the DUT.
    /// </summary>
    /// <returns>True if the communitcation channel can be opened.</returns>
    /// 
    /// Returnvalues: True or false
    /// 
    public bool TryOpenConnection()
    {
        // Always reports that no connection could be opened.
        return false;
    }

    /// <summary>
    /// Close the communication with the DUT.
    /// </summary>
    public void CloseConnection()
    {
    }
}
}
