namespace Jalvirio.WATSON
{
  /// <summary>
  /// Diagnosis entry. Name is not unique, so lookup by Name may match several entries.
  /// </summary>
  public interface IDiagnose
  {
    #region Properties

    /// <summary>
    /// A short name for the diagnosis, which can be used as properetary index, e.g. in generic tests.
    ///
    /// Multiple diagnoses may have the same name. In this case, their parameters may overlap
    /// regarding the config value range but will differ in the event number and the event parameter.
    ///
    /// CAybe same DiagnosisNames until now some entries with different IvM
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Public unique id of the event and an additional way to identify the matching configuration for it,
    /// This includes channel number in the two upper bytes.
    ///
    /// </summary>
    ushort Number { get; }

    /// <summary>
    /// The default status signal for this diagnosis (if not overwritten by the user).
    /// </summary>
    DiagnosticStatusSignal StatusSignal { get; }

    /// <summary>
    ///The default status signal for this diagnosis (if not overwritten by the user).
    /// </summary>
    DiagnosticStatusSignal DefaultStatusSignal { get; }

    /// <summary>
    /// WDM (EDS) diagnostic code; Taken from NE107 in most cases.
    /// </summary>
    string DiagnosticCode { get; }

    /// <summary>
    /// WDM (EDS) diagnostic code converted to a ushort value, e.g. "0x1008" -> 4104u
    /// </summary>
    ushort DiagnosticCodeValue { get; }

    /// <summary>
    /// The default behavior for this diagnosi.
    /// </summary>
    DiagnosticBehavior DiagnosticBehavior { get; }

    /// <summary>
    /// The default behavior for this diagnosi.
    /// </summary>
    DiagnosticBehavior DefaultDiagnosticBehavior { get; }

    /// <summary>
    /// The corresponding diagnostics channel.
    /// </summary>
    IDiagnosticChannel Channel { get; }

    /// <summary>
    /// A short text describing the diagnosis.
    /// </summary>
    string ShortText { get; }

    /// <summary>
    /// Remedy instruction for the diagnosis.
    /// </summary>
    string Remedy { get; }

    /// <summary>
    /// Byte index in the diag event parameter of the corresponding CDI parameter.
    /// </summary>
    byte? ByteIndex { get; }

    /// <summary>
    /// Bit index in the diag event parameter of the corresponding CDI parameter.
    /// </summary>
    byte? BitIndex { get; }

    /// <summary>
    /// Event number passed to the CommGateway or device function
    /// The enum "Enumeration"/"from ARNES"(17.05) does not contain zero but 2684334085 !!
    /// other BehaviorEnum with NE107Value 0 are affected
    /// </summary>
    uint NE107Value { get; }

    #endregion
  }
}
