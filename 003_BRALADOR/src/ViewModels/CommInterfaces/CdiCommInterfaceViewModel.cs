/*
 * Connects the configuration tool to a device over the CDI serial bus and exposes it through the
 * common comm-interface view-model contract. OpenConnection builds a CdiSerialClient from the
 * serial settings and opens it. It then identifies the device from the zero-address parameter and
 * caches the result in a dictionary. ReadParameter and WriteParameter map a ParameterViewModel's
 * block, parameter, instance and array index onto client calls, converting values through
 * CdiConvert. Errors are not thrown to the caller; they are sent to the log view through Messenger
 * and recorded on the parameter. OpenConnection must run first, because every other connection
 * method dereferences the client it creates.
 */
using ConnectionException = Jalvirio.WATSON.ConnectionException;
using Jalvirio.Watson.CommInterfaces;
using Jalvirio.Watson.CommInterfaces.Cdi;
using Jalvirio.Watson.TestObjects;
using ParameterType = Jalvirio.WATSON.ParameterTypes;
using BRALADOR.Common;
using BRALADOR.Common.Exceptions;
using BRALADOR.Common.Messaging;
using BRALADOR.ViewModels.Helpers;
using BRALADOR.ViewModels.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace BRALADOR.ViewModels.CommInterfaces
{
    [Serializable]
    public class CDICommInterfaceViewModel : CommInterfaceBaseViewModel
    {
        /// <summary>
        /// Stays null until OpenConnection creates it; CloseConnection, Poll, ReadParameter and
        /// WriteParameter all use it directly.
        /// </summary>
        CdiSerialClient cdiWrapper;
        /// <summary>
        /// Identification results that OpenConnection returns, both on a fresh open and on a repeat
        /// call while the port is still open; it is cleared and refilled on each successful
        /// identification.
        /// </summary>
        Dictionary<string, string> identificationParameters;

        /// <summary>
        /// Builds an interface with no configuration and no Uid; both are left at whatever the base
        /// class provides.
        /// </summary>
        public CDICommInterfaceViewModel(string name)
        {
            IsExpanded = true;
            Name = name;
            Type = "CDI Serial Bus Interface";
            Model.Name = name;
            Model.Prefix = Type;

            identificationParameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Assigns a new Uid on every call and links the model to the configuration's model, so the
        /// view model and model share one configuration.
        /// </summary>
        public CDICommInterfaceViewModel(string name, CDIInterfaceConfigurationViewModel config)
        {
            IsExpanded = true;
            Name = name;
            Type = "CDI Serial Bus Interface";
            Configuration = config;
            Uid = Guid.NewGuid().ToString();
            Model.Name = name;
            Model.Prefix = Type;
            Model.Configuration = config.Model;

            identificationParameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Rebuilds an interface from a stored model, recreating the configuration view model by
        /// reflection instead of taking one as an argument.
        /// </summary>
        public CDICommInterfaceViewModel(Models.CommInterface.CommInterface model)
        {
            IsExpanded = true;
            Model = model;
            Name = model.Name;
            Type = "CDI Serial Bus Interface";

            UpdateConfiguration();

            identificationParameters = new Dictionary<string, string>();
        }

        void UpdateConfiguration()
        {
            // The view-model class name is composed from the stored prefix, the full name of the
            // interface type: "BRALADOR.ViewModels.CommInterfaces.CDIInterface" yields
            // "BRALADOR.ViewModels.CommInterfaces.CDIInterfaceConfigurationViewModel".
            string className = Model.Configuration.Prefix + "ConfigurationViewModel";
            object[] args = { Model.Configuration };
            System.Type type = System.Type.GetType(className);
            // Type.GetType with a name that is not assembly-qualified returns null when the type
            // is not found, and Configuration is then left null.
            if (type != null)
                Configuration = (IConfigurationViewModel)Factory.GetInstance(type, args);
            else
                Configuration = null;
        }

        /// <summary>
        /// Returns the identification dictionary in every case; failures are logged and the
        /// connection is closed rather than letting the exception escape.
        /// </summary>
        public override Dictionary<string, string> OpenConnection()
        {
            try
            {
                //Send a message to the Log usercontrol to show a log message
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(Jalvirio.Logging.LogLevel.Info, "Opening Serial Port...")));

                // Skips building a second client on a port that is already open, returning the
                // previously cached identification.
                if (cdiWrapper != null && cdiWrapper.IsConnectionOpen)
                    return identificationParameters;

                // Used only for the log text: the first match takes a trailing "COM" plus one to
                // three digits, and the second keeps just the digits, so "COM12" logs as 12.
                Match matchPort = Regex.Match(((SerialConfigurationViewModel)((CDIInterfaceConfigurationViewModel)Configuration).Configuration).SelectedPort, @"COM\d{1,3}$");
                matchPort = Regex.Match(matchPort.ToString(), @"\d{1,3}");

                //Send a message to the console textbox in the Log Usercontrol
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(Jalvirio.Logging.LogLevel.Info, $"Opening Port [{matchPort}] using baud rate: {((SerialConfigurationViewModel)((CDIInterfaceConfigurationViewModel)Configuration).Configuration).SelectedBaudRate}...")));

                // Open port.
                ushort port = ushort.Parse(Regex.Match(((SerialConfigurationViewModel)((CDIInterfaceConfigurationViewModel)Configuration).Configuration).SelectedPort, @"\d{1,3}").Value);
                // A non-numeric baud rate, or a port name with no digits, makes Parse throw
                // FormatException, which the general handler below logs before closing the
                // connection.
                int baud = int.Parse(((SerialConfigurationViewModel)((CDIInterfaceConfigurationViewModel)Configuration).Configuration).SelectedBaudRate);
                byte retries = ((CDIInterfaceConfigurationViewModel)Configuration).NumberOfRetries;
                int timeout = ((CDIInterfaceConfigurationViewModel)Configuration).Timeout;
                bool logEnabled = ((CDIInterfaceConfigurationViewModel)Configuration).LogEnabled;

                // The client's own logger is a NullLogger; progress reaches the user through
                // Messenger instead.
                cdiWrapper = new CdiSerialClient(port, baud, retries, timeout, logEnabled, new Jalvirio.Logging.NullLogger());
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(Jalvirio.Logging.LogLevel.Info, "Opening CDI Port...")));
                cdiWrapper.OpenConnection();
                // If the client fails to open without throwing, identification is skipped and
                // IsConnected ends up false.
                if (cdiWrapper.IsConnectionOpen)
                {
                    //  Identify the DUT
                    try
                    {
                        Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(Jalvirio.Logging.LogLevel.Info, "Identifying DUT...")));
                        // The zero address returns the identification block. It needs at least
                        // seven bytes: 0–1 hold the part number, 2 holds the slot and 3–6 hold the
                        // firmware. A shorter reply makes GetRange throw, which the general
                        // handler catches.
                        byte[] result = cdiWrapper.ReadParameter(0, 0, 0, 0);
                        var readBytes = result.ToList();
                        // Clearing is needed on reconnect because Dictionary.Add throws on a
                        // duplicate key.
                        identificationParameters.Clear();
                        // The keys are those FindDeviceModel, the connect pages and the status page
                        // read: the interface type is the protocol of the identification mapping.
                        identificationParameters.Add("DeviceType", Type);
                        identificationParameters.Add("Extended", "True");
                        identificationParameters.Add("ModuleId", BitConverter.ToUInt16(readBytes.GetRange(0, 2).ToArray(), 0).ToString());
                        // The slot byte is the device revision, in decimal.
                        identificationParameters.Add("DeviceRevision", readBytes[2].ToString());

                        byte[] serialNumberBytes;
                        try
                        {
                            Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(Jalvirio.Logging.LogLevel.Info, "Reading the serial number...")));
                            // Any failure reading the serial number, not only a connection error,
                            // falls back to the single byte 255.
                            serialNumberBytes = cdiWrapper.ReadParameter(2, 27, 0, 0);
                        }
                        catch
                        {
                            serialNumberBytes = new byte[] { 255};
                        }

                        // Only the first byte of the reply is kept and shown in decimal.
                        identificationParameters.Add("SerialNum", serialNumberBytes.First().ToString());

                        // The firmware number is padded to six digits and split into pairs; for
                        // example, 10203 becomes "010203" and then "01.02.03".
                        string firmwareVersion = BitConverter.ToUInt32(readBytes.GetRange(3, 4).ToArray(), 0).ToString().PadLeft(6, '0');
                        firmwareVersion = string.Join(".", Enumerable.Range(0, firmwareVersion.Length / 2).Select(i => firmwareVersion.Substring(i * 2, 2)));

                        identificationParameters.Add("SystemVersion", firmwareVersion);

                        // Characters 0–1 and 3–4 are the first two pairs, skipping the dot;
                        // int.Parse drops leading zeros, so "01.02.03" gives major "1" and minor
                        // "2".
                        identificationParameters.Add("DeviceMainReleaseVersion", int.Parse(firmwareVersion.Substring(0, 2)).ToString());
                        identificationParameters.Add("DeviceMajorReleaseVersion", int.Parse(firmwareVersion.Substring(3, 2)).ToString());

                        // The message is built before BeginInvoke, so the queued send does not
                        // block the serial thread; the raw bytes are shown as "01, 02, …".
                        LoggingMessage loginfo = new LoggingMessage(Jalvirio.Logging.LogLevel.Info, "Identified DUT as [" + BitConverter.ToString(result).Replace("-", ", ") + "]");
                        Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(loginfo)));
                    }
                    catch (CommInterfaceException e)
                    {
                        // Rewrapping lets the outer handler log it as an identification failure
                        // and close the port; the regex strips the leading exception type name
                        // from the message.
                        throw new DeviceIdentificationException("DUT Identification Error, Please Check Driver Power: " + Regex.Replace(e.Message, @"^BRALADOR\.Common\.Exceptions\.ConnectionException:\s", ""));
                    }


                }

                // Set only on the path that did not throw; the failure paths reach IsConnected
                // through CloseConnection.
                IsConnected = cdiWrapper.IsConnectionOpen;
            }
            catch (DeviceIdentificationException ex)
            {
                LastLogMessage = new LoggingMessage(Jalvirio.Logging.LogLevel.Error, ex.Message + Environment.NewLine + ex.StackTrace);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));
                // Releases a port that may have opened before identification failed; the method
                // still returns the dictionary afterwards.
                CloseConnection();
            }
            catch (CommInterfaceException e)
            {
                LastLogMessage = new LoggingMessage(Jalvirio.Logging.LogLevel.Error, Regex.Replace(e.Message, @"^BRALADOR\.Common\.Exceptions\.ConnectionException:\s", "") + Environment.NewLine + e.StackTrace);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));

                CloseConnection();
            }
            catch (Exception ex)
            {
                LastLogMessage = new LoggingMessage(ex);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));

                CloseConnection();
            }

            return identificationParameters;
        }

        /// <summary>
        /// Errors are logged, never thrown; the "closed" message is sent only when the client
        /// reports the connection as no longer open.
        /// </summary>
        public override void CloseConnection()
        {
            try
            {
                cdiWrapper.CloseConnection();
                IsConnected = cdiWrapper.IsConnectionOpen;

                if (!IsConnected)
                {
                    LoggingMessage log = new LoggingMessage(Jalvirio.Logging.LogLevel.Info, "Connection to device closed");
                    Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(log)));
                }
            }
            catch (CommInterfaceException e)
            {
                LastLogMessage = new LoggingMessage(Jalvirio.Logging.LogLevel.Error, Regex.Replace(e.Message, @"^BRALADOR\.Common\.Exceptions\.ConnectionException:\s", "") + Environment.NewLine + e.StackTrace);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));
            }
            catch (Exception ex)
            {
                LastLogMessage = new LoggingMessage(ex);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));
            }
        }

        /// <summary>
        /// Uses the identification read as a liveness check and discards its bytes; any exception
        /// yields false, with the stack trace logged.
        /// </summary>
        public override bool Poll()
        {
            try
            {
                cdiWrapper.ReadParameter(0, 0, 0, 0);
            }
            catch (Exception e)
            {
                LoggingMessage exception = new LoggingMessage(Jalvirio.Logging.LogLevel.Error, "CDI DRAPI error detected. Please Check the Hardware and Reconfigure: " + e.StackTrace);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(exception));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Only short-read failures are retried. Because count runs from 0 through 5, that allows
        /// up to six attempts; after the sixth, the loop ends and the method returns false at the
        /// bottom.
        /// </summary>
        public override bool ReadParameter(ParameterViewModel parameter)
        {
            int retries = 5;
            int count = 0;
            while (count <= retries)
            {
                try
                {
                    byte[] bytes = cdiWrapper.ReadParameter(parameter.BlockIndex, parameter.ParameterIndex, parameter.ArrayIndex, parameter.Instance);

                    // The view model's type is mapped to the CDI parameter type, which CdiConvert
                    // uses to decode the raw bytes.
                    ParameterType type = WatsonConverter.ConvertToWatsonParameterType(parameter.Type);

                    parameter.Value = CdiConvert.ToType(type, bytes);

                    LoggingMessage loginfo = new LoggingMessage(parameter, bytes, "Reading ", 0);
                    // BeginInvoke queues the log message without waiting for the UI thread.
                    Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(loginfo)));

                    parameter.HasError = false;
                    count = retries;
                    return true;
                }
                catch (ConnectionException e)
                {
                    // Connection errors are not retried; the parameter is cleared and flagged, and
                    // its InfoText gets the message with the type name stripped.
                    LastLogMessage = new LoggingMessage(Jalvirio.Logging.LogLevel.Error, Regex.Replace(e.Message, @"^BRALADOR\.Common\.Exceptions\.ConnectionException:\s", "") + Environment.NewLine + e.StackTrace);
                    Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));

                    parameter.Value = null;
                    parameter.HasError = true;
                    parameter.InfoText = Regex.Replace(e.Message, @"^BRALADOR\.Common\.Exceptions\.ConnectionException:\s", "");
                    count = retries;
                    return false;
                }

                catch (Exception ex)
                {
                    // A retry is chosen only when the exception two levels down carries the
                    // driver's short-read text; any other exception, and a short read on the last
                    // attempt, is reported at once.
                    if (ex.InnerException != null && ex.InnerException.InnerException?.Message.Contains("The driver was unable to read the correct number of bytes as specified in the Cdi protocol") == true && count < retries)
                    {
                        count++;
                        continue;
                    }
                    else
                    {
                        // The log entry carries the parameter name so the failing address can be
                        // found in the log view.
                        LastLogMessage = new LoggingMessage(ex, parameter.Name);
                        Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));

                        parameter.Value = null;
                        parameter.HasError = true;
                        parameter.InfoText = ex.Message;

                        count = retries;
                        return false;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// A null Value returns false without logging or touching the error state.
        /// </summary>
        public override bool WriteParameter(ParameterViewModel parameter)
        {
            try
            {
                if (parameter.Value == null) return false;
                ParameterType type = WatsonConverter.ConvertToWatsonParameterType(parameter.Type);
                // The bytes sent come from CdiConvert.GetBytes. The bytes logged come from the
                // parameter's own ConvertValue2Bytes, a separate conversion used only for the log.
                cdiWrapper.WriteParameter(parameter.BlockIndex, parameter.ParameterIndex, parameter.ArrayIndex, parameter.Instance, CdiConvert.GetBytes(type, parameter.Value));
                var bytes = parameter.ConvertValue2Bytes();
                // IsChanged is cleared only after the write call returns without throwing.
                parameter.IsChanged = false;
                LoggingMessage loginfo = new LoggingMessage(parameter, bytes, "Writing ", 0);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(loginfo));

                parameter.HasError = false;
                parameter.InfoText = "";

            }
            catch (ConnectionException e)
            {
                LastLogMessage = new LoggingMessage(Jalvirio.Logging.LogLevel.Error, Regex.Replace(e.Message, @"^BRALADOR\.Common\.Exceptions\.ConnectionException:\s", "") + Environment.NewLine + e.StackTrace);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));
                // On failure, the value the user entered is discarded and the parameter is
                // flagged.
                parameter.Value = null;
                parameter.HasError = true;
                parameter.InfoText = Regex.Replace(e.Message, @"^BRALADOR\.Common\.Exceptions\.ConnectionException:\s", "");
                return false;
            }

            catch (Exception ex)
            {
                LastLogMessage = new LoggingMessage(ex, parameter.Name);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(LastLogMessage));

                parameter.Value = null;
                parameter.HasError = true;
                parameter.InfoText = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Goes through the name-and-configuration constructor, so the copy gets a new Uid and a
        /// cloned configuration; the client and connection state are not copied.
        /// </summary>
        public override object Clone()
        {
            CDICommInterfaceViewModel cdiViewModel = new CDICommInterfaceViewModel((string)Name.Clone(), (CDIInterfaceConfigurationViewModel)Configuration.Clone());
            if (Location != null)
                cdiViewModel.Location = (string)Location.Clone();

            return cdiViewModel;
        }
    }
}
