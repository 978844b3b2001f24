using Jalvirio.WATSON.Quantities;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Power supply. Setpoints should stay between the Min and Max properties. GetAccuracy returns
  /// millivolts, not volts.
  /// </summary>
  public interface IPowerSupply : ILabMeter
  {
    #region Properties

    Voltage<Volt> MaxVoltage { get; }

    Voltage<Volt> MinVoltage { get; }

    Current<Ampere> MaxCurrent { get; }

    Current<Ampere> MinCurrent { get; }
    #endregion

    #region Methods

    Current<Ampere> GetCurrent();
    /// <summary>
    /// The setpoint is given in amperes; keep it within MinCurrent..MaxCurrent.
    /// </summary>
    void SetCurrent( Current<Ampere> current );
    
    Voltage<Volt> GetVoltage();
    void SetVoltage( Voltage<Volt> voltage );

    /// <summary>
    /// The result is in millivolts. For example, a value of 5 means ±5 mV.
    /// </summary>
    Voltage<Volt<Milli>> GetAccuracy(Voltage<Volt> voltage);

    /// <summary>
    /// Selects the sense wiring for the output.
    /// </summary>
    void SetSenseType(SenseType type);

    /// <summary>
    /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="PowerSupplyPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="PowerSupplyPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns><see cref="Port"/> object that corresponds to the given <see cref="PowerSupplyPortTypes"/></returns>
    IPort GetPort( PowerSupplyPortTypes type );

    /// <summary>
    /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="PowerSupplyPortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="PowerSupplyPortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="PowerSupplyPortTypes"/></returns>
    List<IPort> GetPorts( PowerSupplyPortTypes type );
    #endregion
  }
}
