/*
 * Builds the device report as a MigraDoc document (A4, 2.5 cm margins): the styles, footers with
 * the file path and page numbers, the device information table and the menu tree with the values
 * read from the device, then renders it to a PDF file.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.Rendering;
using PdfSharp.Fonts;

namespace BRALADOR.Common.Reporting
{
    public class PdfReport : IReport
    {
        public void Export(string path, ReportData data)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new ReportFontResolver();

            var document = new Document();
            // CustomStyles adjusts these three styles, so they exist before it runs.
            document.Styles.AddStyle("TestResult", "Normal");
            document.Styles.AddStyle(CustomStyles.ColumnHeader, "Normal");
            document.Styles.AddStyle("Table", "Normal");
            CustomStyles.Define(document);

            var section = document.AddSection();
            section.PageSetup = document.DefaultPageSetup.Clone();
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.PageWidth = Unit.FromCentimeter(21);
            section.PageSetup.PageHeight = Unit.FromCentimeter(29.7);
            section.PageSetup.LeftMargin = Unit.FromCentimeter(2.5);
            section.PageSetup.RightMargin = Unit.FromCentimeter(2.5);
            section.PageSetup.DifferentFirstPageHeaderFooter = true;

            new HeaderAndFooter().Add(section, data);
            new DeviceInformation().Add(section, data.DeviceInformation);
            new MenuTreeContent().Add(section, data.MenuTree);

            var renderer = new PdfDocumentRenderer { Document = document };
            renderer.RenderDocument();
            renderer.PdfDocument.Save(path);
        }
    }
}
