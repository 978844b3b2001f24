using Jalvirio.WATSON.Quantities;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// RTD simulator. The temperature range is given in Celsius.
  /// </summary>
  public interface IRtdSimulator : ILabMeter
  {
    #region Properties

    Temperature<Celsius> MaxTemperature { get; }

    Temperature<Celsius> MinTemperature { get; }
    #endregion

    #region Methods
    RtdScales GetRtdScale();

    void SetRtdScale( RtdScales value );

    Temperature<Celsius> GetTemperature();

    /// <summary>
    /// The temperature should lie within MinTemperature..MaxTemperature.
    /// </summary>
    void SetTemperature( Temperature<Celsius> value );

    /// <summary>
    /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="RtdSimulatorPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="RtdSimulatorPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns><see cref="Port"/> object that corresponds to the given <see cref="RtdSimulatorPortTypes"/></returns>
    IPort GetPort( RtdSimulatorPortTypes type );

    /// <summary>
    /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="RtdSimulatorPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="RtdSimulatorPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="RtdSimulatorPortTypes"/></returns>
    List<IPort> GetPorts( RtdSimulatorPortTypes type );
    #endregion
  }
}
