using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the Switch and Multiplexer.
/// Device made to connect several probes to one device.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultSwitch : ISwitch
{

    /// <summary>
    /// The only default that creates a child object: one module with index 0 and an empty matrix
    /// list, obtained from the factory.
    /// </summary>
    public DefaultSwitch()
    {
        Id = "Default Switch";
        // Ports is empty and non-null.
        Ports = new List<IPort>().AsReadOnly();
        List<IModule> modules = new List<IModule>();
        // The (byte) cast picks the byte overload of the factory arguments; this construction
        // depends on the factory resolving IModule.
        modules.Add(Factory.GetInstance<IModule>((byte)0, new List<IMatrix>()));
        // Modules is fixed at construction, because RegisterModules below does nothing.
        Modules = modules.AsReadOnly();
    }
    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a switch to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }
    /// <summary>
    /// List of channel module, which are contained in the relay switch object.
    /// <example>
    /// For example, an Agilent-34980A switch lineup can be used where 7 different cards are available
    /// (34901A, 34907A, 34908A, 34924A, 34931A, 34933A and 34937A).
    /// </example>
    /// </summary>
    public ReadOnlyCollection<IModule> Modules { get; }

    /// <summary>
    /// Waits for a condition to happen.
    /// </summary>
    /// <param name="condition">The condition to wait for.</param>
    /// <param name="timeout">The timeout in ms.</param>
    public void WaitFor(System.Func<bool> condition, uint timeout)
    {
    }

    /// <summary>
    /// Registers the modules for an object instance that is inherited from Model.SwitchBase.
    /// </summary>
    /// <param name="newModules">The module objects to register.</param>
    public void RegisterModules(List<IModule> newModules)
    {

    }
    /// <summary>
    /// Open the communication channel with the DUT.
    /// </summary>
    public void OpenConnection()
    {
    }

    /// <summary>
    /// Close the communication with the DUT.
    /// </summary>
    public void CloseConnection()
    {
    }

    /// <summary>
    /// Used to connect two ports.
    /// </summary>
    /// <param name="portA">The port a.</param>
    /// <param name="portB">The port b.</param>
    /// <returns> True for success otherwise false.</returns>
    /// <remarks>
    /// Even though a switch will by default have only one module that allows ports to be connected there are switches with multiple modules.
    /// In these cases the ports need to be connected manually via the <see cref="Module"/>.<see cref="Module.ConnectChannels(ushort, ushort)" />
    /// method.
    /// </remarks>
    /// 
    /// Returnvalues: True or false
    /// 
    public bool ConnectPorts(IPort portA, IPort portB)
    {
        // Every connect and disconnect call reports failure.
        return false;
    }

	/// <summary>
	/// Connect a range of channels between two ports.
	/// </summary>
	/// <param name="portA">The port object for port a.</param>
	/// <param name="portB">The port object for port b.</param>
	/// <param name="index">The start index of the channel numbers.</param>
	/// <param name="count">The amount of channels to connect.</param>
	/// <returns>True for success otherwise false.</returns>
	/// <remarks>
	/// Even though a switch will by default have only one module that allows ports to be connected there are switches with multiple modules.
	/// In these cases the ports need to be connected manually via the <see cref="Module"/>.<see cref="Module.ConnectChannels(ushort, ushort)" />
	/// method.
	/// </remarks>
	/// 
	/// Returnvalues: True or false
	/// 
	public bool ConnectPorts(IPort portA, IPort portB, byte index, byte count = 1)
    {
        // The index and count are ignored, and the call fails.
        return false;
    }

	/// <summary>
	/// Connect a range of channels between two ports. Consider that channel color codes of the used port might differ.
	/// Example: This method connects channel number 0 (black) with channel 0 (white).
	/// </summary>
	/// <param name="portA">The port object for port a.</param>
	/// <param name="indexA">The start index of the channel numbers from which the range is to be connected.</param>
	/// <param name="portB">The port object for port b.</param>
	/// <param name="indexB">The start index of the channel numbers to which the range is to be connected.</param>
	/// <param name="count">The amount of channels to connect.</param>
	/// <returns>True for success otherwise false.</returns>
	/// <remarks>
	/// Even though a switch will by default have only one module that allows ports to be connected there are switches with multiple modules.
	/// In these cases the ports need to be connected manually via the <see cref="Module"/>.<see cref="Module.ConnectChannels(ushort, ushort)" />
	/// method.
	/// </remarks>
	/// 
	/// Returnvalues: True or false
	/// 
	public bool ConnectPorts(IPort portA, byte indexA, IPort portB, byte indexB, byte count = 1)
    {
        // Always returns false, whatever the ports and indices given.
        return false;
    }

    /// <summary>
    /// Used to disconnect two ports.
    /// </summary>
    /// <param name="portA">The port a.</param>
    /// <param name="portB">The port b.</param>
    /// <returns> True for success otherwise false.</returns>
    /// <remarks>
    /// Even though a switch will by default have only one module that allows ports to be disconnected there are switches with multiple modules.
    /// In these cases the ports need to be connected manually via the <see cref="Module"/>.<see cref="Module.DisconnectChannels(ushort, ushort)" />
    /// method.
    /// </remarks>
    /// 
    /// Returnvalues: True or false
    /// 
    public bool DisconnectPorts(IPort portA, IPort portB)
    {
        // Always returns false.
        return false;
    }

	/// <summary>
	/// Disconnect a range of channels between two ports.
	/// </summary>
	/// <param name="portA">The port object for port a.</param>
	/// <param name="portB">The port object for port b.</param>
	/// <param name="index">The start index of the channel numbers.</param>
	/// <param name="count">The amount of channels to connect.</param>
	/// <returns>True for success otherwise false.</returns>
	/// <remarks>
	/// Even though a switch will by default have only one module that allows ports to be connected there are switches with multiple modules.
	/// In these cases the ports need to be connected manually via the <see cref="Module"/>.<see cref="Module.DisconnectChannels(ushort, ushort)" />
	/// method.
	/// </remarks>
	/// 
	/// Returnvalues: True or false
	/// 
	public bool DisconnectPorts(IPort portA, IPort portB, byte index, byte count = 1)
    {
        // Always returns false.
        return false;
    }

	/// <summary>
	/// Disconnect a range of channels between two ports. Consider that channel color codes of the used port might differ.
	/// Example: This method connects channel number 0 (black) with channel 0 (white).
	/// </summary>
	/// <param name="portA">The port object for port a.</param>
	/// <param name="indexA">The start index of the channel numbers from which the range is to be connected.</param>
	/// <param name="portB">The port object for port b.</param>
	/// <param name="indexB">The start index of the channel numbers to which the range is to be connected.</param>
	/// <param name="count">The amount of channels to connect.</param>
	/// <returns>True for success otherwise false.</returns>
	/// <remarks>
	/// Even though a switch will by default have only one module that allows ports to be connected there are switches with multiple modules.
	/// In these cases the ports need to be connected manually via the <see cref="Module"/>.<see cref="Module.DisconnectChannels(ushort, ushort)" />
	/// method.
	/// </remarks>
	/// 
	/// Returnvalues: True or false
	/// 
	public bool DisconnectPorts(IPort portA, byte indexA, IPort portB, byte indexB, byte count = 1)
    {
        // Always returns false.
        return false;
    }

	/// <summary>
	/// Disconnect all channels on a given <see cref="IModule"/>.
	/// </summary>
	/// <param name="module">The <see cref="IModule"/> to disconnect all channels on.</param>
	public void DisconnectAllChannelsOnModule(IModule module)
    {
    }

    /// <summary>
    /// Disconnect all channels right now.
    /// </summary>
    public void DisconnectAllChannels()
    {
    }

	/// <summary>
	/// Retrieves the port linked to the model.
	/// </summary>
	/// <returns>The <see cref="IPort"/> linked to the switch object.</returns>
	public IPort GetPort(SwitchPortTypes type)
    {

        // Returns null regardless of the port type requested.
        return null;
    }

    /// <summary>
    /// Retrieves the port linked to the model.
    /// </summary>
    /// <returns>The <see cref="IPort"/> linked to the switch object.</returns>
    public List<IPort> GetPorts(SwitchPortTypes type)
    {
        // Returns an empty list.
        return new List<IPort>();
    }
}
}
