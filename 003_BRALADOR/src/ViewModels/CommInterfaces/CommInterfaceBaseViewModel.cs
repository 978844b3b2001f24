/*
 * Provides the shared base for communication interface view models shown in a tree. It keeps the
 * interface's name, type, unique ID and location in a CommInterface model, validates the name
 * through IDataErrorInfo, and tracks connection state and the last log message in its own fields.
 * Derived classes supply opening, closing, polling, parameter reads and writes, and cloning. The
 * connect/disconnect command does not connect by itself: it sends a ConnectMessage or
 * DisconnectMessage carrying this view model through the default Messenger, choosing by the
 * current IsConnected value. TryOpenConnection wraps the derived OpenConnection and turns a
 * ConnectionException into false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using BRALADOR.Common.Exceptions;
using ConnectionException = Jalvirio.WATSON.ConnectionException;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Models;
using BRALADOR.Models.CommInterface;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Project;
using BRALADOR.Common;
using BRALADOR.ViewModels.Commands;
using System.Windows.Input;

namespace BRALADOR.ViewModels.CommInterfaces
{
    /// <summary>
    /// Serializable ViewModel which overrides TreeViewItemViewModelBase.  Used with TreeView Control to
    /// display properties of and provide commands against the Comm Interfaces.
    /// </summary>
    [Serializable()]
    public abstract class CommInterfaceBaseViewModel : TreeViewItemViewModelBase<CommInterface>, ICommInterfaceViewModel, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Configuration view model for this interface; this class holds it only here and does not
        /// write it into Model.
        /// </summary>
        private IConfigurationViewModel configuration;
        /// <summary>
        /// Connection flag kept outside Model, so it is not part of the stored CommInterface data
        /// and starts as false.
        /// </summary>
        private bool isConnected;
        /// <summary>
        /// Set only as a side effect of the Name validation in the indexer, so it stays false until
        /// a binding has asked the indexer about Name.
        /// </summary>
        private bool isValidName;
        private LoggingMessage lastLogMessage;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Opens the connection of this Comm Interface.
        /// </summary>
        /// <returns>Information gathered while opening the connection.</returns>
        public abstract Dictionary<string, string> OpenConnection();

        /// <summary>
        /// Closes the connection of this Comm Interface.
        /// </summary>
        public abstract void CloseConnection();

        /// <summary>
        /// Polls the device connected through this Comm Interface.
        /// </summary>
        public abstract bool Poll();

        /// <summary>
        /// Reads the given parameter from the device.
        /// </summary>
        public abstract bool ReadParameter(ParameterViewModel parameter);

        /// <summary>
        /// Writes the given parameter to the device.
        /// </summary>
        public abstract bool WriteParameter(ParameterViewModel parameter);

        /// <summary>
        /// Creates a copy of this Comm Interface ViewModel.
        /// </summary>
        public abstract object Clone();

        #endregion Methods

        #region Constructors

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected CommInterfaceBaseViewModel()
            : base(null, null)
        {
            // Each instance starts with its own empty CommInterface, so Name, Type, Uid and
            // Location read from and write to this new model until Model is replaced.
            Model = new CommInterface();
            // The can-execute delegate always returns true, so this class never disables the
            // command.
            ConnectDisconnectToDeviceCommand = new ActionCommand(new Action<object>(OnConnectDisconnectToDevice), new Func<object, bool>(CanConnectDisconnect));
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Interface String indexer implementation.
        /// Validates data as it is input.
        /// </summary>
        /// <param name="columnName">Use "Name" to validate the Name property</param>
        /// <returns>A valid validation message pertaining to the property if it is found to be invalid.</returns>
        public string this[string columnName]
        {
            get
            {
                string s = null;
                // Only the Name column is validated; any other column name returns null, which WPF
                // treats as no error.
                if (columnName == "Name")
                {
                    // Null and empty names both fail; a name made only of spaces passes, because
                    // IsNullOrEmpty does not trim.
                    if (String.IsNullOrEmpty(Name))
                    {
                        // IsValidName is updated every time a binding asks about Name, so the flag
                        // reflects the last validation query rather than being recomputed on each
                        // Name change.
                        IsValidName = false;
                        s = "Name cannot be empty";
                    }
                    else
                    {
                        IsValidName = true;
                    }
                }
                return s;
            }
        }

        /// <summary>
        /// IDataErrorInfo required property - not supported
        /// </summary>
        public string Error 
        {
            // Reading Error always throws NotSupportedException, so no object-level error text is
            // available; per-property messages come only from the indexer.
            get { throw new NotSupportedException(); } 
        }

        /// <summary>
        /// Name of the Comm Interface
        /// </summary>
        public string Name
        {
            get { return Model.Name; }
            set
            {
                // The setter stores any value, including null or empty; an empty name is reported
                // only through the indexer's message.
                Model.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Flag indicating whether or not the name of the Comm Interface is valid.
        /// </summary>
        public bool IsValidName
        {
            get { return isValidName; }
            set
            {
                isValidName = value;
                OnPropertyChanged("IsValidName");
            }
        }

        /// <summary>
        /// Last <see cref="LoggingMessage"/> received, from the device, pertaining to this Comm Interface.
        /// </summary>
        public LoggingMessage LastLogMessage
        {
            get { return lastLogMessage; }
            set
            {
                lastLogMessage = value;
                OnPropertyChanged("LastLogMessage");
            }
        }

        /// <summary>
        /// Type name for this Comm Interface.
        /// </summary>
        public string Type
        {
            get
            {
                // Type is stored as the model's Prefix, so changing one changes the other.
                return Model.Prefix;
            }
            set
            {
                Model.Prefix = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// ViewModel for the Configuration used by this Comm Interface.
        /// </summary>
        public IConfigurationViewModel Configuration
        {
            get { return configuration; }
            set
            {
                configuration = value;
                OnPropertyChanged("Configuration");
            }
        }

        /// <summary>
        /// UID for the Comm Interface, which should be unique for a specific instance.
        /// </summary>
        public string Uid
        {
            get { return Model.Uid; }
            set
            {
                Model.Uid = value;
                OnPropertyChanged("Uid");
            }
        }

        /// <summary>
        /// Location of where the Comm Interface resides, e.g. Comm Port used for Serial interface.
        /// </summary>
        public string Location
        {
            get
            {
                return Model.Location;
            }
            set
            {
                Model.Location = value;
                OnPropertyChanged("Location");
            }
        }

        /// <summary>
        /// Flag indicating whether or not this Comm Interface is currently connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }

        /// <summary>
        /// Attempt to open the Configured Comm Interface.
        /// </summary>
        /// <returns>true - if the open is successful</returns>
        public bool TryOpenConnection()
        {
            try
            {
                // The dictionary returned by OpenConnection is discarded here; only success or
                // failure is reported.
                OpenConnection();
            }
            catch (ConnectionException)
            {
                // Only ConnectionException maps to false; any other exception from OpenConnection
                // propagates to the caller, and IsConnected is not changed on either path.
                return false;
            }
            return true;
        }

        #endregion Properties

        #region Command ConnectDisconnectToDevice
		/// <summary>
        /// <value><see cref="ICommand"/> to ConnectDisconnectToDevice</value>
        /// </summary>
        public ICommand ConnectDisconnectToDeviceCommand { get; set; }

        /// <summary>
        /// Method to invoke when the ConnectDisconnectToDevice Command is executed.
        /// Command: Initiate Connect/Disconnect with the Device.
        /// </summary>
        /// <param name="parameter"></param>
        private void OnConnectDisconnectToDevice(object parameter)
        {
            // Send Comm Interface ViewModel with Connect or Disconnect messages.
            if (IsConnected)
                Messenger.Default.Send(new DisconnectMessage { MessageData = this});
            else
            { 
                // This method only sends the message with this view model as its data and never
                // changes IsConnected. A press while connected therefore asks for a disconnect;
                // otherwise it asks for a connect.
                Messenger.Default.Send(new ConnectMessage { MessageData = this });
            }
        }
		
		/// <summary>
        /// Determines whether the ConnectDisconnectToDevice Command can be executed.
        /// </summary>
        private bool CanConnectDisconnect(object parameter)
        {
            return true;
        }
        #endregion Command ConnectDisconnectToDevice

    }
}
