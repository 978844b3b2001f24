/*
 * Captures one log entry when it is created: severity, local timestamp, error code and text, an
 * optional stack trace, and parameter name and value data. It exposes these read-only for binding
 * and as formatted lines. Each constructor fills only the fields its source supplies, and the rest
 * stay null, so Message and ShortMessage print those segments as empty. The address text is the
 * only display field that can change later; it is set through AddressLog or ToogleFormat and
 * raises a change notification so bound views refresh.
 */
#region Using-Clauses

using Jalvirio.Logging;
using BRALADOR.Common;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Project;
using System;
using System.Collections.Generic;

#endregion Using-Clauses

namespace BRALADOR.ViewModels
{
    /// <summary>
    ///     Structured log message object.
    /// </summary>
    public class LoggingMessage : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Set only by ToogleFormat; as a plain field it raises no change notification of its own.
        /// </summary>
        public bool ToHexFormat;
        protected LogLevel loglevel;
        protected DateTime time;
        protected string errorcode;
        protected string errortext;
        protected string stacktrace;
        protected string parametername;
        protected object value;
        /// <summary>
        /// Holds the hex text built from the raw bytes, not the byte array itself.
        /// </summary>
        protected object rawvalue;
        /// <summary>
        /// Every constructor sets this to empty, which makes AddressLog fall back to its prefix
        /// text until a value is assigned.
        /// </summary>
        protected string addressLog;
        /// <summary>
        /// The CDI address (block, parameter) of a parameter message, shown by AddressLog.
        /// </summary>
        protected uint? address;

        #endregion Fields

        #region Constructors/Others

        /// <summary>
        ///     Creates an logging object based on a parameter, target data and CDI error code.
        /// </summary>
        /// <param name="parameter">Related device parameter.</param>
        /// <param name="rawValue">Raw target data.</param>
        /// <param name="text">Text description of the problem.</param>
        /// <param name="responseCode">CD error code.</param>
        public LoggingMessage(ParameterViewModel parameter, byte[] rawValue, string text, short responseCode)
        {
            addressLog = "";
            address = ((uint)parameter.BlockIndex << 16) | parameter.ParameterIndex;
            // A parameter read or write is logged at Info, a failed one (non-zero response code)
            // at Error, while the exception constructors use Fatal.
            loglevel = responseCode == 0 ? LogLevel.Info : LogLevel.Error;
            time = DateTime.Now;
            // The short response code is stored as decimal text, e.g. -3 becomes "-3".
            errorcode = responseCode.ToString();
            // An empty label falls back to UniqueName; otherwise the label's last character is cut
            // off, so a label "Pressure\n" yields "Pressure".
            if (parameter.Label == "")
                errortext = text + " (Name: " + parameter.UniqueName + ")";
            else
                errortext = text + " (Name: " + parameter.Label.Remove(parameter.Label.Length - 1, 1) + ")"; //Delete the linebreak
            parametername = parameter.Name;
            value = parameter.Value;
            // BitConverter.ToString renders the bytes as hyphen-separated hex pairs, e.g. {0x0A,
            // 0xFF} becomes "0A-FF"; a null array throws ArgumentNullException.
            rawvalue = System.BitConverter.ToString(rawValue);
        }

        /// <summary>
        ///     Creates an logging object from an exception.
        /// </summary>
        /// <param name="ex">Original exception.</param>
        public LoggingMessage(Exception ex)
        {
            addressLog = "";
            // Exception entries carry no error code, so errorcode stays null and prints as empty
            // text.
            loglevel = LogLevel.Fatal;
            time = DateTime.Now;
            errortext = ex.Message;
            // StackTrace is null for an exception that was never thrown, so this field may stay
            // null.
            stacktrace = ex.StackTrace;
        }

        /// <summary>
        ///     Creates an logging object from an exception.
        /// </summary>
        /// <param name="ex">Original exception.</param>
        /// <param name="parameterName">Name of a relevant parameter or entity</param>
        public LoggingMessage(Exception ex, string parameterName)
        {
            addressLog = "";
            loglevel = LogLevel.Fatal;
            time = DateTime.Now;
            errortext = ex.Message;
            stacktrace = ex.StackTrace;
            parametername = parameterName;
        }

        /// <summary>
        ///     Creates an logging object based on a logging level and an output message.
        /// </summary>
        /// <param name="logLevel">LogLevel object that describes the severity of the error.</param>
        /// <param name="outputMessage">Message that should be inserted into the output window.</param>
        public LoggingMessage(LogLevel logLevel, string outputMessage)
        {
            addressLog = "";
            loglevel = logLevel;
            time = DateTime.Now;
            errortext = outputMessage;
            // Plain output messages have no parameter, so the name, value, raw value and code all
            // stay null.
            parametername = null;
        }

        #endregion Constructors/Others

        #region Properties

        /// <summary>
        ///     Gets the logging level.
        /// </summary>
        public LogLevel LogLevel
        {
            get { return loglevel; }
        }

        /// <summary>
        ///     Gets the time when the event is occured.
        /// </summary>
        public string Time
        {
            // Only the local time of day in 24-hour form is shown, e.g. 14:05:09; the date is
            // dropped.
            get { return string.Format("{0:HH:mm:ss}", time); }
        }

        /// <summary>
        ///     Gets the error code.
        /// </summary>
        public string ErrorCode
        {
            get { return errorcode; }
        }

        /// <summary>
        ///     Gets the error text.
        /// </summary>
        public string ErrorText
        {
            get { return errortext; }
        }

        /// <summary>
        ///     Gets the StackTrace of an exception message.
        /// </summary>
        public string StackTrace
        {
            get { return stacktrace; }
        }

        /// <summary>
        /// Gets the address
        /// </summary>
        public string AddressLog
        {
            get
            {
                // An empty stored address shows the parameter's address (block, parameter) in hex or
                // decimal, and any other stored text is returned unchanged.
                if (addressLog == "")
                {
                    return address == null ? "" : ToHexFormat ? $"0x{address:X8}" : address.ToString();
                }
                else
                {
                    return addressLog;
                }
            }
            set
            {
                addressLog = value;
                OnPropertyChanged("AddressLog");
            }
        }

        /// <summary>
        /// Toggles between hex/dec format
        /// </summary>
        /// <param name="toHex"></param>
        public void ToogleFormat(bool toHex)
        {
            // Stores the choice for later reads, then resets the address through the property
            // setter so the change notification fires.
            ToHexFormat = toHex;

            if (toHex)
                AddressLog = "";
            else
            {
                AddressLog = "";
            }
        }

        /// <summary>
        ///     Gets the parameter name.
        /// </summary>
        public string ParameterName
        {
            get { return parametername; }
        }

        /// <summary>
        ///     Gets the value.
        /// </summary>
        public object Value
        {
            get { return value; }
        }

        /// <summary>
        ///     Gets the raw value
        /// </summary>
        public object RawValue
        {
            get { return rawvalue; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        ///     Gets the texts form an error code.
        /// </summary>
        /// <param name="commError">CDI error code.</param>
        /// <returns>Error text that described the given code.</returns>
        protected string GetErrorName(uint commError)
        {
            // Codes that fit in a byte are narrowed and looked up first among device error codes,
            // then among communication codes; e.g. 0x21 is tried as a byte in both enums.
            if (commError <= byte.MaxValue)
            {
                byte errorCode = (byte)commError;

                //Check if the error code is device error code.
                if (Enum.IsDefined(typeof(BRALADOR.Common.CdiErrorCodes), errorCode))
                {
                    return ((BRALADOR.Common.CdiErrorCodes)errorCode).ToString();
                }
                //Check if the error code is communication error code.
                else if (Enum.IsDefined(typeof(BRALADOR.Common.CdiCommunicationErrorCodes), (uint)errorCode))
                {
                    return ((BRALADOR.Common.CdiCommunicationErrorCodes)errorCode).ToString();
                }
            }
            else
            {
                //Check if the error code is communication error code.
                if (Enum.IsDefined(typeof(BRALADOR.Common.CdiCommunicationErrorCodes), commError))
                {
                    return ((BRALADOR.Common.CdiCommunicationErrorCodes)commError).ToString();
                }
            }

            // Reached when no enum defines the value.
            return "Unknown Error";
        }

        /// <summary>
        ///     Generates the string for this.
        /// </summary>
        /// <returns>Logging the prepared message.</returns>
        public string Message()
        {
            // Null fields format as empty text, and AddressLog is read through its property so an
            // unset address still prints its prefix.
            string message =
                string.Format(
                    "{0:HH:mm:ss} Error Code: {1} Error Text: {2} Name: {3} Address: {4} Dec Value: {5} Hex Value: {6}",
                    time, errorcode, errortext, parametername, AddressLog, Value, RawValue);
            return message;
        }

        /// <summary>
        ///     Generates a shorter string for this.
        /// </summary>
        /// <returns>Logging the prepared message</returns>
        public string ShortMessage()
        {
            // Uses the same fields in the same order as Message, separated by pipes with the time
            // in brackets, e.g. "[14:05:09] 5 | text | name | 0x | 12 | 00-0C".
            string message =
                string.Format("[{0:HH:mm:ss}] {1} | {2} | {3} | {4} | {5} | {6}",
                              time, errorcode, errortext, parametername, AddressLog, Value, RawValue);
            return message;
        }

        #endregion Methods
    }
}
