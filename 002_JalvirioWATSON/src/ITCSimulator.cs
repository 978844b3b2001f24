using Jalvirio.WATSON.Quantities;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Thermocouple simulator. Type, scale and reference temperature are set separately from the
  /// simulated temperature.
  /// </summary>
  public interface ITCSimulator : ILabMeter
  {
    #region Properties

    Temperature<Celsius> MaxTemperature { get; }

    Temperature<Celsius> MinTemperature { get; }
    #endregion

    #region Methods

    TCType GetTCType();
    
    void SetTCType( TCType type );

    TCScale GetTCScale();
    
    void SetTCScale( TCScale tcScale );

    Temperature<Celsius> GetTemperature();

    void SetTemperature( Temperature<Celsius> temperature );

    Temperature<Celsius> GetRefTemperature();

    /// <summary>
    /// Sets the reference temperature, which is separate from the simulated temperature set by
    /// SetTemperature.
    /// </summary>
    void SetRefTemperature( Temperature<Celsius> temperature );

    /// <summary>
    /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="TCSimulatorPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="TCSimulatorPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns><see cref="Port"/> object that corresponds to the given <see cref="TCSimulatorPortTypes"/></returns>
    IPort GetPort( TCSimulatorPortTypes type );

    /// <summary>
    /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="TCSimulatorPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="TCSimulatorPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="TCSimulatorPortTypes"/></returns>
    List<IPort> GetPorts( TCSimulatorPortTypes type );

    #endregion
  }
}
