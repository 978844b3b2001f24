
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the Digital I/O
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultDigitalIO : IDigitalIO
{
    /// <summary>
    /// Creates a Digital I/O without ports and channels.
    /// </summary>
    public DefaultDigitalIO()
    {
        // Ports is null, not empty; iterating it without a check throws.
        Id = "Default Digital-IO";
        Ports = null;
        // Both channel counts are zero, so any channel index given to this object is outside the
        // stated range.
        NumberOfInputChannels = 0;
        NumberOfOutputChannels = 0;
    }

    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a DigitalIO unit to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

    /// <summary>
    /// The number of input channels available on the object instance. 
    /// </summary>
    public ushort NumberOfInputChannels { get; }

    /// <summary>
    /// The number of output channels available on the object instance. 
    /// </summary>
    public ushort NumberOfOutputChannels { get; }

    /// <summary>
    /// Waits for a condition to happen.
    /// </summary>
    /// <param name="condition">The condition to wait for.</param>
    /// <param name="timeout">The timeout in ms.</param>
    public void WaitFor(System.Func<bool> condition, uint timeout)
    {
    }

    /// <summary>
    /// Allows the DigitalIO to open the communication channel with the DUT.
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
    /// Allows the DigitalIO to close its communication with the DUT.
    /// </summary>
    public void CloseConnection()
    {
    }

    /// <summary>
    /// Returns the current state of <see cref="NumberOfInputChannels"/> digital input channels. 
    /// </summary>
    /// <returns>
    /// An 32-bit unsigned integer byte array (even element index contains <see cref="Jalvirio.WATSON.Constant.ONE"/> and
    /// odd element index contains <see cref="Jalvirio.WATSON.Constant.ZERO"/>) with byte array length determined
    /// by <see cref="NumberOfInputChannels"/>.
    /// </returns>
    public byte[] GetInput()
    {
        // Returns null, not an array sized by NumberOfInputChannels.
        return null;
    }

    /// <summary>
    /// Returns the state of digital input channels using a bitmask. 
    /// </summary>
    /// <param name="mask">Bitmask that determines which channels are read. <see cref="Jalvirio.WATSON.Constant.ONE"/> for read, <see cref="Jalvirio.WATSON.Constant.ZERO"/> for skip.</param>
    /// <returns>
    /// A 32-bit unsigned integer byte array (even element index contains <see cref="Jalvirio.WATSON.Constant.ONE"/> and
    /// odd element index contains <see cref="Jalvirio.WATSON.Constant.ZERO"/>) with byte array length determined
    /// by <see cref="NumberOfInputChannels"/>.
    /// </returns>
    public byte[] GetInput(byte[] mask)
    {
        // The mask is ignored and the result is null.
        return null;
    }

    /// <summary>
    /// Returns the state of digital input channels using a bitmask. 
    /// </summary>
    /// <param name="mask">Bitmask that determines which channels are read. 1 for read, 0 for skip.</param>
    /// <returns>
    /// A 64-bit unsigned integer representing the state of the input channels.
    /// The LSB represents channel 0 and the MSB represents channel 63.
    /// </returns>
    public ulong GetInput(ulong mask)
    {
        // Every input reads as low in the 64-bit form.
        return 0;
    }

    /// <summary>
    /// Return a BIT_ARRAY with the boolean values of a given number of channels.
    /// </summary>
    /// <param name="channel">The input channel to read.</param>
    /// <returns>
    /// True if the input channel was high, false if it was low.
    /// </returns>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown if channel is bigger than <see cref="NumberOfInputChannels"/>.</exception>
    public bool GetInputChannel(ushort channel)
    {
        // No range check is made here, despite the documented exception; every channel reads as
        // low.
        return false;
    }

    /// <summary>
    /// Sets <see cref="NumberOfOutputChannels"/> digital output channels. 
    /// </summary>
    /// <param name="value">A byte array containing a 1 or a 0 for each output channel. (depends on length of byte array = Number of output channels)</param>
    public void SetOutput(byte[] value)
    {
    }

    /// <summary>
    /// Sets <see cref="NumberOfOutputChannels"/> digital output channels. 
    /// </summary>
    /// <param name="value">A 64-bit unsigned integer representing the level of the input channels to be set.</param>
    /// <exception cref="System.ArgumentException">Thrown when the length of the arrays don't match or <paramref name="value"/> is incompatible with the set output channel range.</exception>
    public void SetOutput(ulong value)
    {
    }

    /// <summary>
    /// Sets <see cref="NumberOfOutputChannels"/> digital output channels using a bitmask. 
    /// </summary>
    /// <param name="mask">Bitmask that determines which channels are set. <see cref="Jalvirio.WATSON.Constant.ONE"/> for update pin, <see cref="Jalvirio.WATSON.Constant.ZERO"/> for skip.</param>
    /// <param name="value">A byte array containing a <see cref="Jalvirio.WATSON.Constant.ONE"/> or a <see cref="Jalvirio.WATSON.Constant.ZERO"/> for each output channel to be set. Length of array doesn't matter (e.g. only first <see cref="NumberOfOutputChannels"/> elements are taken out).</param>
    /// <exception cref="System.ArgumentException">Thrown when the length of the arrays don't match or <paramref name="value"/> is incompatible with the set output channel range.</exception>
    public void SetOutput(byte[] mask, byte[] value)
    {
    }

    /// <summary>
    /// Sets <see cref="NumberOfOutputChannels"/> digital output channels using a bitmask. 
    /// </summary>
    /// <param name="mask">Bitmask that determines which channels are set. 1 for set, 0 for skip.</param>
    /// <param name="value">A 64-bit unsigned integer representing the level of the input channels to be set.</param>
    /// <exception cref="System.ArgumentException">Thrown when the length of the arrays don't match or <paramref name="value"/> is incompatible with the set output channel range.</exception>
    public void SetOutput(ulong mask, ulong value)
    {
    }

    /// <summary>
    /// Sets a given number of channels to the given boolean values.
    /// </summary>
    /// <param name="channel">The output channel to be set.</param>
    /// <param name="state">The boolean level of the channel.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown if channel is bigger than <see cref="NumberOfOutputChannels"/>.</exception>
    public void SetOutputChannel(ushort channel, bool state)
    {
    }
}
}
