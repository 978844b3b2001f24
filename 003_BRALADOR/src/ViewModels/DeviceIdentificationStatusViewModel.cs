/*
 * Fills the device identification view from an OpenDeviceIdentificationStatusMessage and lets the
 * user request the stored device model once per identification. Initialize unpacks the carried
 * status and copies its comm interface and device model. It turns the model's fields and the
 * device's identification values into two label-to-value dictionaries, and sends each set as an
 * Info logging message on the UI dispatcher. When no model is present, an info text is shown in
 * place of the model details. The open command sends the model through the messenger on a
 * background task and then sets the flag that its can-execute check reads.
 */
namespace BRALADOR.ViewModels
{
    using BRALADOR.ViewModels.BaseClasses;
    using BRALADOR.ViewModels.CommInterfaces;
    using BRALADOR.ViewModels.Commands;
    using BRALADOR.Common.Messaging;
    using BRALADOR.Common.Messaging.Messages;
    using BRALADOR.ViewModels.Project;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Input;
    using Jalvirio.Logging;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// This ViewModel is used by the Device Identification Status View.
    /// </summary>
    [SuppressMessage("WpfAnalyzers.DependencyProperty", "WPF0041:Set mutation mode.", Justification = "Don't know why")]
    public class DeviceIdentificationStatusViewModel : ViewModelBase
    {
        /// <summary>
        /// Taken from the identification status in Initialize; its LastLogMessage supplies the
        /// extended communication error text.
        /// </summary>
        private ICommInterfaceViewModel commInterface;
        private DeviceModelViewModel deviceModelViewModel;
        /// <summary>
        /// Label-to-value pairs for the connected device, filled in Initialize by adding to the
        /// instance made in the constructor.
        /// </summary>
        private Dictionary<string, string> identificationDictionary;
        /// <summary>
        /// Label-to-value pairs for the stored model; this stays empty when the status carries no
        /// model.
        /// </summary>
        private Dictionary<string, string> deviceModelDictionary;
        private string communicationErrorExtended;
        private string infoText;

        /// <summary>
        /// Initialize resets this to false and the open command sets it to true;
        /// CanOpenDeviceModelCommand reads it to block a second open.
        /// </summary>
        private bool wasDeviceIdentificationValid;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceIdentificationStatusViewModel"/> class.
        /// </summary>
        public DeviceIdentificationStatusViewModel()
        {
            // The can-execute delegate checks the current model and flag, so the command is
            // disabled while no model is set.
            this.OpenDeviceModelCommand = new ActionCommand(this.OnOpenDeviceModelCommand, this.CanOpenDeviceModelCommand);

            // Both dictionaries exist from construction because Initialize adds to them rather
            // than replacing them. Adding entries raises no change notification, since Dictionary
            // is not an observable collection.
            this.DeviceModelDictionary = new Dictionary<string, string>();
            this.IdentificationDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        ///  Gets or sets CommInterface instance.
        /// </summary>
        public ICommInterfaceViewModel CommInterface
        {
            get
            {
                return this.commInterface;
            }

            set
            {
                this.commInterface = value;
                this.OnPropertyChanged(nameof(this.CommInterface));
            }
        }

        /// <summary>
        ///  Gets or sets [DeviceModelViewModel] instance.
        /// </summary>
        public DeviceModelViewModel DeviceModelViewModel
        {
            get
            {
                return this.deviceModelViewModel;
            }

            set
            {
                this.deviceModelViewModel = value;
                this.OnPropertyChanged(nameof(this.DeviceModelViewModel));
            }
        }

        /// <summary>
        ///  Gets or sets IdentificationDictionary instance.
        /// </summary>
        public Dictionary<string, string> IdentificationDictionary
        {
            get
            {
                return this.identificationDictionary;
            }

            set
            {
                this.identificationDictionary = value;
                this.OnPropertyChanged(nameof(this.IdentificationDictionary));
            }
        }

        /// <summary>
        ///  Gets or sets DeviceModelDictionary instance.
        /// </summary>
        public Dictionary<string, string> DeviceModelDictionary
        {
            get
            {
                return this.deviceModelDictionary;
            }

            set
            {
                this.deviceModelDictionary = value;
                this.OnPropertyChanged(nameof(this.DeviceModelDictionary));
            }
        }

        /// <summary>
        ///  Gets or sets CommunicationErrorExtended message.
        /// </summary>
        public string CommunicationErrorExtended
        {
            get
            {
                return this.communicationErrorExtended;
            }

            set
            {
                this.communicationErrorExtended = value;
                this.OnPropertyChanged(nameof(this.CommunicationErrorExtended));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether tdevice identification is this.wasDeviceIdentificationValid.
        /// </summary>
        public bool WasDeviceIdentificationValid
        {
            get
            {
                return this.wasDeviceIdentificationValid;
            }

            set
            {
                this.wasDeviceIdentificationValid = value;
                this.OnPropertyChanged(nameof(this.WasDeviceIdentificationValid));
            }
        }

        /// <summary>
        ///  Gets the OpenDeviceIdentificationStatusMessage message.
        /// </summary>
        public OpenDeviceIdentificationStatusMessage Message { get; private set; }

        /// <summary>
        ///  Gets or sets InfoText message.
        /// </summary>
        public string InfoText
        {
            get
            {
                return this.infoText;
            }

            set
            {
                this.infoText = value;
                this.OnPropertyChanged(nameof(this.InfoText));
            }
        }

        /// <summary>
        ///  Gets RelayCommand for the OpenDeviceModelCommand.
        /// </summary>
        public ICommand OpenDeviceModelCommand { get; }

        /// <summary>
        ///  Invoked when the OpenDeviceModelCommand is invoked.
        /// </summary>
        /// <param name="parameter">Command parameter </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenDeviceModelCommand(object parameter)
        {
            // The send runs on a thread-pool task, so this method returns without waiting for the
            // receivers. The lambda reads DeviceModelViewModel when the task runs, not when the
            // command was invoked.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                Messenger.Default.Send(
                new OpenDeviceModelMessage()
                {
                    MessageData = this.DeviceModelViewModel,
                });
            });
            
            // Setting the flag makes CanOpenDeviceModelCommand return false, so the model can be
            // opened once until Initialize clears the flag.
            this.WasDeviceIdentificationValid = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanOpenDeviceModelCommand(object parameter)
        {
            // With a model set and the flag false the result is true; after one open, or with no
            // model, it is false.
            return (this.DeviceModelViewModel != null) && !this.WasDeviceIdentificationValid;
        }

        /// <summary>
        /// Initializes this instance with the given parameter.
        /// </summary>
        public void Initialize(OpenDeviceIdentificationStatusMessage message)
        {
            this.Message = message;
            // The message data is cast directly, so data of another type throws
            // InvalidCastException here.
            DeviceIdentificationStatus deviceIdentificationStatus = (DeviceIdentificationStatus)this.Message.MessageData;

            // Clearing the flag re-enables the open command for this identification.
            this.WasDeviceIdentificationValid = false;

            this.CommInterface = deviceIdentificationStatus.CommInterface;
            this.DeviceModelViewModel = deviceIdentificationStatus.DeviceModel;

            if (this.DeviceModelViewModel != null)
            {
                // Entries go in with Dictionary.Add and the dictionaries are never cleared, so a
                // second Initialize on the same instance throws ArgumentException on the repeated
                // keys.
                this.DeviceModelDictionary.Add("Device main release version", this.DeviceModelViewModel.DeviceMainReleaseVersion.ToString());
                this.DeviceModelDictionary.Add("Module ID", this.DeviceModelViewModel.ModuleId.ToString());
                this.DeviceModelDictionary.Add("Device Version", this.DeviceModelViewModel.Communication);
                this.DeviceModelDictionary.Add("Protocol Version", this.DeviceModelViewModel.ServiceInterface);
                this.DeviceModelDictionary.Add("GENIXML Date ", this.DeviceModelViewModel.GeniXMLDate);
                this.DeviceModelDictionary.Add("GENIXML Build Number", this.DeviceModelViewModel.GeniXMLBuildNumber.ToString());
            }
            else
            {
                // InfoText is set only in this branch; with a model present it keeps its previous
                // value.
                this.InfoText = "Device has been identified. The device model database was not updated with new information, please use File -> Search Database Device Model menu earlier and update your device model database !";
            }

            // keyvalue starts as null, and concatenating null with a string yields the string.
            // With no model the loop never runs, so the logged text is just the prefix.
            string keyvalue = null;
            foreach (var pair in this.DeviceModelDictionary)
            {
                keyvalue += string.Format("{0}: {1}" + Environment.NewLine, pair.Key, pair.Value);
            }

            LoggingMessage info = new LoggingMessage(LogLevel.Info, "DEVICE MODEL INFO: " + keyvalue);

            // Invoke runs the send on the UI thread and blocks until it finishes; when there is no
            // dispatcher, the null-conditional skips the log message.
            System.Windows.Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(info));

            this.IdentificationDictionary.Add("Device main release version", deviceIdentificationStatus.Identification["SystemVersion"]);

            // Extended is compared with the exact strings True and False. True adds the module ID,
            // False adds the communication status, and any other value adds neither. For example,
            // False yields three entries: the release version, Comm Status and Extended.
            if (deviceIdentificationStatus.Identification["Extended"] == "True")
             this.IdentificationDictionary.Add("Module ID", deviceIdentificationStatus.Identification["ModuleId"]);

            if (deviceIdentificationStatus.Identification["Extended"] == "False")
                this.IdentificationDictionary.Add("Comm Status", deviceIdentificationStatus.Identification["CommStatus"]);

            this.IdentificationDictionary.Add("Extended", deviceIdentificationStatus.Identification["Extended"]);

            // Resetting keyvalue keeps the model lines built above out of the device log text.
            keyvalue = null;
            foreach (var index in this.IdentificationDictionary)
            {
                keyvalue += string.Format("{0}: {1}" + Environment.NewLine, index.Key, index.Value);
            }

            LoggingMessage info1 = new LoggingMessage(LogLevel.Info, "DEVICE INFO: " + keyvalue);

            System.Windows.Application.Current.Dispatcher?.Invoke(() => Messenger.Default.Send(info1));

            // CommInterface is dereferenced without a null check, so the status must carry a comm
            // interface. The extended error text is set only when a last log message exists.
            if (this.CommInterface.LastLogMessage != null)
                this.CommunicationErrorExtended = "Module extended communication error " + this.CommInterface.LastLogMessage.ErrorText;
        }   
    }
}
