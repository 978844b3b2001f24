/*
 * The view model behind a dialog for connecting to a device by hand over a serial port. Protocol
 * names come from reflecting over view-model classes whose names contain "InterfaceViewModel". The
 * chosen protocol name is also used to build the interface and configuration class names that
 * Factory instantiates. Initialize must run first: it loads the protocols and selects the first
 * one, and through the SelectedProtocol setter that refreshes the port list and resets the baud
 * rate. The identify command runs on a background task that tries each candidate baud rate through
 * CommunicationViewModel.Connect and hands the first identification to IdentifyDevice, which opens
 * the matching device model. Status, log and result notices travel through Messenger.Default, and
 * log messages are sent through the UI dispatcher.
 */
#region USING

using Jalvirio.Logging;
using Microsoft.Win32;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Common.ModemDriver;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.CommInterfaces;
using BRALADOR.ViewModels.Project;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

#endregion // USING

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// Selections here can also be changed from outside: the constructor registers for port and
    /// baud-rate messages whose handlers overwrite SelectedComPort and SelectedBaudRate.
    /// </summary>
    public class ManualConnectionViewModel : ViewModelBase
    {
        #region FIELDS

        private ObservableCollection<string> protocolTypes;
        private string selectedProtocol;
        private ObservableCollection<string> modemTypes;
        private string selectedModemType;
        private ObservableCollection<ComPortInfo> comPorts;
        private string selectedComPort;
        private ObservableCollection<string> baudrates;
        private string selectedBaudRate;
        private ICommInterfaceViewModel commInterface;

        public List<ModemDriver> DeviceDrivers;
        /// <summary>
        /// Assigned only inside GetModemTypes from MainWindowViewModel. The SelectedModemType
        /// setter reads it, so GetModemTypes must have run before a non-null modem type is set.
        /// </summary>
        public List<KeyValuePair<string, string[]>> InstalledModemDrivers;

        private string info;
        private bool isDialogOpen;

        /// <summary>
        /// Hidden from the debugger's variable view; reached through IdentifyDeviceCommand.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ICommand identifyDeviceCommand;

        #endregion // FIELDS

        #region CTORS
        public ManualConnectionViewModel()
        {
            // CanIdentifyDeviceCommand is the can-execute predicate, so the command stays disabled
            // until both a port and a baud rate are selected.
            identifyDeviceCommand = new ActionCommand(
                param =>
                    OnIdentifyDeviceCommand(param),
                param => CanIdentifyDeviceCommand(param)
            );
            AcknowledgmentCommand = new ActionCommand(param => IsDialogOpen = false);
            // Other views publish the current port and baud rate; the handlers below copy them
            // into the selections.
            Messenger.Default.Register<PublishCurrentSerialComPortMessage>(this, OnPublishCurrentSerialComPortMessage);
            Messenger.Default.Register<PublishCurrentBaudRateMessage>(this, OnPublishCurrentBaudRateMessage);

            // The initial list holds every port, including internal ones;
            // GetSerialPortsFromRegistry filters those out once a protocol is selected.
            List<ComPortInfo> ports = ComPortHelper.GetAllComPorts();
            ComPorts = new ObservableCollection<ComPortInfo>();
            foreach (var p in ports)
            {
                ComPorts.Add(p);
            }

            // The first entry is the localized "automatic" resource string.
            // OnIdentifyDeviceCommand compares against it to decide whether to try every rate, and
            // parses every other entry with int.Parse, so any entry added here must be an integer
            // string.
            Baudrates = new ObservableCollection<string>(new[]
            {
                Application.Current.Resources[Properties.Resources.Automatic].ToString(),
                1200.ToString(),
                2400.ToString(),
                4800.ToString(),
                9600.ToString(),
                19200.ToString(),
                115200.ToString()
            });
        }
        #endregion CTORS

        #region PROPERTIES

        public ObservableCollection<string> ProtocolTypes
        {
            get => protocolTypes;
            set
            {
                protocolTypes = value;
                OnPropertyChanged(nameof(ProtocolTypes));
            }
        }

        public string SelectedProtocol
        {
            get => selectedProtocol;
            set
            {
                // Changing the protocol discards earlier port and baud choices. The port list is
                // rebuilt, the first port is taken, and the baud rate returns to automatic. With
                // no ports, SelectedComPort keeps its previous value.
                selectedProtocol = value;
                OnPropertyChanged(nameof(SelectedProtocol));
                GetSerialPortsFromRegistry();
                if (ComPorts.Count >= 1)
                    SelectedComPort = ComPorts[0].Name;
                SelectedBaudRate = Application.Current.Resources[Properties.Resources.Automatic].ToString();
                ModemTypes = GetModemTypes(selectedProtocol);
            }
        }

        public ObservableCollection<string> ModemTypes
        {
            get => modemTypes;
            set
            {
                modemTypes = value;
                OnPropertyChanged(nameof(ModemTypes));
            }
        }

        public string SelectedModemType
        {
            get => selectedModemType;
            set
            {
                selectedModemType = value;
                OnPropertyChanged(nameof(SelectedModemType));
                if (selectedModemType == null)
                    return;

                // FirstOrDefault on a list of KeyValuePair structs yields a default pair whose
                // Value is null when nothing matches, hence the null test below. The match is a
                // substring test on the key, so a modem "X" matches a key "X Modem". Element 1 of
                // the value array is taken as the driver name, so matched arrays need at least two
                // entries.
                KeyValuePair<string, string[]> keyValuePair = InstalledModemDrivers.FirstOrDefault(item => item.Key.Contains(selectedModemType));
                string selectedModemComDriver = selectedModemType;
                if (keyValuePair.Value != null)
                    selectedModemComDriver = keyValuePair.Value[1];

                // The protocol is uppercased into the class name; for example "Cdi" gives
                // BRALADOR.ViewModels.CommInterfaces.CDICommInterfaceViewModel. Type.GetType with a
                // namespace-qualified name and no assembly part resolves only types in the calling
                // assembly or mscorlib.
                var className = $@"BRALADOR.ViewModels.CommInterfaces.{SelectedProtocol.ToUpper()}CommInterfaceViewModel"; // get the type object
                var classNameConfig = $@"BRALADOR.ViewModels.CommInterfaces.{SelectedProtocol.ToUpper()}InterfaceConfigurationViewModel"; // get the type object
                object[] configParamConfig = new object[] { selectedModemComDriver };
                // The configuration view model is built first from the driver name. It is then
                // passed with the literal name "Configuration" as the interface view model's
                // constructor arguments.
                object[] configParam = new object[] { @"Configuration", (IConfigurationViewModel)Factory.GetInstance(Type.GetType(classNameConfig), configParamConfig) };
                // When no interface class exists for the protocol, CommInterface keeps whatever it
                // held before.
                if (Type.GetType(className) != null)
                    CommInterface = (ICommInterfaceViewModel)Factory.GetInstance(Type.GetType(className), configParam); // instantiate the object through the factory
            }
        }

        public ObservableCollection<ComPortInfo> ComPorts
        {
            get => comPorts;
            set
            {
                comPorts = value;
                OnPropertyChanged(nameof(ComPorts));
            }
        }

        /// <summary>
        /// SelectedProtocol sets this to a port's Name, while OnPublishCurrentSerialComPortMessage
        /// sets it to a port's Description. Either value is passed unchanged as the port to
        /// SerialConfigurationViewModel.
        /// </summary>
        public string SelectedComPort
        {
            get => selectedComPort;
            set
            {
                selectedComPort = value;
                OnPropertyChanged(nameof(SelectedComPort));
            }
        }

        public ObservableCollection<string> Baudrates
        {
            get => baudrates;
            set
            {
                baudrates = value;
                OnPropertyChanged(nameof(Baudrates));
            }
        }

        public string SelectedBaudRate
        {
            get => selectedBaudRate;
            set
            {
                selectedBaudRate = value;
                OnPropertyChanged(nameof(SelectedBaudRate));
            }
        }

        public ICommInterfaceViewModel CommInterface
        {
            get => commInterface;
            set
            {
                commInterface = value;
                OnPropertyChanged(nameof(CommInterface));
            }
        }

        public string Info
        {
            get => info;
            set
            {
                info = value;
                OnPropertyChanged(nameof(Info));
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base member. Code holding a ViewModelBase reference
        /// reads the base property, while bindings on this type see this one.
        /// </summary>
        public new bool IsDialogOpen
        {
            get => isDialogOpen;
            set
            {
                isDialogOpen = value;
                OnPropertyChanged(nameof(IsDialogOpen));
            }
        }
        #endregion // PROPERTIES

        #region METHODS

        /// <summary>
        /// Scans the executing assembly for classes in BRALADOR.ViewModels.CommInterfaces. The regex
        /// pattern is a plain literal, so it acts as a case-insensitive substring test on the type
        /// name. The prefix length assumes the suffix ends the name. Example:
        /// "CDICommInterfaceViewModel" has 25 characters; minus 22 leaves "CDI".
        /// </summary>
        private ObservableCollection<string> GetProtocolTypes()
        {
            var observableCollection = new ObservableCollection<string>();

            var domain = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.IsClass && t.Namespace == @"BRALADOR.ViewModels.CommInterfaces");
            List<string> protocolTypes = new List<string>();
            foreach (var type in domain)
            {
                Match m = Regex.Match(type.Name.ToLower(), @"CommInterfaceviewmodel".ToLower());
                if (m.Success)
                {
                    int length = type.Name.Length - @"CommInterfaceviewmodel".Length;
                    protocolTypes.Add(type.Name.Substring(0, length).ToUpper());
                }
            }

            // Default string sort, so Initialize's choice of ProtocolTypes[0] is the
            // alphabetically first protocol.
            protocolTypes.Sort();

            foreach (var pt in protocolTypes)
            {
                observableCollection.Add(pt);
            }
            return observableCollection;
        }

        /// <summary>
        /// Collects modem names from a private static c_compatibleModems field on each matching
        /// interface class. It then offers every port description starting with "COM", plus each
        /// compatible modem whose name matches a port description. A modem matching several ports
        /// is added once per port.
        /// </summary>
        private ObservableCollection<string> GetModemTypes(string protocolType)
        {
            var allModemTypes = new ObservableCollection<string>();
            var availableModemTypes = new ObservableCollection<string>();
            var domain = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.IsClass && t.Namespace == @"BRALADOR.ViewModels.CommInterfaces");

            // Both sides are lowercased, so the case of protocolType does not matter. Any class
            // whose name merely contains this text also matches.
            string className = protocolType + @"CommInterfaceviewmodel";
            foreach (var type in domain)
            {
                Match m = Regex.Match(type.Name.ToLower(), className.ToLower());
                if (!m.Success)
                    continue;

                var field = type.GetField(@"c_compatibleModems", BindingFlags.NonPublic | BindingFlags.Static);
                if (field == null)  // no compatible modems?
                {
                    continue;
                }
                // The field must hold a List<string>; any other type throws InvalidCastException
                // here.
                List<string> compatibleModems = (List<string>)field.GetValue(null);
                foreach (string driver in compatibleModems)
                {
                    allModemTypes.Add(driver);
                }
            }
            var mainViewModel = ViewModelProvider.GetInstance<MainWindowViewModel>();
            InstalledModemDrivers = mainViewModel.InstalledModemDrivers;
            List<ComPortInfo> serialPorts = ComPortHelper.GetAllComPorts();
            foreach (var sp in serialPorts)
            {
                if (sp.Description.StartsWith(@"COM", StringComparison.InvariantCultureIgnoreCase))
                    availableModemTypes.Add(sp.Description);
                foreach (string modem in allModemTypes)
                {
                    // Modem names are used as regex patterns, so their special characters act as
                    // regex syntax. Example: "USB Modem X (COM3)" becomes "usb modem x 3)", which
                    // the modem "Modem X" matches.
                    if (Regex.Match(sp.Description.ToLower().Replace("(com", ""), modem.ToLower()).Success)
                        availableModemTypes.Add(modem);
                }
            }
            return availableModemTypes;
        }

        /// <summary>
        /// Rebuilds ComPorts from ComPortHelper. It then removes every port whose name contains,
        /// case-insensitively, the data of a SERIALCOMM value whose name contains "serial".
        /// </summary>
        private void GetSerialPortsFromRegistry()
        {
            List<ComPortInfo> serialPorts = ComPortHelper.GetAllComPorts();
            ComPorts = new ObservableCollection<ComPortInfo>();
            foreach (var sp in serialPorts)
            {
                ComPorts.Add(sp);
            }

            // find internal serial ports in registry "HARDWARE\\DEVICEMAP\\SERIALCOMM"
            RegistryKey bk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            List<string> list = bk.OpenSubKey(@"HARDWARE\\")?.OpenSubKey(@"DEVICEMAP\\")
                ?.OpenSubKey(@"SERIALCOMM\\")?.GetValueNames().ToList();
            // Null when any key along the path is missing; the list of ports then stays
            // unfiltered.
            List<string> serialCom = list?.FindAll(item => item.ToLower().Contains(@"serial"));

            if (serialCom != null)
            {
                foreach (var serCom in serialCom)
                {
                    object comName = bk.OpenSubKey(@"HARDWARE\\")?.OpenSubKey(@"DEVICEMAP\\")
                        ?.OpenSubKey(@"SERIALCOMM\\")?.GetValue(serCom);
                    // removes builtin Modem "Standardmodem" (internal serial port) from the list of listed com-ports
                    for (int index = ComPorts.Count - 1; index > -1; index--)
                    {
                        if (ComPorts[index].Name.Equals(comName.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            ComPorts.RemoveAt(index); // Remove the internal serial port.
                        }
                    }
                }
            }
        }

        #endregion // METHODS

        #region COMMANDS

        public ICommand IdentifyDeviceCommand => identifyDeviceCommand;

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        public ICommand AcknowledgmentCommand { get; }

        /// <summary>
        /// Marks communication as busy and hides the snackbar log before the slow work starts.
        /// Everything after that runs off the UI thread.
        /// </summary>
        private void OnIdentifyDeviceCommand(object parameter)
        {
            Application.Current.Dispatcher?.Invoke(delegate
            {
                Messenger.Default.Send(new LoggingMessage(LogLevel.Info, @"Connect..."));
            });
            Messenger.Default.Send(new CommunicationStatusMessage() {MessageData = true});
            Messenger.Default.Send(new ShowLoggingOnSnackbarMessage() {MessageData = false});

            Task.Factory.StartNew(delegate
            {
                try
                {
                    // Drops any existing connection before the new attempts.
                    Messenger.Default.Send(new DisconnectMessage());
                    if (SelectedBaudRate == null)
                        SelectedBaudRate = Application.Current.Resources[Properties.Resources.Automatic].ToString();
                    List<int> listOfBaudrates = new List<int>();
                    // In automatic mode, every numeric entry is tried. Reversing makes the order
                    // fastest first: 115200, 19200, 9600, 4800, 2400, 1200.
                    if (SelectedBaudRate == Application.Current.Resources[Properties.Resources.Automatic].ToString())
                    {
                        foreach (string baudrateString in Baudrates)
                        {
                            if (baudrateString == Application.Current.Resources[Properties.Resources.Automatic].ToString())
                                continue;
                            listOfBaudrates.Add(int.Parse(baudrateString));
                        }

                        listOfBaudrates.Reverse();
                    }
                    else
                    {
                        // A non-numeric value throws FormatException, which the catch below turns
                        // into a cleared busy status and a logged exception.
                        listOfBaudrates = new List<int> { int.Parse(SelectedBaudRate) };
                    }
                    foreach (int baudrate in listOfBaudrates)
                    {
                        Application.Current.Dispatcher?.Invoke(delegate
                        {
                            Messenger.Default.Send(new LoggingMessage(LogLevel.Info, @"Baud...connect"));
                        });
                        // A fresh serial configuration is built per attempt with 8 data bits and
                        // one stop bit, so each try uses only the current baud rate.
                        var serialConfig = new SerialConfigurationViewModel(@"", SelectedComPort,
                            baudrate.ToString(), 8, false, 2000, false, StopBits.One, 100);
                        var className = $@"BRALADOR.ViewModels.CommInterfaces.{SelectedProtocol.ToUpper()}CommInterfaceViewModel"; // get the type object
                        var classNameConfig = $@"BRALADOR.ViewModels.CommInterfaces.{SelectedProtocol.ToUpper()}InterfaceConfigurationViewModel"; // get the type object
                        object[] configParamConfig = new object[] { serialConfig };
                        // Unlike the SelectedModemType setter, the configuration class here
                        // receives the serial configuration object instead of a driver name.
                        object[] configParam = new object[] { @"Configuration", (IConfigurationViewModel)Factory.GetInstance(Type.GetType(classNameConfig), configParamConfig) };

                        if (Type.GetType(className) != null)
                        {
                            Application.Current.Dispatcher?.Invoke(delegate
                            {
                                Messenger.Default.Send(new LoggingMessage(LogLevel.Info, @"Instance..."));
                            });
                            CommInterface = (ICommInterfaceViewModel)Factory.GetInstance(Type.GetType(className),
                                configParam); // instantiate the object through the factory
                            Application.Current.Dispatcher?.Invoke(() =>
                                Messenger.Default.Send(new LoggingMessage(LogLevel.Info, @"Connect..." + SelectedProtocol.ToUpper() + @"...port..." + serialConfig.SelectedPort + @"...baud..." + serialConfig.SelectedBaudRate)));
                            Application.Current.Dispatcher?.Invoke(delegate
                            {
                                Messenger.Default.Send(new LoggingMessage(LogLevel.Info, @"Identification..."));
                            });
                            // Connect returns the identification dictionary. Success needs both
                            // IsConnected and a non-null dictionary. The return below ends the
                            // task, skipping the remaining rates and the unknown-device path.
                            Dictionary<string, string> ident = ViewModelProvider.GetInstance<CommunicationViewModel>()
                                .Connect(CommInterface);
                            if (commInterface.IsConnected && ident != null)
                            {
                                IdentifyDevice(ident);
                                var communicationData = @"Ready. Protocol: " + SelectedProtocol.ToUpper() + @", Port: " +
                                                        serialConfig.SelectedPort + @", Baudrate: " +
                                                        serialConfig.SelectedBaudRate + @".";
                                Application.Current.Dispatcher?.Invoke(delegate
                                {
                                    Messenger.Default.Send(new LoggingMessage(LogLevel.Info, communicationData));
                                });
                                Messenger.Default.Send(new CommunicationDataMessage()
                                    { MessageData = communicationData });
                                Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
                                Messenger.Default.Send(new ShowLoggingOnSnackbarMessage() { MessageData = true });
                                return;
                            }

                            // Discards the failed communication before the loop moves on to the
                            // next baud rate.
                            ConnectFail();
                        }
                    }

                    // Reached only when every rate failed or no interface class exists. The text
                    // of UnkownDeviceIdentification is looked up in the current UI culture.
                    ResourceManager manager =
                        new ResourceManager(@"BRALADOR.Properties.Resources", GetType().Assembly);
                    var unknownDeviceIdentification =
                        manager.GetString(nameof(Properties.Resources.UnkownDeviceIdentification),
                            Thread.CurrentThread.CurrentUICulture);
                    Messenger.Default.Send(new CommunicationDataMessage()
                        { MessageData = unknownDeviceIdentification });
                    // Opens the dialog, which shows Info.
                    IsDialogOpen = true;
                    Info = unknownDeviceIdentification;

                    Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
                    Messenger.Default.Send(new ShowLoggingOnSnackbarMessage() { MessageData = true });
                }
                catch (Exception e)
                {
                    // Clears the busy status but leaves the snackbar log hidden. Exceptions from
                    // IdentifyDevice, such as a missing DeviceRevision key, also end up here.
                    Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
                    var message = new LoggingMessage(e);
                    Messenger.Default.Send(message);
                }
            });
        }

        /// <summary>
        /// SelectedProtocol is not checked here, although OnIdentifyDeviceCommand uses it to build
        /// class names.
        /// </summary>
        private bool CanIdentifyDeviceCommand(object parameter)
        {
            // Verify command can be executed here
            return SelectedComPort != null && SelectedBaudRate != null;
        }

        /// <summary>
        /// Asks MainWindowViewModel for a model matching the identification. For an unknown device
        /// it publishes a status that carries the main window's communication interface. For a
        /// known device it reads the tag parameter "001" over the live connection and records
        /// the tag and hardware revision before opening the model.
        /// </summary>
        private void IdentifyDevice(object identificationDictionary)
        {
            var identInfos = (Dictionary<string, string>)identificationDictionary;
            MainWindowViewModel mainViewModel = ViewModelProvider.GetInstance<MainWindowViewModel>();
            DeviceModelViewModel deviceModelViewModelMatched = mainViewModel.FindDeviceModel(identInfos);
            if (deviceModelViewModelMatched == null)
            {
                DeviceIdentificationStatus deviceIdentStatus = new DeviceIdentificationStatus
                {
                    CommInterface = mainViewModel.CommunicationViewModel.CommInterface,
                    DeviceModel = null,
                    Identification = identInfos
                };
                Messenger.Default.Send(new OpenDeviceIdentificationStatusMessage() { MessageData = deviceIdentStatus });
                Messenger.Default.Send(new StatusBarNotificationMessage()
                    { MessageData = Properties.Resources.UnkownDeviceIdentification });
                // Clears the busy status on this path; the caller sends the same message again
                // afterward.
                Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = false });
            }
            else
            {
                ParameterViewModel obj = deviceModelViewModelMatched.GetParameterViewModel(@"001");
                commInterface.ReadParameter(obj);
                // NULs are removed and trailing blanks trimmed from the tag. A null Value throws here.
                deviceModelViewModelMatched.EnpDeviceTagRoot = obj.Value.ToString().Replace("\0", "").TrimEnd();

                // Throws KeyNotFoundException when the identification has no DeviceRevision entry.
                string rev = ((Dictionary<string, string>)identificationDictionary)[@"DeviceRevision"];
                deviceModelViewModelMatched.DeviceRevision = rev;
                // A revision of "255" yields an empty revision root; any other value is prefixed,
                // for example "3" gives "rev3".
                if (rev == @"255")
                    deviceModelViewModelMatched.DeviceRevisionRoot = "";
                else
                {
                    deviceModelViewModelMatched.DeviceRevisionRoot = @"rev" + rev;
                }

                DeviceIdentificationStatus deviceIdentStatus = new DeviceIdentificationStatus
                {
                    CommInterface = commInterface,
                    DeviceModel = deviceModelViewModelMatched,
                    Identification = identInfos
                };
                Messenger.Default.Send(new OpenDeviceIdentificationStatusMessage() { MessageData = deviceIdentStatus });
                Messenger.Default.Send(new OpenDeviceModelMessage() { MessageData = deviceModelViewModelMatched });
            }
        }

        private void ConnectFail()
        {
            Messenger.Default.Send<DeleteCommunicationMessage>(new DeleteCommunicationMessage());
        }

        private void OnPublishCurrentSerialComPortMessage(object parameter)
        {
            // Takes the port's Description, not its Name.
            SelectedComPort = (string)((ComPortInfo)((PublishCurrentSerialComPortMessage)parameter).MessageData).Description;
        }

        private void OnPublishCurrentBaudRateMessage(object parameter)
        {
            // MessageData must be a string or null; any other type throws InvalidCastException.
            SelectedBaudRate = (string)((PublishCurrentBaudRateMessage)parameter).MessageData;
        }

        /// <summary>
        /// Matches the identification like IdentifyDevice, but for a known device it works on a new
        /// task. There it sets the busy status, stores the trimmed tag as DeviceInternalName, opens
        /// the model and publishes a Ready text. No revision is recorded, and this path does not
        /// clear the busy status.
        /// </summary>
        private void IdentifyDeviceSuccess(object identificationDictionary)
        {
            Application.Current.Dispatcher?.Invoke(delegate
            {
                Messenger.Default.Send(new LoggingMessage(LogLevel.Info, @"Success..."));
            });
            var identInfos = (Dictionary<string, string>)identificationDictionary;
            MainWindowViewModel mainViewModel = ViewModelProvider.GetInstance<MainWindowViewModel>();
            DeviceModelViewModel deviceModelViewModelMatched = mainViewModel.FindDeviceModel(identInfos);
            if (deviceModelViewModelMatched == null)
            {
                DeviceIdentificationStatus deviceIdentStatus = new DeviceIdentificationStatus
                {
                    CommInterface = CommInterface,
                    DeviceModel = null,
                    Identification = identInfos
                };
                Messenger.Default.Send(new OpenDeviceIdentificationStatusMessage() { MessageData = deviceIdentStatus });
                Messenger.Default.Send(new StatusBarNotificationMessage()
                    { MessageData = Properties.Resources.UnkownDeviceIdentification });
            }
            else
            {
                Task.Factory.StartNew(delegate
                {
                    Messenger.Default.Send(new CommunicationStatusMessage() { MessageData = true });
                    ParameterViewModel obj = deviceModelViewModelMatched.GetParameterViewModel(@"001");
                    CommInterface.ReadParameter(obj);
                    deviceModelViewModelMatched.EnpDeviceTagRoot = obj.Value.ToString().Replace("\0", "").TrimEnd();
                    DeviceIdentificationStatus deviceIdentStatus = new DeviceIdentificationStatus
                    {
                        CommInterface = CommInterface,
                        DeviceModel = deviceModelViewModelMatched,
                        Identification = identInfos
                    };
                    Messenger.Default.Send(new OpenDeviceIdentificationStatusMessage()
                        { MessageData = deviceIdentStatus });
                    Messenger.Default.Send(new OpenDeviceModelMessage()
                        { MessageData = deviceModelViewModelMatched });
                    // The configuration must be a SerialConfigurationViewModel; otherwise the cast
                    // throws inside the task.
                    var communicationData = @"Ready. Protocol: " + SelectedProtocol + @", Port: " + SelectedComPort +
                                            @", Baudrate: " + ((SerialConfigurationViewModel)CommInterface.Configuration.Configuration).SelectedBaudRate + @".";
                    Messenger.Default.Send(new CommunicationDataMessage() { MessageData = communicationData });
                });
            }
        }

        /// <summary>
        /// Same effect as the parameterless ConnectFail; the argument is ignored.
        /// </summary>
        private void ConnectFail(object obj)
        {
            Messenger.Default.Send(new DeleteCommunicationMessage());
        }
        #endregion //COMMANDS

        /// <summary>
        /// Must run before the dialog is used, because SelectedProtocol feeds the class names built
        /// elsewhere. Clearing LastLogMessage drops the previous session's log line.
        /// ProtocolTypes[0] throws ArgumentOutOfRangeException when no interface class was found.
        /// </summary>
        public void Initialize()
        {
            if (CommInterface != null)
                CommInterface.LastLogMessage = null;
            ProtocolTypes = GetProtocolTypes();
            SelectedProtocol = ProtocolTypes[0];
        }

    }
}
