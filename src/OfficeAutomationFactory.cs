/*
 * Picks the concrete mail merge classes: the provider is always the Word-based one, and the data
 * extractor matches the requested export format.
 */
using VALNEVIK.Huxley.MsOffice.Integration.MailMerge;

namespace VALNEVIK.Huxley.MsOffice.Integration
{
    public class OfficeAutomationFactory
    {
        public static IMailMergeProvider CreateMailMergeProvider()
        {
            return new WordMailMergeProvider();
        }

        /// <summary>
        /// Each format gets the extractor of its own kind.
        /// </summary>
        public static IMailMergeDataExtractor CreateDataExtractor(DataExportType format,
            System.Collections.Generic.IEnumerable<IMailMergeData> mailMergeDataList)
        {
            if (format == DataExportType.CSV)
                return new MailMergeDataCSVExtractor(mailMergeDataList);
            else if (format == DataExportType.Tab)
                return new MailMergeDataTabDeliminated(mailMergeDataList);
            else if (format == DataExportType.HTML)
                return new MailMergeDataHTMLTable(mailMergeDataList);
            else if (format == DataExportType.FixedLengthText)
                return new MailMergeDataFixedLength(mailMergeDataList);

            // A format not matched above, including any added later, falls back to CSV rather than
            // failing.
            return new MailMergeDataCSVExtractor(mailMergeDataList);
        }
    }
}
