/*
 * Turns the device's menu tree into report sections. Add walks the top-level visible menus, and
 * AddTable recurses into submenus. Each menu gets a heading and a table of its parameters.
 * Submenus that hold table entries become pairs of two-column tables instead. Every value is read
 * from the connected device through CommunicationViewModel while the rows are built, so building a
 * report causes device traffic. Menu level drives heading style and indentation, which keeps
 * nested tables aligned under their titles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows;
using CustomerResources;
using DeviceModel_WS_FDC;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using BRALADOR.ViewModels;
using BRALADOR.ViewModels.Interfaces;
using BRALADOR.ViewModels.Project;
using Color = MigraDoc.DocumentObjectModel.Color;
using Paragraph = MigraDoc.DocumentObjectModel.Paragraph;
using Section = MigraDoc.DocumentObjectModel.Section;
using Table = MigraDoc.DocumentObjectModel.Tables.Table;
using VerticalAlignment = MigraDoc.DocumentObjectModel.Tables.VerticalAlignment;
using Unit = MigraDoc.DocumentObjectModel.Unit;

namespace BRALADOR.Common.Reporting;

internal class MenuTreeContent
{
    /// <summary>
    /// Entry point. Only visible top-level items are passed on, and each must be an
    /// IMenuEntryViewModel or the cast throws.
    /// </summary>
    public void Add(Section section, ObservableCollection<ITreeViewItemViewModel> menuTree)
    {
        foreach (var item in menuTree)
            if (item.IsVisible)
                AddTable(section, (IMenuEntryViewModel)item);
    }

    /// <summary>
    /// Writes the menu's own title and table first, then handles submenus in their order, so nested
    /// content follows its parent in the document.
    /// </summary>
    private void AddTable(Section section, IMenuEntryViewModel menuEntry)
    {
        if (menuEntry is not MenuViewModel menu)
            return;

        // Menus whose name contains "Tab" or "Tooltip" are skipped along with their whole subtree.
        if (menu.Name.Contains("Tab") || menu.Name.Contains("Tooltip"))
            return;

        if (!menu.IsVisible)
            return;

        AddTableTitle(section, menu.Label, menu.Level);
        AddMenuTable(section, menu.MenuEntries, menu.UsedParameters, menu.Level);
        foreach (var subMenuEntry in menu.MenuEntries)
            if (subMenuEntry is MenuViewModel)
            {
                var menuViewModel = subMenuEntry as MenuViewModel;
                // The exact-type test means only entries whose runtime type is TableEntryViewModel
                // itself select the two-column layout; anything else recurses as an ordinary menu.
                if (menuViewModel.MenuEntries.FirstOrDefault(item =>
                        item.GetType() == typeof(TableEntryViewModel)) != null)
                {
                    AddTableTitle(section, menuViewModel.Label, menuViewModel.Level);
                    AddTableWith2Columns(section, menuViewModel);
                }
                else
                {
                    AddTable(section, subMenuEntry);
                }
            }
    }

    /// <summary>
    /// Heading style is level + 2, so level 0 uses Heading2 and level 1 uses Heading3; indent grows
    /// by 1 cm per level.
    /// </summary>
    private void AddTableTitle(Section section, string title, short level)
    {
        var p = section.AddParagraph(title);
        p.Style = $"Heading{level + 2}";
        p.Format.KeepWithNext = true;
        p.Format.Shading.Color = Color.Parse(AssemblyConfig.GetBackground());
        p.Format.Font.Color = Colors.White;
        p.Format.Font.Bold = true;
        p.Format.LeftIndent = Size.TableCellPadding + Unit.FromCentimeter(level);
        p.Format.SpaceBefore = "0.2cm";
    }

    /// <summary>
    /// A table is always added, but with no parameter entries it gets no columns, header or
    /// styling, leaving an empty table under the title.
    /// </summary>
    private void AddMenuTable(Section section, ObservableCollection<IMenuEntryViewModel> menuTree,
        List<AffectedParameter> usedParameters, short level)
    {
        var table = section.AddTable();
        FormatTable(table, level);

        // This only checks for ParameterViewModel entries; their visibility is judged later, so a
        // header may appear above a table whose every row is then hidden.
        var isAnyParameterVisible = VerifyIfMenuHasParameters(menuTree);
        if (isAnyParameterVisible)
            AddColumnsAndHeaders(table, level, Environment.NewLine, GetStringFromResources("ColumnHeaderName"));
        AddMenuEntryRows(table, menuTree, usedParameters);

        if (isAnyParameterVisible)
        {
            AddLastRowBorder(table);
            AlternateRowShading(table);
        }
    }

    /// <summary>
    /// Each table entry yields a title one level deeper plus a table of two rows. The second call
    /// to AddColumnsAndHeaders reuses the columns the first one created and adds a second
    /// header-styled row, giving two label/value pairs.
    /// </summary>
    private void AddTableWith2Columns(Section section, IMenuEntryViewModel menuEntry)
    {
        var menuViewModel = (MenuViewModel)menuEntry;
        var updatedMenuEntries = UpdateTableEntryViewModels(menuViewModel.MenuEntries);
        var col1Name = GetStringFromResources("Index");
        var col2Name = GetStringFromResources("BatteryPowered");

        foreach (var (tableEntryViewModel, columnLabel1, columnLabel2) in updatedMenuEntries)
        {
            AddTableTitle(section, tableEntryViewModel.TableHeader, (short)(menuViewModel.Level + 1));
            var table = section.AddTable();
            FormatTable(table, (short)(menuViewModel.Level + 1));
            AddColumnsAndHeaders(table, (short)(menuViewModel.Level + 1), col1Name,
                columnLabel1);
            AddColumnsAndHeaders(table, (short)(menuViewModel.Level + 1), col2Name,
                columnLabel2);
        }
    }

    /// <summary>
    /// Reads both packed device parameters (the bitmaps of the session's table) once, then gives
    /// the labels of both columns for every TableEntryViewModel; the entries themselves keep their
    /// values.
    /// </summary>
    private List<(TableEntryViewModel, string, string)> UpdateTableEntryViewModels(
        ObservableCollection<IMenuEntryViewModel> menuEntries)
    {
        var rows = new List<(TableEntryViewModel, string, string)>();
        var deviceModel = ViewModelProvider.GetInstance<DeviceModelNavigationViewModel>().DeviceModelViewModel[0];
        var diagnosticBehaviourParameter = deviceModel.GetParameterViewModel("DiagnosticBehaviourParameter");
        ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(diagnosticBehaviourParameter);
        var statusSignalParameter = deviceModel.GetParameterViewModel("StatusSignalParameter");
        ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(statusSignalParameter);

        foreach (var menuEntry in menuEntries)
        {
            if (menuEntry is TableEntryViewModel)
            {
                var tableEntryViewModel = (TableEntryViewModel)menuEntry;
                var rawByteArray1 = (byte[])diagnosticBehaviourParameter.Value;
                var rawByteArray2 = (byte[])statusSignalParameter.Value;
                var byteIndex1 = tableEntryViewModel.DiagnosticBehaviourSetting.Byte;
                var bitIndex1 = tableEntryViewModel.DiagnosticBehaviourSetting.Bit;
                // After SwapNibbles each source byte becomes two entries, so Skip(byteIndex *
                // 8).Take(8) covers four source bytes. For example, byteIndex 1 skips source bytes
                // 0–3 and keeps the eight nibbles of bytes 4–7, and Bit then indexes into those
                // eight.
                var column1Bits = SwapNibbles(rawByteArray1).Skip(byteIndex1 * 8)
                    .Take(8).ToList();
                var byteIndex2 = tableEntryViewModel.StatusSignalSetting.Byte;
                var bitIndex2 = tableEntryViewModel.StatusSignalSetting.Bit;
                var column2Bits = SwapNibbles(rawByteArray2).Skip(byteIndex2 * 8)
                    .Take(8).ToList();
                // Each selected entry is a nibble value from 0 to 15, which is matched against
                // EnumListValueLabel to pick the display label.
                byte column1Value = column1Bits[bitIndex1];
                byte column2Value = column2Bits[bitIndex2];
                rows.Add((tableEntryViewModel,
                    tableEntryViewModel.EnumListLabels1.Find(enumItems => enumItems.EnumListValueLabel == column1Value).EnumListElementLabel,
                    tableEntryViewModel.EnumListLabels2.Find(enumItems => enumItems.EnumListValueLabel == column2Value).EnumListElementLabel));
            }
        }

        return rows;
    }

    /// <summary>
    /// Splits every byte into low nibble then high nibble. For example, 0x3A gives [0x0A, 0x03], so
    /// the output is always twice the input length.
    /// </summary>
    private List<byte> SwapNibbles(byte[] byteArray)
    {
        var converted = new List<byte>();
        foreach (var b in byteArray)
        {
            converted.Add(Convert.ToByte(b & 0x0F));
            converted.Add(Convert.ToByte((b & 0xF0) >> 4));
        }

        return converted;
    }

    private bool VerifyIfMenuHasParameters(ObservableCollection<IMenuEntryViewModel> menu)
    {
        foreach (var menuEntry in menu)
        {
            var parameterViewModel = menuEntry as ParameterViewModel;
            if (parameterViewModel != null) return true;
        }

        return false;
    }

    /// <summary>
    /// Cell padding is only vertical; rows are indented by the same padding plus level cm as the
    /// title, so a table lines up under its heading.
    /// </summary>
    private static void FormatTable(Table table, short level)
    {
        table.LeftPadding = 0;
        table.TopPadding = Size.TableCellPadding;
        table.RightPadding = 0;
        table.BottomPadding = Size.TableCellPadding;
        table.Rows.LeftIndent = Size.TableCellPadding + Unit.FromCentimeter(level);
        table.Format.RightIndent = Size.TableCellPadding;
    }

    /// <summary>
    /// Usable width is the section width minus padding and level cm, split 30/70. Columns are added
    /// only while the table lacks two, so repeated calls add only header rows.
    /// </summary>
    private void AddColumnsAndHeaders(Table table, short level, string column1, string column2)
    {
        var sectionWidth = Size.GetWidth(table.Section) - Size.TableCellPadding - Unit.FromCentimeter(level);
        if (table.Columns.Count != 2)
        {
            table.AddColumn(sectionWidth * 0.3);
            table.AddColumn(sectionWidth * 0.7);
        }

        var headerRow = table.AddRow();
        headerRow.Borders.Bottom.Width = 1;
        headerRow.Format.LeftIndent = Size.TableCellPadding + Unit.FromCentimeter(level);

        AddHeader(headerRow.Cells[0], column1);
        AddHeader(headerRow.Cells[1], column2);
    }

    private void AddHeader(Cell cell, string header)
    {
        var paragraph = cell.AddParagraph(header);
        paragraph.Style = "Heading4";
    }

    /// <summary>
    /// Emits one row per parameter entry, skipping non-parameters and parameters whose visibility
    /// conditions fail against current device values.
    /// </summary>
    private void AddMenuEntryRows(Table table, ObservableCollection<IMenuEntryViewModel> menuTree,
        List<AffectedParameter> usedParameters)
    {
        var deviceModelNavigationVm = ViewModelProvider.GetInstance<DeviceModelNavigationViewModel>();
        foreach (var row in menuTree)
        {
            var parameter = row as ParameterViewModel;

            if (parameter is null)
                continue;

            if (parameter.Visibility != null)
            {
                // All used parameters are re-read from the device for every conditional parameter.
                // Dictionary.Add throws if usedParameters repeats a name.
                var dictionary = new Dictionary<string, ParameterViewModel>();
                foreach (var param in usedParameters)
                {
                    var parameterVM = deviceModelNavigationVm.DeviceModelViewModel[0].GetParameterViewModel(param.Name);
                    ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(parameterVM);
                    dictionary.Add(param.Name, parameterVM);
                }

                var visible = deviceModelNavigationVm.VerifyVisibilityConditionsForParameter(parameter, dictionary);
                if (!visible)
                    continue;
            }

            var newRow = table.AddRow();
            newRow.VerticalAlignment = VerticalAlignment.Center;
            newRow.Style = "Table";

            newRow.Cells[0].AddParagraph(parameter.Label);
            // The row's own value is refreshed from the device before being formatted below.
            ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(parameter);

            string paramValue;
            if (parameter.Type == ParameterType.Enum8 || parameter.Type == ParameterType.Enum16 ||
                parameter.Type == ParameterType.Enum32 || parameter.Type == ParameterType.Array8)
            {
                // Single-choice types show the one label whose value equals the parameter value
                // converted to uint.
                paramValue = parameter.EnumListLabels.ToList()
                    .Find(item => item.EnumListValueLabel == Convert.ToUInt32(parameter.Value))
                    .EnumListElementLabel;
            }
            else if (parameter.Type == ParameterType.BitEnum8 || parameter.Type == ParameterType.BitEnum16 ||
                     parameter.Type == ParameterType.BitEnum32 || parameter.Type == ParameterType.StructBitEnum8)
            {
                // EnumList and EnumListLabels are paired by index. For example, with entries 0 and
                // 2 checked, the labels at 0 and 2 are joined as "A, C".
                var chkList = new List<EnumListItemLabels>();
                for (var i = 0; i < parameter.EnumList.Count; i++)
                {
                    var enumLabel = parameter.EnumList[i];
                    if (enumLabel.IsChecked)
                        chkList.Add(parameter.EnumListLabels[i]);
                }

                paramValue = string.Join(", ",
                    chkList.Select(i => i.EnumListElementLabel).ToArray());
            }
            else // Is a number value type or string
            {
                // The unit comes from one of three sources, chosen by UnitType. Any other UnitType
                // leaves it empty, so the value is followed only by a tab.
                var unitType = parameter.UnitType;
                var unitString = "";
                if (unitType == "Selector")
                {
                    // For a selector unit, the selector parameter's current enum element name
                    // chooses a selection item. A "static" item carries the unit text itself;
                    // otherwise its Value names another parameter whose current entry's first long
                    // text is the unit.
                    var selectorParam =
                        deviceModelNavigationVm.DeviceModelViewModel[0].GetParameterViewModel(parameter.Unit
                            .SelectorParameter);
                    ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(selectorParam);
                    var enumEntryName = selectorParam.EnumList.FirstOrDefault(item =>
                        item.EnumListValue == Convert.ToUInt32(selectorParam.Value)).EnumListElement;
                    var selectorItem = parameter.Unit.SelectionItems.FirstOrDefault(item =>
                        item.Name == enumEntryName);
                    if (selectorItem.Type == "Label")
                    {
                        unitString = selectorItem.Value;
                    }
                    else
                    {
                        var unitParam = deviceModelNavigationVm.DeviceModelViewModel[0]
                            .GetParameterViewModel(selectorItem.Value);
                        ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(unitParam);
                        // The null-conditional operator leaves the unit null when no enum entry
                        // matches; concatenation then adds nothing after the tab.
                        unitString = unitParam.EnumList.FirstOrDefault(item =>
                                item.EnumListValue == Convert.ToUInt32(unitParam.Value))
                            ?.Labels.Texts[0].LongText;
                    }
                }

                if (unitType == "Parameter")
                {
                    var unitParam =
                        deviceModelNavigationVm.DeviceModelViewModel[0].GetParameterViewModel(parameter.UnitParameterName);
                    ViewModelProvider.GetInstance<CommunicationViewModel>().ReadSingleParameter(unitParam);
                    unitString = unitParam.EnumList.FirstOrDefault(item =>
                            item.EnumListValue == Convert.ToUInt32(unitParam.Value))
                        ?.Labels.Texts[0].LongText;
                }

                if (unitType == "Constant")
                {
                    unitString = parameter.ConstantUnit;
                }

                paramValue = parameter.Value.ToString() + "\t" + unitString;
            }

            newRow.Cells[1].AddParagraph(paramValue);
        }
    }

    /// <summary>
    /// A thicker bottom border closes the table. If every parameter row was hidden, the header row
    /// receives it.
    /// </summary>
    private void AddLastRowBorder(Table table)
    {
        var lastRow = table.Rows[table.Rows.Count - 1];
        lastRow.Borders.Bottom.Width = 2;
    }

    /// <summary>
    /// Row 0 is the header, so shading falls on rows 2, 4 and so on, which are the second, fourth,
    /// … data rows.
    /// </summary>
    private void AlternateRowShading(Table table)
    {
        for (var i = 1; i < table.Rows.Count; i++)
        {
            if (i % 2 == 0)
            {
                table.Rows[i].Shading.Color = Color.FromRgb(216, 216, 216);
            }
        }
    }

    /// <summary>
    /// Refreshes the defined culture first so the lookup uses the current UI culture. A new
    /// ResourceManager is built on every call.
    /// </summary>
    private string GetStringFromResources(string resourceKey)
    {
        CultureHandler.UpdateDefinedCulture(false);
        var rm = new ResourceManager("BRALADOR.Properties.Resources", GetType().Assembly);
        return rm.GetString(resourceKey, Thread.CurrentThread.CurrentUICulture);
    }
}
