namespace Jalvirio.WATSON
{
  /// <summary>
  /// Describes a diagnostics channel
  /// </summary>
  public interface IDiagnosticChannel
  {
    /// <summary>
    /// Name of the channel, e.g. Application Coordinator
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Number of the channel, e.g. 000u
    /// </summary>
    byte Number { get; }
  }
}
