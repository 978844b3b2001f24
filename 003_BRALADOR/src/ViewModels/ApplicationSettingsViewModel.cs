/*
 * Wraps one application settings model so a WPF settings page can bind to it: every setting
 * property reads and writes straight through to the model, and three option lists feed the page's
 * selectors. The constructor must receive the model first, because it builds the mode and
 * connection-visibility lists from localized resource strings and then broadcasts the current
 * panel visibility computed from the model. Changes to logging, language, mode and connection
 * visibility are raised as property changes, announced to the rest of the application through the
 * shared messenger, and written to disk by Save. Save serializes the whole model to the path in
 * its Location. Window size, position, state and install-rights changes update the model and
 * notify bindings, but they do not save on their own.
 */
#region ======== Using directives ============
using System.Collections.ObjectModel;
using System.Text;
using System.Runtime.CompilerServices;

using NLog;

using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using System.Windows;
using System.Threading;
using System.Threading.Tasks;
using System.Resources;
using BRALADOR.Common;
using System.IO;
using System.Xml.Serialization;

#endregion



namespace BRALADOR.ViewModels
{
    /// <summary>
    /// All setting properties cast Model and go through it, so apart from the three option lists
    /// this view model keeps no copy of the settings.
    /// </summary>
    public class ApplicationSettingsViewModel : ViewModelBase<BRALADOR.Models.ApplicationSettings>
    {
        #region ======== member variables =========

        /// <summary>
        /// Backing field for Languages. Like the two fields below it, it is filled once by the
        /// parameterized constructor and left null by the parameterless one.
        /// </summary>
        private ObservableCollection<LanguageItem> languages;
        private ObservableCollection<ModeItem> modes;
        private ObservableCollection<ConnectionModeVisibilityItem> connectionModeVisibilitySelection;

        #endregion


        #region ======== Construction =============

        /// <summary>
        /// Assigns no Model and leaves all three option lists null, so Model has to be set
        /// elsewhere before any setting property or Save is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ApplicationSettingsViewModel()
        {

        }


        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="applicationSettings"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ApplicationSettingsViewModel(BRALADOR.Models.ApplicationSettings applicationSettings)
        {
            // Model has to be assigned before anything else, because the visibility message sent
            // further down reads SelectedConnectionModeVisibility from it.
            this.Model = applicationSettings;

            // Get Language information
            CultureHandler.UpdateDefinedCulture(true);

            // Get mode information
            this.Modes = new ObservableCollection<ModeItem>();

            // Each label is looked up once, in the UI culture in effect at construction, so the
            // shown texts stay in that language until a new view model is built. ModeName keeps
            // the untranslated key that SelectedMode is compared against.
            this.Modes.Add(new ModeItem
            {
                ModeName = "MODE_SHORT_BASIC_MODE",
                ModeLabel = new ResourceManager(
                "BRALADOR.Properties.Resources",
                GetType().Assembly).GetString("MODE_SHORT_BASIC_MODE", System.Threading.Thread.CurrentThread.CurrentUICulture)
            }
            );

            this.Modes.Add(new ModeItem
            {
                ModeName = "MODE_SHORT_EXPERT_MODE",
                ModeLabel = new ResourceManager(
                "BRALADOR.Properties.Resources",
                GetType().Assembly).GetString("MODE_SHORT_EXPERT_MODE", System.Threading.Thread.CurrentThread.CurrentUICulture)
            }
            );


            // Get connection mode visibility options
            this.ConnectionModeVisibilitySelection = new ObservableCollection<ConnectionModeVisibilityItem>();

            // The connection panel options follow the same pattern: the name is the stored value,
            // "ALWAYS_VISIBLE" or "ONLY_EXPERT_MODE", and the label is its translation.
            this.ConnectionModeVisibilitySelection.Add(new ConnectionModeVisibilityItem
            {
                ConnectionModeVisibilityName = "ALWAYS_VISIBLE",
                ConnectionModeVisibilityLabel = new ResourceManager(
                "BRALADOR.Properties.Resources",
                GetType().Assembly).GetString("ALWAYS_VISIBLE", System.Threading.Thread.CurrentThread.CurrentUICulture)
            }
            );

            // After this entry, the current setting is broadcast so the main window shows or hides
            // the manual connection button from startup, not only after a change. The flag is true
            // for any value other than "ONLY_EXPERT_MODE", including null.
            this.ConnectionModeVisibilitySelection.Add(new ConnectionModeVisibilityItem
            {
                ConnectionModeVisibilityName = "ONLY_EXPERT_MODE",
                ConnectionModeVisibilityLabel = new ResourceManager(
                "BRALADOR.Properties.Resources",
                GetType().Assembly).GetString("ONLY_EXPERT_MODE", System.Threading.Thread.CurrentThread.CurrentUICulture)
            }
            );

            // Let main window know to update view
            Messenger.Default.Send<ControlManualModeConnectionButtonVisibility>(new ControlManualModeConnectionButtonVisibility() { MessageData = this.SelectedConnectionModeVisibility != "ONLY_EXPERT_MODE" });

            // Get available culture information
            this.Languages = new ObservableCollection<LanguageItem>();

            // One item is created, filled and added, then replaced by a new instance for the
            // second language, so the two list entries are separate objects.
            LanguageItem newLanguageItem = new LanguageItem();

            // Every branch, including default for null or unknown codes, adds "Fr" then "En", so
            // the list always holds those two entries in that order whatever language is stored.
            switch (this.SelectedLanguage)
            {
                case "Fr":
                    newLanguageItem.LanguageShort = "Fr";
                    newLanguageItem.LanguageLong = "Français";
                    this.Languages.Add(newLanguageItem);

                    newLanguageItem = new LanguageItem();
                    newLanguageItem.LanguageShort = "En";
                    newLanguageItem.LanguageLong = "English";
                    this.Languages.Add(newLanguageItem);
                    break;
                case "En":
                    newLanguageItem.LanguageShort = "Fr";
                    newLanguageItem.LanguageLong = "Français";
                    this.Languages.Add(newLanguageItem);

                    newLanguageItem = new LanguageItem();
                    newLanguageItem.LanguageShort = "En";
                    newLanguageItem.LanguageLong = "English";
                    this.Languages.Add(newLanguageItem);
                    break;
                default:
                    newLanguageItem.LanguageShort = "Fr";
                    newLanguageItem.LanguageLong = "Français";
                    this.Languages.Add(newLanguageItem);

                    newLanguageItem = new LanguageItem();
                    newLanguageItem.LanguageShort = "En";
                    newLanguageItem.LanguageLong = "English";
                    this.Languages.Add(newLanguageItem);
                    break;
            }

        }

        #endregion



        #region ======= Properties ===================

        /// <summary>
        /// Does application do logging or not
        /// </summary>
        public bool DoLogging
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                return ((Models.ApplicationSettings)this.Model).DoLogging; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ((Models.ApplicationSettings)this.Model).DoLogging = value;

                // The change is raised before saving, so bindings already see the new value even
                // if writing the file then throws.
                this.OnPropertyChanged("DoLogging");

                // Logging is written to disk at once, unlike the window properties below.
                Save();
            }
        }

        /// <summary>
        /// Window height attribute
        /// </summary>
        public double WindowHeight
        {
            // The window geometry setters only update the model and notify bindings. A new size or
            // position reaches the file the next time Save runs, for example when a setting that
            // saves is changed.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                return ((Models.ApplicationSettings)this.Model).WindowHeight; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ((Models.ApplicationSettings)this.Model).WindowHeight = value;
                this.OnPropertyChanged("WindowHeight");
            }
        }


        /// <summary>
        /// Window width
        /// </summary>
        public double WindowWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                return ((Models.ApplicationSettings)this.Model).WindowWidth; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ((Models.ApplicationSettings)this.Model).WindowWidth = value;
                this.OnPropertyChanged("WindowWidth");
            }
        }


        /// <summary>
        /// Window position left attribute
        /// </summary>
        public double WindowPositionLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                return ((Models.ApplicationSettings)this.Model).WindowPositionLeft; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ((Models.ApplicationSettings)this.Model).WindowPositionLeft = value;
                this.OnPropertyChanged("WindowPositionLeft");
            }
        }

        /// <summary>
        /// Window position top attribute
        /// </summary>
        public double WindowPositionTop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                return ((Models.ApplicationSettings)this.Model).WindowPositionTop; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ((Models.ApplicationSettings)this.Model).WindowPositionTop = value;
                this.OnPropertyChanged("WindowPositionTop");
            }
        }

        /// <summary>
        /// Window state attribute
        /// </summary>
        public WindowState WindowState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                return ((Models.ApplicationSettings)this.Model).WindowState; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ((Models.ApplicationSettings)this.Model).WindowState = value;
                this.OnPropertyChanged("WindowState");
            }
        }


        /// <summary>
        /// AskForInstallRights attribute
        /// </summary>
        public bool AskForInstallRights
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                return ((Models.ApplicationSettings)this.Model).AskForInstallRights; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ((Models.ApplicationSettings)this.Model).AskForInstallRights = value;

                // No Save here either; this value is written along with the next save of the whole
                // model.
                this.OnPropertyChanged("AskForInstallRights");
            }
        }


        /// <summary>
        /// Language
        /// </summary>
        public string SelectedLanguage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                return ((Models.ApplicationSettings)this.Model).SelectedLanguage; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Writing the same code again, for example "En" over "En", does nothing: there is
                // no notification, no dialog message and no save.
                if (((Models.ApplicationSettings)this.Model).SelectedLanguage != value)
                {
                    ((Models.ApplicationSettings)this.Model).SelectedLanguage = value;

                    this.OnPropertyChanged("SelectedLanguage");

                    // The notice text is read in the thread's current UI culture at the moment of
                    // the change. ResourceManager.GetString returns null for a missing key, and
                    // the dialog message would then carry null.
                    var selectedLanguage = new ResourceManager(
                "BRALADOR.Properties.Resources",
                GetType().Assembly).GetString("MESSAGE_LANGUAGE_CHANGED", System.Threading.Thread.CurrentThread.CurrentUICulture);

                    // The dialog host shows this notice, and the setter itself does not switch the
                    // running culture.
                    Messenger.Default.Send<ShowMessageOnDialogHostMessage>(new ShowMessageOnDialogHostMessage() { MessageData = selectedLanguage });

                    Save();
                }
            }
        }


        /// <summary>
        /// Mode
        /// </summary>
        public string SelectedMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                return ((Models.ApplicationSettings)this.Model).SelectedMode; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The same rule as for language applies: only a real change notifies, broadcasts
                // and saves.
                if (((Models.ApplicationSettings)this.Model).SelectedMode != value)
                {
                    ((Models.ApplicationSettings)this.Model).SelectedMode = value;

                    // The expert-mode message then carries true for expert mode
                    // ("MODE_SHORT_EXPERT_MODE") and false for basic mode.
                    this.OnPropertyChanged("SelectedMode");

                    // Let main window know to update view
                    Messenger.Default.Send<ControlExpertModeVisibility>(new ControlExpertModeVisibility() { MessageData = this.SelectedMode == "MODE_SHORT_EXPERT_MODE" });

                    // Open active session
                    System.Threading.Tasks.Task.Factory.StartNew(() => 
                    { 
                        // These two messages are sent in this order from a thread-pool task, so
                        // their handlers run off the UI thread. The setter goes on to Save without
                        // waiting for them.
                        Messenger.Default.Send<OpenActiveSessionMessage>(new OpenActiveSessionMessage());
                        Messenger.Default.Send<SelectDefaultItemInDeviceModelMessage>(new SelectDefaultItemInDeviceModelMessage());
                    });

                    // Because of this, the file may be written before the session has been
                    // reopened.
                    Save();
                }
            }
        }

        /// <summary>
        /// Connection mode visibility selection
        /// </summary>
        public string SelectedConnectionModeVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ((Models.ApplicationSettings)this.Model).SelectedConnectionModeVisibility;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Uses the same change check. Selecting "ONLY_EXPERT_MODE" broadcasts false and
                // "ALWAYS_VISIBLE" broadcasts true, by the same rule the constructor uses.
                if (((Models.ApplicationSettings)this.Model).SelectedConnectionModeVisibility != value)
                {
                    ((Models.ApplicationSettings)this.Model).SelectedConnectionModeVisibility = value;

                    this.OnPropertyChanged("SelectedConnectionModeVisibility");

                    // Let main window know to update view
                    Messenger.Default.Send<ControlManualModeConnectionButtonVisibility>(new ControlManualModeConnectionButtonVisibility() { MessageData = this.SelectedConnectionModeVisibility != "ONLY_EXPERT_MODE" });

                    Save();
                }
            }
        }


        /// <summary>
        /// Collection with Language options
        /// </summary>
        public ObservableCollection<LanguageItem> Languages
        {
            // Replacing the whole collection raises a change so bindings pick up the new instance.
            // Items added to it are reported by the ObservableCollection itself.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.languages; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.languages = value;
                this.OnPropertyChanged("Languages");
            }
        }


        /// <summary>
        /// Collection with Mode options
        /// </summary>
        public ObservableCollection<ModeItem> Modes
        {
            // The Modes list is built once in the constructor; its two entries are basic and
            // expert, in that order.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.modes; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.modes = value;
                this.OnPropertyChanged("Modes");
            }
        }

        /// <summary>
        /// Collection with selection for the visibility of the manual connection settings panel
        /// </summary>
        public ObservableCollection<ConnectionModeVisibilityItem> ConnectionModeVisibilitySelection
        {
            // The list for the connection panel is built once with two entries, "ALWAYS_VISIBLE"
            // first.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.connectionModeVisibilitySelection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.connectionModeVisibilitySelection = value;
                this.OnPropertyChanged("ConnectionModeVisibilitySelection");
            }
        }


        #endregion 

        /// <summary>
        /// Save settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            // Writes the complete model to the file named by Model.Location, including window and
            // install-rights values that their own setters did not save. Nothing here catches
            // serializer errors, so they reach whichever setter called Save.
            BRALADOR.Common.XmlSerializer.Serialize(
                this.Model,
                new FileInfo(this.Model.Location),
                null);
        }
    }



    # region ======= Sub classes ===================

    /// <summary>
    /// Pairs a language code with its display name. LanguageShort holds the same codes, "Fr" and
    /// "En", that the constructor's switch compares SelectedLanguage against.
    /// </summary>
    public class LanguageItem
    {
        public string LanguageShort { get; set; }
        public string LanguageLong { get; set; }
    }


    /// <summary>
    /// ModeName is both the resource key used to fetch ModeLabel and the value compared with
    /// "MODE_SHORT_EXPERT_MODE" in SelectedMode.
    /// </summary>
    public class ModeItem
    {
        public string ModeName { get; set; }
        public string ModeLabel { get; set; }
    }


    /// <summary>
    /// ConnectionModeVisibilityName is both the resource key for the label and the string compared
    /// with "ONLY_EXPERT_MODE" when the visibility message is built.
    /// </summary>
    public class ConnectionModeVisibilityItem
    {
        public string ConnectionModeVisibilityName { get; set; }
        public string ConnectionModeVisibilityLabel { get; set; }
    }
    #endregion


}
