/*
 * Represents one diagnostic setting as a two-column table row. The first column holds the
 * diagnostic behaviour item and the second holds the status signal item, and each has a list of
 * value labels in the current UI language that the constructor builds once. The creator fills in
 * the headers afterwards through the notifying properties. When the view runs
 * SelectedItemChangedCommand with a column key, the row converts that column's value to a byte and
 * publishes a WriteDiagnosticSettingBit message through the default messenger. Whichever receiver
 * handles that message does the actual write.
 */
using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;

namespace BRALADOR.ViewModels.Project
{
    /// <summary>
    /// view model for the menu table entries
    /// </summary>
    public class TableEntryViewModel : ViewModelBase, IMenuEntryViewModel
    {

        /// <summary>
        /// short name of the item
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string _name;
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// diagnostic behaviour item
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private DeviceModel_WS_FDC.DiagnosticStatusItem _diagnosticBehaviourSetting;
        public DeviceModel_WS_FDC.DiagnosticStatusItem DiagnosticBehaviourSetting
        {
            get { return this._diagnosticBehaviourSetting; }
            set { this._diagnosticBehaviourSetting = value; }
        }

        /// <summary>
        /// diagnostic status signal item
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private DeviceModel_WS_FDC.DiagnosticStatusItem _statusSignalSetting;
        public DeviceModel_WS_FDC.DiagnosticStatusItem StatusSignalSetting
        {
            get { return this._statusSignalSetting; }
            set { this._statusSignalSetting = value; }
        }

        /// <summary>
        /// table entry header
        /// </summary>
        private string tableHeader;
        /// <summary>
        /// Headers raise PropertyChanged, so values assigned in an object initializer after
        /// construction still reach the view.
        /// </summary>
        public string TableHeader { get { return this.tableHeader; } set { this.tableHeader = value; OnPropertyChanged(nameof(this.TableHeader)); } }

        /// <summary>
        /// first column entry header
        /// </summary>
        private string columnHeader1;
        public string ColumnHeader1 { get { return this.columnHeader1; } set { this.columnHeader1 = value; OnPropertyChanged(nameof(this.ColumnHeader1)); } }

        /// <summary>
        /// second column entry header
        /// </summary>
        private string columnHeader2;
        public string ColumnHeader2 { get { return this.columnHeader2; } set { this.columnHeader2 = value; OnPropertyChanged(nameof(this.ColumnHeader2)); } }

        /// <summary>
        /// first column value
        /// </summary>
        private object columnValue1;
        /// <summary>
        /// Holds whatever the bound control puts there; this class only reads it when converting it
        /// to a byte for the write message.
        /// </summary>
        public object ColumnValue1 { get { return this.columnValue1; } set { this.columnValue1 = value; OnPropertyChanged(nameof(this.ColumnValue1)); } }

        /// <summary>
        /// visibility indicator of the first column
        /// used for checkboxex only
        /// </summary>
        private bool isColumnValue1Visible;
        public bool IsColumnValue1Visible { get { return this.isColumnValue1Visible; } set { this.isColumnValue1Visible = value; OnPropertyChanged(nameof(this.IsColumnValue1Visible)); } }

        /// <summary>
        /// indicates if the value of the first column is editable or not
        /// </summary>
        private bool isColumnValue1ReadOnly;
        public bool IsColumnValue1ReadOnly { get { return this.isColumnValue1ReadOnly; } set { this.isColumnValue1ReadOnly = value; OnPropertyChanged(nameof(this.IsColumnValue1ReadOnly)); } }

        /// <summary>
        /// second column value
        /// </summary>
        private object columnValue2;
        public object ColumnValue2 { get { return this.columnValue2; } set { this.columnValue2 = value; OnPropertyChanged(nameof(this.ColumnValue2)); } }

        /// <summary>
        /// visibility indicator of the second column
        /// used for checkboxex only
        /// </summary>
        private bool isColumnValue2Visible;
        public bool IsColumnValue2Visible { get { return this.isColumnValue2Visible; } set { this.isColumnValue2Visible = value; OnPropertyChanged(nameof(this.IsColumnValue2Visible)); } }

        /// <summary>
        /// indicates if the value of the second column is editable or not
        /// </summary>
        private bool isColumnValue2ReadOnly;
        public bool IsColumnValue2ReadOnly { get { return this.isColumnValue2ReadOnly; } set { this.isColumnValue2ReadOnly = value; OnPropertyChanged(nameof(this.IsColumnValue2ReadOnly)); } }

        /// <summary>
        /// enum or range labels for the first column
        /// </summary>
        private List<EnumListItemLabels> enumListLabels1;
        public List<EnumListItemLabels> EnumListLabels1 { get { return this.enumListLabels1; } set { this.enumListLabels1 = value; OnPropertyChanged(nameof(this.EnumListLabels1)); } }

        /// <summary>
        /// enum or range labels for the second column
        /// </summary>
        private List<EnumListItemLabels> enumListLabels2;
        public List<EnumListItemLabels> EnumListLabels2 { get { return this.enumListLabels2; } set { this.enumListLabels2 = value; OnPropertyChanged(nameof(this.EnumListLabels2)); } }

        /// <summary>
        /// command to trigger actions when an item is selected in the table
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private ICommand _selectedItemChangedCommand;
        public ICommand SelectedItemChangedCommand { get { return this._selectedItemChangedCommand; } set { this._selectedItemChangedCommand = value; } }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="name">Name of the item</param>
        /// <param name="diagnosticSetting">associated diagnostic item from deserialized model</param>
        public TableEntryViewModel(string name, DeviceModel_WS_FDC.DiagnosticSetting diagnosticSetting)
        {
            // Every invocation of the command is routed to OnSelectedItemChangedCommand, with the
            // command parameter passed through as data.
            this.SelectedItemChangedCommand = new ActionCommand(OnSelectedItemChangedCommand);

            // Stored without change notification; MenuViewModel passes an empty string here.
            this.Name = name;
            // Both column items are kept so the write message can carry the matching
            // DiagnosticStatusItem. diagnosticSetting and both of its items must be non-null,
            // because the loops below read their EnumList directly.
            this.DiagnosticBehaviourSetting = diagnosticSetting.DiagnosticBehaviour;
            this.StatusSignalSetting = diagnosticSetting.StatusSignal;

            // Labels for column one come from the behaviour item's enum list, kept in list order.
            this.EnumListLabels1 = new List<EnumListItemLabels>();
            foreach (DeviceModel_WS_FDC.EnumListItem enumListItem in diagnosticSetting.DiagnosticBehaviour.EnumList)
            {
                // Entries with no Labels are skipped, so this list can hold fewer entries than
                // EnumList.
                if (enumListItem.Labels == null)
                {
                    continue;
                }
                EnumListItemLabels elem = new EnumListItemLabels();
                // Picks the first text whose language code equals the UI culture's two-letter
                // name, e.g. "de" under de-DE. If none matches, the element label is null while
                // the value label is still set.
                elem.EnumListElementLabel = enumListItem.Labels.Texts.FirstOrDefault(x => x.LanguageCode.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))?.LongText;
                elem.EnumListValueLabel = enumListItem.EnumListValue;
                EnumListLabels1.Add(elem);
            }


            // Column two is built the same way, from the status signal item's enum list.
            this.EnumListLabels2 = new List<EnumListItemLabels>();
            foreach (DeviceModel_WS_FDC.EnumListItem enumListItem in diagnosticSetting.StatusSignal.EnumList)
            {
                if (enumListItem.Labels == null)
                {
                    continue;
                }
                EnumListItemLabels elem = new EnumListItemLabels();
                elem.EnumListElementLabel = enumListItem.Labels.Texts.FirstOrDefault(x => x.LanguageCode.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))?.LongText;
                elem.EnumListValueLabel = enumListItem.EnumListValue;
                EnumListLabels2.Add(elem);
            }
        }

        /// <summary>
        /// if item is selected in the table, send a message to write the befitting settings
        /// </summary>
        /// <param name="data"></param>
        private void OnSelectedItemChangedCommand(object data)
        {
            WriteDiagnosticSettingBitMessageArguments argument = new WriteDiagnosticSettingBitMessageArguments();
            // The command parameter must be a string or null, because any other type makes this
            // cast throw an InvalidCastException. It is compared against the same resource keys
            // MenuViewModel resolves for the two column headers.
            switch ((string)data)
            {
                case "braladorTable_Header_Value":
                    // Convert.ToByte turns the bound value into the bit value: true gives 1, and
                    // false or null gives 0. A number above 255 throws an OverflowException.
                    argument = new WriteDiagnosticSettingBitMessageArguments() { ParameterName = "ColumnValue1", Value = Convert.ToByte(this.ColumnValue1), DiagnosticSetting = this.DiagnosticBehaviourSetting };
                    break;
                case "braladorTable_Header_Flag":
                    // The flag column writes through the status signal item, and ParameterName
                    // carries the name of this column's property rather than a device parameter
                    // name.
                    argument = new WriteDiagnosticSettingBitMessageArguments() { ParameterName = "ColumnValue2", Value = Convert.ToByte(this.ColumnValue2), DiagnosticSetting = this.StatusSignalSetting };
                    break;
            }
            // The message goes to whatever subscribes to WriteDiagnosticSettingBit on
            // Messenger.Default; this method neither waits for nor reads any result.
            Messenger.Default.Send(new WriteDiagnosticSettingBit() { MessageData = argument });
        }

    }
}
