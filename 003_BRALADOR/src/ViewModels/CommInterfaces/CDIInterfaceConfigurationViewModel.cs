/*
 * Holds the settings for one communication interface type: a retry count, a logging flag, a
 * timeout and a nested configuration view model, which is a serial configuration by default.
 * Retries, logging and timeout have no backing fields of their own. They are stored in the Model's
 * ConfigProperties under their own names, and every read converts the stored object back. A
 * constructor that takes a model rebuilds the nested view model by reflection from that model's
 * Prefix. Clone makes its copy through the four-argument constructor.
 */
using BRALADOR.Models.CommInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;

namespace BRALADOR.ViewModels.CommInterfaces
{
    [Obfuscation]
    [Serializable]
    public class CDIInterfaceConfigurationViewModel : ConfigurationBaseViewModel
    {
        public CDIInterfaceConfigurationViewModel(string modemName = "")
        {
            Type = typeof(CDIInterface).FullName;

            this.modemName = modemName;
            NumberOfRetries = 3;
            LogEnabled = false;
            Timeout = 1000;
            // Without an explicit configuration, the nested view model is a serial configuration
            // that carries the given modem name. The remaining arguments are passed through as
            // they are.
            Configuration = new SerialConfigurationViewModel(modemName, "", "38400", 8, false, 2000, false, StopBits.One, 100);
        }

        public CDIInterfaceConfigurationViewModel(IConfigurationViewModel configurationViewModel)
        {
            Type = typeof(CDIInterface).FullName;

            NumberOfRetries = 3;
            LogEnabled = false;
            Timeout = 1000;
            // This constructor leaves modemName unset, so it stays null.
            Configuration = configurationViewModel;
        }

        public CDIInterfaceConfigurationViewModel(byte numberOfRetries = 2, bool logEnabled = false, int timeOut = 1000, IConfigurationViewModel config = null)
        {
            Type = typeof(CDIInterface).FullName;
            NumberOfRetries = numberOfRetries;
            LogEnabled = logEnabled;
            Timeout = timeOut;
            // A null config gets a fresh serial configuration with an empty modem name, so callers
            // may leave the argument out.
            Configuration = config ?? new SerialConfigurationViewModel("", "", "38400", 8, false, 2000, false, StopBits.One, 100);
        }

        /// <summary>
        /// Transforms the model object into the viewmodel
        /// </summary>
        public CDIInterfaceConfigurationViewModel(Configuration model)
        {
            Model = model;
            Type = typeof(CDIInterface).FullName;

            // Convert.ToByte accepts any convertible stored value, but a value above 255 throws
            // OverflowException.
            NumberOfRetries = Convert.ToByte(model.ConfigProperties["NumberOfRetries"]);
            LogEnabled = Convert.ToBoolean(model.ConfigProperties["LogEnabled"]);
            // Convert.ToInt32 accepts the boxed int a setter stored and the text a read-back XML
            // configuration holds.
            Timeout = Convert.ToInt32(model.ConfigProperties["Timeout"]);

            var config = (BRALADOR.Models.CommInterface.Configuration)model.ConfigProperties["Configuration"];
            // The class name is built from the nested model's Prefix; for example, a Prefix of
            // "Serial" gives SerialConfigurationViewModel. Type.GetType with a name that
            // is not assembly-qualified searches only the calling assembly and mscorlib, and
            // returns null if nothing matches.
            string fullName = "BRALADOR.ViewModels.CommInterfaces." + config.Prefix + "ConfigurationViewModel";
            object[] parameters = new object[] { config };
            Configuration = (IConfigurationViewModel)BRALADOR.Common.Factory.GetInstance(System.Type.GetType(fullName), parameters);
        }

        /// <summary>
        /// This is one static list shared by all instances, so a caller that changes the returned
        /// list changes it for every instance.
        /// </summary>
        private const string serialString = "Serial";
        private const string lANString = "LAN";
        private const string adbString = "ADB";

        [Obfuscation(Exclude = true)]
        private static readonly List<string> supportedModemNames = new List<string>
        {
            serialString,
            lANString,
            adbString
        };

        [Browsable(false)]
        public override List<string> SupportedModemNames
        {
            get
            {
                return supportedModemNames;
            }
        }

        [Browsable(false)]
        public byte NumberOfRetries
        {
            // Each read goes back to the model dictionary, so changes made directly in
            // ConfigProperties show up here. They raise no notification, though.
            get { return Convert.ToByte(Model.ConfigProperties["NumberOfRetries"]); }
            set
            {
                Model.ConfigProperties["NumberOfRetries"] = value;
                OnPropertyChanged("NumberOfRetries");
            }
        }

        [Browsable(false)]
        public bool LogEnabled
        {
            get { return Convert.ToBoolean(Model.ConfigProperties["LogEnabled"]); }
            set
            {
                Model.ConfigProperties["LogEnabled"] = value;
                OnPropertyChanged("LogEnabled");
            }
        }

        [Browsable(false)]
        public int Timeout
        {
            get { return Convert.ToInt32(Model.ConfigProperties["Timeout"]); }
            set
            {
                Model.ConfigProperties["Timeout"] = value;
                OnPropertyChanged("Timeout");
            }
        }

        public override object Clone()
        {
            // The nested configuration is cloned, so the copy does not share it. The copy gets a
            // Model built by its own constructor and no modemName.
            return new CDIInterfaceConfigurationViewModel(NumberOfRetries, LogEnabled, Timeout, (IConfigurationViewModel)Configuration.Clone());
        }

        /// <summary>
        /// Only the modem-name constructor sets this field.
        /// </summary>
        private string modemName;
    }
}
