using System;
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Unit used when a length is given in bits or in bytes.
    /// </summary>
    public enum IOLinkByteUnit : byte
    {
      Bits,
      Bytes
    }

    public enum IOLinkStatusCodeType : byte
    {
      Type1, /// Predefined Status Codes without condition 
      Type2 /// Extended Status Codes with subsequent condition values
    }

    /// <summary>
    /// IO-Link Parameter Page: Direct Parameter 1 (DPP1)
    /// The Direct Parameter Page 1(DPP1) corresponds to the local Master parameters for Mastervendor usage
    /// </summary>
    public enum IOLinkMasterCommand : byte
    {
      /// <summary>
      /// Direct Parameter Page 1 command codes. They are sent as raw byte values.
      /// </summary>
      Fallback = 0x5A,
      MasterIdent = 0x95,
      DeviceIdent = 0x96,
      DeviceStartup = 0x97,
      ProcessDataOutputOperate = 0x98,
      DeviceOperate = 0x99,
      DevicePreoperate = 0x9A
    }

    /// <summary>
    /// Many members share the value 0, and Type_1_V_8/Type_2_V_8 (6) and Type_1_V_32/Type_2_V_32
    /// (7) also share values. A raw value therefore cannot tell these types apart, and ToString may
    /// print any name that has that value.
    /// </summary>
    public enum IOLinkOperateMSequenceType : byte // MSequenceCapability Bits 0..5
    {
      Type_0 = 0x00, //OperateEnabled, ProcessDataType_0, n/a
      Type_1_2 = 0x01, //["Type_1_i", "1", "Process data width 2 octet"]
      Type_1_V_8 = 0b000110, //["Type_1_V", "6", "Process Data up to   8 octets as shown in Figure A.3 - b"]
      Type_1_V_32 = 0b000111, //["Type_1_V", "7", "Process Data up to 32 octets as shown in Figure A.3 - c"]
      Type_1_1_1_2 = 0x00, //[“Type_1_1\Type_1_1.1”, “0”, “Process data width 2 octets as shown in Figure A.3 - a”] [DATATYPE: OperateProdData16OD8])
      Type_2_1 = 0x00, //[“Type_2_1”, “0”, “Type_2_x mapped to Type_1_1 page communication channel as shown Figure A.3 - d” (ISDU access based"]
      Type_2_2 = 0x00, //[“Type_2_2\Type_2_3”,”0”,” Type_2_x mapped to Type_1_1 page communication channel as shown in Figure A.3- e” (Real ISDU Channel)”]
      Type_2_3 = 0x00, //[“Type_2_4”,”0”,” Type_2_x mapped to Type_1_1 page communication channel as shown in Figure A.3- f” (Dual ISDU Channel)]
      Type_2_4 = 0x00, //[“Type_2_x”,”0”,” Reserved”]
      Type_2_5 = 0x00, //[“Type_2_x”,”0”,” Reserved”]
      Type_2_6 = 0x00, //[“Type_2_x”,”0”,” Reserved”]
      Type_2_V_1 = 4, //[“Type_2_V”,”4”,”Topological address resolution, see 7.3.5.1”]
      Type_2_V_2 = 5, //[“Type_2_V”,”5”,”Service assessment”]
      Type_2_V_8 = 6, //[“Type_2_V”,”6”,”Process Data up to  8 octets as shown in Figure A.4 - d”]
      Type_2_V_32 = 7 //[“Type_2_V”,”7”,”Process Data up to 32 octets as shown in Figure A.4 - e”]
    }

    /// <summary>
    /// The values 0..3 fit the two bits the type comment names. Placed in bits 6..7, Type_1_V_32
    /// becomes 3 &lt;&lt; 6 = 0xC0.
    /// </summary>
    public enum IOLinkPreoperateMSequenceType : byte // PreoperateMSequenceCapability Bits 6..7
    {
      Type_0 = 0x00, //[“PreoperateValueStatus”, “0”, “TYPE_0”, “no PreoperateData”]
      Type_1_2 = 0x1, //[“PreoperateValueStatus”, “1”, “TYPE_0”, “PreoperateData with a length of 2 octets resulting in an M-sequence Type 1_2”]
      Type_1_V_8 = 0x2, //[“PreoperateValueStatus”, “2”, “TYPE_0”, “PreoperateData with a length  up to 8 octets resulting in an M - sequence Type 1_V”]
      Type_1_V_32 = 0x3 //[“PreoperateValueStatus”, “3”, “TYPE_0”, “PreoperateData with a length up to 32 octets resulting in an M - sequence Type 1_V ”]
    }

    /// <summary>
    /// 16-bit result codes. Ok is 0. Device-side codes lie in 0x8000..0x8100, and master-side codes
    /// are 0x1000, 0x1100, 0x5600 and 0x5700. The Incident and Definition attributes carry the
    /// display text.
    /// </summary>
    public enum IOLinkErrorCode : ushort // [IO-Link Callback]
    {
      /// <summary>
      /// Everything alright, no error occured.
      /// </summary>
      [Incident("OK - No Error.")]
      [Definition("Everything alright, no error occured.")]
      Ok = 0x0000,

      /// <summary>
      /// The requested service has been refused by the device application and no detailed information of the incident is available.
      /// </summary>
      [Incident("Device application error - no details.")]
      [Definition("The requested service has been refused by the device application and no detailed information of the incident is available.")]
      AppDev = 0x8000,

      /// <summary>
      /// A read or write access occured to a not existing index.
      /// </summary>
      [Incident("Index not available.")]
      [Definition("A read or write access occured to a not existing index.")]
      IdxNotAvail = 0x8011,

      /// <summary>
      /// A read or write access occured to a not existing subindex.
      /// </summary>
      [Incident("Subindex not available.")]
      [Definition("A read or write access occured to a not existing subindex.")]
      SubidxNotAvail = 0x8012,

      /// <summary>
      /// A parameter is not accessible for a read or write service due to the current state of the device application.
      /// </summary>
      [Incident("Service temporarily not available.")]
      [Definition("A parameter is not accessible for a read or write service due to the current state of the device application.")]
      ServNotAvail = 0x8020,

      /// <summary>
      /// A parameter is not accessible for a read or write service due to the current state of the device application.
      /// </summary>
      [Incident("Service temporarily not available - Local control.")]
      [Definition("A parameter is not accessible for a read or write service due to the current state of the devic application.")]
      ServNotAvailLocCtrl = 0x8021,

      /// <summary>
      /// A read or write service is not accessible due to a remote triggered state of the device application (e.g. operation or parameterization via an on-board device control panel).
      /// </summary>
      [Incident("Service temporarily not available - Device control.")]
      [Definition("A read or write service is not accessible due to a remote triggered state of the device application (e.g. operation or parameterization via an on-board device control panel).")]
      ServNotAvailDevCtrl = 0x8022,

      /// <summary>
      /// A write service tries to access a read-only parameter.
      /// </summary>
      [Incident("Access denied.")]
      [Definition("A write service tries to access a read-only parameter.")]
      IdxNotWriteable = 0x8023,

      /// <summary>
      /// A write service to a parameter outside its permitted range of values.
      /// </summary>
      [Incident("Parameter value out of range.")]
      [Definition("A write service to a parameter outside its permitted range of values.")]
      ParValOutOfRng = 0x8030,

      /// <summary>
      /// A write service to a parameter above its specified value range.
      /// </summary>
      [Incident("Parameter value above limit.")]
      [Definition("A write service to a parameter above its specified value range.")]
      ParValGtLim = 0x8031,

      /// <summary>
      /// A write service to a parameter below its specified value range.
      /// </summary>
      [Incident("Parameter value below limit.")]
      [Definition("A write service to a parameter below its specified value range.")]
      ParValLtLim = 0x8032,

      /// <summary>
      /// The content of a write service to parameter is greater than the parameter's specified length. This error type shall also be used, if a data object is too large to be processed by the device application (e.g. ISDU buffer overflow).
      /// </summary>
      [Incident("Parameter length overrun.")]
      [Definition("The content of a write service to parameter is greater than the parameter's specified length. This error type shall also be used, if a data object is too large to be processed by the device application (e.g. ISDU buffer overflow).")]
      ValLenOvrrun = 0x8033,

      /// <summary>
      /// The content of a write service to a parameter is less than the parameter's specified length.
      /// </summary>
      [Incident("Parameter length underrun.")]
      [Definition("The content of a write service to a parameter is less than the parameter's specified length.")]
      ValLenUndrun = 0x8034,

      /// <summary>
      /// A write service with a command value not supportecd by the device application (e.g. a system command with a value not implemented).
      /// </summary>
      [Incident("Function not available.")]
      [Definition("A write service with a command value not supportecd by the device application (e.g. a system command with a value not implemented).")]
      FuncNotAvail = 0x8035,

      /// <summary>
      /// A write service with a command value calling a device function not available due to the current state of the device application (e.g. a system command).
      /// </summary>
      [Incident("Function temporarily unavailable.")]
      [Definition("A write service with a command value calling a device function not available due to the current state of the device application (e.g. a system command).")]
      FuncUnavailTemp = 0x8036,

      /// <summary>
      /// Values sent via single parameter teransfer are not consistent with other actual parameter settings (e.g. overlapping set points for a binary data setting).
      /// </summary>
      [Incident("Invalid parameter set.")]
      [Definition("Values sent via single parameter teransfer are not consistent with other actual parameter settings (e.g. overlapping set points for a binary data setting).")]
      ParSetInvalid = 0x8040,

      /// <summary>
      /// The plausibility check at the termination of a block parameter transfer via ParamDownloadEnd or ParamDownloadStore shows inconsistencies.
      /// </summary>
      [Incident("Inconsistent parameter set.")]
      [Definition("The plausibility check at the termination of a block parameter transfer via ParamDownloadEnd or ParamDownloadStore shows inconsistencies.")]
      ParSetIncosist = 0x8041,

      /// <summary>
      /// A read or write service is refused due to a temporarily unavailable application (e.g. peripheral controllers during startup).
      /// </summary>
      [Incident("Application not ready.")]
      [Definition("A read or write service is refused due to a temporarily unavailable application (e.g. peripheral controllers during startup).")]
      AppDevNotRdy = 0x8082,

      /// <summary>
      /// This ErrorType will be propagated directly to higher level processing elements as an error (no warning) by the Master.
      /// </summary>
      [Incident("Vendor specific")]
      [Definition("This ErrorType will be propagated directly to higher level processing elements as an error (no warning) by the Master.")]
      Unspecific = 0x8100,

      /// <summary>
      /// The master generates a negative service response with this error type if a communication error occurred during a read or write service, for example the SDCI connection is interrupted.
      /// </summary>
      [Incident("Master - Communication error.")]
      [Definition("The master generates a negative service response with this error type if a communication error occurred during a read or write service, for example the SDCI connection is interrupted.")]
      ComErr = 0x1000,

      /// <summary>
      /// The master generates a negative service response with this error type, if a read or write service is pending longer than the specified I-Service timeout in the master. / If the master received an event with the EventQualifier and the EventCode 0x5600, a negative service response indicating a service timeout is generated and returned to the requester. / If the master received an event with the EventQualifierand the EventCode 0x5800, a negative service response indicating a service timeout is generated and returned to the requester.
      /// </summary>
      [Incident("Master - ISDU timeout. / Device Event - ISDU error. / Device Event - ISDU illegal servcie primitive.")]
      [Definition("The master generates a negative service response with this error type, if a read or write service is pending longer than the specified I-Service timeout in the master. / If the master received an event with the EventQualifier and the EventCode 0x5600, a negative service response indicating a service timeout is generated and returned to the requester. / If the master received an event with the EventQualifierand the EventCode 0x5800, a negative service response indicating a service timeout is generated and returned to the requester.")]
      IServiceTimeout = 0x1100,

      /// <summary>
      /// The master generates a negative service response with this error type, if its data link layer detects an ISDU checksum error.
      /// </summary>
      [Incident("Master - ISDU checksum error.")]
      [Definition("The master generates a negative service response with this error type, if its data link layer detects an ISDU checksum error.")]
      MIsduChecksum = 0x5600,

      /// <summary>
      /// The master generates a negative service response with this error type, if its data link layer detects an ISDU illegal service primitive.
      /// </summary>
      [Incident("Master - ISDU illegal service primitive.")]
      [Definition("The master generates a negative service response with this error type, if its data link layer detects an ISDU illegal service primitive.")]
      MIsduIllegal = 0x5700
    }

    /// <summary>
    /// Tells whether an event came from the device or from the master.
    /// </summary>
    public enum IOLinkEventSource : byte
    {
      Device,
      Master
    }

    /// <summary>
    /// Implicit values run from Unknown = 0 to Application = 4.
    /// </summary>
    public enum IOLinkEventInstance : byte
    {
      Unknown,
      PhysicalLayer, /// Physical Layer (PL)
      DataLayer, /// Data Link Layer (DL)
      ApplicationLayer, /// Application Layer (AL)
      Application /// for use by application
    }

    /// <summary>
    /// Implicit values run from Reserved = 0 to Error = 3.
    /// </summary>
    public enum IOLinkEventType : byte
    {
      Reserved,
      Notification,
      Warning,
      Error
    }

    /// <summary>
    /// Implicit values run from Reserved = 0 to Appears = 3.
    /// </summary>
    public enum IOLinkEventMode : byte
    {
      Reserved,
      SingleShot,
      Disappears,
      Appears
    }

    /// <summary>
    /// Values 0..4 are explicit, so the names can be reordered without changing the codes.
    /// </summary>
    public enum IOLinkDeviceStatus : byte
    {
      [Definition( "Device is operating properly." )]
      Ok = 0, 

      [Definition( "Although the Process Data are valid, internal diagnostics indicate that the Device is close to loose its ability of correct functioning." )]
      MaintenanceRequired = 1, 

      [Definition( "Although the Process Data are valid, internal diagnostics indicate that the Device is operating outside its specified measuring range or environmental conditions." )]
      OutOfSpecification = 2, 

      [Definition( "Process Data are temporarily invalid due to intended manipulations on the Device." )]
      FunctionalCheck = 3, 

      [Definition( "Process Data invalid due to malfunction in the Device or its peripherals. The Device is unable to perform its intended function." )]
      Failure = 4, 
    }

    /// <summary>
    /// Only the no-malfunction code 0x0000 is named here, so other event codes appear as plain
    /// numbers.
    /// </summary>
    public enum IOLinkEventCode : ushort
    {
      NoMalfunction = 0x0000
    }

    /// <summary>
    /// Parameter transfer commands occupy 0x01..0x06 and reset commands occupy 0x80..0x82.
    /// </summary>
    public enum IOLinkSystemCommand: byte
    {
      ParamUploadStart = 0x01,
      ParamUploadEnd = 0x02,
      ParamDownloadStart = 0x03,
      ParamDownloadEnd = 0x04,
      ParamDownloadStore = 0x05,
      ParamBreak = 0x06,

      DeviceReset = 0x80,
      ApplicationReset = 0x81,
      RestoreFactorySettings = 0x82
    }

    public enum IOLinkCommInterfacePortType: byte
    {
      /// <summary>
      /// Numbering starts at 10, not 0, so these values must not be used as zero-based indices.
      /// </summary>
      IOLinkVcc = 10,
      IOLinkGnd = 11,
      IOLinkPin2 = 12,
      IOLinkPin4 = 13
    }

  /// <summary>
  /// IO-Link access through a master port. The DPP1 write methods are marked Obsolete, so every use
  /// is flagged at build time.
  /// </summary>
  public interface IIOLinkInterface : ICommInterface
  {
      /// <summary>
      /// Returns the ResponseCode send by the IO-Link Stack - Master:Device
      /// </summary>
      short ResponseCode { get; }

      #region Scope (Read)

          #region Paramter Pages
          /// <summary>
          /// Reads the Direct Parameter 1 (DPP1) of the IO-Link Stack - Master:Device
          /// This paramter page corresponds to the local Master parameters for Mastervendor usage
          /// Container: DirectParameterPage1
          /// </summary>
          /// <returns>DirectParameterPage1</returns>
          DirectParameterPage1 ReadDirectParameterPage1();
          #endregion

          #region Commands

          /// <summary>
          /// Writes an MasterCommand to the IO-Link Stack - Master:Device
          /// The commands is used by the Master to instruct a Device. Each Command is associated with a specific object address for data exchange. 
          /// For commands of data type UIntegerT according to subindex 2 in Table B.2 (see page 240 in IEC 61131-9 standard), only those addresses and the payloads in Column 4 of Table B.8 are valid when addressing a specific object.
          /// Container: MasterCommand
          /// </summary>
          [Obsolete( "Write access to Direct Parameter Page 1 is not supported by TMG dll" )]
          int WriteMasterCommand( IOLinkMasterCommand command );


          /// <summary>
          /// Writes an MasterCommand to the IO-Link Stack - Master:Device
          /// The commands is used by the Master to instruct a Device. Each Command is associated with a specific object address for data exchange. 
          /// For commands of data type UIntegerT according to subindex 2 in Table B.2 (see page 240 in IEC 61131-9 standard), only those addresses and the payloads in Column 4 of Table B.8 are valid when addressing a specific object.
          /// Container: MasterCommand
          /// </summary>
          [Obsolete( "Write access to Direct Parameter Page 1 is not supported by TMG dll" )]
          int WriteMasterCommand( byte command );

          /// <summary>
          /// Writes an MasterCommand to force a Startup-Level to change State
          /// </summary>
          [Obsolete( "Write access to Direct Parameter Page 1 is not supported by TMG dll" )]
          int WriteMasterCycleTime( CycleTime time );

          /// <summary>
          /// Writes an MasterCommand to  the IO-Link Stack - Master:Device
          /// This commands is used to transmit the RevisionId for accesslock
          /// </summary>
          [Obsolete( "Write access to Direct Parameter Page 1 is not supported by TMG dll" )]
          int WriteRevisionId( RevisionId revision );

          /// <summary>
          /// Writes an MasterCommand to  the IO-Link Stack - Master:Device
          /// This commands is used to transmit the DeviceId for accesslock
          /// </summary>
          [Obsolete( "Write access to Direct Parameter Page 1 is not supported by TMG dll" )]
          int WriteDeviceId( uint deviceId );

          /// <summary>
          /// Returns the ErrorCode send by the IO-Link Stack - Master:Device
          /// This errorcode is an abstracted type of a ArrayOfBits[2] to a 16 bit enum 
          /// The command is used to fall back from I H POP to I H Timer based operation mode
          /// (e.g. Mastervendors)
          /// </summary>
          IOLinkErrorCode WriteFallbackCommand();
          #endregion
      #endregion

      #region Commands
      /// <summary>
      /// Writes an SystemCommands to the IO-Link Stack - Master:Device
      /// The SystemCommands are sent from the application layer of the Master to the application layer of the Device.
      /// Each System Command is associated with an addressable object.
      /// Writing a system command is defined for the ServiceType WriteIndex 
      /// Returns the result code of the operation as IOLinkStatusCode
      /// </summary>
      IOLinkErrorCode WriteSystemCommand( IOLinkSystemCommand command );

      /// <summary>
      /// Writes an SystemCommands to the IO-Link Stack - Master:Device Port 
      /// </summary>
      IOLinkErrorCode WriteSystemCommand( byte command );

      #region Parameter

        #region ReadOnly

        /// <summary>
        /// Returns the corresponding ProcessData from the IO-Link Stack - Master:Device
        /// based upon its specified OctetLength within the ISDU channel
        /// </summary>
        byte[] Read( ushort index, byte subindex = 0 );

        /// <summary>
        /// Returns the corresponding ProcessData from the IO-Link Stack - Master:Device
        /// </summary>
        byte[] ReadProcessData();

        /// <summary>
        /// Returns the validity of the corresponding ProcessData from the IO-Link Stack - Master:Device
        /// IsValid == False: Port not running, incorrect IODD/Device Status
        /// IsValid == True… ProcessData VALID
        /// </summary>
        bool IsProcessDataValid();

        /// <summary>
        /// Returns the ResponseCode send by the IO-Link Stack - Master:Device
        /// The format defines the complete length of a ISDU telegram and its payload length 
        /// </summary>
        short GetResponseCode();

        #endregion

        #region ReadWrite

        /// <summary>
        /// Uses the single-index form of Write; the returned int is the operation's result.
        /// </summary>
        int Write( ushort index, byte[] data );

        /// <summary>
        /// Like the overload above, but the subindex is given explicitly.
        /// </summary>
        int Write( ushort index, byte subindex, byte[] data );

        #endregion

      #endregion
      #endregion

      #region Scope (Write)

      #region State

      /// <summary>
      /// Returns information about whether the Device is currently pending any Event or not.
      /// container type: EventTrigger
      /// </summary> 
      bool IsEventPending();

      /// <summary>
      /// Returns a complete bufferd/recieved list of IO-Link events which are stored within the internal EventMemory
      /// </summary>
      List<IOLinkEvent> ReadEvents();

      #endregion    
      #endregion

      /// <summary>
      /// Receive the corresponding <see cref="Port"/> object regarding the identifying <see cref="IOLinkCommInterfacePortType"/>
      /// </summary>
      /// <param name="type"><see cref="IOLinkCommInterfacePortType"/> identifying the corresponding <see cref="Port"/></param>
      /// <returns><see cref="Port"/> object that corresponds to the given <see cref="IOLinkCommInterfacePortType"/></returns>
      IPort GetPort( IOLinkCommInterfacePortType type );

      /// <summary>
      /// Receive a list of corresponding <see cref="Port"/> regarding the identifying <see cref="IOLinkCommInterfacePortType"/>
      /// </summary>
      /// <param name="type"><see cref="IOLinkCommInterfacePortType"/> identifying the corresponding <see cref="Port"/></param>
      /// <returns>List of <see cref="Port"/> that correspond to the given <see cref="IOLinkCommInterfacePortType"/></returns>
      List<IPort> GetPorts( IOLinkCommInterfacePortType type );
  }
}
