using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{ 
    /// <summary>
    /// Implicit values: Off = 0, On = 1, SquawkOnce = 2.
    /// </summary>
    public enum HartSquawkControlCodes : byte
    {
      Off,
      On,
      SquawkOnce
    };

    public enum HartStatusSimulationModeCodes : byte
    {
      Disabled = 0,
      Enabled = 1
    };

    public enum HartSimulatedValueCodes : byte
    {
      Reset = 0,
      Set = 1
    };

    public enum HartLoopCurrentModeCodes : byte
    {
      Disabled = 0,
      Enabled = 1
    };

    /// <summary>
    /// Each alias shares the value of its long name, for example C = DegreesCelsius = 32. Because
    /// of this, ToString on a value may return either name.
    /// </summary>
    public enum HartTemperatureUnitCodes : byte
    {
      DegreesCelsius = HartUnitCodes.DegreesCelsius,
      C = DegreesCelsius,
      DegreesFahrenheit = HartUnitCodes.DegreesFahrenheit,
      F = DegreesFahrenheit,
      DegreesRankine = HartUnitCodes.DegreesRankine,
      R = DegreesRankine,
      Kelvin = HartUnitCodes.Kelvin,
      K = Kelvin
    };

    /// <summary>
    /// Values count up from 1 in declaration order: DegreesCelsius = 32, Kelvin = 35, Millimeters =
    /// 49. Inserting or reordering a member shifts every later code, including the
    /// HartTemperatureUnitCodes aliases.
    /// </summary>
    public enum HartUnitCodes : byte
    {
      InchesOfWaterAt68DegreesF = 1,
      InchesOfMercuryAt0DegreesC,
      FeetOfWaterAt68DegreesF,
      MillimetersOfWaterAt68DegreesF,
      MillimetersOfMercuryAt0DegreesC,

      PoundsPerSquareInch,
      Bars,
      Millibars,
      GramsPerSquareCentimeter,
      KilogramsPerSquareCentimeter,
      Pascals,
      Kilopascals,
      Torr,
      Atmospheres,

      CubicFeetPerMinute,
      GallonsPerMinute,
      LitersPerMinute,
      ImperialGallonsPerMinute,
      CubicMetersPerHour,
      FeetPerSecond,
      MetersPerSecond,
      GallonsPerSecond,
      MillionGallonsPerDay,
      LitersPerSecond,
      MillionLitersPerDay,
      CubicFeetPerSecond,
      CubicFeetPerDay,
      CubicMetersPerSecond,
      CubicMetersPerDay,
      ImperialGallonsPerHour,
      ImperialGallonsPerDay,

      DegreesCelsius,
      DegreesFahrenheit,
      DegreesRankine,
      Kelvin,

      Millivolts,
      Ohms,
      Hertz,
      Milliampers,
      Gallons,
      Liters,
      ImperialGallons,
      CubicMeters,
      Feet,
      Meters,
      Barrels,
      Inches,
      Centimeters,
      Millimeters
    }

    /// <summary>
    /// Implicit values run from 0 (MasterType) to 12 (AddressingMode), so reordering changes the
    /// key each entry maps to.
    /// </summary>
    public enum HartProperty : byte
    {
      MasterType,
      DoNotUseRtsDtr,
      AdditionalTimeout,
      AdditionalGapTime,
      AdditionalRtsOffDelay,
      SendJabberOctet,
      JabberOctet,
      GenerateParityError,
      ParityErrorPosition,
      NumberOPreambles,
      NumberOfRetries,
      RetryIfBusy,
      AddressingMode,
    };

    /// <summary>
    /// HART status bits used within a response
    /// </summary>
    [Flags]
    public enum HartStandardizedStatus0 : byte
    {
      /// <summary>
      /// This is a Flags enum, so bits combine. For example, NonVolatileMemoryDefect |
      /// VolatileMemoryDefect = 0x06.
      /// </summary>
      Undefined = 0x00,
      DeviceVariableSimulationActive = 0x01,
      NonVolatileMemoryDefect = 0x02,
      VolatileMemoryDefect = 0x04,
      WatchdogResetExecuted = 0x08,
      PowerSupplyConditionsOutOfRange = 0x10,
      EnvironmentalConditionsOutOfRange = 0x20,
      ElectronicDefect = 0x40,
      DeviceConfigurationLocked = 0x80
    }

    /// <summary>
    /// HART access. After one of the ConnectBy methods, commands are sent in long frames to the
    /// device found there.
    /// </summary>
    public interface IHartInterface : ICommInterface
    {
      #region Methods (Communication)

      /// <summary>
      /// Establish Hart communication connection
      /// Get a longframe HART ID by scanning the communication line with a short frame
      /// Request to pass to commands
      /// </summary>
      void ConnectByPollingAddress( byte newPollingAddress = 0 );
      
      /// <summary>
      /// Establish Hart communication connection
      /// Get a longframe HART ID by scanning the communication line with a short frame
      /// Request to pass to commands
      /// </summary>
      void ConnectByLongTag( string longTag = null );
      
      /// <summary>
      /// Establish Hart communication connection
      /// Get a longframe HART ID by scanning the communication line with a short frame
      /// Request to pass to commands
      /// </summary>
      void ConnectByShortTag( string shortTag = null );
      
      /// <summary>
      /// Establish Hart communication connection
      /// Get a longframe HART ID by scanning the communication line with a short frame
      /// Request to pass to commands
      /// </summary>
      void ConnectByUniqueID( byte[] longAddress = null );

      /// <summary>
      /// Sends a HART command and waits for a HART response. 
      /// The command is sent in a longframe containing the HART longaddress of the device.
      /// When necissary this method will wait for the <c>OUT</c> state of the DSR signal first.
      /// The <c>RTS</c> signal is used to enable/disable the internal hardware transceiver on this
      /// interface modul. This signal is always set before sending and resetted after transmission.
      /// This method requires a short delay of about 40-100ms after calling the scope's single method.
      /// </summary>
      /// <param name="frame">The command logic frame to send</param>
      /// <returns>A raw Hart response</returns>
      byte[] Send( byte[] frame );

      /// <summary>
      /// Sends a HART command and waits for a HART response. 
      /// The command is sent in a longframe containing the HART longaddress of the device.
      /// When necissary this method will wait for the <c>OUT</c> state of the DSR signal first.
      /// The <c>RTS</c> signal is used to enable/disable the internal hardware transceiver on this
      /// interface modul. This signal is always set before sending and resetted after transmission.
      /// This method requires a short delay of about 40-100ms after calling the scope's single method.
      /// </summary>
      /// <returns>A raw Hart response</returns>
      byte[] Send( int command, byte[] payload = null );

      #endregion

      #region Methods (Scope)

      /// <summary>
      /// Reads or updates the values for process variables
      /// </summary>
      object Read( IParameter parameter, out byte[] response );

      /// <summary>
      /// Reads or updates the values for process variables
      /// </summary>
      void Write( IParameter parameter, object value, out byte[] response );

      #endregion

      #region Methods

      #region Status/Error Methods

      /// <summary>
      /// Returns the response code from the last HART response.
      /// </summary>
      byte GetCommandResponseCode();

      /// <summary>
      /// Returns the device status from the last HART response.
      /// </summary>
      HartDeviceStatus GetDeviceStatus();

      #endregion

      #region Property Access

      #region Write

      // Not required since we can use C# Properties
      void SetProperty( HartProperty newProperty, object value );

      #endregion

      #region Read

      // Not required since we can use C# Properties
      object GetProperty( HartProperty newProperty );

      #endregion
      
      /// <summary>
      /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="HartCommInterfacePortTypes"/>
      /// </summary>
      /// <param name="type"><see cref="HartCommInterfacePortTypes"/> identifying the corresponding <see cref="Port"/></param>
      /// <returns><see cref="Port"/> object that corresponds to the given <see cref="HartCommInterfacePortTypes"/></returns>
      IPort GetPort( HartCommInterfacePortTypes type );

      /// <summary>
      /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="HartCommInterfacePortTypes"/>
      /// </summary>
      /// <param name="type"><see cref="HartCommInterfacePortTypes"/> identifying the corresponding <see cref="Port"/></param>
      /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="HartCommInterfacePortTypes"/></returns>
      List<IPort> GetPorts( HartCommInterfacePortTypes type );

      #endregion

      #endregion
    }
}
