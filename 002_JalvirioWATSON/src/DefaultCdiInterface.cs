using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the USB Configuration and Diagnostic Interface
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultCdiInterface : ICdiInterface
{
    /// <summary>
    /// Creates a CDI-Interface without ports.
    /// </summary>
    public DefaultCdiInterface()
    {
        // Ports is left null, so callers must check for null before enumerating it.
        Id = "Default CDI interface";
        Ports = null;
    }

    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a CDI-Interface to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

    /// <summary>
    /// Returns if the CDI-Interface is connected.
    /// </summary>
    /// <returns>Flag if the CDI-Interface is connected.</returns>
    /// Returnvalues: True or false
    bool ICommInterface.IsConnected { get => false; }

    /// <summary>
    /// Waits for a condition to happen.
    /// </summary>
    /// <param name="condition">The condition to wait for.</param>
    /// <param name="timeout">The timeout in ms.</param>
    public void WaitFor(System.Func<bool> condition, uint timeout)
    {
    }

    /// <summary>
    /// Allows the CDI-Interface to open the communication channel with the DUT.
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
        // Always reports failure, so a Poll that waits on this object would never see a connection
        // open.
        return false;
    }


    /// <summary>
    /// Allows the CDI-Interface to close its communication with the DUT.
    /// </summary>
    public void CloseConnection()
    {
    }

    /// <summary>
    /// Reads the value of a parameter.
    /// </summary>
    /// <param name="parameter">The parameter to read.</param>
    /// <returns>The value of the parameter.</returns>
    object ICdiInterface.Read(IParameter parameter)
    {
        // Both Read(IParameter) members are explicit implementations, so calling Read with a
        // parameter needs a cast to one of the interfaces.
        return null;
    }

	/// <summary>
	/// Waits until the DUT returns the specified value for the argumenting parameter value or until the timeout occurs.
	/// </summary>
	/// <param name="parameter">Identification of the Parameter.</param>
	/// <param name="value">Expected Parameter Value.</param>
	/// <param name="timeout">Timeout to break the command.</param>
	/// <param name="tolerance">Tolerance of the expected parameter value. Optional Argument.</param>
	/// <returns>True for timeout, false otherwise.</returns>
	/// Possible Exceptions: System.ArgumentNullException, System.ArgumentOutOfRangeException, System.NotSupportedException
	/// 
	/// Returnvalues: True or false
	/// 
	public bool Poll(IParameter parameter, object value, System.TimeSpan timeout, float tolerance = 0.0f)
    {
        // Always false: this inert object never matches a value, whatever the timeout.
        return false;
    }

    /// <summary>
    /// Writes a value to a block parameter.
    /// </summary>
    /// <param name="blockIndex">The blockIndex of the block to read.</param>
    /// <param name="parameterIndex">The parameterIndex of the parameter to read.</param>
    /// <param name="arrayIndex">The arrayIndex of the parameter to read.</param>
    /// <param name="instance">The instance of the parameter to read.</param>
    /// <param name="data">The new write value.</param>
    public void Write(ushort blockIndex, ushort parameterIndex, byte arrayIndex, byte instance, byte[] data)
    {
    }

    /// <summary>
    /// Writes the value of a parameter.
    /// </summary>
    /// <param name="parameter">The parameter to write.</param>
    public void Write(IParameter parameter)
    {
    }

	/// <summary>
	/// Retrieves the Port linked to the Model.Ifc.ICdiInterface object.
	/// </summary>
	/// <returns>The Model.Ifc.IProt linked to the Model.Ifc.ICdiInterface object.</returns>
	public IPort GetPort(CdiCommInterfacePortTypes type)
    {
        // Inert: returns null regardless of the port type requested.
        return null;
    }

    /// <summary>
    /// Retrieves the Port linked to the Model.Ifc.ICdiInterface object.
    /// </summary>
    /// <returns>The Model.Ifc.IProt linked to the Model.Ifc.ICdiInterface object.</returns>
    public List<IPort> GetPorts(CdiCommInterfacePortTypes type)
    {
        // Returns null rather than an empty list, so callers must check for null before iterating.
        return null;
    }

    /// <summary>
    /// Reads a value of a block parameter.
    /// </summary>
    /// <param name="blockIndex">The blockIndex of the block to read.</param>
    /// <param name="parameterIndex">The parameterIndex of the parameter to read.</param>
    /// <param name="arrayIndex">The arrayIndex of the parameter to read.</param>
    /// <param name="instance">The instance of the parameter to read.</param>
    /// <returns>The value of the block parameter.</returns>
    public byte[] Read(ushort blockIndex, ushort parameterIndex, byte arrayIndex, byte instance)
    {
        // Inert: returns no data for any block address.
        return null;
    }

    /// <summary>
    /// Reads the value of a parameter.
    /// </summary>
    /// <param name="parameter">The parameter to read.</param>
    /// <returns>The value of the parameter.</returns>
    object ICommInterface.Read(IParameter parameter)
    {
        // Always returns null for any parameter.
        return null;
    }

    /// <summary>
    /// Writes a value to a parameter.
    /// </summary>
    /// <param name="parameter">The parameter to write.</param>
    /// <param name="value">The new write value.</param>
    public void Write(IParameter parameter, object value)
    {
    }

    /// <summary>
    /// Get the configuration object of the CDI-Interface object.
    /// </summary>
    /// <returns>The configuration object</returns>
    public IConfiguration GetConfiguration()
    {
        // No configuration is available; callers receive null.
        return null;
    }

    /// <summary>
    /// Sets the settings of the configuration within the CDI-Interface object.
    /// </summary>
    /// <param name="config">New configuration object</param>
    public void SetConfiguration(IConfiguration config)
    {
    }

    /// <summary>
    /// Returns if the CDI-Interface is connected.
    /// </summary>
    /// <returns>Flag if the CDI-Interface is connected.</returns>
    public bool IsConnected()
    {
        // Always reports the interface as disconnected.
        return false;
    }
}
}
