/*
 * Adds page footers whose right end shows "Page X of Y", aligned by a right tab stop at the full
 * width of the section. The first-page footer has nothing before the tab, while the primary footer
 * shows the report path there.
 */
using MigraDoc.DocumentObjectModel;

namespace BRALADOR.Common.Reporting
{

    internal class HeaderAndFooter
    {
        public void Add(Section section, ReportData data)
        {
            AddFooterFirstPage(section, data);
            AddFooter(section, data);
        }

        private void AddHeader(Section section)
        {
            var header = section.Headers.Primary.AddParagraph();
            header.Format.AddTabStop(Size.GetWidth(section), TabAlignment.Right);
            header.AddTab();
            // The time is taken when the header is built and formatted with the current culture.
            header.AddText(string.Format("Test Date {0}", System.DateTime.Now));
        }

        private void AddFooterFirstPage(Section section, ReportData data)
        {
            var footer = section.Footers.FirstPage.AddParagraph();
            // A right-aligned tab stop at the full section width pushes the text after the tab to
            // the right margin.
            footer.Format.AddTabStop(Size.GetWidth(section), TabAlignment.Right);
            footer.AddText("");
            footer.AddTab();
            footer.AddText("Page ");
            // Page and page-count fields are filled in at render time, giving for example "Page 2
            // of 5".
            footer.AddPageField();
            footer.AddText(" of ");
            footer.AddNumPagesField();
        }

        private void AddFooter(Section section, ReportData data)
        {
            var footer = section.Footers.Primary.AddParagraph();
            footer.Format.AddTabStop(Size.GetWidth(section), TabAlignment.Right);
            // The report path appears to the left of the tab, before the page numbering.
            footer.AddText(data.PathToReport);
            footer.AddTab();
            footer.AddText("Page ");
            footer.AddPageField();
            footer.AddText(" of ");
            footer.AddNumPagesField();
        }
    }
}
