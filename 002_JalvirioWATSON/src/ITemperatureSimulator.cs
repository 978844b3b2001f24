/*
 * Declares a lab meter that drives a temperature setpoint in Celsius at a heating rate in kelvin
 * per second. It exposes the rate limits, temperature limits, current rate and tolerance, and
 * looks up its ports by TemperatureSimulatorPortTypes.
 */
using System.Collections.Generic;
using Jalvirio.WATSON.Quantities;

namespace Jalvirio.WATSON
{
    public interface ITemperatureSimulator : ILabMeter
    {
        HeatingRate<KelvinPerSecond> MaxHeatingRate { get; }
        HeatingRate<KelvinPerSecond> MinHeatingRate { get; }
        Temperature<Celsius> MaxTemperature { get; }
        Temperature<Celsius> MinTemperature { get; }
        HeatingRate<KelvinPerSecond> HeatingRate { get; }
        float Tolerance { get; }

        /// <summary>
        /// Each async and sync setpoint method has an overload that takes an explicit heating rate.
        /// The one-argument forms pass none.
        /// </summary>
        void SetTemperatureAsync(Temperature<Celsius> temperature);
        void SetTemperatureAsync(Temperature<Celsius> temperature, HeatingRate<KelvinPerSecond> heatingRate);
        void SetTemperatureSync(Temperature<Celsius> temperature);
        void SetTemperatureSync(Temperature<Celsius> temperature, HeatingRate<KelvinPerSecond> heatingRate);
        Temperature<Celsius> GetTemperature();
        void SetHeatingRate(HeatingRate<KelvinPerSecond> value);

        IPort GetPort(TemperatureSimulatorPortTypes type);
        List<IPort> GetPorts(TemperatureSimulatorPortTypes type);
    }
}
