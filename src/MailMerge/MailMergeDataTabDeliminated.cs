/*
 * Writes records as tab-separated text: a header line, then one line per record, quoting a value
 * only when it holds a tab, a line break or a double quote.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    internal class MailMergeDataTabDeliminated : MailMergeDataExtractor
    {
        public MailMergeDataTabDeliminated(IEnumerable<IMailMergeData> mailMergeDataList) : base(mailMergeDataList) { }

        protected override string BuildFormattedData(IEnumerable<IMailMergeData> mailMergeDataList, IList<MailMergeFieldSetting> mailmergeFieldSettings)
        {
            StringBuilder buff = new StringBuilder();
            // Write column names...
            string lineData = string.Empty;
            foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings)
                lineData = lineData + fieldSetting.Header + "\t";
            buff.AppendLine(lineData.Substring(0, lineData.Length - 1));

            // Write fields...
            foreach (IMailMergeData mailMergeData in mailMergeDataList)
            {
                lineData = string.Empty;
                foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings)
                {
                    string data = string.Format(fieldSetting.FormatString, fieldSetting.PropertyInfo.GetValue(mailMergeData, null));
            
                    // If data contains a tab, line break or quote then add quotes "" on each side of data
                    // and double its quotes
                    if (data.IndexOfAny(new[] { '\t', '\r', '\n', '"' }) >= 0)
                        data = "\"" + data.Replace("\"", "\"\"") + "\"";

                    lineData += data;
                    lineData = lineData + "\t";
                }
                buff.AppendLine(lineData.Substring(0, lineData.Length - 1));
            }

            return buff.ToString();
        }
    }
}
