/*
 * Builds one level of the device menu tree from a deserialized Menu model and recurses into its
 * submenus, so constructing the root view model builds the whole tree. A menu holding any
 * DiagnosticSetting item becomes a table, and every one of its items turns into a
 * TableEntryViewModel with headers taken from the application resources. Otherwise each item
 * becomes one of three things: a shared ParameterViewModel looked up by name, a nested
 * MenuViewModel added both as an entry and as a tree child, or a ButtonViewModel. Most properties
 * read and write straight through to the model and raise change notifications.
 */
using BRALADOR.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Interfaces;
using DeviceModel_WS_FDC;
using System.Resources;
using System.Windows.Input;

namespace BRALADOR.ViewModels.Project
{
    /// <summary>
    /// view model for menu items
    /// </summary>
    public class MenuViewModel : TreeViewItemViewModelBase<Menu>, IMenuEntryViewModel
    {
        /// <summary>
        /// name of the item
        /// used as the display name in the treeview
        /// </summary>
        public string Name { get { return this.Model.Name; } set { this.Model.Name = value; OnPropertyChanged(nameof(this.Name)); } }

        /// <summary>
        /// level indicating menu depth
        /// </summary>
        public short Level { get { return this.Model.Level; } set { this.Model.Level = value; OnPropertyChanged(nameof(this.Level)); } }

        /// <summary>
        /// name of the root menu
        /// </summary>
        public string RootMenuName { get { return this.Model.RootMenuName; } set { this.Model.RootMenuName = value; OnPropertyChanged(nameof(this.RootMenuName)); } }

        /// <summary>
        /// name of the parent menu
        /// </summary>
        public string ParentMenuName { get { return this.Model.ParentMenuName; } set { this.Model.ParentMenuName = value; OnPropertyChanged(nameof(this.ParentMenuName)); } }

        /// <summary>
        /// label of the item
        /// </summary>
        public string Label
        {
            get
            {
                // Matches the model's text by the UI culture's two-letter language name, e.g. "en"
                // under en-US. No match yields an empty label rather than null.
                DeviceModel_WS_FDC.Text text = this.Model.Labels.Texts.FirstOrDefault(x => x.LanguageCode.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));
                return text == null ? "" : text.LongText;
            }
        }

        /// <summary>
        /// list of relative menu entries, e.g. buttons, parameters, child menus
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private ObservableCollection<IMenuEntryViewModel> _menuEntries;
        /// <summary>
        /// Holds every displayed entry in model order. Unlike Children, it also includes
        /// parameters, buttons and table rows.
        /// </summary>
        public ObservableCollection<IMenuEntryViewModel> MenuEntries
        {
            get { return this._menuEntries; }
            set { this._menuEntries = value; }
        }

        /// <summary>
        /// visibility indicator of the menu
        /// </summary>
        public Visibility Visibility { get { return this.Model.Visibility; } set { this.Model.Visibility = value; OnPropertyChanged(nameof(this.Visibility)); } }

        /// <summary>
        /// list of used parameter names in the menu entries
        /// </summary>
        public List<AffectedParameter> UsedParameters { get { return this.Model.UsedParameters; } set { this.Model.UsedParameters = value; OnPropertyChanged(nameof(this.UsedParameters)); } }

        /// <summary>
        /// command to trigger actions when the item is double clicked
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private ICommand _selectedItemDoubleClickedCommand;
        public ICommand SelectedItemDoubleClickedCommand { get { return this._selectedItemDoubleClickedCommand; } set { this._selectedItemDoubleClickedCommand = value; } }

        /// <summary>
        /// default constructor
        /// </summary>
        public MenuViewModel() : base(null)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="menu">deserialized model to link</param>
        /// <param name="parent">parent item. null if root item</param>
        /// <param name="parameterSet">collection of IXCP parameter in the idle mode</param>
        public MenuViewModel(DeviceModel_WS_FDC.Menu menu, ITreeViewItemViewModel parent, List<ParameterViewModel> parameterSet) : base(parent)
        {
            // The model must be assigned first, since the property wrappers and the loops below
            // read it.
            this.Model = menu;
            this.MenuEntries = new ObservableCollection<IMenuEntryViewModel>();

            // Both headers are resolved once per menu and shared by all of its table rows. Their
            // keys are the same strings TableEntryViewModel uses to tell which column changed.
            string ColumnHeader1 = GetStringFromResources("braladorTable_Header_Value");
            string ColumnHeader2 = GetStringFromResources("braladorTable_Header_Flag");
            // The check compares exact runtime types, and a single DiagnosticSetting item switches
            // the whole menu into table mode, whose rows are its diagnostic settings.
            DeviceModel_WS_FDC.Item diagElement = this.Model.Items.FirstOrDefault(item => item.GetType() == typeof(DeviceModel_WS_FDC.DiagnosticSetting));
            if (diagElement != null)
            {
                foreach (DeviceModel_WS_FDC.Item item in this.Model.Items.OfType<DeviceModel_WS_FDC.DiagnosticSetting>())
                {
                    // Each row gets an empty name, and its TableHeader is the item's label in the
                    // current UI language. The object initializer runs after the row's own
                    // constructor has built its value labels.
                    MenuEntries.Add(new TableEntryViewModel("", (DeviceModel_WS_FDC.DiagnosticSetting)item)
                    {
                        TableHeader = ((DeviceModel_WS_FDC.DiagnosticSetting)item).Labels.Texts.FirstOrDefault(x => x.LanguageCode == System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)?.LongText,
                        ColumnHeader1 = ColumnHeader1,
                        ColumnHeader2 = ColumnHeader2
                    });

                }
            }
            else
            {
                foreach (DeviceModel_WS_FDC.Item menuEntry in this.Model.Items)
                {
                    // The three type checks are independent ifs, so an item that matches none of
                    // them is skipped and adds no entry.
                    if (menuEntry is DeviceModel_WS_FDC.ParameterReference)
                    {
                        // Matches the item's Name against UniqueName, and List.Find returns the
                        // first match. The same ParameterViewModel instance can therefore appear
                        // in several menus, and an unknown name adds nothing.
                        ParameterViewModel parameter = parameterSet.Find(item => item.UniqueName == menuEntry.Name);
                        if (parameter != null)
                        {
                            this.MenuEntries.Add(parameter);

                        }
                    }
                    if (menuEntry is DeviceModel_WS_FDC.Menu)
                    {
                        // Recursion: the child receives this menu as its parent and the same
                        // parameterSet, and builds its whole subtree before it is added here.
                        MenuViewModel newMenu = new MenuViewModel((DeviceModel_WS_FDC.Menu)menuEntry, this, parameterSet);
                        this.MenuEntries.Add(newMenu);
                        // Only submenus go into Children, so the tree view shows menus while
                        // MenuEntries lists everything.
                        this.Children.Add(newMenu);
                    }
                    if (menuEntry is DeviceModel_WS_FDC.Button)
                    {
                        this.MenuEntries.Add(new ButtonViewModel((DeviceModel_WS_FDC.Button)menuEntry, this));
                    }
                }
            }
            // Assigned after the entries are built; the handler it points to does nothing.
            this.SelectedItemDoubleClickedCommand = new ActionCommand(SelectedItemDoubleClicked);
        }

        private string GetStringFromResources(string resourceKey)
        {
            // Runs before every lookup, and the lookup below then uses the thread's UI culture as
            // it stands after this call.
            CultureHandler.UpdateDefinedCulture(false);

            // A new ResourceManager is created on every call and reads the Resources table
            // embedded in this view model's assembly. GetString returns null for a key that is not
            // present.
            var rm = new ResourceManager("BRALADOR.Properties.Resources", GetType().Assembly);
            return rm.GetString(resourceKey, System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// empty method to trigger actions when the item is double clicked
        /// </summary>
        /// <param name="param"></param>
        public void SelectedItemDoubleClicked(object param)
        {

        }
    }
}
