using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalvirio.WATSON.Quantities;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the TC-Simulator.
/// Device that can simulate different temperatures depending on the thermo voltage.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultTCSimulator : ITCSimulator, IPowerSupply
{
    /// <summary>
    /// Implements both the TC simulator and power supply interfaces, so it serves as either one.
    /// </summary>
    public DefaultTCSimulator()
    {
        Id = "Default TC-Simulator";
        // Uses the same output and sense ports as the default power supply.
        Ports = new List<IPort>()
        {
            new Port(PortType.OutputPowers, 0, 1),
            new Port(PortType.ExternalSense, 0, 1)
        }.AsReadOnly();
        // Zero kelvin converted to Celsius; both limits are equal, so the temperature range is a
        // single point.
        MaxTemperature = (Temperature<Celsius>)new Temperature<Kelvin>(0);
        MinTemperature = (Temperature<Celsius>)new Temperature<Kelvin>(0);
        // All power supply limits are zero.
        MaxVoltage = (Voltage<Volt>)0;
        MaxCurrent = (Current<Ampere>)0;
        MinVoltage = (Voltage<Volt>)0;
        MinCurrent = (Current<Ampere>)0;
    }

    /// <summary>
    /// The configuration argument is ignored.
    /// </summary>
    public DefaultTCSimulator(IConfiguration config, string id) :this()
    {
        Id = id;
    }
    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a TC simulator to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

    /// <summary>
    /// The highest temperature that can be simulated.
    /// </summary>
    public Temperature<Celsius> MaxTemperature { get; }
	/// <summary>
    /// The lowest temperature that can be simulated.
    /// </summary>
    public Temperature<Celsius> MinTemperature { get; }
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
    /// Gets the switched TC type.
    /// </summary>
    /// <returns>The TC type as enumeration.</returns>
    public TCType GetTCType()
    {
        // Always TypeB, whatever SetTCType was given.
        return TCType.TypeB;
    }

	/// <summary>
    /// Sets the switched TC type.
    /// </summary>
    /// <param name="type"></param>
	public void SetTCType(TCType type)
    {
    }

    /// <summary>
    /// Get the current TC ITS-scale.
    /// </summary>
    /// <returns>The new scale as enumeration value.</returns>
    public TCScale GetTCScale()
    {
        // Always Its90, whatever scale was set.
        return TCScale.Its90;
    }

    /// <summary>
    /// Sets the switched TC scale.
    /// </summary>
    /// <param name="tcScale">The scale value.</param>
    public void SetTCScale(TCScale tcScale)
    {

    }

    /// <summary>
    /// Gets the temperature.
    /// </summary>
    /// <returns>The current temperature.</returns>
    public Temperature<Celsius> GetTemperature()
    {
        // Returns null.
        return null;
    }

    /// <summary>
    /// Sets the desired temperature.
    /// </summary>
    /// <param name="temperature">The desired temperature.</param>
    public void SetTemperature(Temperature<Celsius> temperature)
    {
    }

    /// <summary>
    /// Gets the reference temperature.
    /// </summary>
    /// <returns>The current temperature.</returns>
    public Temperature<Celsius> GetRefTemperature()
    {
        // Returns null.
        return null;
    }

    /// <summary>
    /// Sets the new reference temperature.
    /// </summary>
    /// <param name="temperature">The desired temperature.</param>
    public void SetRefTemperature(Temperature<Celsius> temperature)
    {
    }

    /// <summary>
    /// Retrieves the port linked to the model
    /// </summary>
    /// <returns> The Model.Ifc.Port linked to the simulator object </returns>
    public IPort GetPort(TCSimulatorPortTypes type)
    {
        // The TC port lookup returns null even though Ports is populated; only the power supply
        // overload below searches it.
        return null;
    }

	/// <summary>
	/// Retrieves the port linked to the model
	/// </summary>
	/// <returns> The Model.Ifc.Port linked to the simulator object </returns>
	public List<IPort> GetPorts(TCSimulatorPortTypes type)
    {
        // Returns an empty list, unlike the power supply overload below.
        return new List<IPort>();
    }

	/// <summary>
	/// Gets the current of the load to the power supply.
	/// </summary>
	/// <returns>The current of the load to the power supply.</returns>
	public Current<Ampere> GetCurrent()
    {
        // Returns null.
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
        // Zero volts.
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
	/// Retrieves the port linked to the model
	/// </summary>
	/// <returns> The Model.Ifc.Port linked to the simulator object </returns>
	public IPort GetPort(PowerSupplyPortTypes type)
    {
        // Matched by byte value, as in DefaultPowerSupply.
        return Ports.ToList().Find(x => (byte)x.Type == (byte)type);
    }

	/// <summary>
	/// Retrieves the port linked to the model
	/// </summary>
	/// <returns> The Model.Ifc.Port linked to the simulator object </returns>
	public List<IPort> GetPorts(PowerSupplyPortTypes type)
    {
        // Returns a new list, empty when no port matches.
        return Ports.ToList().FindAll(x => (byte)x.Type == (byte)type);
    }
}
}
