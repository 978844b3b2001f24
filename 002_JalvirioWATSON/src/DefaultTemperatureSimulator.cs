/*
 * Supplies an ITemperatureSimulator that does no work, so code that needs a simulator can still
 * run when no heat source is attached. The constructor sets a fixed Id, leaves every range, rate
 * and port property null and sets the tolerance to zero. Every command method returns at once
 * without side effects. TryOpenConnection always reports false, GetTemperature and GetPort return
 * null, and GetPorts returns a new empty list. Callers must test for null before reading
 * temperatures or limits. The class name begins with Default, which is the prefix
 * Factory.GetDefaultInstance filters on when it picks an implementation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Jalvirio.WATSON.Quantities;

namespace Jalvirio.WATSON
{
    /// <summary>
    ///     Provides a temperature simulator that does nothing.
    /// </summary>
    public sealed class DefaultTemperatureSimulator : ITemperatureSimulator
    {
        /// <summary>
        ///     Constructs a <see cref="DefaultTemperatureSimulator" /> instance.
        /// </summary>
        public DefaultTemperatureSimulator()
        {
            // Every instance gets the same Id, so two of these simulators cannot be told apart by
            // Id.
            this.Id = "Default Temperature Simulator";
            // Ports stays null rather than an empty collection, so enumerating it throws; GetPorts
            // is the member that yields an empty list instead.
            this.Ports = null;
            // Limits and rates are null because no hardware reports them; code that compares
            // against them must handle null first.
            this.MaxTemperature = null;
            this.MinTemperature = null;
            this.MaxHeatingRate = null;
            this.MinHeatingRate = null;
            // HeatingRate stays null for the life of the instance: the property has only a getter,
            // and SetHeatingRate does not assign it.
            this.HeatingRate = null;
            // A zero tolerance allows no deviation, though GetTemperature never returns a reading
            // to compare.
            this.Tolerance = 0;
        }

        /// <summary>
        /// Like the other limits, set to null in the constructor and never changed, because the
        /// property has only a getter.
        /// </summary>
        public HeatingRate<KelvinPerSecond> MaxHeatingRate { get; }

        public HeatingRate<KelvinPerSecond> MinHeatingRate { get; }

        /// <summary>
        ///     Gets the maximum measurement temperature of the labmeter.
        /// </summary>
        public Temperature<Celsius> MaxTemperature { get; }

        /// <summary>
        ///     Gets the minimum measurement temperature of the labmeter.
        /// </summary>
        public Temperature<Celsius> MinTemperature { get; }

        /// <summary>
        ///     Gets the unique identifier associated with the labmeter instance.
        /// </summary>
        public string Id { get; }

        /// <summary>
        ///     A component might have one or more ports(a logical gates).
        /// </summary>
        public ReadOnlyCollection<IPort> Ports { get; }

        /// <summary>
        ///     Gets the labmeter heating rate.
        /// </summary>
        public HeatingRate<KelvinPerSecond> HeatingRate { get; }

        /// <summary>
        ///     Gets the tolerance associated to the heat block temperature readings.
        /// </summary>
        public float Tolerance { get; }

        /// <summary>
        ///     Wait for condition for a timeout period.
        /// </summary>
        /// <param name="condition">The condition to be evaluated.</param>
        /// <param name="timeout"></param>
        public void WaitFor(Func<bool> condition, uint timeout)
        {
        }

        /// <summary>
        ///     Opens the device connection.
        /// </summary>
        public void OpenConnection()
        {
        }

        /// <summary>
        ///     Try to open the device connection.
        /// </summary>
        /// <remarks>
        ///     Does not throw exception if connection cannot be opened.
        /// </remarks>
        public bool TryOpenConnection() { return false; }

        /// <summary>
        ///     Closes the device connection.
        /// </summary>
        public void CloseConnection()
        {
        }

        /// <summary>
        ///     Setup the related temperature simulator to the specific temperature asynchronously.
        /// </summary>
        /// <param name="temperature">The temperature setpoint.</param>
        public void SetTemperatureAsync(Temperature<Celsius> temperature)
        {
        }

        /// <summary>
        ///     Setup the related temperature simulator to the specific temperature with a specific heating rate asynchronously.
        /// </summary>
        /// <param name="temperature">The temperature setpoint.</param>
        /// <param name="heatingRate">The preferred heating rate.</param>
        public void SetTemperatureAsync(Temperature<Celsius> temperature, HeatingRate<KelvinPerSecond> heatingRate)
        {
        }

        /// <summary>
        ///     Setup the related temperature simulator to the specific temperature synchronously.
        /// </summary>
        /// <param name="temperature">The temperature setpoint.</param>
        public void SetTemperatureSync(Temperature<Celsius> temperature)
        {
        }

        /// <summary>
        ///     Setup the related temperature simulator to the specific temperature with a specific heating rate synchronously.
        /// </summary>
        /// <param name="temperature">The temperature setpoint.</param>
        /// <param name="heatingRate">The preferred heating rate.</param>
        public void SetTemperatureSync(Temperature<Celsius> temperature, HeatingRate<KelvinPerSecond> heatingRate)
        {
        }

        /// <summary>
        ///     Gets the temperature measurement.
        /// </summary>
        /// <returns>The labmeter ambient temperature reading.</returns>
        public Temperature<Celsius> GetTemperature()
        {
            // Returns null instead of a temperature, so a caller can only detect the missing
            // reading by testing for null.
            return null;
        }

        /// <summary>
        ///     Sets the heating rate.
        /// </summary>
        /// <param name="value">The temperature rate of change to reach target temperature.</param>
        public void SetHeatingRate(HeatingRate<KelvinPerSecond> value)
        {
        }

        /// <summary>Gets the first <see cref="IPort" /> associated with the temperature simulator.</summary>
        /// <param name="type">
        ///     One of the <see cref="TemperatureSimulatorPortTypes"/> value indicating the type  of port.
        /// </param>
        public IPort GetPort(TemperatureSimulatorPortTypes type)
        {
            // No port of any type exists, so null is returned for every type passed in.
            return null;
        }

        /// <summary>Gets the port associated with the temperature simulator.</summary>
        /// <param name="type">
        ///     One of the <see cref="TemperatureSimulatorPortTypes"/> value indicating the type of port.
        /// </param>
        public List<IPort> GetPorts(TemperatureSimulatorPortTypes type)
        {
            // Returns a fresh empty list on each call; a caller may add to it without affecting
            // this instance or later calls.
            return new List<IPort>();
        }
    }
}
