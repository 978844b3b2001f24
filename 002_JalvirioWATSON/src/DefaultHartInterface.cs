using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the IEC 62764 (HART) Interface.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultHartInterface : IHartInterface
{
    /// <summary>
    /// Creates a HART Interface without ports.
    /// </summary>
    public DefaultHartInterface()
    {
        // This default id string differs from the class name; code that looks the device up by id
        // must use this exact text.
        Id = "Deault Hart Interface";
        // No ports are defined, and Ports is null.
        Ports = null;
    }

    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a HART Interface to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

    /// <summary>
    /// Returns if the IHartInterface is connected.
    /// </summary>
    /// <returns>Flag if the IHartInterface is connected.</returns>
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
    /// Allows the IHartInterface to open the communication channel with the DUT.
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
        // Always false, so connection-wait loops that depend on it never succeed.
        return false;
    }

    /// <summary>
    /// Allows the IHartInterface to close its communication with the DUT.
    /// </summary>
    public void CloseConnection()
    {
    }

    /// <summary>
    /// Read a parameter from the DUT.
    /// </summary>
    /// <param name="parameter">The parameter to read.</param>
    /// <returns>The value of the parameter.</returns>
    public object Read(IParameter parameter)
    {
        // Always returns null for any parameter.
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
        // Always returns false, whatever the arguments.
        return false;
    }

    /// <summary>
    /// Write a parameter value to the DUT.
    /// </summary>
    /// <param name="parameter">The parameter to write.</param>
    public void Write(IParameter parameter)
    {
    }

    /// <summary>
    /// Write a parameter value to the DUT.
    /// </summary>
    /// <param name="parameter">The parameter to write.</param>
    /// <param name="value">The new value of the parameter.</param>
    public void Write(IParameter parameter, object value)
    {
    }

    /// <summary>
    /// Get the configuration object of the HartInterface object.
    /// </summary>
    /// <returns>The configuration object</returns>
    public IConfiguration GetConfiguration()
    {
        // No configuration object is kept; callers receive null.
        return null;
    }

    /// <summary>
    /// Sets the settings of the configuration within the HartInterface object.
    /// </summary>
    /// <param name="config">New configuration object</param>
    public void SetConfiguration(IConfiguration config)
    {
    }

    /// <summary>
    /// Polling addressing is used to address multi-dropped HART devices.
    /// </summary>
    /// <param name="newPollingAddress">Device polling address ranging from 0 to 63.</param>
    public void ConnectByPollingAddress(byte newPollingAddress = 0)
    {
    }

    /// <summary>
    /// The long tag address can be used to address the field device via a 32-character-ASCII designator.
    /// </summary>
    /// <param name="longTag">Device long tag as 32 bytes ASCII string.</param>
    public void ConnectByLongTag(string longTag = null)
    {
    }

    /// <summary>
    /// The short tag address can be used to address the field device via an 8-character-ASCII designator.
    /// </summary>
    /// <param name="shortTag">Device short tag as 8 bytes ASCII string.</param>
    public void ConnectByShortTag(string shortTag = null)
    {
    }

    /// <summary>
    /// UniqueID addressing address the HART device in a point-to-point mode.
    /// </summary>
    /// <param name="longAddress">Device long address as 40 bit hex value.</param>
    public void ConnectByUniqueID(byte[] longAddress = null)
    {
    }


    /// <summary>
    /// Sends command to device on HART-bus.
    /// </summary>
    /// <param name="frame">A HART frame with command and payload as byte[].</param>
    /// <returns></returns>
    public byte[] Send(byte[] frame)
    {
        // No frame is sent, and null is returned in place of a response.
        return null;
    }

    /// <summary>
    /// Sends command to device on HART-bus.
    /// </summary>
    /// <param name="command">HART command.</param>
    /// <param name="payload">HART payload as byte[].</param>
    /// <returns></returns>
    public byte[] Send(int command, byte[] payload = null)
    {
        // The command and payload are ignored, and null is returned.
        return null;
    }

    /// <summary>
    /// Reads a parameter value from device. The return value is recognized by the type of the parameter.
    /// </summary>
    /// <param name="parameter">The parameter which should be read.</param>
    /// <param name="response">Returns the response message as byte[].</param>
    /// <returns></returns>
    public object Read(IParameter parameter, out byte[] response)
    {
        // The out parameter must be assigned before returning, so it is set to null.
        response = null;
        return null;
    }

    /// <summary>
    /// Sends command to write a parameter value to device.
    /// </summary>
    /// <param name="parameter">The parameter which should be written.</param>
    /// <param name="value">The value to write.</param>
    /// <param name="response">Returns the response message as byte[].</param>
    public void Write(IParameter parameter, object value, out byte[] response)
    {
        // The out parameter must be assigned, even though nothing is written.
        response = null;
    }

    /// <summary>
    /// Get the status of the last command
    /// </summary>
    /// <returns>Returns the last response code. If the response code is greater than zero, an error occured in the command.</returns>
    public byte GetCommandResponseCode()
    {
        // Zero is the only result, which the documented rule treats as success.
        return 0;
    }

    /// <summary>
    /// Get the actual device status.
    /// </summary>
    /// <returns>Returns the actual status as enum HartDeviceStatus.</returns>
    public HartDeviceStatus GetDeviceStatus()
    {
        // Always reports a Good status, even though no device is connected.
        return HartDeviceStatus.Good;
    }

    /// <summary>
    /// Is used to set the actual hart property.
    /// </summary>
    /// <param name="newProperty">The type of the property. Has to be one of the enum HartProperty.</param>
    /// <param name="value">The new value for the property.</param>
    public void SetProperty(HartProperty newProperty, object value)
    {
    }

    /// <summary>
    /// Is used to retrieve the value of the actual hart property.
    /// </summary>
    /// <param name="newProperty">The type of the property. Has to be one of the enum HartProperty.</param>
    /// <returns>Returns the value of the hart device property.</returns>
    public object GetProperty(HartProperty newProperty)
    {
        // Property values are not stored, so every lookup returns null.
        return null;
    }

    /// <summary>
    /// Retrieves the Port linked to the Model.Ifc.IHartInterface object.
    /// </summary>
    /// <returns>The Model.Ifc.IProt linked to the Model.Ifc.IHartInterface object.</returns>
    public IPort GetPort(HartCommInterfacePortTypes type)
    {
        // Returns null regardless of the port type requested.
        return null;
    }

    /// <summary>
    /// Retrieves the Port linked to the Model.Ifc.IHartInterface object.
    /// </summary>
    /// <returns>The Model.Ifc.IProt linked to the Model.Ifc.IHartInterface object.</returns>
    public List<IPort> GetPorts(HartCommInterfacePortTypes type)
    {
        // Unlike the CDI default, this returns an empty list rather than null.
        return new List<IPort>();
    }
}
}
