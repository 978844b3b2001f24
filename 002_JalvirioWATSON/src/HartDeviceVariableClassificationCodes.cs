/*
 * Classification codes: 0 for none, then 64 to 111 with 91 to 95 unused. Two pairs share a value,
 * Energy with Work and ElectromotiveForce with ElectricPotential, so ToString on either shared
 * value may print either name.
 */
namespace Jalvirio.WATSON
{
    public enum HartDeviceVariableClassificationCodes : byte
    {
        NotClassified = 0,
        Temperature = 64,
        Pressure = 65,
        VolumetricFlow = 66,
        Velocity = 67,
        Volume = 68,
        Length = 69,
        Time = 70,
        Mass = 71,
        MassFlow = 72,
        MassPerVolume = 73,
        Viscosity = 74,
        AngularVelocity = 75,
        Area = 76,
        Energy = 77,
        /// <summary>
        /// Same value as Energy, so a parsed "Work" compares equal to Energy.
        /// </summary>
        Work = 77,
        Force = 78,
        Power = 79,
        Frequency = 80,
        Analytical = 81,
        Capacitance = 82,
        ElectromotiveForce = 83,
        /// <summary>
        /// Same value as ElectromotiveForce, so either name parses to 83.
        /// </summary>
        ElectricPotential = 83,
        Current = 84,
        Resistance = 85,
        Angle = 86,
        Conductance = 87,
        VolumePerVolume = 88,
        VolumePerMass = 89,
        Concentration = 90,
        Acceleration = 96,
        Turbidity = 97,
        TemperatureDifference = 98,
        VolumetricGasFlowPerSecond = 99,
        VolumetricGasFlowPerMinute = 100,
        VolumetricGasFlowPerHour = 101,
        VolumetricGasFlowPerDay = 102,
        VolumetricLiquidFlowPerSecond = 103,
        VolumetricLiquidFlowPerMinute = 104,
        VolumetricLiquidFlowPerHour = 105,
        VolumetricLiquidFlowPerDay = 106,
        ThermalExpansion = 107,
        VolumetricEnergyDensity = 108,
        MassEnergyDensity = 109,
        Torque = 110,
        Miscellaneous = 111,
    }
}
