/*
 * Acts as the main window's view model: it holds the page currently shown, switches between the
 * home, catalog, settings, log, report and device pages, and keeps the dialog and snackbar state
 * the window binds to. The constructor builds the commands and subscribes to messenger messages.
 * Initialize must then run to load the settings, open the log file, read the embedded device
 * models and identification mapping, create the page view models and check the modem drivers.
 * Identification values enter through FindDeviceModel, which stores them and picks a catalog
 * model. An OpenDeviceModelMessage then starts a session page, and report, save and restore
 * messages run against it on background tasks. Driver checks and installs run cmd.exe and pnputil,
 * and every outcome is reported as a LoggingMessage.
 */
using Jalvirio.Logging;
using Jalvirio.Watson.CommInterfaces;
using MaterialDesignThemes.Wpf;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Common.ModemDriver;
using BRALADOR.Common.Resources;
using BRALADOR.Models;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Interfaces;
using BRALADOR.ViewModels.Project;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// Each page is a ViewModelBase assigned to CurrentViewModel, so switching pages is only a
    /// property change. Page view models created in Initialize keep their state between visits,
    /// while the save/restore page and the identification status page are built anew each time they
    /// open. Handlers take an object parameter so they fit both ActionCommand and the messenger;
    /// OnOpenActiveSession and OnRestartExecute serve as both.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase, IClosable
    {
        #region Fields

        /// <summary>
        /// Base title without the version; the Title getter appends the version every time it is
        /// read.
        /// </summary>
        private string title;
        private string notificationMessage;
        private string communicationData;
        private string version;
        /// <summary>
        /// Log folder under the local application data directory. It is built from the same
        /// Strings.SettingsPath as the settings file, so Settings.xml lives in it too. It stays
        /// null until Initialize sets it.
        /// </summary>
        private string applicationUserPath;

        private ApplicationSettingsViewModel applicationSettingsViewModel;
        private SettingsViewModel settingsViewModel;
        private ViewModelBase currentViewModel;
        private HomeViewModel homeViewModel;
        private AboutBoxViewModel aboutBoxViewModel;
        private CreateReportViewModel createReportViewModel;
        private DeviceModelCatalogViewModel deviceModelCatalogViewModel;
        private DeviceModelNavigationViewModel deviceModelNavigationViewModel;
        public CommunicationViewModel communicationViewModel;
        private ManualConnectionViewModel manualConnectionViewModel;
        private DeviceIdentificationStatusViewModel deviceIdentificationStatusViewModel;
        private LogOutputViewModel logOutputViewModel;

        private ObservableCollection<string> activeComPorts;
        private ObservableCollection<DeviceModelViewModel> deviceModelCatalog;

        private bool isLogViewOpen;
        private bool isAboutBoxOpen;
        private bool isCurrentSessionActive;
        private SnackbarMessageQueue messageQueue;
        private bool showLoggingMessage;
        /// <summary>
        /// Loaded once from an embedded resource in Initialize; FindDeviceModel needs an entry in
        /// it for each protocol it matches against.
        /// </summary>
        private DeviceIdentificationMapping deviceIdentificationMapping;
        /// <summary>
        /// Identification values from the last FindDeviceModel call; OnRestoreDataToDeviceMessage
        /// passes them to the restore and returns early while they are null.
        /// </summary>
        private Dictionary<string, string> identificationInfos;
        /// <summary>
        /// Together with notificationMessage and info this is one shared dialog. Communication
        /// errors, the logging package result and the driver check all open it by setting it true
        /// and overwriting Info, so only the last text written before acknowledgment is shown.
        /// </summary>
        private bool isDialogOpen = false;
        private string info;

        private readonly ICommand restartCommand;
        private readonly ICommand shutdownCommand;
        private readonly ICommand saveLayoutCommand;
        private readonly ICommand restoreLayoutCommand;
        private readonly ICommand openAboutBoxCommand;
        private readonly ICommand goToHomePageCommand;
        private readonly ICommand openLogWindowCommand;
        private readonly ICommand openDriverDetailsCommand;
        private readonly ICommand openDriverCatalogCommand;
        private readonly ICommand openActiveSessionCommand;
        private readonly ICommand openReportMenuCommand;
        private readonly ICommand openSaveRestoreDeviceDataMenuCommand;
        private readonly ICommand openSettingsCommand;
        private readonly ICommand acknowledgmentCommand;
        private readonly ICommand createLoggingPackageCommand;
        public List<ModemDriver> DeviceDrivers;
        public List<KeyValuePair<string, string[]>> InstalledModemDrivers;
        /// <summary>
        /// Key is an .inf path relative to the Resources\DriverInstall folder next to the
        /// executable. In the value array, index 2 is the name put into the missing-driver message
        /// and index 3 is passed to CheckIfModemDriverInstalled as the driver version. Several keys
        /// share one value array, and each key is checked separately.
        /// </summary>
        public Dictionary<string, string[]> ModemDriverMapping;
        private ILogger logger;

        #endregion

        #region Construction

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainWindowViewModel()
        {
            // The customer-specific tool title; the version is added by the Title getter, not
            // stored here.
            title = CustomerResources.AssemblyConfig.GetToolTitle();

            // The installed check uses only the file name of each key, so the first four keys all
            // test for MDMUsbModem.inf, while the two AG35 folders test QCUSB_V1.0.9.4.inf and
            // QCUSB_V1.0.9.6.inf separately.
            ModemDriverMapping = new Dictionary<string, string[]>()
            {
                {
                    @"SGLTEModem\modem-driver\win_Telit_Qualcomm_USBModem_v1.043\MDMUsbModem.inf",
                    new string[] { "jalvirio_23700", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "1.0.4.3" }
                },
                {
                    @"SGLTEModem\modem-driver\win_Telit_Qualcomm_USBModem_v1.044\MDMUsbModem.inf",
                    new string[] { "jalvirio_23700", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "1.0.4.3" }
                },
                {
                    @"SGLTEModem\modem-driver\win_Telit_Qualcomm_USBModem_v1.048_SGModems\MDMUsbModem.inf",
                    new string[] { "jalvirio_23712", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "1.0.4.8" }
                },
                {
                    @"SGLTEModem\modem-driver\win_Telit_Qualcomm_USBModem_v1.049_SGModems\MDMUsbModem.inf",
                    new string[] { "jalvirio_23712", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "Telit LE920 (Firmware 8.00.201 or newer, Quectel A920)", "1.0.4.8" }
                },
                {
                    @"SGLTEModem\modem-driver\quectal_AG35_1.0.9.4\QCUSB_V1.0.9.4.inf",
                    new string[] { "jalvirio_23892", "Quectel AG35 3G", "AG35", "1.0.9.4" }
                },
                {
                    @"SGLTEModem\modem-driver\quectal_AG35_EM12_win10_1.0.9.6\QCUSB_V1.0.9.6.inf",
                    new string[] { "jalvirio_23892", "Quectel AG35 3G", "AG35", "1.0.9.4" }
                },
                {
                    @"SGLTEModem\modem-driver\quectel_EM06_EG06_EM12_win10_1.0.9.9\QCUSB_V1.0.9.9.inf",
                    new string[] { "jalvirio_23975", "Quectel EM12G 3G", "Quectel EM12G 3G", "1.0.9.9" }
                }
            };

            version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;

            // Every command wraps one handler below; only the active-session command has a
            // can-execute check, and the others pass null so they are always enabled.
            restartCommand = new ActionCommand(OnRestartExecute, null);
            shutdownCommand = new ActionCommand(OnShutdownExecute, null);
            saveLayoutCommand = new ActionCommand(OnSaveLayout, null);
            restoreLayoutCommand = new ActionCommand(OnRestoreLayout, null);
            openAboutBoxCommand = new ActionCommand(OnOpenAboutBox, null);
            goToHomePageCommand = new ActionCommand(OnGoToHomePage, null);
            openLogWindowCommand = new ActionCommand(OnOpenLogWindowCommand, null);
            openDriverDetailsCommand = new ActionCommand(OnOpenDriverDetailsCommand, null);
            openDriverCatalogCommand = new ActionCommand(OnOpenDriverCatalogCommand, null);
            openActiveSessionCommand = new ActionCommand(OnOpenActiveSession, CanOpenActiveSession);
            openReportMenuCommand = new ActionCommand(OnOpenReportMenuCommand, null);
            openSaveRestoreDeviceDataMenuCommand = new ActionCommand(OnOpenSaveRestoreDeviceDataMenuCommand, null);
            openSettingsCommand = new ActionCommand(OnOpenSettingsCommand, null);
            acknowledgmentCommand = new ActionCommand(OnAcknowledgmentCommand, null);
            createLoggingPackageCommand = new ActionCommand(OnCreateLoggingPackageCommand, null);

            // Application.Current.MainWindow must already be set when this constructor runs, or
            // these subscriptions throw; closing the window saves the settings through
            // OnMainWindowClosing.
            Application.Current.MainWindow.Closing += OnMainWindowClosing;
            Application.Current.MainWindow.Closed += OnMainWindowClosed;

            // Each registration ties a message type to a handler on this instance, so other view
            // models and background tasks reach this class only by sending these messages.
            Messenger.Default.Register<StartManualModeMessage>(this, OnStartManualMode);

            Messenger.Default.Register<OpenDeviceIdentificationStatusMessage>(this, OnOpenDeviceIdentificationStatus);

            Messenger.Default.Register<OpenDeviceModelMessage>(this, OnOpenDeviceModel);

            Messenger.Default.Register<StatusBarNotificationMessage>(this, OnStatusBarNotificationMessage);

            Messenger.Default.Register<CommunicationDataMessage>(this, OnCommunicationDataMessage);

            Messenger.Default.Register<ShowLoggingOnSnackbarMessage>(this, OnShowLoggingOnSnackbarMessage);

            Messenger.Default.Register<CreateReportMessage>(this, OnCreateReportMessage);

            Messenger.Default.Register<SaveDataFromDeviceMessage>(this, OnSaveDataFromDeviceMessage);

            Messenger.Default.Register<RestoreDataToDeviceMessage>(this, OnRestoreDataToDeviceMessage);

            Messenger.Default.Register<LogoutMessage>(this, OnLogoutMessage);

            Messenger.Default.Register<OpenActiveSessionMessage>(this, OnOpenActiveSession);

            Messenger.Default.Register<RestartToolMessage>(this, OnRestartExecute);

            Messenger.Default.Register<CommunicatonErrorNotificationMessage>(this, OnCommunicationErrorNotificationMessage);

            Messenger.Default.Register<OpenLogFilesPathMessage>(this, OnOpenLogFilesPathMessage);

            // Default snackbar queue showing each message for 2000 ms;
            // OnShowLoggingOnSnackbarMessage can swap in a 4000 ms queue.
            MessageQueue = new SnackbarMessageQueue(TimeSpan.FromMilliseconds(2000));

            // Filled here once with the description of each COM port present at construction time.
            ActiveComPorts = new ObservableCollection<string>();
            foreach (ComPortInfo port in ComPortHelper.GetAllComPorts())
            {
                ActiveComPorts.Add(port.Description);
            }

            DeviceDrivers = new List<ModemDriver>();
            InstalledModemDrivers = new List<KeyValuePair<string, string[]>>();
        }

        #endregion

        #region Commands

        public ICommand RestartCommand => restartCommand;

        public ICommand ShutdownCommand => shutdownCommand;

        public ICommand SaveLayoutCommand => saveLayoutCommand;

        public ICommand RestoreLayoutCommand => restoreLayoutCommand;

        public ICommand OpenAboutBoxCommand => openAboutBoxCommand;

        public ICommand GoToHomePageCommand => goToHomePageCommand;

        public ICommand OpenLogWindowCommand => openLogWindowCommand;

        public ICommand OpenDriverDetailsCommand => openDriverDetailsCommand;

        public ICommand OpenDriverCatalogCommand => openDriverCatalogCommand;

        public ICommand OpenActiveSessionCommand => openActiveSessionCommand;

        public ICommand OpenReportMenuCommand => openReportMenuCommand;

        public ICommand OpenSaveRestoreDeviceDataMenuCommand => openSaveRestoreDeviceDataMenuCommand;

        public ICommand OpenSettingsCommand => openSettingsCommand;

        public ICommand AcknowledgmentCommand => acknowledgmentCommand;

        public ICommand CreateLoggingPackageCommand => createLoggingPackageCommand;

        #endregion

        #region Properties

        public ILogger Logger
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => logger;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => logger = value;
        }

        public ApplicationSettingsViewModel ApplicationSettingsViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applicationSettingsViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                applicationSettingsViewModel = value;
                OnPropertyChanged(nameof(ApplicationSettingsViewModel));
            }
        }

        public ViewModelBase CurrentViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                currentViewModel = value;
                OnPropertyChanged(nameof(CurrentViewModel));
            }
        }

        public HomeViewModel HomeViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return homeViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                homeViewModel = value;
                OnPropertyChanged(nameof(HomeViewModel));
            }
        }

        public LogOutputViewModel LogOutputViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return logOutputViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                logOutputViewModel = value;
                OnPropertyChanged(nameof(LogOutputViewModel));
            }
        }

        public AboutBoxViewModel AboutBoxViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return aboutBoxViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                aboutBoxViewModel = value;
                OnPropertyChanged(nameof(AboutBoxViewModel));
            }
        }

        public CreateReportViewModel CreateReportViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return createReportViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                createReportViewModel = value;
                OnPropertyChanged(nameof(CreateReportViewModel));
            }
        }

        public SettingsViewModel SettingsViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return settingsViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                settingsViewModel = value;
                OnPropertyChanged(nameof(SettingsViewModel));
            }
        }

        public DeviceModelCatalogViewModel DeviceModelCatalogViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return deviceModelCatalogViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                deviceModelCatalogViewModel = value;
                OnPropertyChanged(nameof(DeviceModelCatalogViewModel));
            }
        }

        public CommunicationViewModel CommunicationViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return communicationViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                communicationViewModel = value;
                OnPropertyChanged(nameof(CommunicationViewModel));
            }
        }

        public DeviceModelNavigationViewModel DeviceModelNavigationViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return deviceModelNavigationViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                deviceModelNavigationViewModel = value;
                OnPropertyChanged(nameof(DeviceModelNavigationViewModel));
            }
        }

        public ManualConnectionViewModel ManualConnectionViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return manualConnectionViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                manualConnectionViewModel = value;
                OnPropertyChanged(nameof(ManualConnectionViewModel));
            }
        }

        public DeviceIdentificationStatusViewModel DeviceIdentificationStatusViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return deviceIdentificationStatusViewModel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                deviceIdentificationStatusViewModel = value;
                OnPropertyChanged(nameof(DeviceIdentificationStatusViewModel));
            }
        }

        public ObservableCollection<string> ActiveComPorts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return activeComPorts;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                activeComPorts = value;
                OnPropertyChanged(nameof(ActiveComPorts));
            }
        }

        public ObservableCollection<DeviceModelViewModel> DeviceModelCatalog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return deviceModelCatalog;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                deviceModelCatalog = value;
                OnPropertyChanged(nameof(DeviceModelCatalog));
            }
        }

        public bool IsLogViewOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isLogViewOpen;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isLogViewOpen = value;
                OnPropertyChanged(nameof(IsLogViewOpen));
            }
        }

        public bool IsAboutBoxOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isAboutBoxOpen;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isAboutBoxOpen = value;
                OnPropertyChanged(nameof(IsAboutBoxOpen));
            }
        }

        public bool IsCurrentSessionActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isCurrentSessionActive;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isCurrentSessionActive = value;
                OnPropertyChanged(nameof(IsCurrentSessionActive));
            }
        }

        /// <summary>
        /// The getter and setter are asymmetric: setting "Tool" stores only the base title, and
        /// reading returns "Tool - Version 3.2.15". The version is not repeated in the stored
        /// value.
        /// </summary>
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return title + " - Version " + version;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string CommunicationData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return communicationData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                communicationData = value;
                OnPropertyChanged(nameof(CommunicationData));
            }
        }

        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return version;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                version = value;
                OnPropertyChanged(nameof(Version));
            }
        }

        /// <summary>
        /// The window geometry properties read and write straight through to
        /// ApplicationSettingsViewModel, so they throw until ApplyLocalUserSettings has created it.
        /// A setter that receives the stored value returns without raising PropertyChanged. The
        /// values reach disk when the window closes and the settings are saved.
        /// </summary>
        public double WindowHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ApplicationSettingsViewModel.WindowHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (ApplicationSettingsViewModel.WindowHeight == value)
                {
                    return;
                }

                ApplicationSettingsViewModel.WindowHeight = value;
                OnPropertyChanged(nameof(WindowHeight));
            }
        }

        public double WindowWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applicationSettingsViewModel.WindowWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (ApplicationSettingsViewModel.WindowWidth == value)
                {
                    return;
                }

                ApplicationSettingsViewModel.WindowWidth = value;
                OnPropertyChanged(nameof(WindowWidth));
            }
        }

        public double WindowPositionLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applicationSettingsViewModel.WindowPositionLeft;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (ApplicationSettingsViewModel.WindowPositionLeft == value)
                {
                    return;
                }

                ApplicationSettingsViewModel.WindowPositionLeft = value;
                OnPropertyChanged(nameof(WindowPositionLeft));
            }
        }

        public double WindowPositionTop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applicationSettingsViewModel.WindowPositionTop;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (ApplicationSettingsViewModel.WindowPositionTop == value)
                {
                    return;
                }

                ApplicationSettingsViewModel.WindowPositionTop = value;
                OnPropertyChanged(nameof(WindowPositionTop));
            }
        }

        public WindowState WindowState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applicationSettingsViewModel.WindowState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (ApplicationSettingsViewModel.WindowState == value)
                {
                    return;
                }

                ApplicationSettingsViewModel.WindowState = value;
                OnPropertyChanged(nameof(WindowState));
            }
        }

        /// <summary>
        /// Replaced as a whole rather than changed in place, so the setter's PropertyChanged is
        /// what hands the new queue to the bound snackbar.
        /// </summary>
        public SnackbarMessageQueue MessageQueue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return messageQueue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                messageQueue = value;
                OnPropertyChanged(nameof(MessageQueue));
            }
        }

        public bool ShowLoggingMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return showLoggingMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                showLoggingMessage = value;
                OnPropertyChanged(nameof(ShowLoggingMessage));
            }
        }

        public DeviceIdentificationMapping DeviceIdentificationMapping
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return deviceIdentificationMapping;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                deviceIdentificationMapping = value;
                OnPropertyChanged(nameof(DeviceIdentificationMapping));
            }
        }

        public Dictionary<string, string> IdentificationInfos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return identificationInfos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                identificationInfos = value;
                OnPropertyChanged(nameof(IdentificationInfos));
            }
        }

        public string NotificationMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return notificationMessage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { notificationMessage = value; OnPropertyChanged(nameof(NotificationMessage)); }
        }

        public bool IsDialogOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDialogOpen; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isDialogOpen = value; OnPropertyChanged(nameof(IsDialogOpen)); }
        }

        public string Info
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return info; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { info = value; OnPropertyChanged(nameof(Info)); }
        }

        #endregion

        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveLayout()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreLayout()
        {
        }

        /// <summary>
        /// Loads Settings.xml from the settings folder under local application data. It falls back
        /// to a new ApplicationSettings that is saved at once whenever the file is missing or fails
        /// to deserialize, so the next start finds a readable file. The result is always registered
        /// with ViewModelProvider at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyLocalUserSettings()
        {
            string settingsPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Strings.SettingsPath), "Settings.xml");
            ApplicationSettings settings;

            if (File.Exists(settingsPath))
            {
                try
                {
                    settings = XmlSerializer.Deserialize<ApplicationSettings>(new FileInfo(settingsPath));
                }
                catch (Exception)
                {
                    // A file that exists but cannot be deserialized is replaced: the default
                    // settings are saved over it.
                    Directory.CreateDirectory(Path.GetDirectoryName(settingsPath));

                    settings = new ApplicationSettings(settingsPath);

                    ApplicationSettingsViewModel = ViewModelProvider.CreateInstance<ApplicationSettingsViewModel>(settings);
                    ApplicationSettingsViewModel.Save();
                }
                ApplicationSettingsViewModel = ViewModelProvider.CreateInstance<ApplicationSettingsViewModel>(settings);
            }
            else
            {
                // First start: the folder may not exist yet, so it is created before the default
                // settings are written into it.
                Directory.CreateDirectory(Path.GetDirectoryName(settingsPath));

                settings = new ApplicationSettings(settingsPath);

                ApplicationSettingsViewModel = ViewModelProvider.CreateInstance<ApplicationSettingsViewModel>(settings);
                ApplicationSettingsViewModel.Save();
            }

            // Registered so that other view models obtain this same settings instance from
            // ViewModelProvider.
            ViewModelProvider.Register(ApplicationSettingsViewModel);
        }

        /// <summary>
        /// Rebuilds DeviceModelCatalog on every call by scanning the embedded resources. The
        /// collection is replaced rather than cleared, so bindings learn of the new instance
        /// through PropertyChanged. Models are added in the order GetManifestResourceNames returns
        /// the resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadDeviceModelsFromResources()
        {
            DeviceModelCatalog = new ObservableCollection<DeviceModelViewModel>();

            try
            {

                foreach (string currentResourceName in Assembly.GetExecutingAssembly().GetManifestResourceNames())
                {
                    // Only the XML resources (the device models) are read; every other resource
                    // is skipped.
                    if (!currentResourceName.EndsWith(".xml"))
                    {
                        continue;
                    }

                    Stream resource = GetType().Module.Assembly.GetManifestResourceStream(currentResourceName);

                    // ReadToFollowing moves the reader onto the first DeviceModel element, so the
                    // serializer starts there whatever precedes it in the resource.
                    using (XmlReader reader = XmlReader.Create(resource))
                    {
                        reader.ReadToFollowing("DeviceModel");

                        DeviceModel_WS_FDC.DeviceModel deviceModel = XmlSerializer.Deserialize<DeviceModel_WS_FDC.DeviceModel>(reader);
                        DeviceModelCatalog.Add(new DeviceModelViewModel(deviceModel, null));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the scan. Models read before it stay in the catalog, the
                // remaining ones are missing, and the error is sent as a LoggingMessage on the UI
                // thread.
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(ex)));
            }
        }

        /// <summary>
        /// Deserializes the first embedded resource whose name contains DeviceIdentificationMapping
        /// and stops there. If no such resource exists, the property keeps its previous value,
        /// which is null the first time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadDeviceIdentificationMappingFromResources()
        {
            try
            {
                foreach (string currentResourceName in Assembly.GetExecutingAssembly().GetManifestResourceNames())
                {
                    if (currentResourceName.Contains("DeviceIdentificationMapping"))
                    {
                        Stream resource = GetType().Module.Assembly.GetManifestResourceStream(currentResourceName);
                        if (resource != null)
                        {
                            // The empty default namespace makes the serializer read elements that
                            // carry no XML namespace.
                            System.Xml.Serialization.XmlSerializer mySerializer = new System.Xml.Serialization.XmlSerializer(typeof(BRALADOR.Models.DeviceIdentificationMapping), "");
                            DeviceIdentificationMapping = (BRALADOR.Models.DeviceIdentificationMapping)mySerializer.Deserialize(resource);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(ex)));
            }
        }

        /// <summary>
        /// Refreshes the culture through CultureHandler before each lookup, so a language change
        /// applies to the next string. A new ResourceManager is built per call. A key that is not
        /// found yields null, as ResourceManager.GetString does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetStringFromResources(string resourceKey)
        {
            CultureHandler.UpdateDefinedCulture(false);

            ResourceManager resourceManager = new ResourceManager("BRALADOR.Properties.Resources", GetType().Assembly);
            return resourceManager.GetString(resourceKey, Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Matches in two stages. First, the identification values select an item in
        /// DeviceIdentificationMapping for the device's protocol. Then that item's release versions
        /// and internal name select a model from the freshly reloaded catalog. The values are also
        /// stored in IdentificationInfos for a later restore. Returns null when either stage finds
        /// nothing or when DeviceType is none of the matched protocols.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceModelViewModel FindDeviceModel(Dictionary<string, string> identInfos)
        {
            IdentificationInfos = identInfos;

            LoadDeviceModelsFromResources();

            // The indexer throws KeyNotFoundException on a missing key, so DeviceRevision,
            // DeviceMainReleaseVersion, DeviceMajorReleaseVersion and DeviceType must always be
            // present. ExpandedDeviceType and ModuleId are needed only for their own protocol.
            string deviceRevision = IdentificationInfos["DeviceRevision"];
            string deviceMainReleaseVersion = IdentificationInfos["DeviceMainReleaseVersion"];
            string deviceMajorReleaseVersion = IdentificationInfos["DeviceMajorReleaseVersion"];

            DeviceModelItem mappedItemMatched = null;

            // if serial bus protocol is used
            if (IdentificationInfos["DeviceType"] == "SerialModbus")
            {
                // Find returns null when the mapping has no item for the protocol, and reading
                // DeviceModels then throws, so the mapping must hold a SerialModbus item before a
                // serial device is identified.
                string expandedDeviceType = IdentificationInfos["ExpandedDeviceType"];

                // get collection of device models matching the serial bus protocol
                DeviceModelMapping mappedModels = DeviceIdentificationMapping.DeviceModelMappings.Find(item => item.Protocol == "SerialModbus");

                // get the very first matching device model item with the expanded device type and the device revision
                mappedItemMatched = mappedModels.DeviceModels.FirstOrDefault(item => item.ExpandedDeviceType == expandedDeviceType &&
                                                                                     item.DeviceRevision.ToString() == deviceRevision);
            }
            // if mobile network protocol, or another protocol of the mapping (CDI), is used
            else if (DeviceIdentificationMapping.DeviceModelMappings.Exists(item => item.Protocol == IdentificationInfos["DeviceType"]))
            {
                // Mobile network devices must match on all four values, and each is compared as a
                // string. A mapping ModuleId of 7 matches an identification value "7" but not
                // "07".
                string moduleId = IdentificationInfos["ModuleId"];

                DeviceModelMapping mappedModels = DeviceIdentificationMapping.DeviceModelMappings.Find(item => item.Protocol == IdentificationInfos["DeviceType"]);

                mappedItemMatched = mappedModels.DeviceModels.FirstOrDefault(item => item.ModuleId.ToString() == moduleId &&
                                                                                     item.DeviceRevision.ToString() == deviceRevision &&
                                                                                     item.DeviceMainReleaseVersion.ToString() == deviceMainReleaseVersion &&
                                                                                     item.DeviceMajorReleaseVersion.ToString() == deviceMajorReleaseVersion);
            }
            else if (IdentificationInfos["DeviceType"] == "User")
            {

            }

            // Main release and internal name must match exactly, and the catalog model's major
            // release must be at least the mapped one. With a mapped major of 3 and catalog models
            // of majors 2, 5 and 4 in that order, 2 is skipped and the 5 model is returned:
            // FirstOrDefault takes the first hit, not the closest. int.Parse throws
            // FormatException on a non-numeric major release.
            if (mappedItemMatched != null)
                return DeviceModelCatalog.FirstOrDefault(item => mappedItemMatched.DeviceMainReleaseVersion == item.DeviceMainReleaseVersion.ToString() &&
                                                                 int.Parse(mappedItemMatched.DeviceMajorReleaseVersion) <= int.Parse(item.DeviceMajorReleaseVersion.ToString()) &&
                                                                 mappedItemMatched.DeviceInternalName == item.DeviceInternalName);
            else
                return null;

        }

        /// <summary>
        /// Sends a false CommunicationStatusMessage and a DisconnectMessage, returns to the home
        /// page and clears the session flag. DeviceModelNavigationViewModel itself is kept until
        /// the next OpenDeviceModelMessage replaces it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogOutFromCurrentSession()
        {
            Messenger.Default.Send(new CommunicationStatusMessage { MessageData = false });
            Messenger.Default.Send(new DisconnectMessage());
            CurrentViewModel = HomeViewModel;

            IsCurrentSessionActive = false;
        }

        #endregion

        #region Private EventHandlers

        /// <summary>
        /// Starts a second process from the same executable path and then shuts this one down. Also
        /// registered for RestartToolMessage, where the message arrives as the parameter and is
        /// ignored. The log entry is queued with BeginInvoke rather than sent synchronously.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRestartExecute(object parameter = null)
        {
            LoggingMessage loginfo = new LoggingMessage(LogLevel.Info, "*************** FDC: Tool restarted ***************");
            Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(loginfo)));

            Process.Start(Application.ResourceAssembly.Location);

            OnShutdownExecute();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShutdownExecute(object parameter = null)
        {
            Application.Current.Shutdown();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSaveLayout(object parameter = null)
        {
            SaveLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRestoreLayout(object parameter = null)
        {
            RestoreLayout();
        }

        /// <summary>
        /// Persists the settings, including the window size, position and state written through the
        /// geometry properties above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMainWindowClosing(object sender, CancelEventArgs e)
        {
            ApplicationSettingsViewModel.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMainWindowClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes the about box page (its OK button) and shows the home page.
        /// </summary>
        void IClosable.Close()
        {
            IsAboutBoxOpen = false;
            CurrentViewModel = HomeViewModel;
        }

        /// <summary>
        /// The flag flips on every call while the page is always switched to the about box, so
        /// IsAboutBoxOpen alternates independently of which page is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenAboutBox(object parameter)
        {
            IsAboutBoxOpen = !IsAboutBoxOpen;
            CurrentViewModel = AboutBoxViewModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGoToHomePage(object parameter)
        {
            LogOutFromCurrentSession();
        }

        /// <summary>
        /// Same pattern as the about box: IsLogViewOpen toggles on each call while the log page is
        /// always shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenLogWindowCommand(object parameter)
        {
            IsLogViewOpen = !IsLogViewOpen;
            CurrentViewModel = LogOutputViewModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenDriverDetailsCommand(object parameter)
        {
            CurrentViewModel = DeviceIdentificationStatusViewModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenDriverCatalogCommand(object parameter)
        {
            CurrentViewModel = DeviceModelCatalogViewModel;
        }

        /// <summary>
        /// Uses the field filled by Initialize and initializes it again on every start of manual
        /// mode before showing it. Manual mode does not count as a session, so the flag is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStartManualMode(object parameter)
        {
            manualConnectionViewModel.Initialize();
            CurrentViewModel = manualConnectionViewModel;
            IsCurrentSessionActive = false;

        }

        /// <summary>
        /// Shows the session page only when a navigation view model exists, holds at least one
        /// device model and its communication interface reports a connection; otherwise the current
        /// page stays unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenActiveSession(object parameter)
        {
            if (DeviceModelNavigationViewModel == null || DeviceModelNavigationViewModel.DeviceModelViewModel.Count < 1 || CommunicationViewModel.CommInterface.IsConnected == false)
                return;

            CurrentViewModel = DeviceModelNavigationViewModel;
        }

        /// <summary>
        /// Tests the first two conditions of OnOpenActiveSession but not the connection, so the
        /// command can be enabled while executing it leaves the page unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanOpenActiveSession(object parameter)
        {
            return DeviceModelNavigationViewModel != null && DeviceModelNavigationViewModel.DeviceModelViewModel.Count >= 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenReportMenuCommand(object parameter)
        {
            CurrentViewModel = CreateReportViewModel;
        }

        /// <summary>
        /// Starts report creation on a background task. The device model is collapsed and
        /// communication is flagged as busy, then start messages go to the log and the
        /// notification. After CreateReport returns, the busy flag is cleared, the model is
        /// expanded and a final completed or cancelled message is sent. Returns early when no
        /// session page exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCreateReportMessage(object parameter)
        {
            try
            {
                // The message carries the expert-mode flag as a bool; a wrong message type or
                // payload throws here and is logged by the catch below.
                bool isExpertMode = (bool)((CreateReportMessage)parameter).MessageData;

                if (DeviceModelNavigationViewModel == null)
                {
                    return;
                }

                // Index 0 is the device model the session works on. It needs at least one entry,
                // and it stays collapsed until the task ends.
                DeviceModelNavigationViewModel.DeviceModelViewModel[0].IsExpanded = false;
                // True marks communication as in use; the task sends false once CreateReport has
                // returned, whatever its result, or has thrown.
                Messenger.Default.Send(new CommunicationStatusMessage { MessageData = true });

                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(LogLevel.Info, GetStringFromResources("_report_creation_started"))));

                Messenger.Default.Send(new CreateReportNotificationMessage { MessageData = GetStringFromResources("_report_creation_started") });

                // CreateReport runs on a thread-pool task so the dispatcher stays free. The
                // messages and IsExpanded changes inside it are made from the worker thread; only
                // the LoggingMessages are marshalled to the dispatcher.
                Task.Factory.StartNew(() =>
                    {
                        Messenger.Default.Send(new ControlExpertModeVisibility { MessageData = isExpertMode });
                        bool successful = DeviceModelNavigationViewModel.DeviceModelViewModel[0].CreateReport(isExpertMode);

                        Messenger.Default.Send(new CommunicationStatusMessage { MessageData = false });

                        DeviceModelNavigationViewModel.DeviceModelViewModel[0].IsExpanded = true;

                        // A false result is reported as cancelled, using the same final message
                        // type as success with a different resource text.
                        if (successful)
                        {
                            Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(LogLevel.Info, GetStringFromResources("_report_creation_completed"))));
                            Messenger.Default.Send(new CreateReportFinalNotificationMessage { MessageData = GetStringFromResources("_report_creation_completed") });
                        }
                        else
                        {
                            Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(LogLevel.Info, GetStringFromResources("_report_creation_cancelled"))));
                            Messenger.Default.Send(new CreateReportFinalNotificationMessage { MessageData = GetStringFromResources("_report_creation_cancelled") });
                        }
                    }).ContinueWith(task => EndFailedTask(task, text => Messenger.Default.Send(new CreateReportFinalNotificationMessage { MessageData = text })),
                        TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(ex)));
            }
        }

        /// <summary>
        /// A new page is created on each visit, so nothing entered on the save/restore page
        /// survives leaving it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenSaveRestoreDeviceDataMenuCommand(object parameter)
        {
            CurrentViewModel = new SaveRestoreViewModel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenSettingsCommand(object parameter)
        {
            CurrentViewModel = SettingsViewModel;
        }

        /// <summary>
        /// Requires a session page and the identification values stored by FindDeviceModel, which
        /// are handed to RestoreDeviceData. Unlike saving, no final notification is sent once the
        /// restore task ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRestoreDataToDeviceMessage(object parameter)
        {
            if (DeviceModelNavigationViewModel == null || IdentificationInfos == null)
            {
                return;
            }

            DeviceModelNavigationViewModel.DeviceModelViewModel[0].IsExpanded = false;
            Messenger.Default.Send(new CommunicationStatusMessage { MessageData = true });

            string message = GetStringFromResources("_backup_restoration_in_progress");

            Messenger.Default.Send(new SaveRestoreNotificationMessage { MessageData = message });

            // The restore runs on a thread-pool task. The busy flag is cleared and the model
            // expanded after RestoreDeviceData returns or throws.
            Task.Factory.StartNew(() =>
                                {
                                    DeviceModelNavigationViewModel.DeviceModelViewModel[0].RestoreDeviceData(IdentificationInfos);

                                    Messenger.Default.Send(new CommunicationStatusMessage { MessageData = false });
                                    DeviceModelNavigationViewModel.DeviceModelViewModel[0].IsExpanded = true;
                                }).ContinueWith(task => EndFailedTask(task, text => Messenger.Default.Send(new SaveRestoreFinalNotificationMessage { MessageData = text })),
                                    TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Mirrors the report flow for saving device data: collapse and mark busy, announce the
        /// save, run SaveDeviceDataToFile on a background task, then clear the flag, expand and
        /// send a completed or cancelled final message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSaveDataFromDeviceMessage(object parameter)
        {
            if (DeviceModelNavigationViewModel == null)
            {
                return;
            }
            DeviceModelNavigationViewModel.DeviceModelViewModel[0].IsExpanded = false;
            Messenger.Default.Send(new CommunicationStatusMessage { MessageData = true });

            string message = GetStringFromResources("_backup_save_in_progress");

            Messenger.Default.Send(new SaveRestoreNotificationMessage { MessageData = message });

            Task.Factory.StartNew(() =>
                {
                    // The message variable is captured by the lambda and reassigned on the worker
                    // thread once the save result is known.
                    bool successful = DeviceModelNavigationViewModel.DeviceModelViewModel[0].SaveDeviceDataToFile();

                    Messenger.Default.Send(new CommunicationStatusMessage { MessageData = false });

                    DeviceModelNavigationViewModel.DeviceModelViewModel[0].IsExpanded = true;

                    if (successful)
                    {
                        message = GetStringFromResources("_backup_save_completed");

                        Messenger.Default.Send(new SaveRestoreFinalNotificationMessage { MessageData = message });
                    }
                    else
                    {
                        message = GetStringFromResources("_backup_save_cancelled");

                        Messenger.Default.Send(new SaveRestoreFinalNotificationMessage { MessageData = message });
                    }
                }).ContinueWith(task => EndFailedTask(task, text => Messenger.Default.Send(new SaveRestoreFinalNotificationMessage { MessageData = text })),
                    TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Ends a report, save or restore task that threw: the exception is logged, the busy flag
        /// cleared and the model expanded, and the page shows the exception's text as the outcome.
        /// </summary>
        private void EndFailedTask(Task task, Action<string> sendFinalMessage)
        {
            Exception exception = task.Exception.GetBaseException();
            Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(exception)));
            Messenger.Default.Send(new CommunicationStatusMessage { MessageData = false });
            DeviceModelNavigationViewModel.DeviceModelViewModel[0].IsExpanded = true;
            sendFinalMessage(exception.Message);
        }

        /// <summary>
        /// Builds a new status view model from each message. The status page is brought to front
        /// only when no session page is showing and the status view model holds no device model, so
        /// an open session is never covered by it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenDeviceIdentificationStatus(object parameter)
        {
            OpenDeviceIdentificationStatusMessage message = (OpenDeviceIdentificationStatusMessage)parameter;
            DeviceIdentificationStatusViewModel = new DeviceIdentificationStatusViewModel();
            DeviceIdentificationStatusViewModel.Initialize(message);

            if (CurrentViewModel != DeviceModelNavigationViewModel &&
                DeviceIdentificationStatusViewModel.DeviceModelViewModel == null)
            {
                CurrentViewModel = DeviceIdentificationStatusViewModel;
            }
        }

        /// <summary>
        /// Starts a session for the identified model. The previous navigation view model is
        /// unregistered and a new one is registered before Initialize runs with the model. It is
        /// then shown and the session is marked active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenDeviceModel(object parameter)
        {
            DeviceModelViewModel identifiedDeviceModel = (DeviceModelViewModel)((OpenDeviceModelMessage)parameter).MessageData;

            // The instance removed is the one in the DeviceModelNavigationViewModel property; the
            // provider is queried only to decide whether there is one to remove.
            if (ViewModelProvider.GetInstance<DeviceModelNavigationViewModel>() != null)
            {
                ViewModelProvider.Unregister(DeviceModelNavigationViewModel);
                // The previous session no longer answers the session's messages.
                Messenger.Default.Unregister(DeviceModelNavigationViewModel);
            }

            DeviceModelNavigationViewModel = new DeviceModelNavigationViewModel();
            ViewModelProvider.Register(DeviceModelNavigationViewModel);
            DeviceModelNavigationViewModel.Initialize(identifiedDeviceModel);
            CurrentViewModel = DeviceModelNavigationViewModel;

            IsCurrentSessionActive = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStatusBarNotificationMessage(object parameter)
        {
            NotificationMessage = ((StatusBarNotificationMessage)parameter).MessageData.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCommunicationDataMessage(object parameter)
        {
            // Shows the payload's ToString; a null payload throws NullReferenceException here.
            CommunicationData = ((CommunicationDataMessage)parameter).MessageData.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLogoutMessage(object parameter)
        {
            LogOutFromCurrentSession();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowLoggingOnSnackbarMessage(object parameter)
        {
            // Turning the option on replaces the queue with a 4000 ms one; turning it off keeps
            // whichever queue is in place.
            ShowLoggingMessage = (bool)((ShowLoggingOnSnackbarMessage)parameter).MessageData;

            if (ShowLoggingMessage)
                MessageQueue = new SnackbarMessageQueue(TimeSpan.FromMilliseconds(4000));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCommunicationErrorNotificationMessage(object parameter)
        {
            // Opens the shared dialog with the error text in Info and an empty
            // NotificationMessage; OnAcknowledgmentCommand closes it again.
            NotificationMessage = "";
            IsDialogOpen = true;
            Info = ((CommunicatonErrorNotificationMessage)parameter).MessageData.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenLogFilesPathMessage(object parameter)
        {
            try
            {
                // Directory.Exists returns false for null, so before Initialize has set the folder
                // this logs the warning instead of starting explorer. The /select switch opens the
                // parent folder with the log folder highlighted.
                if (Directory.Exists(applicationUserPath))
                    Process.Start(new ProcessStartInfo("explorer.exe", @"/select," + applicationUserPath));
                else
                {
                    LoggingMessage logMessage = new LoggingMessage(LogLevel.Warn, "The specified logging path was not found.");
                    Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(logMessage));
                }
            }
            catch (Exception ex)
            {
                LoggingMessage logMessage = new LoggingMessage(LogLevel.Error, ex.Message + "\n" + ex.StackTrace);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(logMessage));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAcknowledgmentCommand(object parameter)
        {
            IsDialogOpen = false;
        }

        /// <summary>
        /// Zips the log folder into a time-stamped file on the desktop and reports the outcome both
        /// in the shared dialog and in the log. When the folder exists, explorer is opened on it
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCreateLoggingPackageCommand(object parameter)
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The stamp is to the second, so a package made at 14:05:09 ends in "_140509.zip", and
            // two packages within the same second get the same name.
            string zipFilePath = Path.Combine(desktop, "FDC_SG_LTE_Logging_" + $"{DateTime.Now:yyyyMMdd_HHmmss}" + ".zip");
            var targetFileInfo = new FileInfo(zipFilePath);

            try
            {
                // Explorer is started without /select here, so it opens the log folder itself.
                if (Directory.Exists(applicationUserPath))
                {
                    ProcessStartInfo processInfo = new ProcessStartInfo();
                    processInfo.Arguments = applicationUserPath;
                    processInfo.FileName = "explorer.exe";
                    Process.Start(processInfo);
                }

                // Zips the whole folder, which includes Settings.xml as well as the .log files. A
                // missing folder throws DirectoryNotFoundException and an existing zip of the same
                // name throws IOException; both end in the error dialog below.
                ZipFile.CreateFromDirectory(applicationUserPath, zipFilePath);

                NotificationMessage = "";
                IsDialogOpen = true;

                // The resource text receives the zip's full path as its first format argument, and
                // the same text is logged.
                Info = string.Format(GetStringFromResources("_create_logging_package_success"), targetFileInfo.FullName);

                LoggingMessage loginfo = new LoggingMessage(LogLevel.Info, Info);

                Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(loginfo)));
            }
            catch (Exception ex)
            {
                NotificationMessage = "";
                IsDialogOpen = true;
                // The error dialog names the log folder, not the zip path; the exception detail
                // goes only to the log.
                Info = string.Format(GetStringFromResources("_create_logging_package_error"), applicationUserPath);

                LoggingMessage logmessage = new LoggingMessage(LogLevel.Error, ex.Message + "\n" + ex.StackTrace);

                Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(logmessage)));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstallModemDrivers()
        {
            foreach (var pair in ModemDriverMapping)
            {
                if (CheckIfModemDriverInstalled(new FileInfo(pair.Key).Name, pair.Value[3]) == false)
                {
                }
            }
        }

        /// <summary>
        /// Runs SGLTEModem\DriverInstall_SGLTEModem.cmd from the Resources\DriverInstall folder
        /// next to the executable through cmd /c. A zero exit code logs the script's output;
        /// anything else is logged as an exception carrying stderr and stdout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RunDriverInstallBatch()
        {
            Process process = null;

            try
            {
                bool bIsWow64 = false;
                // IsWow64Process reports true for a 32-bit process on 64-bit Windows. File system
                // redirection is then turned off for the calling thread, so System32 paths used by
                // the script reach the native folder instead of SysWOW64.
                IsWow64Process(Process.GetCurrentProcess().Handle, out bIsWow64);
                if (bIsWow64)
                {
                    IntPtr ptrOldVal = IntPtr.Zero;
                    Wow64DisableWow64FsRedirection(out ptrOldVal);
                }

                DirectoryInfo dirInfo = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
                // A missing script folder becomes an exception, which the catch below logs.
                string workingDirectory = Path.Combine(dirInfo.FullName, "Resources\\DriverInstall");

                // check if working directory exists
                if (!Directory.Exists(workingDirectory))
                    throw new Exception(workingDirectory + " does not exist.");

                string filename = @"SGLTEModem\DriverInstall_SGLTEModem.cmd";

                // Configure the process using the StartInfo properties.
                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd.exe", @"/c " + filename);
                // With UseShellExecute off, both output streams can be redirected and
                // CreateNoWindow hides the console. The script path is resolved against
                // WorkingDirectory.
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.WorkingDirectory = workingDirectory;
                processStartInfo.RedirectStandardError = true;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.Verb = "runas";
                process = Process.Start(processStartInfo);
                // Standard output is read to the end before waiting, so the script does not stall
                // on a full output pipe. WaitForExit then allows at most 5000 ms before stderr is
                // read.
                string stdout = process.StandardOutput.ReadToEnd();
                process.WaitForExit(5000);
                string stderr = process.StandardError.ReadToEnd();
                int iExitCode = process.ExitCode;

                // A nonzero exit code is turned into an exception whose text carries stderr and
                // stdout, so the catch logs the script's own output.
                if (iExitCode != 0)
                {
                    throw new Exception(@"The Driver Install command returned with exit code " + iExitCode.ToString() + @".

 Error(s) for input file:
" + stderr + @"
Output:
" + stdout);
                }
                else if (iExitCode == 0)
                {
                    LoggingMessage logMessage = new LoggingMessage(LogLevel.Info, stdout);
                    Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(logMessage)));

                    process.Close();
                    return false;
                }

                process.Close();
                process.Close();

                return false;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(ex)));

                process?.Close();

                return false;
            }
        }

        /// <summary>
        /// Runs DriverInstall\DriverInstall_SearchForHDChanges.cmd relative to the same
        /// Resources\DriverInstall folder. It waits for the script without a time limit and then
        /// reads both output streams. A nonzero exit code is logged as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SearchForChangedHardware()
        {
            Process process = null;

            try
            {
                bool bIsWow64 = false;
                IsWow64Process(Process.GetCurrentProcess().Handle, out bIsWow64);
                if (bIsWow64)
                {
                    IntPtr ptrOldVal = IntPtr.Zero;
                    Wow64DisableWow64FsRedirection(out ptrOldVal);
                }

                DirectoryInfo dirInfo = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
                string workingDirectory = Path.Combine(dirInfo.FullName, "Resources\\DriverInstall");

                // check if working directory exists
                if (!Directory.Exists(workingDirectory))
                    throw new Exception(workingDirectory + " does not exist.");

                string filename = @"DriverInstall\DriverInstall_SearchForHDChanges.cmd";

                // Configure the process using the StartInfo properties.
                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd.exe", @"/c " + filename);
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.WorkingDirectory = workingDirectory;
                processStartInfo.RedirectStandardError = true;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.Verb = "runas";
                process = Process.Start(processStartInfo);
                process.WaitForExit();
                string stdout = process.StandardOutput.ReadToEnd();
                string stderr = process.StandardError.ReadToEnd();
                int iExitCode = process.ExitCode;

                if (iExitCode != 0)
                {
                    throw new Exception(@"The Driver Install command returned with exit code " + iExitCode.ToString() + @".

 Error(s) for input file:
" + stderr + @"
Output:
" + stdout);
                }
                else if (iExitCode == 0 && stdout == @"Du-Rue? Die Ressourcen auf dem 'Computer"" wurden nicht verändert.
")
                {
                    // Logged only when the exit code is 0 and stdout equals the literal text above
                    // exactly, including its trailing line break. Any other successful output
                    // falls through without a log entry.
                    LoggingMessage logMessage = new LoggingMessage(LogLevel.Info, "Search for changed hardware completed. Hardware corresponded with configuration.");
                    Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(logMessage)));

                    process.Close();
                    return false;
                }

                process.Close();
                return false;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(ex)));

                process?.Close();

                return false;
            }
        }

        /// <summary>
        /// Runs pnputil /enum-drivers and searches its output for the .inf file name. Returns true
        /// and logs an info entry when the name is found. Returns false after logging when it is
        /// not found, when pnputil exits with an error, or when starting the process fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfModemDriverInstalled(string fileNameInf, string driverVersion)
        {
            Process process = null;
            bool bIsWow64 = false;
            IntPtr ptrOldVal = IntPtr.Zero;

            try
            {
                IsWow64Process(Process.GetCurrentProcess().Handle, out bIsWow64);
                if (bIsWow64)
                {
                    Wow64DisableWow64FsRedirection(out ptrOldVal);
                }

                // %SYSTEMROOT%\System32 as working directory lets cmd find pnputil.exe. With
                // redirection off for a 32-bit process, this is the native System32.
                string workingDirectory = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMROOT"), "System32");

                string stdout;
                string stderr;
                int iExitCode;

                string filename = "pnputil.exe /enum-drivers";

                // Configure the process using the StartInfo properties.
                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd.exe", @"/c " + filename);
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.WorkingDirectory = workingDirectory;
                processStartInfo.RedirectStandardError = true;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.Verb = "runas";
                process = Process.Start(processStartInfo);
                // Both streams are read to the end before ExitCode is read, and the process is
                // closed before the result is evaluated.
                stdout = process.StandardOutput.ReadToEnd();
                stderr = process.StandardError.ReadToEnd();

                // The pipes may close just before the process has exited.
                process.WaitForExit();
                iExitCode = process.ExitCode;
                process.Close();

                if (iExitCode != 0)
                {
                    throw new Exception(@"The Driver Install command returned with exit code " + iExitCode.ToString() + @".

 Error(s) for input file:
" + stderr + @"
Output:
" + stdout);
                }
                else if (iExitCode == 0 && stdout.Contains(fileNameInf.ToLower()))
                {
                    // The search is case-sensitive against the lowercased name, so for
                    // MDMUsbModem.inf the output must contain "mdmusbmodem.inf".
                    LoggingMessage logMessage = new LoggingMessage(LogLevel.Info, "The modem driver with the file path '" + fileNameInf + "' is already installed on your computer.");
                    Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(logMessage)));

                    return true;
                }
                else
                {
                    // A false result here makes Initialize open the missing-driver dialog for this
                    // mapping key.
                    LoggingMessage logmessage = new LoggingMessage(LogLevel.Info, "The modem driver with the file path '" + fileNameInf + "' is not installed on your computer.");
                    Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(logmessage)));
                    return false;
                }
            }
            catch (Exception ex)
            {
                // A failed start or a nonzero pnputil exit code also returns false, so Initialize
                // reports those cases as a missing driver too.
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(ex)));

                process?.Close();

                return false;
            }
            finally
            {
                // Redirection is switched on again for this thread, the UI thread during Initialize.
                if (bIsWow64)
                    Wow64RevertWow64FsRedirection(ptrOldVal);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InstallModemDriver(string driverPath)
        {
            Process process = null;

            try
            {
                // disables directory and file system redirection operations for the 32-bit application.
                bool bIsWow64 = false;
                IsWow64Process(Process.GetCurrentProcess().Handle, out bIsWow64);
                if (bIsWow64)
                {
                    IntPtr ptrOldVal = IntPtr.Zero;
                    Wow64DisableWow64FsRedirection(out ptrOldVal);
                }

                string workingDirectory = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMROOT"), "System32");

                DirectoryInfo dirInfo = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
                string modemDriverDirectory = Path.Combine(dirInfo.FullName, "Resources\\DriverInstall");
                string fullDriverPath = Path.Combine(modemDriverDirectory, driverPath);

                // check if driver-file exists to make installation
                if (!File.Exists(fullDriverPath))
                {
                    // The user sees this text in the dialog host, and the same text reaches the
                    // log through the thrown exception.
                    string message = string.Format(GetStringFromResources("_modem_driver_resources_missing"), driverPath);
                    Messenger.Default.Send(new ShowMessageOnDialogHostMessage { MessageData = message });
                    throw new Exception(message);
                }

                // The quotes keep a path containing spaces as one argument. /add-driver adds the
                // package to the driver store, and /install installs it on matching devices.
                string filename = "pnputil.exe /add-driver \"" + fullDriverPath + "\" /install";

                // Configure the process using the StartInfo properties.
                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd.exe", @"/c " + filename);
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.WorkingDirectory = workingDirectory;
                processStartInfo.RedirectStandardError = true;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.Verb = "runas";
                process = Process.Start(processStartInfo);
                process.WaitForExit();
                string stdout = process.StandardOutput.ReadToEnd();
                string stderr = process.StandardError.ReadToEnd();
                int iExitCode = process.ExitCode;

                if (iExitCode != 0)
                {
                    throw new Exception(@"The Driver Install command returned with exit code " + iExitCode.ToString() + @".

 Error(s) for input file:
" + stderr + @"
Output:
" + stdout);
                }

                // Success is logged with the full driver path followed by pnputil's output.
                LoggingMessage logMessage = new LoggingMessage(LogLevel.Info, "Driver '" + fullDriverPath + "' installed successfully." + @"\n" + stdout);
                Application.Current.Dispatcher?.BeginInvoke(new Action(() => Messenger.Default.Send(logMessage)));

                process.Close();
                return true;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(new LoggingMessage(ex)));

                process?.Close();

                return false;
            }
        }

        /// <summary>
        /// Starts fileName through the shell with the runas verb, which asks for elevation. Returns
        /// true as soon as the process has started, without waiting for it, and false when starting
        /// throws Win32Exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RunElevated(string fileName)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.Verb = "runas";
            processInfo.FileName = fileName;
            try
            {
                Process.Start(processInfo);
                return true;
            }
            catch (Win32Exception)
            {
                //Do nothing. Probably the user canceled the UAC window
                return false;
            }
        }

        /// <summary>
        /// Win32 imports used by the driver helpers to detect a 32-bit process on 64-bit Windows
        /// and to switch file system redirection off and on again for the calling thread.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool IsWow64Process(IntPtr hProcess, out bool Wow64Process);
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool Wow64DisableWow64FsRedirection(out IntPtr OldValue);
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr OldValue);

        #endregion

        #region Public Methods

        /// <summary>
        /// Must be called once after construction, before any page or driver command is used. Each
        /// step depends on the ones before it: settings, then logging, then the model catalog and
        /// identification mapping, then the page view models and the home page, and finally the
        /// driver check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(string location = null)
        {
            // Must come first, because SettingsViewModel, the DoLogging check and the window
            // geometry properties all read ApplicationSettingsViewModel.
            ApplyLocalUserSettings();

            SettingsViewModel = new SettingsViewModel();
            SettingsViewModel.Initialize(ApplicationSettingsViewModel);

            try
            {
                // Same folder as the settings file, so the log files, Settings.xml and any logging
                // package all draw on one directory.
                applicationUserPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Strings.SettingsPath);
                Directory.CreateDirectory(applicationUserPath);
                var logFolder = new DirectoryInfo(applicationUserPath);

                if (ApplicationSettingsViewModel.DoLogging)
                {
                    // Files are sorted oldest first by creation time, and only the oldest is
                    // deleted when there are more than 20. With 21 logs, one is removed and the
                    // new log brings the count back to 21.
                    List<FileInfo> logFiles = logFolder.GetFiles("*.log", SearchOption.TopDirectoryOnly).OrderBy(t => t.CreationTime).ToList();
                    if (logFiles.Count > 20) logFiles[0].Delete();

                    // One log per start, named with the start time to the second, for example
                    // FDC_Log_<date>_140509.log.
                    string filePath = string.Format("FDC_Log_{0:yyyyMMdd_HHmmss}.log", DateTime.Now);
                    Logger = new FileLogger(new SingleLineFormatter(), Path.Combine(applicationUserPath, filePath));

                    // Registered with LoggerProvider so other code can write to the same file
                    // logger; this happens only when DoLogging is on.
                    LoggerProvider.Register(this.Logger);
                    Logger.Info("*************** FDC: Tool initialized ***************");
                    Logger.Info(@"Version " + Version);
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the logging setup is reported, and Initialize continues
                // with Logger left unset.
                LoggingMessage logMessage = new LoggingMessage(LogLevel.Error, "Error write log file \r\nError:" + ex.Message + "\n" + ex.StackTrace);
                Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(logMessage));

            }

            // The catalog must be loaded before DeviceModelCatalogViewModel.Initialize receives
            // it, and the mapping must be loaded before any FindDeviceModel call.
            LoadDeviceModelsFromResources();

            DeviceModelCatalogViewModel = new DeviceModelCatalogViewModel();
            DeviceModelCatalogViewModel.Initialize(DeviceModelCatalog);

            LoadDeviceIdentificationMappingFromResources();

            CommunicationViewModel = new CommunicationViewModel();
            // Registered so that other view models find this communication instance through
            // ViewModelProvider.
            ViewModelProvider.Register(CommunicationViewModel);

            HomeViewModel = new HomeViewModel();
            ManualConnectionViewModel = new ManualConnectionViewModel();

            LogOutputViewModel = new LogOutputViewModel();
            ViewModelProvider.Register(LogOutputViewModel);

            AboutBoxViewModel = new AboutBoxViewModel();
            CreateReportViewModel = new CreateReportViewModel();

            // Home is the first page shown once all page view models exist.
            CurrentViewModel = HomeViewModel;

            ModemDriverSearcher modemDriverSearcher = new ModemDriverSearcher();

            // Every mapping key is checked in turn, each with its own pnputil run on the calling
            // thread. Each missing driver opens the shared dialog and overwrites Info, so when
            // several drivers are missing only the last missing key's display name remains in the
            // dialog.
            foreach (var pair in ModemDriverMapping)
            {
                if (CheckIfModemDriverInstalled(new FileInfo(pair.Key).Name, pair.Value[3]) == false)
                {
                    // Index 2 of the value array supplies the display name inserted into the
                    // missing-driver text.
                    string message = string.Format(GetStringFromResources("_modem_driver_missing"), pair.Value[2]);
                    IsDialogOpen = true;
                    Info = message;
                }
                else
                    InstalledModemDrivers.Add(pair);
            }
        }

        #endregion
    }
}
