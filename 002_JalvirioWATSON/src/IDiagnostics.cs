/*
 * Declares a diagnostics model of channel, event and diagnosis lists, with lookups by name, by
 * NE107 value, or by status signal, number and channel.
 */
using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  public interface IDiagnostics
  {
    #region Data Model

    List<IDiagnosticChannel> DiagnosticChannels { get; }

    List<IDiagnosticEvent> DiagnosticEvents { get; }

    List<IDiagnose> Diagnoses { get; }

    #endregion

    #region Methods

    IDiagnose GetDiagnose( string name );
    IDiagnose GetDiagnose( DiagnosticStatusSignal statusSignal, uint number, string channelName );
    /// <summary>
    /// Same as above, but the channel is identified by number.
    /// </summary>
    IDiagnose GetDiagnose( DiagnosticStatusSignal statusSignal, uint number, uint channelNumber );
    IDiagnose GetDiagnose( uint ne107Value );
    
    IDiagnosticEvent GetDiagnosticEvent( string name );
    IDiagnosticEvent GetDiagnosticEvent( uint ne107Value );
    #endregion
  }
}
