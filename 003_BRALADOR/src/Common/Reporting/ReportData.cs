using System.Collections.Generic;
using System.Collections.ObjectModel;
using BRALADOR.ViewModels.Interfaces;

namespace BRALADOR.Common.Reporting
{
    /// <summary>
    /// What a device report shows: the file it goes to (printed in the footer), the device's
    /// identity as key/value rows and the menus whose parameters are listed.
    /// </summary>
    public class ReportData
    {
        public string PathToReport { get; set; }

        public Dictionary<string, string> DeviceInformation { get; set; } = new Dictionary<string, string>();

        public ObservableCollection<ITreeViewItemViewModel> MenuTree { get; set; } = new ObservableCollection<ITreeViewItemViewModel>();
    }

    /// <summary>
    /// Measures of the report's pages and tables.
    /// </summary>
    internal static class Size
    {
        public static MigraDoc.DocumentObjectModel.Unit TableCellPadding => MigraDoc.DocumentObjectModel.Unit.FromMillimeter(1.5);

        /// <summary>
        /// The width between the section's margins.
        /// </summary>
        public static MigraDoc.DocumentObjectModel.Unit GetWidth(MigraDoc.DocumentObjectModel.Section section) =>
            section.PageSetup.PageWidth - section.PageSetup.LeftMargin - section.PageSetup.RightMargin;
    }

    /// <summary>
    /// Names of the paragraph styles of the report's tables.
    /// </summary>
    internal static class TableStyle
    {
        public const string DeviceInformation = "DeviceInformation";
    }
}
