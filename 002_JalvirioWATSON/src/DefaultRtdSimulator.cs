using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalvirio.WATSON.Quantities;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the RTD-Simulator.
/// Device that can simulate different temperatures depending on the resistance.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultRtdSimulator : IRtdSimulator
{
    /// <summary>
    /// Uses the same seven-port layout as the resistance source.
    /// </summary>
    public DefaultRtdSimulator()
    {
        Id = "Default RTD-Simulator";
        Ports = null;
        // The temperature limits are null.
        MaxTemperature = null;
        MinTemperature = null;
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
    /// The configuration argument is ignored.
    /// </summary>
    public DefaultRtdSimulator(IConfiguration config, string id) : this()
    {
        Id = id;
    }
    /// <summary>
    /// The maximum temperature which can be simulated.
    /// </summary>
    public Temperature<Celsius> MaxTemperature { get; }
    /// <summary>
    /// The minimum temperature which can be simulated.
    /// </summary>
    public Temperature<Celsius> MinTemperature { get; }
    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a RTD simulator to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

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

	/// <summary>
	/// Gets the selected RTD scale.
	/// </summary>
	/// <returns>The current selected RTD scale.</returns>
	public RtdScales GetRtdScale()
    {
        // Always reports the Resistance scale, whatever SetRtdScale was given.
        return RtdScales.Resistance;
    }

    /// <summary>
    /// Sets the new RTD scale.
    /// </summary>
    /// <param name="value">The desired output temperature scale.</param>
    public void SetRtdScale(RtdScales value)
    {
    }

    /// <summary>
    /// Gets the desired temperature.
    /// </summary>
    /// <returns>The current temperature.</returns>
    public Temperature<Celsius> GetTemperature()
    {
        // Returns null; setting a temperature has no effect.
        return null;
    }

    /// <summary>
    /// Sets the desired temperature.
    /// </summary>
    /// <param name="value">The desired temperature.</param>
    public void SetTemperature(Temperature<Celsius> value)
    {
    }

	/// <summary>
	/// Retrieves the port linked to the model
	/// </summary>
	/// <returns> The Model.Ifc.Port linked to the simulator object </returns>
	public IPort GetPort(RtdSimulatorPortTypes type)
    {
        // Relies on RtdSimulatorPortTypes sharing byte values with PortType.
        return Ports.ToList().Find(x => (byte)x.Type == (byte)type);
    }

	/// <summary>
	/// Retrieves the port linked to the model
	/// </summary>
	/// <returns> The Model.Ifc.Port linked to the simulator object </returns>
	public List<IPort> GetPorts(RtdSimulatorPortTypes type)
    {
        // Returns a new list, empty when no port matches.
        return Ports.ToList().FindAll(x => (byte)x.Type == (byte)type);
    }
}
}
