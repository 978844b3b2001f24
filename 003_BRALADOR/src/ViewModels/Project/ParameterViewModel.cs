/*
 * Wraps one device Parameter model for display and editing in a tree or menu. Most properties pass
 * straight through to the model and raise change notifications. Raw bytes read from the device
 * enter through ConvertBytes2Value, which assigns Value; the Value setter then fixes string
 * widths, joins binary digits, refreshes enum check flags and formats floats, and
 * ConvertValue2Bytes turns the stored value back into bytes. Edits are flagged through the view
 * commands, and the Return command sends this object in a WriteSingleParameterMessage, then runs
 * follow-up reads and menu refreshes for certain parameters. A restore request sets a flag that
 * makes the next Return hit skip the write.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;

using DeviceModel_WS_FDC;

using BRALADOR.Common;
using BRALADOR.Common.Messaging;
using BRALADOR.Common.Messaging.Messages;
using BRALADOR.ViewModels.BaseClasses;
using BRALADOR.ViewModels.Commands;
using BRALADOR.ViewModels.Interfaces;

namespace BRALADOR.ViewModels.Project
{
    /// <summary>
    /// View model for a single parameter. The constructors turn the model's enum labels, limits and
    /// unit selections into view-side objects, while the scalar properties read and write the model
    /// directly, so edits to them land in the model immediately.
    /// </summary>
    public class ParameterViewModel : TreeViewItemViewModelBase<Parameter>, ICloneable, IMenuEntryViewModel
    {
        #region Private data

        private ICommand returnCommand;
        private ICommand getBitEnumContentCommand;
        private ICommand valueChangedCommand;
        private ICommand selectedValueChangedCommand;
        private ICommand restoreValueCommand;

        /// <summary>
        /// Display labels for the enum items, built once in the constructors in the UI language
        /// current at that time; items without labels are left out, so it may be shorter than
        /// EnumList.
        /// </summary>
        private ObservableCollection<EnumListItemLabels> enumListLabels;
        private Unit unit;
        /// <summary>
        /// Limits converted from the model in the one-argument constructor; they stay null when the
        /// model has none or when the two-argument constructor is used.
        /// </summary>
        private MinMax minimum;
        private MinMax maximum;

        /// <summary>
        /// Set by the restore command and consumed by the next Return hit, which then skips the
        /// write.
        /// </summary>
        private bool wasRestoreRequested;
        /// <summary>
        /// Reset before each write in OnReturnHit and set by WriteFail; the post-write steps run
        /// only if it is still false once Send returns.
        /// </summary>
        private bool cancelWrite;

        private bool isReadOnly;
        private bool isChanged;
        /// <summary>
        /// Set after a Return-hit write; while it is false, deselecting the row re-notifies Value
        /// and clears IsChanged.
        /// </summary>
        private bool wasValueWrittenToDevice;
        private bool isRowSelected;
        private bool hasError;

        private string infoText;

        private ushort hartAddress;
        private string currentUnit;
        #endregion

        #region Commands

        /// <summary>
        /// Command for use in View
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ICommand ReturnCommand { get => returnCommand; set => returnCommand = value; }
        /// <summary>
        /// Command for use in View
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ICommand GetBitEnumContentCommand { get => getBitEnumContentCommand; set => getBitEnumContentCommand = value; }
        /// <summary>
        /// Command for use in View
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ICommand ValueChangedCommand { get => valueChangedCommand; set => valueChangedCommand = value; }
        /// <summary>
        /// Command for use in View
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ICommand SelectedValueChangedCommand { get => selectedValueChangedCommand; set => selectedValueChangedCommand = value; }
        /// <summary>
        /// Command for use in View
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ICommand RestoreValueCommand { get => restoreValueCommand; set => restoreValueCommand = value; }

        #endregion

        #region Constructor
        /// <summary>
        /// Leaves Model, the commands and the labels unset; Model must be assigned before any
        /// model-backed property is read.
        /// </summary>
        public ParameterViewModel() : base(null)
        {
        }


        /// <summary>
        /// Clone relies on this constructor, so a clone gets fresh commands and rebuilt labels,
        /// limits and unit rather than sharing this instance's objects.
        /// </summary>
        public ParameterViewModel(Parameter parameter)
            : base(null)
        {

            // commands
            this.ReturnCommand = new ActionCommand(this.OnReturnHit, this.CanCommunicateWithDevice);
            this.GetBitEnumContentCommand = new ActionCommand(this.OnGetBitEnumContentCommand);
            this.ValueChangedCommand = new ActionCommand(this.OnValueChangedCommand);
            this.SelectedValueChangedCommand = new ActionCommand(this.OnSelectedValueChangedCommand);
            this.RestoreValueCommand = new ActionCommand(this.OnRestoreValueCommand);

            // Model must be set before the loop below, which reads EnumList through it.
            this.Model = parameter;
            this.EnumListLabels = new ObservableCollection<EnumListItemLabels>();

            foreach (EnumListItem item in this.Model.EnumList)
            {
                // Items without labels get no entry, so positions in EnumListLabels need not match
                // positions in EnumList.
                if (item.Labels == null)
                {
                    continue;
                }

                EnumListItemLabels enumListItemLabels = new EnumListItemLabels();
                // Language-neutral labels take the first text regardless of the UI culture.
                if (item.Labels.LanguageNeutral)
                {
                    enumListItemLabels.EnumListElementLabel = item.Labels.Texts[0].LongText;
                }
                else
                {
                    // Otherwise the text whose LanguageCode equals the current UI culture's
                    // two-letter name, such as "en" for an English UI, is used.
                    enumListItemLabels.EnumListElementLabel =
                        item.Labels.Texts.FirstOrDefault(
                            x => x.LanguageCode.Equals(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))
                            ?.LongText;
                }
                // Pairs the label with the raw enum value so that a selected label can be compared
                // against Value in OnSelectedValueChangedCommand.
                enumListItemLabels.EnumListValueLabel = item.EnumListValue;

                this.EnumListLabels.Add(enumListItemLabels);
            }

            if (this.Model.Minimum != null)
            {
                // Constant limits are parsed with the invariant culture, so a model value of "0.5"
                // becomes 0.5f even when the UI culture uses a decimal comma.
                if (this.Model.Minimum.Type == ConstantStrings.Constant)
                {
                    this.Minimum = new MinMax
                                   {
                                       Type = this.Model.Minimum.Type,
                                       Value =
                                           Convert.ToSingle(this.Model.Minimum.Value,
                                               CultureInfo.InvariantCulture.NumberFormat)
                                   };
                }
            }

            if (this.Model.Maximum != null)
            {
                if (this.Model.Maximum.Type == ConstantStrings.Constant)
                {
                    this.Maximum = new MinMax
                                   {
                                       Type = this.Model.Maximum.Type,
                                       Value =
                                           Convert.ToSingle(this.Model.Maximum.Value,
                                               CultureInfo.InvariantCulture.NumberFormat)
                                   };
                }
            }

            if (this.Model.Minimum != null)
            {
                // For a selection limit the limit's own Value is -1, and the per-entry values are
                // copied below together with SelectorParameter.
                if (this.Model.Minimum.Type == ConstantStrings.Selection)
                {
                    List<SelectorEntry> minSelectorEntrys = new List<SelectorEntry>();

                    // Entry values are parsed invariantly, as for constant limits; a non-numeric
                    // value throws FormatException.
                    foreach (DeviceModel_WS_FDC.SelectorEntry selectionItem in this.Model.Minimum.SelectionItems)
                    {
                        SelectorEntry minSelectorEntry = new SelectorEntry
                        {
                            Name = selectionItem.Name,
                            Value =
                                Convert.ToSingle(selectionItem.Value, CultureInfo.InvariantCulture.NumberFormat)
                        };

                        minSelectorEntrys.Add(minSelectorEntry);
                    }

                    this.Minimum = new MinMax()
                                       {
                                           Type = this.Model.Minimum.Type,
                                           Value = -1,
                                           SelectionItems = minSelectorEntrys,
                                           SelectorParameter = this.Model.Minimum.SelectorParameter
                                       };
                }
            }

            if (this.Model.Maximum != null)
            {
                if (this.Model.Maximum.Type == ConstantStrings.Selection)
                {
                    List<SelectorEntry> maxSelectorEntrys = new List<SelectorEntry>();
                    foreach (DeviceModel_WS_FDC.SelectorEntry selectionItem in this.Model.Maximum.SelectionItems)
                    {
                        SelectorEntry maxSelectorEntry = new SelectorEntry
                        {
                            Name = selectionItem.Name,
                            Value =
                                Convert.ToSingle(selectionItem.Value, CultureInfo.InvariantCulture.NumberFormat)
                        };

                        maxSelectorEntrys.Add(maxSelectorEntry);
                    }

                    this.Maximum = new MinMax
                                       {
                                           Type = this.Model.Maximum.Type,
                                           Value = -1,
                                           SelectionItems =
                                               maxSelectorEntrys,
                                           SelectorParameter =
                                               this.Model.Maximum.SelectorParameter
                                       };
                }
            }

            if (this.Model.Unit != null)
            {
                // Unit entries copy Value and Type as given, without numeric parsing, unlike the
                // limit entries.
                if (this.Model.Unit.Type == ConstantStrings.Selection)
                {
                    List<UnitSelectorEntry> unitSelectorEntrys = new List<UnitSelectorEntry>();
                    foreach (DeviceModel_WS_FDC.SelectorEntry selectionItem in this.Model.Unit.SelectionItems)
                    {
                        UnitSelectorEntry unitSelectorEntry = new UnitSelectorEntry
                                                                  {
                                                                      Name = selectionItem.Name,
                                                                      Value = selectionItem.Value,
                                                                      Type = selectionItem.Type
                                                                  };

                        unitSelectorEntrys.Add(unitSelectorEntry);
                    }

                    this.Unit = new Unit
                    {
                        Type = this.Model.Unit.Type,
                        SelectionItems = unitSelectorEntrys,
                        SelectorParameter = this.Model.Unit.SelectorParameter
                    };
                }

            }
        }

        /// <summary>
        /// Builds commands and enum labels under the given tree parent. Unlike the one-argument
        /// constructor, it creates no Minimum, Maximum or Unit, and it takes every label from the
        /// current UI language even when the label is language-neutral.
        /// </summary>
        public ParameterViewModel(Parameter parameter, ITreeViewItemViewModel parent)
            : base(parent)
        {
            // commands
            this.ReturnCommand = new ActionCommand(this.OnReturnHit, this.CanCommunicateWithDevice);
            this.GetBitEnumContentCommand = new ActionCommand(this.OnGetBitEnumContentCommand);
            this.ValueChangedCommand = new ActionCommand(this.OnValueChangedCommand);
            this.SelectedValueChangedCommand = new ActionCommand(this.OnSelectedValueChangedCommand);
            this.RestoreValueCommand = new ActionCommand(this.OnRestoreValueCommand);

            this.Model = parameter;
            this.EnumListLabels = new ObservableCollection<EnumListItemLabels>();

            foreach (EnumListItem item in this.Model.EnumList)
            {
                if (item.Labels == null)
                {
                    continue;
                }

                EnumListItemLabels enumListItemLabels = new EnumListItemLabels();
                enumListItemLabels.EnumListElementLabel =
                    item.Labels.Texts.FirstOrDefault(
                        x => x.LanguageCode.Equals(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))
                        ?.LongText;
                enumListItemLabels.EnumListValueLabel = item.EnumListValue;

                this.EnumListLabels.Add(enumListItemLabels);
            }
        }

        #endregion

        #region Public property

        public string Name
        {
            get => this.Model.Name;
            set
            {
                this.Model.Name = value;
                this.OnPropertyChanged(nameof(Name));
            }
        }

        public string UniqueName
        {
            get => this.Model.UniqueName;
            set
            {
                this.Model.UniqueName = value;
                this.OnPropertyChanged(nameof(UniqueName));
            }
        }

        public ParameterType Type
        {
            get => this.Model.Type;
            set
            {
                this.Model.Type = value;
                this.OnPropertyChanged(nameof(Type));
            }
        }

        public ushort ParameterIndex
        {
            get => this.Model.Index;
            set
            {
                this.Model.Index = value;
                this.OnPropertyChanged(nameof(ParameterIndex));
            }
        }

        public byte ArrayIndex
        {
            get => this.Model.ArrayIndex;
            set
            {
                this.Model.ArrayIndex = value;
                this.OnPropertyChanged(nameof(ArrayIndex));
            }
        }

        public byte Instance
        {
            get => this.Model.Instance;
            set
            {
                this.Model.Instance = value;
                this.OnPropertyChanged(nameof(Instance));
            }
        }

        public ushort BlockIndex
        {
            get => this.Model.BlockIndex;
            set
            {
                this.Model.BlockIndex = value;
                this.OnPropertyChanged(nameof(BlockIndex));
            }
        }

        public ushort HartAddress
        {
            // Recomputed on every read from the model indexes: ParameterIndex plus 256 times
            // ArrayIndex (or Instance when ArrayIndex is 0) plus 2048 times BlockIndex. For
            // example, ParameterIndex 10, ArrayIndex 2 and BlockIndex 1 give 10 + 512 + 2048 =
            // 2570.
            get
            {
                int hartAddress;

                if (this.ArrayIndex != 0)
                {
                    hartAddress = this.ParameterIndex + (this.ArrayIndex * 256) + (this.BlockIndex * 2048);
                }
                else
                {
                    hartAddress = this.ParameterIndex + (this.Instance * 256) + (this.BlockIndex * 2048);
                }

                // In the default unchecked context the int sum is truncated to 16 bits, so a total
                // of 65546 becomes 10.
                return (ushort)hartAddress;
            }
            set
            {
                this.hartAddress = value;
                this.OnPropertyChanged(nameof(HartAddress));
            }
        }

        public string Address
        {
            get => this.Model.Address;
            set
            {
                this.Model.Address = value;
                this.OnPropertyChanged(nameof(Address));
            }
        }

        public ushort ByteSize
        {
            get => this.Model.ByteSize;
            set
            {
                this.Model.ByteSize = value;
                this.OnPropertyChanged(nameof(ByteSize));
            }
        }

        public bool ConfigChangedCounter
        {
            get => this.Model.ConfigChangedCounter;
            set
            {
                this.Model.ConfigChangedCounter = value;
                this.OnPropertyChanged(nameof(ConfigChangedCounter));
            }
        }

        public string IsSafetyRelevant
        {
            // Lower-cases and then title-cases the model text with the current culture, so "TRUE"
            // and "true" both display as "True".
            get => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(this.Model.IsSafetyRelevant.ToLower());
            set
            {
                this.Model.IsSafetyRelevant = value;
                this.OnPropertyChanged(nameof(IsSafetyRelevant));
            }
        }

        public bool IsUsedInSi
        {
            get => this.Model.IsUsedInSi;
            set
            {
                this.Model.IsUsedInSi = value;
                this.OnPropertyChanged(nameof(IsUsedInSi));
            }
        }

        public bool InMenu
        {
            get => this.Model.InMenu;
            set
            {
                this.Model.InMenu = value;
                this.OnPropertyChanged(nameof(InMenu));
            }
        }

        public UpdateBehavior UpdateBehavior
        {
            get => this.Model.UpdateBehavior;
            set
            {
                this.Model.UpdateBehavior = value;
                this.OnPropertyChanged(nameof(UpdateBehavior));
            }
        }

        public object Value
        {
            get => this.Model.Value;
            set
            {
                // Stores the value first; the later steps may replace Model.Value with a
                // normalized form, and every path ends by raising the Value change notification.
                this.Model.Value = value;
                // String types are brought to a fixed width; null is stored as it is and skips all
                // later steps.
                if(Type==ParameterType.t_string || Type == ParameterType.t_visiblestring || Type== ParameterType.t_ostring)
                {
                    if(value == null)
                    {
                        this.Model.Value = null;
                        this.OnPropertyChanged(nameof(Value));
                        return;
                    }

                    // Strings containing NUL characters, as buffers decoded in ConvertBytes2Value
                    // may, are stored with the NULs removed and returned early, so they are
                    // neither padded nor cut.
                    if (((string)value).Contains("\0"))
                    {
                        this.Model.Value = ((string)value).Replace("\0", "");
                        this.OnPropertyChanged(nameof(Value));
                        return;
                    }

                    int widthToConsider;

                    // Visible strings allow ByteSize / 3 * 4 characters with integer division, so
                    // ByteSize 12 allows 16 and ByteSize 10 allows 12; the other string types
                    // allow ByteSize characters.
                    if(Type==ParameterType.t_visiblestring)
                    {
                        widthToConsider = ByteSize / 3 * 4;
                    }
                    else
                    {
                        widthToConsider = ByteSize;
                    }

                    // Shorter text is padded with spaces and longer text is cut, so the stored
                    // string is exactly widthToConsider characters long; "AB" with width 4 becomes
                    // "AB  ".
                    if (value.ToString().Length < widthToConsider)
                    {
                        this.Model.Value = value.ToString().PadRight(widthToConsider);
                    }
                    else
                    {
                        this.Model.Value = value.ToString().Substring(0, widthToConsider);
                    }

                }

                // A uint array is stored as its elements' decimal text joined together, so {1, 0,
                // 1} becomes "101"; ConvertValue2Bytes later encodes that string.
                if (this.Type == ParameterType.t_bin && value != null)
                {
                    this.Model.Value = string.Join("", (uint[])value);
                }

                // Refreshes the IsChecked flags of the enum items from the new value; for types
                // other than the enum-like ones this does nothing.
                if (this.EnumList != null)
                {
                    this.ConvertValue2BitList();
                }

                // Float and double values are replaced by a string. At this point Model.Value
                // still holds the number just stored, and the "{0}" format uses the current
                // culture, which is why ConvertValue2Bytes parses these values back with
                // CurrentCulture.
                if (this.Type == ParameterType.t_float || this.Type == ParameterType.t_double)
                {
                    if (this.DisplayFormat != string.Empty)
                    {
                        switch (this.DisplayFormat)
                        {
                            // "Text" and any format not listed both fall back to the plain "{0}"
                            // formatting.
                            case "Text":
                            default:
                                this.Model.Value = string.Format("{0}", this.Value); ;
                                break;
                            case "Date/Time[Hex]":
                                this.Model.Value = string.Format("0x{0:X}", this.Value);
                                break;
                            case "Date/Time[UTC]":
                                this.Model.Value = string.Format("{0:MM/dd/yyyy hh:mm:ss}", this.Value);
                                break;
                            case "Date/Time[Local]":
                                this.Model.Value = string.Format("{0:MM/dd/yyyy hh:mm:ss}", this.Value);
                                break;
                        }
                    }
                }

                this.OnPropertyChanged(nameof(Value));
            }
        }

        public Visibility Visibility
        {
            get => this.Model.Visibility;
            set
            {
                this.Model.Visibility = value;
                this.OnPropertyChanged(nameof(Visibility));
            }
        }

        public Writability Writability
        {
            get => this.Model.Writability;
            set
            {
                this.Model.Writability = value;
                this.OnPropertyChanged(nameof(Writability));
            }
        }

        public UserLevelAccessCode ReadAccessLevel
        {
            // Find returns the first access-level entry with exactly this name, and both the
            // getter and the setter work on that entry's Value in the model.
            get => this.Model.AccessLevels.Find(x => x.Name.Equals("ReadAccessLevel")).Value;
            set
            {
                this.Model.AccessLevels.Find(x => x.Name.Equals("ReadAccessLevel")).Value = value;
                this.OnPropertyChanged(nameof(ReadAccessLevel));
            }
        }

        public UserLevelAccessCode WriteAccessLevel
        {
            get => this.Model.AccessLevels.Find(x => x.Name.Equals("WriteAccessLevel")).Value;
            set
            {
                this.Model.AccessLevels.Find(x => x.Name.Equals("WriteAccessLevel")).Value = value;
                this.OnPropertyChanged(nameof(WriteAccessLevel));
            }
        }

        public string HartStandardReadCommand
        {
            get => this.Model.FieldbusSpecifics.Find(x => x.Name.Equals("HartStandardReadCommand")).Value;
            set
            {
                this.OnPropertyChanged(nameof(HartStandardReadCommand));
            }
        }

        public string HartStandardWriteCommand
        {
            get => this.Model.FieldbusSpecifics.Find(x => x.Name.Equals("HartStandardWriteCommand")).Value;
            set
            {
                this.OnPropertyChanged(nameof(HartStandardWriteCommand));
            }
        }

        public List<EnumListItem> EnumList
        {
            get => this.Model.EnumList;
            set
            {
                this.Model.EnumList = value;
                this.OnPropertyChanged(nameof(EnumList));
            }
        }

        public string Defaults
        {
            // Joins each default as Name_Value with ConstantStrings.ListSeparator, so the entries
            // (A, 1) and (B, 2) give "A_1" and "B_2" joined by that separator; an empty list gives
            // an empty string.
            get
            {
                List<string> strings = new List<string>();

                foreach (ArrayItem arrayItem in this.Model.Defaults)
                {
                    strings.Add(arrayItem.Name + "_" + arrayItem.Value);
                }

                return string.Join(ConstantStrings.ListSeparator, strings.ToArray());
            }
            set
            {
                this.OnPropertyChanged(nameof(Defaults));
            }
        }

        public Unit Unit
        {
            get => this.unit;

            set
            {
                this.unit = value;
                this.OnPropertyChanged(nameof(Unit));
            }
        }

        public MinMax Minimum
        {
            get => this.minimum;
            set
            {
                this.minimum = value;
                this.OnPropertyChanged(nameof(Minimum));
            }
        }

        public MinMax Maximum
        {
            get => this.maximum;
            set
            {
                this.maximum = value;
                this.OnPropertyChanged(nameof(Maximum));
            }
        }

        public string Locks
        {
            // Read-only view of the model's lock list joined by ListSeparator; it is empty when
            // there are no locks.
            get => string.Join(ConstantStrings.ListSeparator, this.Model.Locks.ToArray());
            set
            {
                this.OnPropertyChanged(nameof(Locks));
            }
        }

        public string ResetLevels
        {
            get => string.Join(ConstantStrings.ListSeparator, this.Model.ResetLevels.ToArray());
            set
            {
                this.OnPropertyChanged(nameof(ResetLevels));
            }
        }

        public string Description
        {
            get => this.Model.Description;
            set
            {
                this.Model.Description = value;
                this.OnPropertyChanged(nameof(Description));
            }
        }

        public string UnitType
        {
            get => this.Model.UnitType;
            set
            {
                this.Model.UnitType = value;
                this.OnPropertyChanged(nameof(UnitType));
            }
        }

        public string ConstantUnit
        {
            get => this.Model.ConstantUnit;
            set
            {
                this.Model.ConstantUnit = value;
                this.OnPropertyChanged(nameof(ConstantUnit));
            }
        }

        public string UnitParameterName
        {
            get => this.Model.UnitParameterName;
            set
            {
                this.Model.UnitParameterName = value;
                this.OnPropertyChanged(nameof(UnitParameterName));
            }
        }

        public bool InDownloadList
        {
            get => this.Model.InDownloadList;
            set
            {
                this.Model.InDownloadList = value;
                this.OnPropertyChanged(nameof(InDownloadList));
            }
        }

        public bool InUploadList
        {
            get => this.Model.InUploadList;
            set
            {
                this.Model.InUploadList = value;
                this.OnPropertyChanged(nameof(InUploadList));
            }
        }

        public ushort WriteToDevicePriority
        {
            get => this.Model.WriteToDevicePriority;
            set
            {
                this.Model.WriteToDevicePriority = value;
                this.OnPropertyChanged(nameof(WriteToDevicePriority));
            }
        }

        public bool DynamicInSi
        {
            get => this.Model.DynamicInSi;
            set
            {
                this.Model.DynamicInSi = value;
                this.OnPropertyChanged(nameof(DynamicInSi));
            }
        }

        public string Label
        {
            get
            {
                // The culture handler is updated before the lookup, which matches each text's
                // LanguageCode against the UI culture's two-letter name.
                CultureHandler.UpdateDefinedCulture(false);
                if (this.Model.Labels == null)
                {
                    return string.Empty;
                }

                Text text =
                    this.Model.Labels.Texts.FirstOrDefault(
                        x => x.LanguageCode.Equals(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));

                if (text == null)
                {
                    return string.Empty;
                }

                // A label that is found always ends with " - "; a missing model label or a missing
                // language text gives an empty string with no separator.
                return text.LongText + " - ";
            }
        }

        public string HelpText
        {
            get
            {
                // Uses the same language matching as Label, but without the culture update or the
                // trailing separator; it is empty when there is no help or no text for the UI
                // language.
                if (this.Model.Help == null)
                {
                    return string.Empty;
                }

                Text text =
                    this.Model.Help.Texts.FirstOrDefault(
                        x => x.LanguageCode.Equals(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));

                if (text == null)
                {
                    return string.Empty;
                }

                return text.LongText;
            }
        }

        public string DisplayFormat
        {
            get => this.Model.DisplayFormat;
            set
            {
                this.Model.DisplayFormat = value;
                this.OnPropertyChanged(nameof(DisplayFormat));
            }
        }

        public ObservableCollection<EnumListItemLabels> EnumListLabels
        {
            get => this.enumListLabels;
            set
            {
                this.enumListLabels = value;
                this.OnPropertyChanged(nameof(EnumListLabels));
            }
        }

        public bool IsReadOnly
        {
            get => this.isReadOnly;
            set
            {
                this.isReadOnly = value;
                this.OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        public bool IsRowSelected
        {
            get => this.isRowSelected;
            set
            {
                // Leaving a row whose value was not written re-raises Value so that bound views
                // re-read the model value, and clears IsChanged; this runs before the new
                // selection state is stored.
                if (!value && !this.WasValueWrittenToDevice)
                {
                    this.OnPropertyChanged(nameof(Value));
                    this.IsChanged = false;
                }

                this.isRowSelected = value;
                this.OnPropertyChanged(nameof(IsRowSelected));
            }
        }

        public bool IsChanged

        {
            get => this.isChanged;
            set
            {
                this.isChanged = value;
                this.OnPropertyChanged(nameof(IsChanged));
            }
        }

        public bool WasValueWrittenToDevice
        {
            get => this.wasValueWrittenToDevice;
            set
            {
                this.wasValueWrittenToDevice = value;
                this.OnPropertyChanged(nameof(WasValueWrittenToDevice));
            }
        }

        public bool HasError
        {
            get => this.hasError;
            set
            {
                this.hasError = value;
                this.OnPropertyChanged(nameof(HasError));
            }
        }

        public string InfoText
        {
            get => this.infoText;
            set
            {
                this.infoText = value;
                this.OnPropertyChanged(nameof(InfoText));
            }
        }

        public string CurrentUnit
        {
            get => this.currentUnit;
            set
            {
                this.currentUnit = value;

                this.OnPropertyChanged(nameof(CurrentUnit));
            }
        }

        #endregion Public property

        #region Protected methods

        /// <summary>
        /// Decodes a device buffer according to Type and assigns it through the Value setter, so
        /// strings, enum flags and floats are normalized as they would be for user input.
        /// BitConverter reads from offset 0 in the machine's byte order, little-endian on Windows:
        /// for t_unsigned16 the bytes 0x34, 0x12 give 0x1234 = 4660. Extra bytes are ignored, too
        /// few bytes throw ArgumentException, and an empty array throws InvalidOperationException
        /// in the single-byte cases.
        /// </summary>
        public void ConvertBytes2Value(byte[] value)
        {
            switch (this.Type)
            {
                case ParameterType.t_unsigned8:
                    this.Value = value.First();
                    break;
                case ParameterType.t_unsigned16:
                    this.Value = BitConverter.ToUInt16(value, 0);
                    break;
                case ParameterType.t_unsigned32:
                    this.Value = BitConverter.ToUInt32(value, 0);
                    break;
                case ParameterType.t_unsigned64:
                    this.Value = BitConverter.ToUInt64(value, 0);
                    break;
                case ParameterType.t_integer16:
                    this.Value = BitConverter.ToInt16(value, 0);
                    break;
                case ParameterType.t_integer32:
                    this.Value = BitConverter.ToInt32(value, 0);
                    break;
                case ParameterType.t_integer64:
                    this.Value = BitConverter.ToInt64(value, 0);
                    break;
                case ParameterType.t_float:
                    this.Value = BitConverter.ToSingle(value, 0);
                    break;
                case ParameterType.t_double:
                    this.Value = BitConverter.ToDouble(value, 0);
                    break;
                // String types are decoded as UTF-16 little-endian, two bytes per character, so 8
                // bytes give 4 characters; the Value setter then strips any NULs.
                case ParameterType.t_string:
                    this.Value = Encoding.Unicode.GetString(value);
                    break;
                case ParameterType.t_ostring:
                    this.Value = Encoding.Unicode.GetString(value);
                    break;
                case ParameterType.t_visiblestring:
                    this.Value = Encoding.Unicode.GetString(value);
                    break;
                // Dates keep the raw byte array unchanged, and ConvertValue2Bytes returns that
                // same array.
                case ParameterType.t_date:
                    this.Value = value;
                    break;
                case ParameterType.t_bin:
                    this.Value = new[] { BitConverter.ToUInt32(value, 0) };
                    break;
                case ParameterType.t_enum:
                    this.Value = value.First();
                    break;
                case ParameterType.t_booleanT:
                    this.Value = value.First();
                    break;
                case ParameterType.t_unsignedT16:
                    this.Value = BitConverter.ToUInt16(value, 0);
                    break;
                case ParameterType.t_unsignedT32:
                    this.Value = BitConverter.ToUInt32(value, 0);
                    break;
                case ParameterType.t_unsignedT64:
                    this.Value = BitConverter.ToUInt64(value, 0);
                    break;
                case ParameterType.t_timeValue:
                    this.Value = BitConverter.ToUInt16(value, 0);
                    break;
                case ParameterType.t_timeDifference:
                    var b = BitConverter.ToUInt32(value, 0);
                    this.Value = b;
                    break;
                case ParameterType.t_bitEnum:
                    var t = BitConverter.ToUInt64(value, 0);
                    this.Value = t;
                    break;
                // Types without a case throw InvalidEnumArgumentException instead of leaving Value
                // unchanged.
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Encodes Value for the device according to Type, the reverse of ConvertBytes2Value.
        /// Convert accepts both the boxed numbers from a device read and the strings that the Value
        /// setter or a user stored, and throws OverflowException when a number does not fit, such
        /// as 300 for a one-byte type.
        /// </summary>
        public byte[] ConvertValue2Bytes()
        {
            switch (this.Type)
            {
                case ParameterType.t_unsigned8:
                    return new[] { Convert.ToByte(this.Value) };
                case ParameterType.t_unsigned16:
                    return BitConverter.GetBytes(Convert.ToUInt16(this.Value));
                case ParameterType.t_unsigned32:
                    return BitConverter.GetBytes(Convert.ToUInt32(this.Value));
                case ParameterType.t_unsigned64:
                    return BitConverter.GetBytes(Convert.ToUInt64(this.Value));
                case ParameterType.t_integer16:
                    return BitConverter.GetBytes(Convert.ToInt16(this.Value));
                case ParameterType.t_integer32:
                    return BitConverter.GetBytes(Convert.ToInt32(this.Value));
                case ParameterType.t_integer64:
                    return BitConverter.GetBytes(Convert.ToInt64(this.Value));
                // Floats and doubles are parsed with the current culture because the Value setter
                // formatted them with it; with a German culture 1.5 is stored as "1,5" and reads
                // back as 1.5.
                case ParameterType.t_float:
                    return BitConverter.GetBytes(Convert.ToSingle(this.Value, CultureInfo.CurrentCulture));
                case ParameterType.t_double:
                    return BitConverter.GetBytes(Convert.ToDouble(this.Value, CultureInfo.CurrentCulture));
                // Strings are encoded as UTF-16 little-endian, so a value padded to 8 characters
                // yields 16 bytes.
                case ParameterType.t_string:
                    return Encoding.Unicode.GetBytes((string)this.Value);
                case ParameterType.t_ostring:
                    return Encoding.Unicode.GetBytes((string)this.Value);
                case ParameterType.t_visiblestring:
                    return Encoding.Unicode.GetBytes((string)this.Value);
                case ParameterType.t_date:
                    return (byte[])this.Value;
                // Binary values are sent as the UTF-16 bytes of the digit string built in the
                // Value setter.
                case ParameterType.t_bin:
                    return Encoding.Unicode.GetBytes((string)this.Value);
                case ParameterType.t_enum:
                    return new[] { Convert.ToByte(this.Value) };
                case ParameterType.t_booleanT:
                    return new[] { Convert.ToByte(this.Value) };
                case ParameterType.t_unsignedT16:
                    return BitConverter.GetBytes(Convert.ToUInt16(this.Value));
                case ParameterType.t_unsignedT32:
                    return BitConverter.GetBytes(Convert.ToUInt32(this.Value));
                case ParameterType.t_unsignedT64:
                    return BitConverter.GetBytes(Convert.ToUInt64(this.Value));
                case ParameterType.t_timeValue:
                    return BitConverter.GetBytes(Convert.ToUInt16(this.Value));
                case ParameterType.t_timeDifference:
                    return BitConverter.GetBytes(Convert.ToUInt32(this.Value));
                case ParameterType.t_bitEnum:
                    return BitConverter.GetBytes(Convert.ToUInt64(this.Value));
                // Byte arrays (the diagnostic bitmaps) are kept as their bytes.
                case ParameterType.BYTEARRAY:
                    return (byte[])this.Value;
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Sets each enum item's IsChecked from the bits of Value, only for the enum, time value,
        /// time difference and bit-enum types. An item is checked when all of its bits are set:
        /// with Value 5, item 4 (4 &amp; 5 = 4) is checked and item 2 (2 &amp; 5 = 0) is not, and
        /// an item with value 0 is always checked.
        /// </summary>
        protected void ConvertValue2BitList()
        {
            if (this.EnumList == null)
            {
                return;
            }

            if (this.Type == ParameterType.t_enum || this.Type == ParameterType.t_timeValue ||
                this.Type == ParameterType.t_timeDifference || this.Type == ParameterType.t_bitEnum)
            {
                List<EnumListItem> bufferEnumList = new List<EnumListItem>();
                for (int i = 0; i < this.EnumList.Count; i++)
                {
                    EnumListItem enumListItem = this.EnumList[i];
                    enumListItem.IsChecked =
                        (enumListItem.EnumListValue & Convert.ToUInt64(this.Value)) == enumListItem.EnumListValue;
                    bufferEnumList.Add(enumListItem);
                }

                // The same items are assigned back through EnumList so that its change
                // notification fires and the views refresh their check boxes.
                this.EnumList = bufferEnumList;
            }
        }

        /// <summary>
        /// Inverse of ConvertValue2BitList: ORs together the values of the checked items, so
        /// checked items 1 and 4 give 5. It returns 0 when EnumList is null, when the type is not
        /// enum-like or when nothing is checked.
        /// </summary>
        protected uint ConvertBitList2Value()
        {
            uint value = 0;
            
            if (this.EnumList == null)
            {
                return value;
            }

            if (this.Type == ParameterType.t_enum || this.Type == ParameterType.t_timeValue ||
                this.Type == ParameterType.t_timeDifference || this.Type == ParameterType.t_bitEnum)
            {
                for (int i = 0; i < this.EnumList.Count; i++)
                {
                    if (this.EnumList[i].IsChecked)
                    {
                        value |= this.EnumList[i].EnumListValue;
                    }
                }
            }

            return value;
        }

        #endregion Protected methods

        #region Private methods
        /// <summary>
        /// Fail callback passed with the Return-hit write; it only records the failure for
        /// OnReturnHit to check.
        /// </summary>
        private void WriteFail(object obj)
        {
            this.cancelWrite = true;
        }

        #endregion

        #region Command methods

        /// <summary>
        /// Writes this parameter to the device when Return is hit, then runs the follow-up reads
        /// and menu updates that depend on which parameter was written.
        /// </summary>
        private void OnReturnHit(object data)
        {
            // A Return hit that follows a restore is swallowed once, so the restored value is not
            // written back.
            if (this.wasRestoreRequested)
            {
                this.wasRestoreRequested = false;

                return;
            }

            WriteSingleParameterMessageArguments recipientData = new WriteSingleParameterMessageArguments();
            // No full re-read follows this write; only the parameter-specific reads below do.
            recipientData.ReadAllAfterWrite = false;
            recipientData.Parameter = this;
            // Reset before sending so that a failure from an earlier write cannot cancel this one.
            // Only a failure reported through WriteFail before Send returns stops the steps below,
            // including setting WasValueWrittenToDevice.
            cancelWrite = false;
            Messenger.Default.Send(new WriteSingleParameterMessage { MessageData = recipientData, FailCallback = new Action<object>(WriteFail) });
            if (cancelWrite)
                return;
            // Workaround to update date/time
            if (this.UniqueName == ConstantStrings.VARIABLE_BATermLocalTime ||
                this.UniqueName == ConstantStrings.VARIABLE_BATermUTCTime)
            {
                ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(this);
            }
            DeviceModelNavigationViewModel deviceModelNavigationViewModel = ViewModelProvider.GetInstance<DeviceModelNavigationViewModel>();
            // Visibility conditions are refreshed after every write that did not fail, whatever
            // the parameter.
            deviceModelNavigationViewModel.UpdateVisibilityConditions();

            if (this.UniqueName == ConstantStrings.VARIABLE_WriteProtectionBit ||
                this.UniqueName == ConstantStrings.VARIABLE_ApplicationProtector2Bit ||
                this.UniqueName == ConstantStrings.ACTIVE_SI_INSTANCE ||
                this.UniqueName == ConstantStrings.VARIABLE_BATermLocalTime
            )
            {
                // For these parameters the units in the menu and header and the writabilities are
                // refreshed as well.
                deviceModelNavigationViewModel.UpdateUnitInMenu(true);

                deviceModelNavigationViewModel.UpdateUnitInHeader();
                deviceModelNavigationViewModel.UpdateWritabilities();

            }
            if (this.UniqueName == ConstantStrings.VARIABLE_NAME_WithLength)
            {
                // The value is read back first, so the tag root on the first device model is set
                // from the device's value with the padding spaces added by the Value setter
                // trimmed off.
                ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(this);
                deviceModelNavigationViewModel.DeviceModelViewModel[0].EnpDeviceTagRoot = this.Value.ToString().TrimEnd();
            }
            if (this.UniqueName == ConstantStrings.ENP_DEVICE_TAG_ROOT)
            {
                // Writing the tag root instead reads the NAME_WithLength parameter of the first
                // device model and copies its trimmed value.
                ParameterViewModel PmVM = deviceModelNavigationViewModel.DeviceModelViewModel[0].GetParameterViewModel(ConstantStrings.VARIABLE_NAME_WithLength);
                ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(PmVM);
                deviceModelNavigationViewModel.DeviceModelViewModel[0].EnpDeviceTagRoot = PmVM.Value.ToString().TrimEnd();

            }

            // Marks the value as sent, so deselecting the row no longer re-raises Value or clears
            // IsChanged.
            this.WasValueWrittenToDevice = true;
        }

        /// <summary>
        /// Applies an edited bit list from the view: the OR of the checked items becomes Value,
        /// whose setter derives the IsChecked flags again, and the parameter is written with
        /// ReadAllAfterWrite set. A failed write is recorded by the same fail callback as a
        /// Return-hit write.
        /// </summary>
        private void OnGetBitEnumContentCommand(object data)
        {
            // Calculate new value
            this.EnumList = (List<EnumListItem>)data;
            this.Value = this.ConvertBitList2Value();

            WriteSingleParameterMessageArguments recipientData = new WriteSingleParameterMessageArguments();
            recipientData.ReadAllAfterWrite = true;
            recipientData.Parameter = this;

            Messenger.Default.Send(new WriteSingleParameterMessage { MessageData = recipientData, FailCallback = new Action<object>(WriteFail) });
        }

        private void OnValueChangedCommand(object data)
        {
            this.IsChanged = true;
        }

        /// <summary>
        /// Marks the parameter as changed only when the chosen label's enum value differs from the
        /// current Value; a null selection is ignored.
        /// </summary>
        private void OnSelectedValueChangedCommand(object data)
        {
            if (data == null)
            {
                return;
            }

            if (((EnumListItemLabels)data).EnumListValueLabel != Convert.ToUInt32(this.Value))
            {
                this.IsChanged = true;
            }
        }

        /// <summary>
        /// Re-raises Value so the views show the model value again, and arms wasRestoreRequested so
        /// the next Return hit does not write.
        /// </summary>
        private void OnRestoreValueCommand(object data)
        {
            this.OnPropertyChanged(nameof(Value));

            this.wasRestoreRequested = true;
            this.IsChanged = false;
        }


        /// <summary>
        /// Always returns true, so the Return command can always execute.
        /// </summary>
        private bool CanCommunicateWithDevice(object parameter)
        {
            return true;
        }

        #endregion

        #region Public method  
        /// <summary>
        /// Clones the model and wraps it with the one-argument constructor, so the copy has no
        /// parent, new commands and rebuilt labels, limits and unit, while IsChanged, row selection
        /// and error state start at their defaults.
        /// </summary>
        public object Clone()
        {
            return new ParameterViewModel((Parameter)this.Model.Clone());
        }

        #endregion
    }
}
