/*
 * Drives the device-model navigation pane. Initialize loads one device model, picks the default
 * menu whose name matches the application mode, builds the header parameter list and starts cyclic
 * reads. Setting SelectedItem fills either MenuParameters or the table view. A background task
 * then reads the user level and locking state, applies read-only and visibility rules, and reads
 * each visible parameter from the device. Visibility rules are static methods looked up by name on
 * a type resolved per device, each given a dictionary of parameters read beforehand. Header
 * parameters report changes through PropertyChanged handlers that update the diagnostics, sensor,
 * unit, locking and user-level strings, and every lookup assumes the device sits at index 0 of
 * DeviceModelViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Common.Resources;
using DeviceModel_WS_FDC;
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Interfaces;
using BRALADOR.ViewModels.Project;

namespace BRALADOR.ViewModels
{
    /// <summary>
    /// View model behind the navigation tree, the parameter grid and the header. Its shared state
    /// (current user level index, conditions type, header strings) is written both by property
    /// setters and by background tasks started from them.
    /// </summary>
    public class DeviceModelNavigationViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Initialize clears this list and adds exactly one device, and every lookup in this class
        /// reads element 0, so Initialize must run before any selection or update call.
        /// </summary>
        private ObservableCollection<DeviceModelViewModel> deviceModelViewModel;
        /// <summary>
        /// Rows of the parameter grid: the parameters and buttons of the selected menu in menu
        /// order. The read-only pass in SelectedItem relies on row i lining up with item i of the
        /// selected menu's model.
        /// </summary>
        private ObservableCollection<IMenuEntryViewModel> menuParameters;
        /// <summary>
        /// Backing field of TableViewModel, replaced with a new instance on every Initialize.
        /// </summary>
        public TableViewModel tableViewModel;
        private ObservableCollection<ParameterViewModel> selectedItems;
        private ObservableCollection<ParameterViewModel> headerParameters;
        /// <summary>
        /// Raw help text of the selected row; it may contain escaped line-break sequences that the
        /// getter expands.
        /// </summary>
        private string parameterHelpText;
        private string minMaxValue;
        private object selectedItem;
        /// <summary>
        /// Last row chosen in the grid; its setter derives help text and range text.
        /// </summary>
        private IMenuEntryViewModel selectedRow;
        /// <summary>
        /// False while a table menu is shown, true while the parameter grid is shown.
        /// </summary>
        private bool switchDataGrid;
        /// <summary>
        /// Header strings, filled by item_PropertyChanged from cyclically read header parameters.
        /// </summary>
        private string actualDiagnostics;
        private string sensor1Value;
        private string sensor2Value;
        private string sensorValueUnit;
        private string lockingState;
        private string userLevel;
        /// <summary>
        /// Raw numeric value of the access-level parameter from the last header update;
        /// VerifyVisibilityConditionsForParameter compares it with 32959.
        /// </summary>
        private uint userLevelValue;
        /// <summary>
        /// User level as the integer value of a UserLevelAccessCode member, refreshed from the
        /// device before each write-access comparison.
        /// </summary>
        private int currentUserLevelIndex;
        /// <summary>
        /// Type resolved in Initialize from a resource prefix plus the device's internal name;
        /// Type.GetType yields null when no such type is loaded. It is used as a dynamic receiver
        /// for the visibility-rule lookup.
        /// </summary>
        private object conditions;
        /// <summary>
        /// Lock flags set by IsDeviceLocked; IsParameterReadonly checks the hardware and SIL flags
        /// before anything else.
        /// </summary>
        private bool isHwLocked;
        private bool isSwLocked;
        private bool isSilLocked;
        #endregion

        #region Constructor

        /// <summary>
        /// Starts with the grid hidden and no device. MenuParameters and TableViewModel are created
        /// only by Initialize, which is why Initialize has to precede any selection.
        /// </summary>
        public DeviceModelNavigationViewModel()
        {
            switchDataGrid = false;
            Name = "Device Model";
            DeviceModelViewModel = new ObservableCollection<DeviceModelViewModel>();

            // Both commands wrap private handlers; the lost-focus command has no setter, so it
            // cannot be replaced after construction.
            SelectedItemDoubleClickedCommand = new ActionCommand(SelectedItemDoubleClicked);
            LostFocusCommand = new ActionCommand(OnLostFocus);
            // The messenger delivers SelectDefaultItemInDeviceModelMessage here to reselect the
            // current mode's default menu.
            Messenger.Default.Register<SelectDefaultItemInDeviceModelMessage>(this,OnSelectDefaultItemInDeviceModelMessage);
            Messenger.Default.Register<WriteDiagnosticSettingBit>(this, OnWriteDiagnosticSettingBit);
        }

        #endregion

        #region Bindings

        public bool SwitchDataGrid
        {
            get => switchDataGrid;
            set
            {
                switchDataGrid = value;
                OnPropertyChanged(nameof(SwitchDataGrid));
            }
        }
        public string Name { get; set; }

        public object SelectedItem
        {
            get => selectedItem;
            set
            {
                // Every selection first tells listeners whether expert-mode controls should show:
                // they are visible in any mode other than the end-user mode.
                string mode = ViewModelProvider.GetInstance<MainWindowViewModel>().ApplicationSettingsViewModel.SelectedMode;
                bool visible = mode != Resources.modeEndUser;
                Messenger.Default.Send(new ControlExpertModeVisibility { MessageData = visible });

                selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));

                // Selecting the device root clears the grid, help text and range and starts no
                // device reads.
                if (SelectedItem is DeviceModelViewModel)
                {
                    MenuParameters.Clear();
                    ParameterHelpText = "";
                    MinMaxValue = "";
                }
                else if (SelectedItem is MenuViewModel)
                {
                    var selectedMenu = (MenuViewModel)SelectedItem;
                    SwitchDataGrid = false;
                    // A menu with at least one table entry is shown in the table view; a menu
                    // without any goes into the parameter grid instead.
                    var hasTableEntries = selectedMenu.MenuEntries.FirstOrDefault(item => item.GetType() == typeof(TableEntryViewModel));
                    if (hasTableEntries != null)
                    {
                        // Dispatcher.Invoke runs the change on the UI thread and blocks until it
                        // has finished; the null-conditional skips it when the application has no
                        // dispatcher.
                        System.Windows.Application.Current.Dispatcher?.Invoke(delegate { TableViewModel.TableEntries.Clear(); });
                        ParameterHelpText = "";
                        MinMaxValue = "";
                        // UpdateTableEntries reads two device bitmaps and adds one table row per
                        // table entry of the menu.
                        UpdateTableEntries(selectedMenu);
                    }
                    else
                    {
                        // Grid mode: the communication indicator is switched on here and off again
                        // at the end of the background task.
                        SwitchDataGrid = true;
                        Messenger.Default.Send(new CommunicationStatusMessage { MessageData = true });
                        Messenger.Default.Send(new StatusBarNotificationMessage { MessageData = Resources.msgReadingMenu });
                        System.Windows.Application.Current.Dispatcher?.Invoke(delegate { MenuParameters.Clear(); });
                        for (int i = 0; i < selectedMenu.MenuEntries.Count; i++)
                        {
                            IMenuEntryViewModel item = selectedMenu.MenuEntries[i];
                            if (item is ParameterViewModel)
                            {
                                var param = (ParameterViewModel)item;
                                // Values are cleared and rows locked so that, until the background
                                // task has read the device and applied access rules, the grid
                                // shows no earlier value and allows no edits.
                                param.Value = null;
                                param.IsReadOnly = true;
                                System.Windows.Application.Current.Dispatcher?.Invoke(delegate
                                {
                                    MenuParameters.Add(param);
                                });
                            }
                            // Buttons are added as rows as well; entry types other than parameters
                            // and buttons never reach the grid.
                            if (item is ButtonViewModel)
                            {
                                var button = (ButtonViewModel)item;
                                System.Windows.Application.Current.Dispatcher?.Invoke(delegate
                                {
                                    MenuParameters.Add(button);
                                });
                            }
                        }
                    }
                    // Device reads run in a task, so the setter returns before values, read-only
                    // flags and visibility have been applied.
                    Task.Factory.StartNew(() =>
                    {
                        // Both calls read from the device; IsDeviceLocked also sets the three lock
                        // flags that IsParameterReadonly consults.
                        currentUserLevelIndex = GetUserLevelIndex();
                        bool isLocked = IsDeviceLocked();
                        ParameterHelpText = "";
                        MinMaxValue = "";
                        selectedMenu.IsExpanded = true;



                        if (hasTableEntries != null)
                        {
                            // Column 1 follows the diagnostic-behaviour write level and column 2
                            // the status-signal write level; a locked device makes both columns
                            // read-only.
                            for (int i = 0; i < TableViewModel.TableEntries.Count; i++)
                            {
                                var item = TableViewModel.TableEntries[i];
                                if (item != null)
                                {
                                    if (isLocked)
                                    {
                                        item.IsColumnValue1ReadOnly = true;
                                        item.IsColumnValue2ReadOnly = true;
                                    }
                                    else
                                    {
                                        // A column is editable only when its write level is not
                                        // Always and its numeric value is at most the current user
                                        // level index, as for grid parameters; for example level 3
                                        // against index 3 is editable, while level 4 against
                                        // index 3 stays read-only.
                                        var accessLevel = item.DiagnosticBehaviourSetting.AccessLevels.Find(x => x.Name.Equals("Write")).Value;
                                        if (accessLevel == UserLevelAccessCode.Always)
                                            item.IsColumnValue1ReadOnly = true;
                                        else
                                        {
                                            if ((int)accessLevel <= currentUserLevelIndex)
                                                item.IsColumnValue1ReadOnly = false;
                                            else
                                                item.IsColumnValue1ReadOnly = true;
                                        }

                                        accessLevel = item.StatusSignalSetting.AccessLevels.Find(x => x.Name.Equals("Write")).Value;
                                        if (accessLevel == UserLevelAccessCode.Always)
                                            item.IsColumnValue2ReadOnly = true;
                                        else if ((int)accessLevel <= currentUserLevelIndex)
                                            item.IsColumnValue2ReadOnly = false;
                                        else
                                            item.IsColumnValue2ReadOnly = true;
                                    }

                                    // Currently marks both columns visible for every entry.
                                    VerifyVisibilityConditionsForDiagnosticSetting(item);
                                }
                            }
                        }
                        else
                        {
                            // Hands the grid's entries to the communication for the cyclic menu read.
                            Messenger.Default.Send(new UpdateMenuParamCyclicListMessage { MessageData = MenuParameters });

                            // Reads every parameter the menu's visibility rules depend on, keyed
                            // by name; Dictionary.Add throws if the same name is listed twice.
                            var usedParams = new Dictionary<string, ParameterViewModel>();
                            foreach (var parameter in selectedMenu.UsedParameters)
                            {
                                ParameterViewModel usedParam = DeviceModelViewModel[0].GetParameterViewModel(parameter.Name);
                                ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(usedParam);
                                usedParams.Add(parameter.Name, usedParam);
                            }

                            for (int i = 0; i < MenuParameters.Count; i++)
                            {
                                if (MenuParameters[i] is ParameterViewModel param)
                                {
                                    // Entries flagged read-only in the menu model stay read-only
                                    // whatever the user level; the model's item is the reference
                                    // to this parameter in the selected menu.
                                    if (selectedMenu.Model.Items.First(entry => entry.Name == param.UniqueName).IsReadOnlyInMenu)
                                        param.IsReadOnly = true;
                                    else
                                        param.IsReadOnly = IsParameterReadonly(param, currentUserLevelIndex, isLocked);

                                    // The written flag is reset before the read and IsChanged
                                    // after it, so the value just loaded from the device starts
                                    // out unchanged.
                                    param.WasValueWrittenToDevice = false;
                                    bool isVisible = VerifyVisibilityConditionsForParameter(param, usedParams);
                                    param.IsVisible = isVisible;
                                    // Only parameters that pass their visibility rule are read
                                    // from the device.
                                    if (isVisible)
                                        ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(param);
                                    param.IsChanged = false;
                                }
                                if (MenuParameters[i] is ButtonViewModel button)
                                {
                                    bool isVisible = VerifyVisibilityConditionsForButton(button, usedParams);
                                    button.IsVisible = isVisible;
                                }
                            }

                            // Selecting the first row fills help text and range text for it.
                            if (MenuParameters.Count > 0)
                                SelectedRow = MenuParameters[0];

                            // Passing true refreshes the device's unit parameters first, then each
                            // row's unit is recomputed and the header unit updated.
                            UpdateUnitInMenu(true);
                            UpdateUnitInHeader();
                        }
                        Messenger.Default.Send<CommunicationStatusMessage>(new CommunicationStatusMessage { MessageData = false });
                    });
                }
            }
        }

        /// <summary>
        /// Setting a row updates help and range text; selecting a button leaves both texts as they
        /// were.
        /// </summary>
        public IMenuEntryViewModel SelectedRow
        {
            get => selectedRow;
            set
            {
                selectedRow = value;
                OnPropertyChanged(nameof(SelectedRow));

                if (selectedRow is ParameterViewModel)
                {
                    var row = (ParameterViewModel)selectedRow;
                    ParameterHelpText = row.HelpText;
                    // The range is shown only for writable rows of the listed types; read-only
                    // rows and other types clear it.
                    if (!row.IsReadOnly && row.Minimum != null && (row.Type == ParameterType.Bit || row.Type == ParameterType.Hex || row.Type == ParameterType.Label || row.Type == ParameterType.Unit || row.Type == ParameterType.Float || row.Type == ParameterType.Date || row.Type == ParameterType.Integer || row.Type == ParameterType.Fingerprint || row.Type == ParameterType.Bool || row.Type == ParameterType.Version || row.Type == ParameterType.Enum))
                    {
                        // Constant limits are printed directly. Otherwise each limit is resolved
                        // through a selector parameter: its current value picks an enum element
                        // name, and that name picks the limit among the selection items. For
                        // example, a selector value of 2 whose enum element is named X selects the
                        // minimum item named X.
                        if (row.Minimum.Type == "Constant")
                        {
                            MinMaxValue = "Range: (" + row.Minimum.Value.ToString() + " - " + row.Maximum.Value.ToString() + ")";
                        }
                        else
                        {
                            ParameterViewModel selectorParameter = DeviceModelViewModel[0].GetParameterViewModel(row.Minimum.SelectorParameter);
                            // Requires the selector's current value to appear in its enum list and
                            // a selection item to carry that element name; First throws otherwise.
                            string enumListElement = selectorParameter.EnumList.First(x => x.EnumListValue == Convert.ToUInt32(selectorParameter.Value)).EnumListElement;
                            var minimum = row.Minimum.SelectionItems.First(x => x.Name == enumListElement).Value;
                            // The resolved limits are stored back on the row, so its Minimum and
                            // Maximum hold the limits for the current selector value.
                            row.Minimum.Value = minimum;

                            selectorParameter = DeviceModelViewModel[0].GetParameterViewModel(row.Maximum.SelectorParameter);
                            enumListElement = selectorParameter.EnumList.First(x => x.EnumListValue == Convert.ToUInt32(selectorParameter.Value)).EnumListElement;
                            var maximum = row.Maximum.SelectionItems.First(x => x.Name == enumListElement).Value;
                            row.Maximum.Value = maximum;

                            MinMaxValue = "Range: (" + minimum.ToString() + " - " + maximum.ToString() + ")";
                        }
                    }
                    else
                    {
                        MinMaxValue = "";
                    }
                }
            }
        }

        public string ParameterHelpText
        {
            // The stored text keeps literal backslash-r-backslash-n sequences; the getter turns
            // them into real line breaks, while the setter keeps the raw form.
            get => parameterHelpText?.Replace("\\r\\n", Environment.NewLine);
            set
            {
                parameterHelpText = value;
                OnPropertyChanged(nameof(ParameterHelpText));
            }
        }
        public string MinMaxValue
        {
            // Returns an empty string instead of null and collapses any triple dash to a single
            // dash.
            get => minMaxValue?.Replace("---", "-") ?? string.Empty;
            set
            {
                minMaxValue = value;
                OnPropertyChanged(nameof(MinMaxValue));
            }
        }
        public ObservableCollection<DeviceModelViewModel> DeviceModelViewModel
        {
            get => deviceModelViewModel;
            set
            {
                deviceModelViewModel = value;
                OnPropertyChanged(nameof(DeviceModelViewModel));
            }
        }
        public ObservableCollection<IMenuEntryViewModel> MenuParameters
        {
            get => menuParameters;
            set
            {
                menuParameters = value;
                OnPropertyChanged(nameof(MenuParameters));
            }
        }
        public TableViewModel TableViewModel
        {
            get => tableViewModel;
            set
            {
                tableViewModel = value;
                OnPropertyChanged(nameof(TableViewModel));
            }
        }
        public ObservableCollection<ParameterViewModel> SelectedItems
        {
            get => selectedItems;
            set
            {
                selectedItems = value;
                OnPropertyChanged(nameof(SelectedItems));
            }
        }
        public ObservableCollection<ParameterViewModel> HeaderParameters
        {
            get => headerParameters;
            set
            {
                headerParameters = value;
                OnPropertyChanged(nameof(HeaderParameters));
            }
        }
        /// <summary>
        /// Default menu chosen by name for the current mode; Initialize does not reset it, so it
        /// keeps its earlier value when no menu name matches.
        /// </summary>
        public MenuViewModel SelectedItemDefault;

        public ICommand SelectedItemDoubleClickedCommand { get; set; }

        public ICommand LostFocusCommand { get; }

        public bool IsHwLocked
        {
            get => isHwLocked;
            set
            {
                isHwLocked = value;
                OnPropertyChanged(nameof(IsHwLocked));
            }
        }

        public bool IsSwLocked
        {
            get => isSwLocked;
            set
            {
                isSwLocked = value;
                OnPropertyChanged(nameof(IsSwLocked));
            }
        }

        public bool IsSilLocked
        {
            get => isSilLocked;
            set
            {
                isSilLocked = value;
                OnPropertyChanged(nameof(IsSilLocked));
            }
        }

        public string ActualDiagnostics
        {
            get => actualDiagnostics;
            set
            {
                actualDiagnostics = value;
                OnPropertyChanged(nameof(ActualDiagnostics));
            }
        }
        public string Sensor1Value
        {
            get => sensor1Value;
            set
            {
                // A reading of three dashes is shown as a single dash; any other text is stored
                // unchanged.
                sensor1Value = value == "---" ? "-" : value;
                OnPropertyChanged(nameof(Sensor1Value));
            }
        }
        public string Sensor2Value
        {
            get => sensor2Value;
            set
            {
                sensor2Value = value == "---" ? "-" : value;
                OnPropertyChanged(nameof(Sensor2Value));
            }
        }
        public string SensorValueUnit
        {
            get => sensorValueUnit;
            set
            {
                sensorValueUnit = value;
                OnPropertyChanged(nameof(SensorValueUnit));
            }
        }
        public string LockingState
        {
            get => lockingState;
            set
            {
                lockingState = value;
                OnPropertyChanged("LockingState");
            }
        }
        public string UserLevel
        {
            get => userLevel;
            set
            {
                userLevel = value;
                OnPropertyChanged(nameof(UserLevel));
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the access-level parameter from the device before returning it, so callers see the
        /// current level rather than a cached one.
        /// </summary>
        private ParameterViewModel GetUserLevel()
        {
            ParameterViewModel userLevel = DeviceModelViewModel[0].GetParameterViewModel("RD_AccessLevel");
            ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(userLevel);
            return userLevel;
        }

        private int GetUserLevelIndex()
        {
            var userLevel = GetUserLevel();
            // Maps the raw value to its enum element name and parses that name as
            // UserLevelAccessCode. The unboxing cast requires Value to hold a ushort. If parsing
            // fails, TryParse leaves the default member, whose integer value becomes the index.
            var enumListText = userLevel.EnumList.Find(item => item.EnumListValue == (ushort)userLevel.Value).EnumListElement;
            UserLevelAccessCode userLevelAccessCode;
            Enum.TryParse(enumListText, out userLevelAccessCode);
            return (int)userLevelAccessCode;
        }

        /// <summary>
        /// Returns 0, which counts as unlocked, when the device defines no locking-state parameter;
        /// otherwise it reads the parameter and unboxes its value as a ushort.
        /// </summary>
        private ushort GetLockingState()
        {
            ParameterViewModel param = DeviceModelViewModel[0].GetParameterViewModel("WR_LockingState");
            if (param == null)
                return 0;
            ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(param);
            return (ushort)param.Value;
        }

        /// <summary>
        /// Each flag is set only on an exact match of the whole value, so 256 sets IsHwLocked
        /// alone. Any nonzero value, including one matching none of the three, still makes the
        /// device count as locked.
        /// </summary>
        private bool IsDeviceLocked()
        {
            var lockstate = GetLockingState();
            IsHwLocked = lockstate == 256;
            IsSwLocked = lockstate == 512;
            IsSilLocked = lockstate == 1024;
            if (lockstate != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Combines the parameter's named rule with one exception for the access-level parameter,
        /// then sets each enum option's visibility as a side effect. The return value covers only
        /// the parameter itself, and a parameter without a rule is always shown.
        /// </summary>
        public bool VerifyVisibilityConditionsForParameter(ParameterViewModel param, Dictionary<string, ParameterViewModel> usedParams)
        {
            bool showParameter = true;

            if (param.Visibility != null)
            {
                bool display = false;
                // The access-level parameter is hidden when the last header reading of it was
                // 32959; this check applies only when the parameter has a visibility rule.
                if (param.Name == "RD_AccessLevel" && userLevelValue == 32959)
                    display = false;
                else
                    display = true;

                bool paramVisibility = IsMenuEntryItemVisible(param.Visibility.Name, usedParams);
                showParameter = paramVisibility && display;
            }

            // Walks EnumList and finds each option's label by its value; options without labels
            // have none and are skipped.
            if (param.EnumListLabels != null && param.EnumList.Count > 0)
            {

                for (int i = 0; i < param.EnumList.Count; i++)
                {
                    var enumListItem = param.EnumList[i];
                    var item = param.EnumListLabels.FirstOrDefault(label => label.EnumListValueLabel == enumListItem.EnumListValue);
                    if (item == null)
                        continue;

                    // No rule means visible. Options restricted to Development, Manufacturing,
                    // Debug or Always are hidden, and a rule named none leaves the label's current
                    // visibility untouched. Any other rule name is evaluated against usedParams.
                    if (param.EnumList[i].Visibility is null)
                    {
                        item.IsVisible = true;
                    }
                    else
                    {

                        if (enumListItem.Visibility.VisibleForUserLevel == UserLevelAccessCode.Development ||
                            enumListItem.Visibility.VisibleForUserLevel == UserLevelAccessCode.Manufacturing ||
                            enumListItem.Visibility.VisibleForUserLevel == UserLevelAccessCode.Debug ||
                            enumListItem.Visibility.VisibleForUserLevel == UserLevelAccessCode.Always)
                        {
                            item.IsVisible = false;
                        }
                        else
                        {
                            string visibilityName = param.EnumList[i].Visibility.Name;
                            if (visibilityName != "none")
                            {
                                bool visibility = IsMenuEntryItemVisible(visibilityName, usedParams);
                                item.IsVisible = visibility;
                            }
                        }
                    }
                }
            }
            return showParameter;
        }

        private void VerifyVisibilityConditionsForDiagnosticSetting(TableEntryViewModel tableEntry)
        {
            tableEntry.IsColumnValue1Visible = true;
            tableEntry.IsColumnValue2Visible = true;
        }


        /// <summary>
        /// Hardware or SIL lock makes every parameter read-only. For devices flagged IsHmi20, a
        /// parameter is read-only when its write level exceeds the user level index or the device
        /// is locked; for example 4 against 3 is read-only, and 3 against 3 is writable. One device
        /// type also locks the user-password parameter for the Service level. Other devices allow
        /// writes only to EndUser-level parameters, and while locked only to the user-password
        /// parameter.
        /// </summary>
        private bool IsParameterReadonly(ParameterViewModel param, int userLevelIndex, bool isLocked)
        {
            if (IsHwLocked || IsSilLocked)
                return true;
            else if (DeviceModelViewModel[0].IsHmi20)
            {
                if (DeviceModelViewModel[0].DeviceInternalName.Contains("EcomaxCDis"))
                    if (param.Name == "WR_UserPassword" && UserLevel == UserLevelAccessCode.Service.ToString())
                        return true;
                    else
                        return ((int)param.WriteAccessLevel > userLevelIndex || isLocked);
                else
                    return ((int)param.WriteAccessLevel > userLevelIndex || isLocked);
            }
            else
            {
                if (param.WriteAccessLevel != UserLevelAccessCode.EndUser)
                    return true;
                else if (isLocked)
                {
                    if (param.Name == "WR_UserPassword")
                        return false;
                    else
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hides a menu whose required user level exceeds the current index; otherwise the menu's
        /// named rule is evaluated against its affected parameters, which are read fresh. Each call
        /// with a rule reads the user level from the device again, and a menu without a rule is
        /// always shown.
        /// </summary>
        public bool VerifyVisibilityConditionsForMenu(MenuViewModel menu)
        {
            var usedParams = new Dictionary<string, ParameterViewModel>();
            bool showMenu = true;
            if (menu.Visibility != null)
            {
                bool display = true;

                currentUserLevelIndex = GetUserLevelIndex();
                if ((int)menu.Visibility.VisibleForUserLevel > currentUserLevelIndex)
                    display = false;

                // Same keyed read as in SelectedItem; a duplicate name makes Add throw.
                foreach (var parameter in menu.Visibility.AffectedParameters)
                {
                    ParameterViewModel usedParam = DeviceModelViewModel[0].GetParameterViewModel(parameter.Name);
                    ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(usedParam);
                    usedParams.Add(parameter.Name, usedParam);
                }
                showMenu = IsMenuEntryItemVisible(menu.Visibility.Name, usedParams) && display;
            }
            return showMenu;
        }

        /// <summary>
        /// A button with a rule is shown only when the user level reaches its VisibleForUserLevel
        /// (compared as the menus compare it) and its named rule passes.
        /// </summary>
        private bool VerifyVisibilityConditionsForButton(ButtonViewModel button, Dictionary<string, ParameterViewModel> usedParams)
        {
            bool showButton = true;
            if (button.Visibility != null)
            {
                bool display = (int)button.Visibility.VisibleForUserLevel <= currentUserLevelIndex;
                bool paramVisibility = IsMenuEntryItemVisible(button.Visibility.Name, usedParams);
                showButton = paramVisibility && display;
            }
            return showButton;
        }

        /// <summary>
        /// A diagnostic table edit: reads the bitmap of the edited column (behaviour or status
        /// signal), sets the setting's nibble at Byte*8+Bit (in SwapNibbles order: an even position
        /// is the low nibble of its byte) and writes the bitmap back.
        /// </summary>
        private void OnWriteDiagnosticSettingBit(object message)
        {
            var argument = (WriteDiagnosticSettingBitMessageArguments)((WriteDiagnosticSettingBit)message).MessageData;
            var bitmap = DeviceModelViewModel[0].GetParameterViewModel(argument.ParameterName == "ColumnValue1" ? "DiagnosticBehaviourParameter" : "StatusSignalParameter");
            Messenger.Default.Send(new ReadSingleParameterMessage { MessageData = bitmap });

            var bytes = (byte[])((byte[])bitmap.Value).Clone();
            int position = argument.DiagnosticSetting.Byte * 8 + argument.DiagnosticSetting.Bit;
            int shift = position % 2 == 0 ? 0 : 4;
            bytes[position / 2] = (byte)((bytes[position / 2] & ~(0x0F << shift)) | ((argument.Value & 0x0F) << shift));
            bitmap.Value = bytes;
            Messenger.Default.Send(new WriteSingleParameterMessage
            {
                MessageData = new WriteSingleParameterMessageArguments { Parameter = bitmap },
                FailCallback = _ => Messenger.Default.Send(new ReadSingleParameterMessage { MessageData = bitmap })
            });
        }

        /// <summary>
        /// Splits each byte into two values, low nibble first and then high nibble, so the output
        /// is twice as long as the input. For example, 0x5A becomes 0x0A followed by 0x05.
        /// </summary>
        private List<byte> SwapNibbles(byte[] byteArray)
        {
            List<byte> output = new List<byte>();

            foreach (byte input in byteArray)
            {
                output.Add(Convert.ToByte((input & 0xF)));
                output.Add(Convert.ToByte((input & 0xF0) >> 4));
            }

            return output;
        }

        /// <summary>
        /// Looks up a static method named visibilityName on the conditions type, inherited static
        /// members included, and invokes it with the dictionary as its only argument. The dynamic
        /// result is converted to bool on return, so the method must return a bool.
        /// </summary>
        public bool IsMenuEntryItemVisible(string visibilityName, Dictionary<string, ParameterViewModel> usedParams)
        {
            dynamic menuEntryConditions = ((dynamic)conditions).GetMethod(visibilityName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            dynamic isDisplayed = menuEntryConditions.Invoke(null, new object[] { usedParams });
            return isDisplayed;
        }

        /// <summary>
        /// Each parameter row gets CurrentUnit from the source named by UnitType: a selector, a
        /// unit parameter, or a constant. Any other type gives an empty string, and buttons are
        /// skipped.
        /// </summary>
        public void UpdateUnitInMenu(bool updateValues)
        {
            if (updateValues)
                DeviceModelViewModel[0].UpdateUnitParameters();

            foreach (var menuentry in MenuParameters)
            {
                if (menuentry is ButtonViewModel)
                    continue;

                string type = ((ParameterViewModel)menuentry).UnitType;
                string unit = "";
                // The selector's current value picks an enum element name, and the selection item
                // with that name is either a literal label or the name of another parameter. That
                // parameter's current value is then looked up in its enum list, and the first
                // text's long form is used.
                if (type == "Selector")
                {
                    //Data comes from an Unit Selector that is connected to the new parameter
                    var selectorParam = DeviceModelViewModel[0].GetParameterViewModel(((ParameterViewModel)menuentry).Unit.SelectorParameter);
                    ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(selectorParam);
                    var enumEntryName = selectorParam.EnumList.FirstOrDefault(item => item.EnumListValue == Convert.ToUInt32(selectorParam.Value)).EnumListElement;
                    var selectorEntry = ((ParameterViewModel)menuentry).Unit.SelectionItems.FirstOrDefault(item => item.Name == enumEntryName);
                    if (selectorEntry.Type == "Label")
                    {
                        unit = selectorEntry.Value;
                    }
                    else
                    {
                        var unitParam = DeviceModelViewModel[0].GetParameterViewModel(selectorEntry.Value);
                        ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(unitParam);
                        // The null-conditional gives a null unit when the value has no matching
                        // enum entry.
                        unit = unitParam.EnumList.FirstOrDefault(item => item.EnumListValue == Convert.ToUInt32(unitParam.Value))?.Labels.Texts[0].LongText;
                    }
                }
                if (type == "Parameter")
                {
                    var unitParam = DeviceModelViewModel[0].GetParameterViewModel(((ParameterViewModel)menuentry).UnitParameterName);
                    ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(unitParam);
                    // Same enum lookup as the selector case, with the unit parameter named
                    // directly by the row.
                    unit = unitParam.EnumList.FirstOrDefault(item => item.EnumListValue == Convert.ToUInt32(unitParam.Value))?.Labels.Texts[0].LongText;

                }
                if (type == "Constant")
                {
                    unit = ((ParameterViewModel)menuentry).ConstantUnit;
                }
                ((ParameterViewModel)menuentry).CurrentUnit = unit;
            }
        }

        /// <summary>
        /// Uses the container-state parameter from the device's UnitParameters without a new read;
        /// SensorValueUnit stays unchanged when the device has no such parameter.
        /// </summary>
        public void UpdateUnitInHeader()
        {
            ParameterViewModel unitParameter = DeviceModelViewModel[0].UnitParameters.Find(item => item.UniqueName.Equals("WR_ContainerState"));
            if (unitParameter != null)
            {
                var enumValue = Convert.ToUInt32(unitParameter.Value);
                string containerStateUnit = unitParameter.EnumList.FirstOrDefault(item => item.EnumListValue == enumValue)?.Labels.Texts[0].LongText;
                SensorValueUnit = containerStateUnit;
            }
        }

        /// <summary>
        /// Recomputes visibility in a task. It rereads the selected menu's used parameters, updates
        /// the grid rows and reads visible parameters again, then reevaluates every menu below the
        /// root. With no menu selected, the dictionary stays empty.
        /// </summary>
        public void UpdateVisibilityConditions()
        {
            Task.Factory.StartNew(() =>
            {
                var usedParams = new Dictionary<string, ParameterViewModel>();

                if (SelectedItem is MenuViewModel selectedMenu)
                {
                    foreach (var parameter in selectedMenu.UsedParameters)
                    {
                        ParameterViewModel usedParam = DeviceModelViewModel[0].GetParameterViewModel(parameter.Name);
                        ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(usedParam);
                        usedParams.Add(parameter.Name, usedParam);
                    }
                }

                for (int i = 0; i < MenuParameters.Count; i++)
                {
                    if (MenuParameters[i] is ButtonViewModel button)
                    {
                        bool isVisible = VerifyVisibilityConditionsForButton(button, usedParams);
                        button.IsVisible = isVisible;
                    }
                    if (MenuParameters[i] is ParameterViewModel param)
                    {
                        bool isVisible = VerifyVisibilityConditionsForParameter(param, usedParams);
                        param.IsVisible = isVisible;
                        if (isVisible)
                            ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(param);
                    }
                }

                foreach (var menu in DeviceModelViewModel[0].MenuViewModels)
                {
                    // Menus directly under the device root are skipped and keep their current
                    // visibility.
                    if (menu.Parent is DeviceModelViewModel)
                        continue;

                    bool checkMenuVisibility = VerifyVisibilityConditionsForMenu(menu);
                    menu.IsVisible = checkMenuVisibility;
                }
            });
        }

        /// <summary>
        /// Rereads user level and lock state in a task, then reapplies IsParameterReadonly to every
        /// parameter row in the grid.
        /// </summary>
        public void UpdateWritabilities()
        {
            Task.Factory.StartNew(() =>
            {
                currentUserLevelIndex = GetUserLevelIndex();
                bool isLocked = IsDeviceLocked();

                for (int i = 0; i < MenuParameters.Count; i++)
                {
                    if (MenuParameters[i] is ParameterViewModel param)
                    {
                        bool readOnly = IsParameterReadonly(param, currentUserLevelIndex, isLocked);
                        param.IsReadOnly = readOnly;
                    }
                }
            });
        }

        /// <summary>
        /// Rereads every parameter row, hidden ones included, with no visibility or access checks.
        /// </summary>
        public void UpdateCurrentMenuEntryValues()
        {
            CommunicationViewModel communication = ViewModelProvider.GetInstance<CommunicationViewModel>();
            foreach (var menuEntry in MenuParameters)
            {
                if (menuEntry is ParameterViewModel param)
                    communication.ReadSingleParameter(param);
            }
        }

        /// <summary>
        /// Reads both bitmaps once, expands each into nibbles, and for every entry takes the eight
        /// nibbles starting at Byte*8 and picks the one at Bit. For example, Byte 1 with Bit 3
        /// skips eight nibbles (source bytes 0 to 3) and picks position 11, the high nibble of byte
        /// 5.
        /// </summary>
        public void UpdateTableEntries(MenuViewModel selectedMenu)
        {
            ParameterViewModel diagnosticBehaviour = DeviceModelViewModel[0].GetParameterViewModel("DiagnosticBehaviourParameter");
            ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(diagnosticBehaviour);
            ParameterViewModel statusSignal = DeviceModelViewModel[0].GetParameterViewModel("StatusSignalParameter");
            ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(statusSignal);

            for (int i = 0; i < selectedMenu.MenuEntries.Count; i++)
            {
                if (selectedMenu.MenuEntries[i] is TableEntryViewModel item)
                {
                    // Both parameter values must hold byte arrays; a group shorter than Bit+1
                    // nibbles makes the index access throw.
                    byte[] diagnosticBytes = (byte[])diagnosticBehaviour.Value;
                    byte[] statusBytes = (byte[])statusSignal.Value;

                    byte diagnosticByte = item.DiagnosticBehaviourSetting.Byte;
                    byte diagnosticBit = item.DiagnosticBehaviourSetting.Bit;
                    List<byte> diagnosticValues = SwapNibbles(diagnosticBytes).Skip(diagnosticByte * 8).Take(8).ToList();

                    byte statusByte = item.StatusSignalSetting.Byte;
                    byte statusBit = item.StatusSignalSetting.Bit;
                    List<byte> statusValues = SwapNibbles(statusBytes).Skip(statusByte * 8).Take(8).ToList();

                    item.ColumnValue1 = diagnosticValues[diagnosticBit];
                    item.ColumnValue2 = statusValues[statusBit];
                    // Rows are added on the UI thread after their column values are set.
                    System.Windows.Application.Current.Dispatcher?.Invoke(delegate { TableViewModel.TableEntries.Add(item); });
                }
            }
        }

        /// <summary>
        /// Creates a fresh header list and subscribes to its changes before adding items, so every
        /// added parameter gets a PropertyChanged handler. Diagnostic code and access level are
        /// always added, while the sensor values are added only when the device defines them.
        /// </summary>
        private void InitHeader()
        {
            HeaderParameters = new ObservableCollection<ParameterViewModel>();
            headerParameters.CollectionChanged += HeaderParametersOnCollectionChanged;
            ParameterViewModel actualDiagnostic = DeviceModelViewModel[0].GetParameterViewModel("RD_DiagnosticCode");
            headerParameters.Add(actualDiagnostic);
            ParameterViewModel sensorValue1 = DeviceModelViewModel[0].GetParameterViewModel("RD_SensorValue1");
            if (sensorValue1 != null)
                headerParameters.Add(sensorValue1);
            ParameterViewModel sensorValue2 = DeviceModelViewModel[0].GetParameterViewModel("RD_SensorValue2");
            if (sensorValue2 != null)
                headerParameters.Add(sensorValue2);
            ParameterViewModel sensorValueUnit = DeviceModelViewModel[0].GetParameterViewModel("RD_AccessLevel");
            headerParameters.Add(sensorValueUnit);
        }

        /// <summary>
        /// Order matters here: the device is added and the conditions type resolved before
        /// InitHeader and selection, because both index DeviceModelViewModel[0] and the visibility
        /// rules need the conditions type.
        /// </summary>
        public void Initialize(DeviceModelViewModel deviceModel)
        {
            DeviceModelViewModel.Clear();
            MenuParameters = new ObservableCollection<IMenuEntryViewModel>();
            TableViewModel = new TableViewModel();
            ParameterHelpText = "";
            MinMaxValue = "";

            string mode = ViewModelProvider.GetInstance<MainWindowViewModel>().ApplicationSettingsViewModel.SelectedMode;
            // Menus are matched on one of two fixed name fragments chosen by whether the mode is
            // the end-user mode.
            string modeTxt = mode == Resources.modeEndUser ? "controlpanel" : "processexpert";

            foreach (var item in deviceModel.Children)
            {
                if (!(item is MenuViewModel))
                    continue;
                var menu = (MenuViewModel)item;
                // The default menu is one whose lower-cased name contains the mode text. If
                // several match, the last one wins, and its first entry becomes the selected row
                // before the menu itself is selected.
                if (menu.Name.ToLower().Contains(modeTxt))
                {
                    SelectedItemDefault = menu;
                    SelectedRow = SelectedItemDefault.MenuEntries[0];
                }
            }
            DeviceModelViewModel.Add(deviceModel);
            conditions = Type.GetType(Resources.conditionsClassName + deviceModel.DeviceInternalName);
            deviceModel.UpdateUnitParameters();

            InitHeader();
            // Assigning SelectedItem runs the full selection logic and starts the background read
            // of the default menu.
            SelectedItem = SelectedItemDefault;
            if (SelectedItem != null)
                ((MenuViewModel)SelectedItem).IsSelected = true;
            // Visibility is evaluated in a second task that can run alongside the selection task.
            UpdateVisibilityConditions();
            // For any interface type other than Resources.cdiTypeStr, the header list is
            // registered for cyclic reading first. Cyclic header reads and cyclic menu reads are
            // then started in that order.
            if (ViewModelProvider.GetInstance<CommunicationViewModel>().CommInterface.Type != Resources.cdiTypeStr)
            {
                var startReadHeader = new ParameterMessage
                {
                    Command = WatsonCommands.ReadCyclically,
                    MessageData = true
                };
                Messenger.Default.Send(new UpdateParamCyclicListMessage { MessageData = headerParameters });
                Messenger.Default.Send(startReadHeader);
                var startReadParamList = new ParameterMessage
                {
                    Command = WatsonCommands.ReadMenuCyclically,
                    MessageData = true
                };
                Messenger.Default.Send(startReadParamList);
            }
        }

        /// <summary>
        /// Keeps one subscription per header item: removed items are unsubscribed and added items
        /// subscribed. The foreach cast requires every item to implement INotifyPropertyChanged.
        /// </summary>
        private void HeaderParametersOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                    item.PropertyChanged -= item_PropertyChanged;
            }

            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged item in e.NewItems)
                    item.PropertyChanged += item_PropertyChanged;
            }
        }

        /// <summary>
        /// Reacts to any property change of a header parameter, not only its value, and ignores
        /// changes while Value is null. Each known unique name updates one header string.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The null check covers only a null sender; the direct cast requires the sender to be
            // a ParameterViewModel.
            ParameterViewModel param = (ParameterViewModel)sender;
            if (param == null)
                return;

            if (param.Value == null) return;

            if (param.UniqueName == "RD_DiagnosticCode")
                ActualDiagnostics = param.EnumListLabels.ToList().Find(item => item.EnumListValueLabel == Convert.ToUInt32(param.Value))?.EnumListElementLabel;
            if (param.UniqueName == "RD_SensorValue1")
                Sensor1Value = string.Format("{0}", param.Value);
            if (param.UniqueName == "RD_SensorValue2")
                Sensor2Value = string.Format("{0}", param.Value);
            if (param.UniqueName == "WR_ContainerState")
                SensorValueUnit = param.EnumListLabels.ToList().Find(item => item.EnumListValueLabel == Convert.ToUInt32(param.Value))?.EnumListElementLabel;
            if (param.UniqueName == "WR_LockingState")
                LockingState = param.EnumListLabels.FirstOrDefault(item => item.EnumListValueLabel == Convert.ToUInt32(param.Value))?.EnumListElementLabel;
            if (param.UniqueName == "RD_AccessLevel")
            {
                UserLevel = param.EnumListLabels.FirstOrDefault(item => item.EnumListValueLabel == Convert.ToUInt32(param.Value))?.EnumListElementLabel;
                // The raw value is kept for the visibility exception on the access-level
                // parameter.
                userLevelValue = Convert.ToUInt32(param.Value);
            }
        }

        #endregion

        #region Command Handlers
        /// <summary>
        /// Acts only when the device root is selected: it collapses the tree and clears the grid.
        /// On a menu, a double-click does nothing.
        /// </summary>
        public void SelectedItemDoubleClicked(object param)
        {
            if (param == null || SelectedItem == null)
                return;

            if (SelectedItem is DeviceModelViewModel)
            {
                ((DeviceModelViewModel)SelectedItem).IsExpanded = false;
                MenuParameters.Clear();
                ParameterHelpText = "";
                MinMaxValue = "";
            }
        }

        /// <summary>
        /// When the grid loses focus, row selection and change markers are cleared on every
        /// parameter row; buttons are left alone.
        /// </summary>
        private void OnLostFocus(object value)
        {
            foreach (IMenuEntryViewModel param in MenuParameters)
            {
                if (param is ParameterViewModel)
                {
                    ((ParameterViewModel)param).IsRowSelected = false;
                    ((ParameterViewModel)param).IsChanged = false;
                }
            }
        }

        /// <summary>
        /// Reselects the current mode's default menu as Initialize does, but stops at the first
        /// match and returns early when no device is loaded.
        /// </summary>
        private void OnSelectDefaultItemInDeviceModelMessage(object value)
        {
            string mode = ViewModelProvider.GetInstance<MainWindowViewModel>().ApplicationSettingsViewModel.SelectedMode;
            string modeTxt =
                mode == Resources.modeEndUser  ? "controlpanel" : "processexpert";

            if (DeviceModelViewModel.Count <= 0)
                return;

            foreach (var item in DeviceModelViewModel[0].Children)
            {
                if (!(item is MenuViewModel))
                    continue;
                var menu = (MenuViewModel)item;
                if (menu.Name.ToLower().Contains(modeTxt))
                {
                    SelectedItemDefault = menu;
                    SelectedRow = SelectedItemDefault.MenuEntries[0];
                    // SelectedRow is set before SelectedItem; in grid mode the selection's
                    // background task later selects the first row again.
                    SelectedItem = SelectedItemDefault;
                    break;
                }
            }
            // The cast requires the current selection to be a menu.
            if (SelectedItem != null)
                ((MenuViewModel)SelectedItem).IsSelected = true;
        }
        #endregion
    }
}
