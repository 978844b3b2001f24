using Jalvirio.WATSON.Quantities;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Multimeter. Readings are in base units, but accuracies are returned in micro units, for
    /// example Ampere&lt;Micro&gt; for a current.
    /// </summary>
    public interface IMultimeter : ILabMeter
    {
        #region Methods

        /// <summary>
        /// All measurements are returned as typed quantities in base units.
        /// </summary>
        Voltage<Volt> MeasureDCVoltage();
        Voltage<Volt> MeasureACVoltage();
        Current<Ampere> MeasureDCCurrent();
        Current<Ampere> MeasureACCurrent();
        Resistance<Ohm> MeasureResistance2W();
        Resistance<Ohm> MeasureResistance4W();
        
        /// <summary>
        /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="MultimeterPortTypes"/>
        /// </summary>
        /// <param name="type"><see cref="MultimeterPortTypes"/> identifying the corresponding <see cref="Port"/></param>
        /// <returns><see cref="Port"/> object that corresponds to the given <see cref="MultimeterPortTypes"/></returns>
        IPort GetPort(MultimeterPortTypes type);

        /// <summary>
        /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="MultimeterPortTypes"/>
        /// </summary>
        /// <param name="type"><see cref="MultimeterPortTypes"/> identifying the corresponding <see cref="Port"/></param>
        /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="MultimeterPortTypes"/></returns>
        List<IPort> GetPorts(MultimeterPortTypes type);

        #endregion
        /// <summary>
        /// The accuracy comes back in microamperes, not amperes.
        /// </summary>
        Current<Ampere<Micro>> GetAccuracy(Current<Ampere> current);
        Resistance<Ohm<Micro>> GetAccuracy(Resistance<Ohm> resistance);
        Voltage<Volt<Micro>> GetAccuracy(Voltage<Volt> voltage);
    }
}
