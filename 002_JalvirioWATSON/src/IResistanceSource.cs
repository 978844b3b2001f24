using Jalvirio.WATSON.Quantities;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Resistance source. Unlike the meters, its accuracy is in ohms, the same unit as the value.
  /// </summary>
  public interface IResistanceSource : ILabMeter
  {
    #region Properties

    Resistance<Ohm> MaxResistance { get; }

    Resistance<Ohm> MinResistance { get; }
    #endregion

    #region Methods

    Resistance<Ohm> GetResistance();
    
    /// <summary>
    /// The value should lie within MinResistance..MaxResistance.
    /// </summary>
    void SetResistance( Resistance<Ohm> value );

    Resistance<Ohm> GetAccuracy(Resistance<Ohm> resistance);

    /// <summary>
    /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="ResistanceSourcePortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="ResistanceSourcePortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns><see cref="Port"/> object that corresponds to the given <see cref="ResistanceSourcePortTypes"/></returns>
    IPort GetPort( ResistanceSourcePortTypes type );

    /// <summary>
    /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="ResistanceSourcePortTypes"/>
    /// </summary>
    /// <param name="type"><see cref="ResistanceSourcePortTypes"/> identifying the corresponding <see cref="Port"/></param>
    /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="ResistanceSourcePortTypes"/></returns>
    List<IPort> GetPorts( ResistanceSourcePortTypes type );
    #endregion
  }
}
