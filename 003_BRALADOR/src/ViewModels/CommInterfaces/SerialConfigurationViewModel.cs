/*
 * Holds the settings of a serial communication interface for display and editing. Modem name, data
 * bits, DTR, RTS, stop bits and both timeouts are read from and written straight into
 * Model.ConfigProperties, while the selected port and baud rate are kept in fields of this view
 * model and in Model.ConfigProperties. Both constructors fill the baud rate choices and list the
 * COM port descriptions found by ComPortHelper: one takes explicit values with defaults, the other
 * rebuilds the view model from an existing Configuration. Setting the baud rate also broadcasts it
 * through the default Messenger, and Clone builds a new instance from the current values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Ports;
using System.Reflection;

using BRALADOR.Common;
using BRALADOR.Common.Exceptions;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.Models.CommInterface;
using BRALADOR.ViewModels.Project;
using SerialPort = System.IO.Ports.SerialPort;

namespace BRALADOR.ViewModels.CommInterfaces
{
    /// <summary>
    /// Serializable ViewModel which overrides ConfigurationBaseViewModel.  Used with TreeView Control to
    /// display properties of and provide commands against the Configuration of a Serial Comm Interfaces.
    /// </summary>
    [Serializable()]
    public class SerialConfigurationViewModel : ConfigurationBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Selected port text; the SelectedPort setter also writes it into Model.ConfigProperties.
        /// </summary>
        private string selectedPort;
        
        /// <summary>
        /// Backing field of SelectedBaudRate; writing it directly skips both the change
        /// notification and the baud rate message.
        /// </summary>
        public string selectedBaudRate;

        private ObservableCollection<string> ports;
        private ObservableCollection<string> baudRates;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="modemName">Name of the modem being used.</param>
        /// <param name="selectedPort">String representation of the Port used for this Serial Comm Interface.</param>
        /// <param name="selectedBaudRate">String representation of the Baud Rate.</param>
        /// <param name="dataBits">Byte representation of the Data Bits property.</param>
        /// <param name="dtrEnabled">Flag indicating whether or not DTR is enabled.</param>
        /// <param name="readTimeout">Amount of time mSec to read before timing out.</param>
        /// <param name="rtsEnabled">Flag indicating whether or not RTS is enabled.</param>
        /// <param name="stopBits">Number of Stop Bits.</param>
        /// <param name="writeTimeout">Amount of time mSec to write before timing out.</param>
        public SerialConfigurationViewModel(string modemName = "", string selectedPort = "37",
            string selectedBaudRate = "Automatic", byte dataBits = 8, bool dtrEnabled = false, int readTimeout = 2000,
            bool rtsEnabled = false, System.IO.Ports.StopBits stopBits = System.IO.Ports.StopBits.One, int writeTimeout = 100)
        {
            // Assigned in each constructor because the field is readonly; it always holds the
            // single entry Mobile Modem.
            supportedModemNames = new List<string> { "Mobile Modem" };
            // Sets Model.Prefix on the Configuration the base constructor created; the
            // ConfigProperties writes below rely on that same model.
            Type = "Serial";
            ModemName = modemName;
            // Port and baud rate are assigned before BaudRates and Ports are filled, so the
            // selection is not checked against either list.
            SelectedPort = selectedPort;
            // Stored without the setter, so constructing a configuration publishes no baud rate
            // (only a selection made afterwards does).
            this.selectedBaudRate = selectedBaudRate;
            Model.ConfigProperties["SelectedBaudRate"] = selectedBaudRate;
            DataBits = dataBits;
            DtrEnable = dtrEnabled;
            ReadTimeout = readTimeout;
            RtsEnable = rtsEnabled;
            // Stored as the enum value. The getter later parses its ToString name, so StopBits.One
            // is saved as One and read back as StopBits.One.
            StopBits = stopBits;
            WriteTimeout = writeTimeout;

            FillChoices();
        }

        /// <summary>
        /// Rebuilds the view model from stored settings, with the same baud rate and port choices
        /// as the other constructor.
        /// </summary>
        public SerialConfigurationViewModel(Configuration model)
        {
            supportedModemNames = new List<string> { "Mobile Modem" };
            // Model must be replaced before the property setters run, because they write into
            // Model.ConfigProperties. Each line below reads a value and writes it back under the
            // same key.
            Model = model;
            Type = "Serial";
            ModemName = model.ConfigProperties["ModemName"].ToString();
            // SelectedPort and SelectedBaudRate are read from ConfigProperties here, where their
            // setters keep them too; the baud rate is not published again.
            SelectedPort = model.ConfigProperties["SelectedPort"].ToString();
            selectedBaudRate = model.ConfigProperties["SelectedBaudRate"].ToString();
            DataBits = Convert.ToByte(model.ConfigProperties["DataBits"]);
            DtrEnable = Convert.ToBoolean(model.ConfigProperties["DtrEnable"]);
            ReadTimeout = Convert.ToInt32(model.ConfigProperties["ReadTimeout"]);
            RtsEnable = Convert.ToBoolean(model.ConfigProperties["RtsEnable"]);
            // StopBits is parsed from its stored text, so the stored value must be a StopBits name
            // or number that Enum.Parse accepts, such as One.
            StopBits = (StopBits)Enum.Parse(typeof(StopBits), model.ConfigProperties["StopBits"].ToString());
            WriteTimeout = Convert.ToInt32(model.ConfigProperties["WriteTimeout"]);

            FillChoices();
        }

        /// <summary>
        /// The baud rate and port choices, the same for both constructors.
        /// </summary>
        private void FillChoices()
        {
            // Fixed choices in display order; Automatic comes first and is also the default
            // selection.
            BaudRates = new ObservableCollection<string> { "Automatic", "9600", "19200", "28800", "38400", "57600", "115200" };
            
            var portList = ComPortHelper.GetAllComPorts();
            Ports = new ObservableCollection<string>();
            ObservableCollection<string> tempPorts = new ObservableCollection<string>();

            // Each port contributes its Description rather than a port name. The filled collection
            // then replaces the empty one assigned above, raising a second Ports change
            // notification.
            foreach (ComPortInfo portInfo in portList)
            {
                tempPorts.Add(portInfo.Description);
            }
            Ports = tempPorts;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// SupportedModemNames returns this same list instance, so changes a caller makes to it are
        /// seen by this instance.
        /// </summary>
        [Obfuscation(Exclude = true)]  // Exclude private variables from obfuscation
        private readonly List<string> supportedModemNames;

        /// <summary>
        /// Modem Names supported by the Serial Comm Interface
        /// </summary>
        [Browsable(false)]
        public override List<string> SupportedModemNames
        {
            get { return supportedModemNames; }
        }

        /// <summary>
        /// Name of the modem being used
        /// </summary>
        [Browsable(false)]
        public string ModemName
        {
            get
            {
                // Reads ConfigProperties on every access, so the model is the only store for the
                // modem name.
                return Model.ConfigProperties["ModemName"].ToString();
            }
            set
            {
                Model.ConfigProperties["ModemName"] = value;
                OnPropertyChanged("ModemName");
            }
        }

        /// <summary>
        /// <value>Property to hold the COM Ports retrieved from the system</value>
        /// </summary>
        [DisplayName("COM Port:")]
        [Browsable(true)]
        public ObservableCollection<string> Ports
        {
            get { return ports; }
            set
            {
                ports = value;
                OnPropertyChanged("Ports");
            }
        }

        /// <summary>
        /// Com Port currently configured.
        /// </summary>
        [Browsable(false)]
        public string SelectedPort
        {
            get
            {
                return selectedPort;
            }
            set
            {
                selectedPort = value;
                Model.ConfigProperties["SelectedPort"] = value;
                OnPropertyChanged("SelectedPort");
            }
        }

        /// <summary>
        /// <value>Property to hold Baud Rate List</value>
        /// </summary>
        [DisplayName("Baudrate:")]
        [Browsable(true)]
        public ObservableCollection<string> BaudRates
        {
            get { return baudRates; }
            set
            {
                baudRates = value;
                OnPropertyChanged("BaudRates");
            }
        }

        /// <summary>
        /// Baud Rate currently configured.
        /// </summary>
        [Browsable(false)]
        public string SelectedBaudRate
        {
            get
            {

                return selectedBaudRate;
            }
            set
            {
                selectedBaudRate = value;
                Model.ConfigProperties["SelectedBaudRate"] = value;
                OnPropertyChanged("SelectedBaudRate");
                
                // The message is sent on every set, even when the value does not change, and only
                // after the property-change notification.
                Messenger.Default.Send(new PublishCurrentBaudRateMessage() { MessageData = selectedBaudRate });
           }
        }

        /// <summary>
        /// Number of Data Bits.
        /// </summary>
        [Browsable(false)]
        public byte DataBits
        {
            get
            {
                // Convert.ToByte turns the stored object into a byte, whether it is the byte the
                // setter wrote or text such as "8".
                return Convert.ToByte(Model.ConfigProperties["DataBits"]);
            }
            set
            {
                Model.ConfigProperties["DataBits"] = value;
                OnPropertyChanged("DataBits");
            }
        }

        /// <summary>
        /// Flag indicating whether or not DTR is enabled.
        /// </summary>
        [Browsable(false)]
        public bool DtrEnable
        {
            get
            {
                return Convert.ToBoolean(Model.ConfigProperties["DtrEnable"]);
            }
            set
            {
                Model.ConfigProperties["DtrEnable"] = value;
                OnPropertyChanged("DtrEnable");
            }
        }


        /// <summary>
        /// Amount of time mSec to read before timing out.
        /// </summary>
        [Browsable(false)]
        public int ReadTimeout
        {
            get
            {
                // Timeouts are in milliseconds; the parameter constructor defaults to 2000 for
                // reading and 100 for writing.
                return Convert.ToInt32(Model.ConfigProperties["ReadTimeout"]);
            }
            set
            {
                Model.ConfigProperties["ReadTimeout"] = value;
                OnPropertyChanged("ReadTimeout");
            }
        }

        /// <summary>
        /// Flag indicating whether or not RTS is enabled.
        /// </summary>
        [Browsable(false)]
        public bool RtsEnable
        {
            get
            {
                return Convert.ToBoolean(Model.ConfigProperties["RtsEnable"]);
            }
            set
            {
                Model.ConfigProperties["RtsEnable"] = value;
                OnPropertyChanged("RtsEnable");
            }
        }

        /// <summary>
        /// Number of Stop Bits.
        /// </summary>
        [Browsable(false)]
        public StopBits StopBits
        {
            get
            {
                return (StopBits)Enum.Parse(typeof(StopBits), Model.ConfigProperties["StopBits"].ToString());
            }
            set
            {
                Model.ConfigProperties["StopBits"] = value;
                OnPropertyChanged("StopBits");
            }
        }

        /// <summary>
        /// Amount of time mSec to write before timing out.
        /// </summary>
        [Browsable(false)]
        public int WriteTimeout
        {
            get
            {
                return Convert.ToInt32(Model.ConfigProperties["WriteTimeout"]);
            }
            set
            {
                Model.ConfigProperties["WriteTimeout"] = value;
                OnPropertyChanged("WriteTimeout");
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Method for cloning the Model ViewModel
        /// </summary>
        /// <returns>A cloned object witht he same properties</returns>
        public override object Clone()
        {
            // Builds a fresh instance through the parameter constructor, so the copy gets its own
            // Model, a new baud rate list and a new scan of COM ports. String.Clone returns the same string
            // instance, which is enough because strings are immutable.
            return new SerialConfigurationViewModel(ModemName.Clone() as string,
                SelectedPort.Clone() as string,
                SelectedBaudRate.Clone() as string,
                DataBits,
                DtrEnable,
                ReadTimeout,
                RtsEnable,
                StopBits,
                WriteTimeout);
        }
        #endregion Methods
    }

}
