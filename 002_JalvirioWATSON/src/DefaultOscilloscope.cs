using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
/// <summary>
/// Default implementation for the Oscilloscope.
/// Device that can visualize, measure, analyze, and otherwise process a varying voltage signal on its inputs.
/// 
/// Base Class: none
/// 
/// Derived Class: none
/// </summary>
public sealed class DefaultOscilloscope : IOscilloscope
{
    /// <summary>
    /// Creates an oscilloscope without ports.
    /// </summary>
    public DefaultOscilloscope()
    {
        // Ports is left null.
        Id = "Default Oscilloscope";
        Ports = null;
    }

    /// <summary>
    /// Device ID for a specific class type (e.g. multimeter always has the ID "Multimeter"), but therefore every device has an unique ID.
    /// </summary>
    public string Id { get; }
    /// <summary>
    /// List of Ports (Connectors) IIFC Connectors
    /// </summary>
    /// This list contains all ports of a oscilloscope to which the DUT can be connected.
    public ReadOnlyCollection<IPort> Ports { get; }

    /// <summary>
    /// Open the communication channel with the Oscilloscope.
    /// </summary>
    public void OpenConnection()
    {
    }

    /// <summary>
    /// Check if the communication to the Oscilloscope can be opened.
    /// </summary>
    public bool TryOpenConnection()
    {
        // Always reports that no connection could be opened.
        return false;
    }

    /// <summary>
    /// Close the communication channel with the Oscilloscope.
    /// </summary>
    public void CloseConnection()
    {
    }

    /// <summary>
    /// Starts the oscilloscope recording.
    /// </summary>
    public void Run()
    {

    }

    /// <summary>
    /// Stops the oscilloscope recording.
    /// </summary>
    public void Stop()
    {

    }

    /// <summary>
    /// Takes a screenshot of the current wavefrom displayed on the oscilloscope screen.
    /// </summary>
    public void TakeScreenshot()
    {

    }

    /// <summary>
    /// Takes a screenshot of the current wavefrom displayed on the oscilloscope screen.
    /// </summary>
    /// <param name="filePath">The file where to temporarily save the screenshot.</param>
    public void TakeScreenshot(string filePath)
    {

    }
}
}
