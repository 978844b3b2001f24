/*
 * Adds a light grey two-column table to a section, with one row for each dictionary entry, the key
 * on the left and the value on the right. AddDeviceInformationTable creates all rows up front,
 * then Add fills them by index while walking the same dictionary a second time.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using System.Collections.Generic;

namespace BRALADOR.Common.Reporting
{
    internal class DeviceInformation
    {
        /// <summary>
        /// RGB 243, 243, 243 fills the whole table.
        /// </summary>
        public static readonly Color Shading = new Color(243, 243, 243);

        public void Add(Section section, Dictionary<string, string> deviceInformation)
        {
            var table = AddDeviceInformationTable(section, deviceInformation);
            // The row index depends on both loops seeing the same entries in the same order, so
            // the dictionary must not change between them.
            int index = 0;
            foreach (var pair in deviceInformation)
            {
                AddLeftInfo(table.Rows[index].Cells[0], pair.Key);
                AddLeftInfo(table.Rows[index].Cells[1], pair.Value);
                index++;
            }
        }

        private Table AddDeviceInformationTable(Section section, Dictionary<string, string> deviceInformation)
        {
            var table = section.AddTable();
            table.Shading.Color = Shading;
            table.Rows.LeftIndent = 0;
            table.LeftPadding = Size.TableCellPadding;
            table.TopPadding = Size.TableCellPadding;
            table.RightPadding = Size.TableCellPadding;
            table.BottomPadding = Size.TableCellPadding;

            // Each column gets half of the width Size.GetWidth reports; for example, 16 cm gives
            // two 8 cm columns.
            var width = Size.GetWidth(section) / 2;
            table.AddColumn(width);
            table.AddColumn(width);

            // An empty dictionary gives a table with columns but no rows.
            foreach (var pair in deviceInformation) table.AddRow();
            return table;
        }

        private void AddLeftInfo(Cell cell, string value)
        {
            var paragraph = cell.AddParagraph();
            paragraph.Style = TableStyle.DeviceInformation;
            paragraph.AddText(value);
        }
    }
}
