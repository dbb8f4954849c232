/*
 * Contract for exporting mail-merge data to a named file, to a temporary file, or as a formatted
 * string.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    public interface IMailMergeDataExtractor
    {
        void ExportToDataFile(string dataFile);

        string ExportToTempDataFile();

        string GetFormattedData();
    }
}
