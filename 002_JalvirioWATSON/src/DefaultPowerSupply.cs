using Jalvirio.WATSON.Quantities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the Power Supply.
/// Device that supplies the DUT with current and voltage of the desired operating range.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultPowerSupply : IPowerSupply
{
    /// <summary>
    /// Creates a power supply with an output and an external sense port.
    /// </summary>
    public DefaultPowerSupply()
    {
        // All limits are zero, so the allowed output range collapses to 0 V and 0 A.
        Id = "Default Power Supply";
        MaxVoltage = (Voltage<Volt>)0;
        MaxCurrent = (Current<Ampere>)0;
        MinVoltage = (Voltage<Volt>)0;
        MinCurrent = (Current<Ampere>)0;
        // Unlike most defaults, this object has real ports so that the port lookups below can find
        // them.
        Ports = new List<IPort>()
        {
            new Port(PortType.OutputPowers, 0, 1),
            new Port(PortType.ExternalSense, 0, 1)
        }.AsReadOnly();
    }

    /// <summary>
    /// The configuration is ignored; only the id replaces the default set by the parameterless
    /// constructor.
    /// </summary>
    public DefaultPowerSupply(IConfiguration config, string id) : this()
    {
        // A get-only auto property can be assigned in any constructor, so this overrides the value
        // set by this().
        Id = id;
    }

    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a PowerSupply to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

    /// <summary>
    /// Maximum value the power supply can output.
    /// </summary>
    /// <value>The maximum output voltage</value>
    public Voltage<Volt> MaxVoltage { get; }
    /// <summary>
    /// Minimum value the power supply can output.
    /// </summary>
    /// <value>The minimum output voltage</value>
    public Voltage<Volt> MinVoltage { get; }
    /// <summary>
    /// Maximum value the power supply can output.
    /// </summary>
    /// <value>The maximum output current</value>
    public Current<Ampere> MaxCurrent { get; }
    /// <summary>
    /// Minimum value the power supply can output.
    /// </summary>
    /// <value>The minimum output current</value>
    public Current<Ampere> MinCurrent { get; }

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
    /// Gets the current of the load to the power supply.
    /// </summary>
    /// <returns>The current of the load to the power supply.</returns>
    public Current<Ampere> GetCurrent()
    {
        // Returns null, while GetVoltage returns zero; callers should handle both cases.
        return null;
    }

    /// <summary>
    /// Sets the current of to the power supply.
    /// </summary>
    /// <param name="current">The current of the load to the power supply.</param>
    public void SetCurrent(Current<Ampere> current)
    {

    }

    /// <summary>
    /// Gets the output voltage.
    /// </summary>
    /// <returns>The output voltage.</returns>
    public Voltage<Volt> GetVoltage()
    {
        // Zero volts, not null.
        return (Voltage<Volt>)0;
    }

    /// <summary>
    /// Sets the output voltage.
    /// </summary>
    /// <param name="voltage">The output voltage</param>
    public void SetVoltage(Voltage<Volt> voltage)
    {
    }

	/// <summary>
	/// Get the accuracy of the voltage value.
	/// </summary>
	/// <param name="voltage">The value of the current to the power supply.</param>
	/// <returns>The accuracy of the new value to use as tolerance.</returns>
	public Voltage<Volt<Milli>> GetAccuracy(Voltage<Volt> voltage)
    {
        // Zero accuracy, in millivolts.
        return (Voltage<Volt<Milli>>)0;
    }

    /// <summary>
    /// Sets the 2-wire sensing type.
    /// </summary>
    /// <param name="type">TWO_WIRE or THREE_WIRE.</param>
    public void SetSenseType(SenseType type)
    {

    }

    /// <summary>
    /// Retrieves the first port of the given port type.
    /// </summary>
    /// <returns></returns>
    public IPort GetPort(PowerSupplyPortTypes type)
    {

        // Matched by byte value across PortType and PowerSupplyPortTypes, so both enums must keep
        // the same numbering. Returns null when nothing matches.
        return Ports.ToList().Find(x => (byte)x.Type == (byte)type);
    }

    /// <summary>
    /// Retrieves all ports of the given port type.
    /// </summary>
    /// <returns></returns>
    public List<IPort> GetPorts(PowerSupplyPortTypes type)
    {
        // Returns a fresh list, empty when no port matches.
        return Ports.ToList().FindAll(x => (byte)x.Type == (byte)type);
    }
}
}
