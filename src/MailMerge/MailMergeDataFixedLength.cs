/*
 * Renders records as fixed-width text with no delimiter: each header and value is right-padded
 * with spaces to its field's FieldWidth, and each record becomes one line.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    internal class MailMergeDataFixedLength : MailMergeDataExtractor
    {
        public MailMergeDataFixedLength(IEnumerable<IMailMergeData> mailMergeDataList) : base(mailMergeDataList)
        {}

        protected override string BuildFormattedData(IEnumerable<IMailMergeData> mailMergeDataList, IList<MailMergeFieldSetting> mailmergeFieldSettings)
        {
            StringBuilder buff = new StringBuilder();
            // Write column names...
            string lineData = string.Empty;
            foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings)
                lineData += fieldSetting.Header.PadRight(fieldSetting.FieldWidth);
            buff.AppendLine(lineData);
        
            // Write fields...
            foreach (IMailMergeData mailMergeData in mailMergeDataList)
            {
                lineData = string.Empty;
                foreach (MailMergeFieldSetting fieldSetting in mailmergeFieldSettings)
                {
                    // A null value formats to an empty string and so becomes a run of FieldWidth
                    // spaces.
                    string data = String.Format(fieldSetting.FormatString, fieldSetting.PropertyInfo.GetValue(mailMergeData, null));
                    // With a FieldWidth of 10, "Smith" becomes "Smith" followed by five spaces.
                    lineData += data.PadRight(fieldSetting.FieldWidth);
                }
                buff.AppendLine(lineData);
            }

            return buff.ToString();
        }
    }
}
