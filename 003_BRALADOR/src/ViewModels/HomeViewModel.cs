/*
 * Backs the home screen's two connection commands. Automatic mode drops any connection and lists
 * serial ports, removing those named under one fixed USB enumeration key in the registry. It
 * continues only when at most one port remains, then tries each port at every listed baud rate
 * except 9600 in reverse list order. For each try it builds the serial interface by reflection and
 * connects through CommunicationViewModel. The first answer carrying identification data goes to
 * IdentifyDevice, which opens the matching device model; ambiguous ports and failures end in a
 * dialog through IsDialogOpen and Info. Manual mode only disconnects and hands over, and all
 * coordination with other components runs through Messenger.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text.RegularExpressions;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Properties;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.CommInterfaces;
using BRALADOR.ViewModels.Project;
using System.Windows.Input;
using System.Linq;
using Microsoft.Win32;
using System.Resources;
using System.Threading;
using System.Collections.ObjectModel;
using System.Reflection;
using BRALADOR.ViewModels.Commands;

namespace BRALADOR.ViewModels
{
    public class HomeViewModel : ViewModelBase
    {
        #region Attributes

        private bool isDialogOpen = false;
        private string info;
        private bool isManualModePossible;
        /// <summary>
        /// Holds the interface from the most recent automatic-mode attempt; IdentifyDevice reads
        /// the device through it, so it must be set before that call.
        /// </summary>
        private ICommInterfaceViewModel commInterface;

        #endregion

        #region Constructors

        public HomeViewModel()
        {
            StartAutomaticModeCommand = new ActionCommand(OnStartAutomaticMode);
            StartManualModeCommand = new ActionCommand(OnStartManualMode);
            AcknowledgmentCommand = new ActionCommand(param => IsDialogOpen = false);
            // The messenger can later change the manual-mode button visibility, overriding the
            // value read from settings below.
            Messenger.Default.Register<ControlManualModeConnectionButtonVisibility>(this, OnControlManualModeConnectionButtonVisibility);
            Messenger.Default.Register<ControlExpertModeVisibility>(this, OnControlExpertModeVisibility);

            // Manual mode is offered unless the setting limits it to expert mode and the mode is
            // basic.
            var settings = ViewModelProvider.GetInstance<MainWindowViewModel>().ApplicationSettingsViewModel;
            IsManualModePossible = settings.SelectedConnectionModeVisibility != "ONLY_EXPERT_MODE" || settings.SelectedMode == "MODE_SHORT_EXPERT_MODE";

        }

        ~HomeViewModel()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property <see cref="IsDialogOpen"/>, which is a bool,
        /// the current state of the DialogHost.
        /// </summary>
        public bool IsDialogOpen
        {
            get
            {
                return isDialogOpen;
            }
            set
            {
                isDialogOpen = value;
                OnPropertyChanged("IsDialogOpen");
            }
        }

        /// <summary>
        /// Gets or sets the property <see cref="Info"/>, which is a string,
        /// the info that will be shown on the Dialog Host.
        /// </summary>
        public string Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
                OnPropertyChanged("Info");
            }
        }

        /// <summary>
        /// Gets or sets a flag if the manual mode connection button is visible or not.
        /// </summary>
        public bool IsManualModePossible
        {
            get
            {
                return isManualModePossible;
            }
            set
            {
                isManualModePossible = value;
                OnPropertyChanged("IsManualModePossible");
            }
        }

        /// <summary>
        /// Gets or sets the command to start the automatic mode.
        /// </summary>
        public ICommand StartAutomaticModeCommand { get; }

        /// <summary>
        /// Gets or sets the commmand to start the manual mode.
        /// </summary>
        public ICommand StartManualModeCommand { get; }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        public ICommand AcknowledgmentCommand { get; }

        #endregion

        #region Methods

        private void OnStartAutomaticMode(object parameter)
        {
            // Communication status goes true here and every normal exit below sends false; the
            // snackbar log stays hidden until one of those exits shows it again.
            Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = true });
            Messenger.Default.Send(new ShowLoggingOnSnackbarMessage() { MessageData = false });
            Messenger.Default.Send(new DisconnectMessage());

            // Serves as a holder for the port list and for the port and baud rate selected on each
            // try; the constructor arguments are fixed defaults.
            SerialConfigurationViewModel serialConfigurationViewModel = new SerialConfigurationViewModel("", @"Show", "9600", 8, false, 2000, false, StopBits.One, 100);
            #region Get Port
            ObservableCollection<string> commportList = serialConfigurationViewModel.Ports;

            // Opening the view that matches the OS bitness lets a 32-bit process read the 64-bit
            // registry on a 64-bit system.
            RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            // Each ?. turns a missing key into null, so a PC without this USB entry skips the
            // filtering below.
            List<string> names = rk?.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum")?.OpenSubKey("USB")?.OpenSubKey("VID_16C0&PID_0483&MI_02")?.GetValueNames().ToList();
            // Keeps only value names containing "PortName", compared case-insensitively.
            var comPortToIgnoreCollection = names?.FindAll(item => item.ToLower().Contains("PortName".ToLower()));

            if (comPortToIgnoreCollection != null)
            {
                foreach (string eachComportToIgnore in comPortToIgnoreCollection)
                {
                    object comPortToIgnore = rk.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum")?.OpenSubKey("USB")?.OpenSubKey("VID_16C0&PID_0483&MI_02")?.GetValue(eachComportToIgnore);
                    // The registry value is matched as a case-insensitive substring of the port
                    // entries, so "COM4" finds an entry containing COM4; only the first match is
                    // removed.
                    var comPortToIgnoreFirst = commportList.FirstOrDefault(item => item.ToLower().Contains(comPortToIgnore.ToString().ToLower()));
                    if (!string.IsNullOrWhiteSpace(comPortToIgnoreFirst))
                    {
                        commportList.Remove(comPortToIgnoreFirst);
                    }
                }
            }

            // With two or more candidate ports the scan stops and the user is told; with none, the
            // loop below does nothing and the no-device dialog follows.
            if (commportList.Count > 1)
            {
                Messenger.Default.Send(new ShowLoggingOnSnackbarMessage() { MessageData = true });
                IsDialogOpen = true;
                var rm = new ResourceManager(typeof(BRALADOR.Properties.Resources));
                // The notification text is read from the resources in the current UI culture.
                var notificationString = rm.GetString("strSeveralPorts", Thread.CurrentThread.CurrentUICulture);
                Info = notificationString;
                Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
                return;
            }
            #endregion
    
            //iterate over the serial ports to fail a connection
            foreach (string sCommPort in serialConfigurationViewModel.Ports)
            {
                string pattern = @"COM\d+";
                // Extracts only the bare port name, e.g. "COM7" from an entry that contains it,
                // for SelectedPort.
                Match match = Regex.Match(sCommPort, pattern, RegexOptions.IgnoreCase);
                serialConfigurationViewModel.SelectedPort = match.Value;
                //Start with the highest baud rate
                string serialType = "SERIAL";                

                // A fresh configuration supplies the rate list, so removing "9600" here leaves
                // serialConfigurationViewModel untouched.
                var baudRates = new SerialConfigurationViewModel("", @"Show", "9600", 8, false, 2000, false, StopBits.One, 100).BaudRates;
                baudRates.Remove("9600");
                baudRates.Remove("Automatic");

                // Parses the rates as integers (a non-numeric entry throws FormatException) and
                // reverses the stored order; an ascending list 9600, 19200, 57600, 115200 is then
                // tried as 115200, 57600, 19200.
                var baudRatesSorted = baudRates
                    .Select(int.Parse)
                    .ToArray()
                    .Reverse();
                foreach (int eachBaudRate in baudRatesSorted)
                {
                    serialConfigurationViewModel.SelectedBaudRate = eachBaudRate.ToString();
                    // The CDI configuration is built from the serial view model first and then
                    // passed, labelled "Configuration", to the CDI interface view model.
                    object[] args = { serialConfigurationViewModel };
                    object[] args2 = { "Configuration", Factory.GetInstance(typeof(CDIInterfaceConfigurationViewModel), args) };
                    {
                        commInterface = (ICommInterfaceViewModel)Factory.GetInstance(typeof(CDICommInterfaceViewModel), args2);
                        Messenger.Default.Send(new CommunicationDataMessage { MessageData = @"SERIAL Port: " + serialConfigurationViewModel.SelectedPort + @" Baudrate: " + serialType.ToString().ToUpper() + @" Speed: " + serialConfigurationViewModel.SelectedBaudRate });
                        
                        Dictionary<string, string> identificationDictionary = ViewModelProvider.GetInstance<CommunicationViewModel>().Connect(commInterface);
                        // A try counts as successful only when the interface reports connected and
                        // identification data came back.
                        if (commInterface.IsConnected && identificationDictionary != null)
                        {
                            IdentifyDevice(identificationDictionary);
                            // The message names the full port entry, not just the extracted COM
                            // name.
                            string notificationString = $"CDI connected via " + @"" + serialType.ToString().ToUpper() + $" Port: {sCommPort} Speed: {eachBaudRate}";
                            Messenger.Default.Send(new CommunicationDataMessage() { MessageData = notificationString });
                            Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
                            Messenger.Default.Send(new ShowLoggingOnSnackbarMessage() { MessageData = true });
                            
                            // Returning here stops both loops at the first working port and rate.
                            return;
                        }
                        else
                        {
                            // Each failed rate sends its own delete message, so one port can send
                            // several.
                            ConnectFail();
                        }
                    }
                }
            }
            //if fail to established a connection
            var resourceManager = new ResourceManager(typeof(BRALADOR.Properties.Resources));
            var noDeviceNotification = resourceManager.GetString("strNoDeviceFound", Thread.CurrentThread.CurrentUICulture);
            Messenger.Default.Send(new CommunicationDataMessage() { MessageData = noDeviceNotification });
            IsDialogOpen = true;
            Info = noDeviceNotification;
            Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
            Messenger.Default.Send(new ShowLoggingOnSnackbarMessage() { MessageData = true });
        }

        /// <summary>
        /// Gents the model identification.
        /// </summary>
        /// <param name="identificationDictionary">A dictionary that contains the identifcaiton.</param>
        private void IdentifyDevice(object identificationDictionary)
        {
            // The argument must be a Dictionary<string, string>; any other type throws
            // InvalidCastException.
            Dictionary<string, string> identification = (Dictionary<string, string>)identificationDictionary;

                MainWindowViewModel viewModel = ViewModelProvider.GetInstance<MainWindowViewModel>();
            DeviceModelViewModel deviceModel = viewModel.FindDeviceModel(identification);
                // Unmatched identification still opens the status view, with no device model and
                // with the interface held by CommunicationViewModel.
                if (deviceModel == null)
                {
                    DeviceIdentificationStatus deviceIdentificationStatus = new DeviceIdentificationStatus()
                    {
                        CommInterface = viewModel.CommunicationViewModel.CommInterface,
                        DeviceModel = null,
                        Identification = identification
                    };
                    Messenger.Default.Send(new OpenDeviceIdentificationStatusMessage() { MessageData = deviceIdentificationStatus });
                    Messenger.Default.Send(new StatusBarNotificationMessage() { MessageData = "No device model found" });
                    Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
                }
                else
                {
                    
                    //Reads the gant model
                    ParameterViewModel gantModel = deviceModel.GetParameterViewModel("001");
                    // Parameter "001" is read through the interface from the last connection
                    // attempt; its Value then becomes the tag root without NULs and with trailing
                    // white space trimmed.
                    commInterface.ReadParameter(gantModel);
                    deviceModel.EnpDeviceTagRoot = gantModel.Value.ToString().Replace("\0", "").TrimEnd(); //remove the /0 when convert the int[] to string

                    // The identification must contain a "DeviceRevision" entry, otherwise the indexer
                    // throws KeyNotFoundException.
                    string buildHash = ((Dictionary<string, string>)identificationDictionary)["DeviceRevision"];
                    if (buildHash == "0000000000000000")
                        deviceModel.DeviceRevisionRoot = "";
                    else
                    {
                        deviceModel.DeviceRevisionRoot = @" (Rev: " + buildHash;
                    }
                    DeviceIdentificationStatus deviceIdentificationStatus = new DeviceIdentificationStatus()
                    {
                        CommInterface = commInterface,
                        DeviceModel = deviceModel,
                        Identification = identification
                    };
                    // The status view is opened before the device model itself.
                    Messenger.Default.Send(new OpenDeviceIdentificationStatusMessage() { MessageData = deviceIdentificationStatus });
                    Messenger.Default.Send(new OpenDeviceModelMessage() { MessageData = deviceModel });
                }
            
        }

        /// <summary>
        /// Handles the ControlManualModeConnectionButtonVisibility message.
        /// </summary>
        /// <param name="value">Value to be handled.</param>
        public void OnControlManualModeConnectionButtonVisibility(object value)
        {
            // MessageData must hold a boolean, because anything else throws on the unboxing cast.
            IsManualModePossible = (bool)((ControlManualModeConnectionButtonVisibility)value).MessageData
                || ViewModelProvider.GetInstance<MainWindowViewModel>().ApplicationSettingsViewModel.SelectedMode == "MODE_SHORT_EXPERT_MODE";
        }

        /// <summary>
        /// Handles the ControlExpertModeVisibility message: in expert mode the manual mode
        /// connection button shows whatever the setting.
        /// </summary>
        public void OnControlExpertModeVisibility(object value)
        {
            IsManualModePossible = (bool)((ControlExpertModeVisibility)value).MessageData
                || ViewModelProvider.GetInstance<MainWindowViewModel>().ApplicationSettingsViewModel.SelectedConnectionModeVisibility != "ONLY_EXPERT_MODE";
        }

        /// <summary>
        /// Remove the port that the connection fail from the selection list.
        /// </summary>
        private void ConnectFail()
        {
            //Remove the comport that fail to connect from the dropdown list
            //If empty, the connect device button is not enable
            Messenger.Default.Send(new DeleteCommunicationMessage());
        }

        private void OnStartManualMode(object parameter)
        {
            // Clears the communication text before disconnecting and handing over to manual mode.
            Messenger.Default.Send(new CommunicationDataMessage() { MessageData = "" });
            Messenger.Default.Send(new DisconnectMessage());
            Messenger.Default.Send(new StartManualModeMessage());
        }

        private void OnShowMessageOnDialogHostMessage(object parameter)
        {
            IsDialogOpen = true;
            // The text form of the message data becomes the dialog content.
            Info = ((ShowMessageOnDialogHostMessage)parameter).MessageData.ToString();
        }

        #endregion

        #region Public Methods
        public void Initialize()
        {
        }
        #endregion
    }
}
