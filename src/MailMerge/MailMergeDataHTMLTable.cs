/*
 * Produces an HTML document with a single table, made of one header row and one row per record;
 * the column set and the value formatting come from the base class.
 */
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge {
    /// <summary>
    /// Writes one HTML table: a bold header row, then one row per record, with values HTML-encoded.
    /// </summary>
    internal class MailMergeDataHTMLTable : MailMergeDataExtractor {
        public MailMergeDataHTMLTable(IEnumerable<IMailMergeData> mailMergeDataList) : base(mailMergeDataList) { }

        protected override string BuildFormattedData(IEnumerable<IMailMergeData> mailMergeDataList, IList<MailMergeFieldSetting> mailmergeFieldSettings) {
            StringBuilder buff = new StringBuilder();
            buff.AppendLine("<HTML><HEAD><TITLE>Personalised Letters</TITLE></HEAD><BODY><TABLE>");

            // Write column names...
            string lineData = string.Empty;
            foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings)
                lineData = lineData + "<TD><B>" + fieldSetting.Header + "</B></TD>";
            buff.AppendLine("<TR>" + lineData + "</TR>");

            // Write fields...
            foreach (IMailMergeData mailMergeData in mailMergeDataList) {
                lineData = string.Empty;
                foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings) {
                    string data = string.Format(fieldSetting.FormatString, fieldSetting.PropertyInfo.GetValue(mailMergeData, null));
                    // Values are encoded after formatting, so the value A & B is written as A
                    // &amp; B.
                    lineData = lineData + "<TD>" + WebUtility.HtmlEncode(data) + "</TD>";
                }
                buff.AppendLine("<TR>" + lineData + "</TR>");
            }

            return buff.ToString();
        }
    }
}
