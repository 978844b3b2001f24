/*
 * Adds or adjusts the named paragraph styles the report uses, so Define must run on a document
 * before paragraphs refer to these names. MenuEntry and the device information style are new
 * styles based on Normal, while TestResult and ColumnHeader are looked up and changed in place.
 */
using MigraDoc.DocumentObjectModel;

namespace BRALADOR.Common.Reporting
{
    internal class CustomStyles
    {
        /// <summary>
        /// Style names that paragraphs assign by string, so they must match what Define registers.
        /// </summary>
        public const string MenuEntry = "MenuEntry";
        public const string ColumnHeader = "ColumnHeader";

        public static void Define(Document doc)
        {
            // Create a new style for menu entries using Normal
            var style = doc.Styles.AddStyle(MenuEntry, "Normal");
            style.ParagraphFormat.Font.Size = 8;
            style.ParagraphFormat.Font.Bold = false;

            //TestResult
            var styleTable = doc.Styles["TestResult"];
            styleTable.BaseStyle = "Normal";
            styleTable.Font.Size = 25;
            styleTable.ParagraphFormat.SpaceBefore = 20;

            // Style for table headers
            var tableHeaderStyle = doc.Styles[ColumnHeader];
            tableHeaderStyle.BaseStyle = "Normal";
            // Header paragraphs get white bold text on black shading.
            tableHeaderStyle.ParagraphFormat.Shading.Color = Color.FromRgb(0, 0, 0);
            tableHeaderStyle.ParagraphFormat.Font.Color = Color.FromRgb(255, 255, 255);
            tableHeaderStyle.ParagraphFormat.Font.Bold = true;
            tableHeaderStyle.ParagraphFormat.SpaceBefore = 10;
            // Indents and border distance reuse Size.TableCellPadding, the same value the device
            // table uses for cell padding, so header text lines up with cell contents.
            tableHeaderStyle.ParagraphFormat.LeftIndent = Size.TableCellPadding;
            tableHeaderStyle.ParagraphFormat.RightIndent = Size.TableCellPadding;
            tableHeaderStyle.ParagraphFormat.Borders.Distance = Size.TableCellPadding;

            // Create a new style for device information tables
            var deviceInformationStyle = doc.Styles.AddStyle(TableStyle.DeviceInformation, "Normal");
            deviceInformationStyle.ParagraphFormat.Font.Size = 10;
            deviceInformationStyle.ParagraphFormat.Font.Bold = true;
            deviceInformationStyle.ParagraphFormat.LeftIndent = Size.TableCellPadding;
            deviceInformationStyle.ParagraphFormat.RightIndent = Size.TableCellPadding;
        }
    }
}
