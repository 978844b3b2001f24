/*
 * Translates between diagnostic status signals and diagnostic code status signals through one
 * lookup table. The forward conversion indexes the table directly. The reverse conversion searches
 * the table's values, so both directions stay consistent with any change to the table.
 */
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Jalvirio.WATSON
{
    /// <summary>
    /// Provies helper methods for the diagnostic command statuses.
    /// </summary>
    public static class DiagnosticStatusSignalExtensionMethods
    {
        /// <summary>
        /// gets the negative response code equavilent to value of this
        /// </summary>
        /// <param name="statusSignal"></param>
        /// <returns>the negative response code equavilent to value of this enumeration</returns>
        public static DiagnosticCodeStatusSignal ToDiagnosticCodeStatusSignal(this DiagnosticStatusSignal statusSignal)
        {
            // A signal missing from the table throws KeyNotFoundException.
            return statusToCode[statusSignal];
        }

        /// <summary>
        /// gets the diagnostic status signal equavilent to value of this
        /// </summary>
        /// <param name="diagStatusSignal"></param>
        /// <returns>the diagnostic status signal equavilent to value of this enumeration</returns>
        public static DiagnosticStatusSignal ToDiagnosticStatusSignal(this DiagnosticCodeStatusSignal diagStatusSignal)
        {
            // NoSignal and NotImplemented both map to Ready, so Ready converts back to whichever
            // of them is enumerated first. A code absent from the table returns
            // default(DiagnosticStatusSignal).
            return statusToCode.FirstOrDefault(diag => diag.Value == diagStatusSignal).Key;
        }

        /// <summary>
        /// Keys must stay unique, while values may repeat; a repeated value makes the reverse
        /// mapping many-to-one.
        /// </summary>
        private static readonly Dictionary<DiagnosticStatusSignal, DiagnosticCodeStatusSignal> statusToCode =
            new Dictionary<DiagnosticStatusSignal, DiagnosticCodeStatusSignal>
            {
                { DiagnosticStatusSignal.NotCorrectSecurityCode, DiagnosticCodeStatusSignal.ImproperSecurityCode },
                { DiagnosticStatusSignal.NetworkFailure, DiagnosticCodeStatusSignal.IOFailure },
                { DiagnosticStatusSignal.LowPriorityDataMessage, DiagnosticCodeStatusSignal.CommunicationFailure },
                { DiagnosticStatusSignal.NonSpecificFunctionalNoCode, DiagnosticCodeStatusSignal.NonSpecificFunctional },
                { DiagnosticStatusSignal.NoSignal, DiagnosticCodeStatusSignal.Ready },
                { DiagnosticStatusSignal.NotImplemented, DiagnosticCodeStatusSignal.Ready }
            };
    }
}
