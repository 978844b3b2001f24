using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// TELVILIO access. The members repeated here have the same signatures as in ICommInterface, so one
  /// implementing method satisfies both declarations unless they are implemented explicitly.
  /// </summary>
  public interface ITelvilioInterface : ICommInterface
  {
    // SSO
    void OpenConnection();
    void CloseConnection();
    
    // CBS
    /// <summary>
    ///  Reads an EIP parameter from device via TELVILIO-CBS-Stack if (SSO/CBS Type is assigned to esss port in TestStand) 
    /// </summary>
    /// <param name="blockIndex">index of the parameter</param>
    /// <returns>Read-out byte array</returns>
    byte[] Read(ushort blockIndex, ushort parameterIndex, byte arrayIndex, byte instance);
    /// <summary>
    /// Reads an EIP parameter over the TELVILIO-CBS channel, addressed through an IParameter instead of
    /// raw coordinates.
    /// </summary>
    object Read(IParameter parameter);
    
    /// <summary>
    /// Write a EIP parameter (over TELVILIO-CBS-Channel) to device 
    /// </summary>
    /// <param name="blockIndex">index of the parameter</param>
    void Write(ushort blockIndex, ushort parameterIndex, byte arrayIndex, byte instance, byte[] data);
    void Write(IParameter parameter);
    
    /// <summary>
    /// Sends value rather than the parameter's stored Value.
    /// </summary>
    void Write(IParameter parameter, object value);

    /// <summary>
    /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="CdiCommInterfacePortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="CdiCommInterfacePortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns><see cref="Port"/> object that corresponds to the given <see cref="CdiCommInterfacePortTypes"/></returns>
    IPort GetPort( CdiCommInterfacePortTypes type );

    /// <summary>
    /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="CdiCommInterfacePortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="CdiCommInterfacePortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="CdiCommInterfacePortTypes"/></returns>
    List<IPort> GetPorts( CdiCommInterfacePortTypes type );
  }
}
