/*
 * Turns mail-merge records into comma-separated text: a header row of column labels, then one row
 * per record in which every non-empty value is wrapped in double quotes and any embedded quote is
 * doubled.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge {
    /// <summary>
    /// Every value is quoted, and a quote inside a value is doubled.
    /// </summary>
    internal class MailMergeDataCSVExtractor : MailMergeDataExtractor {
        public MailMergeDataCSVExtractor(IEnumerable<IMailMergeData> mailMergeDataList) : base(mailMergeDataList) { }

        protected override string BuildFormattedData(IEnumerable<IMailMergeData> mailMergeDataList, IList<MailMergeFieldSetting> mailmergeFieldSettings) {
            StringBuilder buff = new StringBuilder();
            // Write column names...
            string lineData = string.Empty;
            // Each header gets a trailing comma, and the Substring below strips the last one, so
            // three headers give "A","B","C".
            foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings)
                lineData = lineData + "\"" + fieldSetting.Header + "\",";
            buff.AppendLine(lineData.Substring(0, lineData.Length - 1));

            // Write fields...
            foreach (IMailMergeData mailMergeData in mailMergeDataList) {
                lineData = string.Empty;
                foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings) {
                    // A null property value formats to an empty string, which the check below then
                    // leaves out.
                    string data = string.Format(fieldSetting.FormatString, fieldSetting.PropertyInfo.GetValue(mailMergeData, null));

                    // Always quote, doubling embedded quotes
                    data = "\"" + data.Replace("\"", "\"\"") + "\"";

                    // Don't write empty string
                    if (data != "\"\"")
                        lineData += data;

                    lineData = lineData + ",";
                }
                buff.AppendLine(lineData.Substring(0, lineData.Length - 1));
            }

            return buff.ToString();
        }
    }
}
