using System.Collections.Generic;
using System.Collections.ObjectModel;
using Jalvirio.WATSON.Quantities;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the Multimeter.
/// Device measuring different electrical quantities.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultMultimeter : IMultimeter
{
    /// <summary>
    /// Creates a multimeter without ports.
    /// </summary>
    public DefaultMultimeter()
    {
        // Ports is left null.
        Id = "Default Multimeter";
        Ports = null;
    }

    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a multimeter to which the DUT can be connected.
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
    /// Allows the multimeter to open the communication channel with the DUT.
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
        // Always reports that the connection cannot be opened.
        return false;
    }

    /// <summary>
    /// Allows the multimeter to close its communication with the DUT.
    /// </summary>
    public void CloseConnection()
    {
    }

    /// <summary>
    /// Measures and returns the value of the DC voltage.
    /// </summary>
    /// <returns>The measured DC voltage.</returns>
    public Voltage<Volt> MeasureDCVoltage()
    {
        // All measurement methods return null, so callers must check before using a result.
        return null;
    }

    /// <summary>
    /// Measures and returns the value of the AC voltage.
    /// </summary>
    /// <returns>The measured AC voltage.</returns>
    public Voltage<Volt> MeasureACVoltage()
    {
        return null;
    }

    /// <summary>
    /// Measures and returns the value of the DC current.
    /// </summary>
    /// <returns>The measured DC current.</returns>
    public Current<Ampere> MeasureDCCurrent()
    {
        return null;
    }

    /// <summary>
    /// Measures and returns the value of the AC current.
    /// </summary>
    /// <returns>The measured AC current.</returns>
    public Current<Ampere> MeasureACCurrent()
    {
        return null;
    }

    /// <summary>
    /// Measures and returns the value of the 2-wired resistance.
    /// </summary>
    /// <returns>The measured 2-wired resistance.</returns>
    public Resistance<Ohm> MeasureResistance2W()
    {
        return null;
    }

    /// <summary>
    /// Measures and returns the value of the 3-wired resistance.
    /// </summary>
    /// <returns>The measured 3-wired resistance.</returns>
    public Resistance<Ohm> MeasureResistance3W()
    {
        return null;
    }

    /// <summary>
    /// Measures and returns the value of the 4-wired resistance.
    /// </summary>
    /// <returns>The measured 4-wired resistance.</returns>
    public Resistance<Ohm> MeasureResistance4W()
    {
        return null;
    }

	/// <summary>
	/// Retrieves the Port linked to the Model.Ifc.IModel object.
	/// </summary>
	/// <returns>The Model.Ifc.IPort linked to the Model.Ifc.IModel object.</returns>
	public IPort GetPort(MultimeterPortTypes type)
    {
        // Always null, since this object has no ports.
        return null;
    }

    /// <summary>
    /// Retrieves the Ports linked to the Model.Ifc.IModel object.
    /// </summary>
    /// <returns>The Model.Ifc.IPort linked to the Model.Ifc.IModel object.</returns>
    public List<IPort> GetPorts(MultimeterPortTypes type)
    {
        // Returns an empty, non-null list.
        return new List<IPort>();
    }

	/// <summary>
	/// Get the accuracy of the current source value.
	/// </summary>
	/// <param name="current">The value of the current of the current source.</param>
	/// <returns>The accuracy of the new value to use as tolerance.</returns>
	public Current<Ampere<Micro>> GetAccuracy(Current<Ampere> current)
    {
        // Zero accuracy; used as a tolerance, it demands an exact match.
        return new Current<Ampere<Micro>>(0);
    }

    /// <summary>
    /// Get the accuracy of the resistance source value.
    /// </summary>
    /// <param name="resistance">The value of the resistance of the resistance.</param>
    /// <returns>The accuracy of the new value to use as tolerance.</returns>
    public Resistance<Ohm<Micro>> GetAccuracy(Resistance<Ohm> resistance)
    {
        // Zero accuracy, in micro-ohms.
        return new Resistance<Ohm<Micro>>(0);
    }

    /// <summary>
    /// Get the accuracy of the voltage value.
    /// </summary>
    /// <param name="voltage">The value of the voltage.</param>
    /// <returns>The accuracy of the new value to use as tolerance.</returns>
    public Voltage<Volt<Micro>> GetAccuracy(Voltage<Volt> voltage)
    {
        // Zero accuracy, in microvolts.
        return new Voltage<Volt<Micro>>(0);
    }
}
}
