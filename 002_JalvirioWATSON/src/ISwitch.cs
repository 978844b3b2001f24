using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Switch matrix device. Modules is read-only, so new modules are added only through
  /// RegisterModules.
  /// </summary>
  public interface ISwitch : IDevice
  {
    #region Properties

    /// <summary>
    /// This list will allowes to add newly modules on demand, this is necessary in case a CH4 switch
    /// is configured instead of as CH40, e.g.
    /// </summary>
    ReadOnlyCollection<IModule> Modules { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Adds modules to the switch. Modules is read-only, so this is the only way to change it.
    /// </summary>
    void RegisterModules( List<IModule> newModules );

    void OpenConnection();

    void CloseConnection();

    bool ConnectPorts( IPort portA, IPort portB );

    /// <summary>
    /// Connects count consecutive channels starting at index on both ports. By default only one
    /// channel is connected.
    /// </summary>
    bool ConnectPorts( IPort portA, IPort portB, byte index, byte count = 1 );

    /// <summary>
    /// Starts at a separate index on each port. For example, indexA 2, indexB 5 and count 3 pairs
    /// 2-5, 3-6 and 4-7.
    /// </summary>
    bool ConnectPorts( IPort portA, byte indexA, IPort portB, byte indexB, byte count = 1 );

    bool DisconnectPorts( IPort portA, IPort portB );

    bool DisconnectPorts( IPort portA, IPort portB, byte index, byte count = 1 );

    /// <summary>
    /// Undoes the pairing made by the matching ConnectPorts overload.
    /// </summary>
    bool DisconnectPorts( IPort portA, byte indexA, IPort portB, byte indexB, byte count = 1 );

    /// <summary>
    /// Disconnects every channel on the given module only.
    /// </summary>
    void DisconnectAllChannelsOnModule( IModule module );

    /// <summary>
    /// Disconnects every channel on all modules.
    /// </summary>
    void DisconnectAllChannels();

    /// <summary>
    /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="SwitchPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="SwitchPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns><see cref="Port"/> object that corresponds to the given <see cref="SwitchPortTypes"/></returns>
    IPort GetPort( SwitchPortTypes type );

    /// <summary>
    /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="SwitchPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="SwitchPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="SwitchPortTypes"/></returns>
    List<IPort> GetPorts( SwitchPortTypes type );

    #endregion
  }
}
