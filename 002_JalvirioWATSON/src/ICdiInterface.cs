using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// CDI access, addressed either by raw coordinates or by an IParameter. The read and write
  /// examples put byte 0 in the lowest position, so the write data {8, 0, 0, 0} reads back as the
  /// value 8.
  /// </summary>
  public interface ICdiInterface : ICommInterface
  {
    /// <summary>
    /// Reads a CDI parameter from device
    ///
    /// <code>
    /// Usage Example:
    /// byte[] readData = Uut.CdiInterface.Read(7252u);
    /// byte aiirDataValue = (byte)((readData[3] << 24) | (readData[2] << 16) | (readData[1] << 8) | (readData[0] << 0)); //-> 8u
    /// </code>
    /// </summary>
    /// <param name="blockIndex">index of the parameter</param>
    /// <returns>Read-out byte array based upon the CDI message format</returns>
    byte[] Read(ushort blockIndex, ushort parameterIndex, byte arrayIndex, byte instance);

    /// <summary>
    /// Reads a CDI parameter from device
    ///
    /// <code>
    /// Usage Example:
    ///
    /// IParameter aiirData = TestController.CdiArnesModel.Blocks.AIIR.Parameters[0];
    ///    WATSON.CdiInterface.Read(aiirData);
    /// </code>
    /// </summary>
    /// <param name="parameter">corresponding Parameter</param>
    /// <returns>Read-out object of System.Object</returns>
    /// <exception cref="ArrayTypeMismatchException">Returned Array would Result in an ArrayTypeMismatchException at the caller</exception>
    object Read(IParameter parameter);

    /// <summary>
    /// Write a CDI parameter to device
    ///
    /// <example>
    /// Usage Example:
    /// byte[] writeData = new byte[] {8u, 0u, 0u, 0u};
    /// Uut.CdiInterface.Write(7252u, writeData);
    /// byte[] readData = Uut.CdiInterface.Read(7252u);        // newly read data from DUT
    /// byte aiirDataValue = (byte)((readData[1] << 8) | (readData[2] << 16) | readData[3] | (readData[0] << 0));        //  8u
    /// </example>
    /// </summary>
    /// <param name="blockIndex">index of the parameter</param>
    void Write(ushort blockIndex, ushort parameterIndex, byte arrayIndex, byte instance, byte[] data);

    /// <summary>
    /// Write a CDI parameter to device
    ///
    /// <code>
    /// Usage Example:
    ///
    /// IParameter aiirData = TestController.CdiArnesModel.Blocks.AIIR.Parameters[0];
    ///    WATSON.CdiInterface.Write(aiirData);
    /// </code>
    /// <code>
    /// ---- OR ----
    /// </code>
    /// <code>
    /// aiirData.Value = 8u;
    ///    WATSON.CdiInterface.Write(aiirData);
    ///    aiirData.Value = null;
    ///  WATSON.CdiInterface.Read(aiirData);          // newly read data from DUT
    ///  Assert.Equal(8u, (uint)aiirData.Value);
    /// </code>
    /// </summary>
    /// <param name="parameter">must contain Value property which must be native uint value</param>
    void Write(IParameter parameter);

    /// <summary>
    /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="CdiCommInterfacePortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="CdiCommInterfacePortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns><see cref="Port"/> object that corresponds to the given <see cref="CdiCommInterfacePortTypes"/></returns>
    IPort GetPort(CdiCommInterfacePortTypes type);

    /// <summary>
    /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="CdiCommInterfacePortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="CdiCommInterfacePortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="CdiCommInterfacePortTypes"/></returns>
    List<IPort> GetPorts(CdiCommInterfacePortTypes type);
  }
}
