using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Base of every device and comm interface. It provides an Id and a read-only view of the
  /// configured ports.
  /// </summary>
  public interface IDevice
  {
    #region Device Information

    /// <summary>
    /// Returns the Id of the Device
    /// </summary>
    string Id { get; }

    /// <summary>
    /// Returns the List Ports configured for this device.
    /// </summary>
    ReadOnlyCollection<IPort> Ports { get; }

    #endregion
  }
}
