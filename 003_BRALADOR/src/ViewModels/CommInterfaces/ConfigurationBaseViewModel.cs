/*
 * Provides the shared base for configuration view models. The configuration's type lives in the
 * Configuration model's Prefix. A nested configuration view model can be attached, and its model
 * is also stored in this model's ConfigProperties under the key "Configuration". Derived classes
 * list their supported modem names and implement cloning.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using BRALADOR.Models.CommInterface;
using BRALADOR.ViewModels.BaseClasses;

namespace BRALADOR.ViewModels.CommInterfaces
{
    /// <summary>
    /// Serializable ViewModel which overrides TreeViewItemViewModelBase.  Used with TreeView Control to
    /// display properties of and provide commands against the Configuration of the Comm Interfaces.
    /// </summary>
    [Serializable()]
    public abstract class ConfigurationBaseViewModel : TreeViewItemViewModelBase<Configuration>, IConfigurationViewModel
    {
        #region Fields

        private IConfigurationViewModel configuration;

        #endregion Fields

        #region Abstract Members

        /// <summary>
        /// Modem Names supported by this Configuration.
        /// </summary>
        public abstract List<string> SupportedModemNames { get; }

        /// <summary>
        /// Creates a copy of this Configuration ViewModel.
        /// </summary>
        public abstract object Clone();

        #endregion Abstract Members

        #region Constructors

        /// <summary>
        /// Protected constructor
        /// </summary>
        protected ConfigurationBaseViewModel()
            : base(null, null)
        {
            // Creates an empty Configuration only when Model is still null after the base
            // constructor, so derived constructors can read and write Model.ConfigProperties
            // straight away.
            Model = Model ?? new Configuration();
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Sub-type name which is used to describe this particular Configuration object.
        /// </summary>
        [Browsable(false)]
        public string Type
        {
            get
            {
                return Model.Prefix;
            }
            set
            {
                Model.Prefix = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Configuration sub-ViewModel of the Configuration ViewModel.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Basic Settings")]
        public IConfigurationViewModel Configuration
        {
            get { return configuration; }
            set
            {
                configuration = value;
                // Stores the child's model inside this model so that it travels with it. A null
                // value throws here before the change is announced, although the field has already
                // been set on the line above.
                Model.ConfigProperties["Configuration"] = value.Model;
                OnPropertyChanged("Configuration");
            }
        }


        #endregion Properties
    }
}
