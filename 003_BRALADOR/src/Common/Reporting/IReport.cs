/*
 * Declares one operation that exports ReportData to a file path.
 */
namespace BRALADOR.Common.Reporting
{
    public interface IReport
    {
        void Export(string path, ReportData data);
    }
}
