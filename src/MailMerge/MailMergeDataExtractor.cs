/*
 * Defines the shared export pipeline for mail-merge records. GetFormattedData reflects over the
 * record type to build one MailMergeFieldSetting per marked property, then passes the records and
 * settings to a subclass's BuildFormattedData; the export methods write that text to a named or
 * temporary file. MailMergeFieldSetting holds the property to read, its column header, a composite
 * format string, and a width that only the fixed-length output uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge {
    internal class MailMergeFieldSetting {
        public MailMergeFieldSetting() : this(null, string.Empty, string.Empty, 0) { }
        public MailMergeFieldSetting(PropertyInfo pi, string header, string formatString) : this(pi, header, formatString, 0) { }

        public MailMergeFieldSetting(PropertyInfo pi, string header, string formatString, int fieldWidth) {
            PropertyInfo = pi;
            Header = header;
            FormatString = formatString;
            FieldWidth = fieldWidth;
        }
        public PropertyInfo PropertyInfo {
            get;
            set;
        }
        public string Header {
            get;
            set;
        }
        public string FormatString {
            get;
            set;
        }
        public int FieldWidth {
            get;
            set;
        }

    }

    internal abstract class MailMergeDataExtractor : IMailMergeDataExtractor {
        IEnumerable<IMailMergeData> _mailMergeDataList;

        protected MailMergeDataExtractor(IEnumerable<IMailMergeData> mailMergeDataList) {
            _mailMergeDataList = mailMergeDataList;
        }

        /// <summary>
        /// File.WriteAllText replaces any existing file at this path.
        /// </summary>
        public virtual void ExportToDataFile(string dataFile) {
            // Create file
            File.WriteAllText(dataFile, GetFormattedData());
        }

        public virtual string ExportToTempDataFile() {
            // GetRandomFileName already returns a name with an extension, so the result looks like
            // abc12345.xyz.TXT in the temp folder; nothing here deletes it afterwards.
            string tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + ".TXT";

            // Create file
            ExportToDataFile(tempFile);

            return tempFile;
        }

        public virtual string GetFormattedData() {
            Type mailMergeDataType = typeof(IMailMergeData);
            // Columns come from the runtime type of the first record, or from the IMailMergeData
            // interface when there are no records; the sequence is enumerated here and again when
            // rows are built, so it must be re-enumerable.
            if (_mailMergeDataList.Count() > 0)
                mailMergeDataType = _mailMergeDataList.ElementAt(0).GetType();

            PropertyInfo[] pis = mailMergeDataType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
            List<MailMergeFieldSetting> mailMergeFieldSettings = new List<MailMergeFieldSetting>();
            foreach (PropertyInfo pi in pis) {
                MailMergeFieldFormatAttribute formatAttribute = null;
                object[] attributes = pi.GetCustomAttributes(typeof(MailMergeFieldFormatAttribute), true);
                // Only properties that carry the attribute become columns; unmarked properties and
                // those with Exclude set are skipped, and columns follow the order GetProperties
                // returns.
                if (attributes != null && attributes.Length == 1)
                    formatAttribute = attributes[0] as MailMergeFieldFormatAttribute;

                if (formatAttribute != null && !formatAttribute.Exclude) {
                    string header = !string.IsNullOrEmpty(formatAttribute.Label) ? formatAttribute.Label : pi.Name;
                    // Wraps the attribute's format into a composite item, so the FormatString "N2"
                    // becomes "{0:N2}"; with no format, "{0}" uses the value's plain ToString.
                    string formatString = !string.IsNullOrEmpty(formatAttribute.FormatString) ? string.Format("{{0:{0}}}", formatAttribute.FormatString) : "{0}";

                    mailMergeFieldSettings.Add(new MailMergeFieldSetting(pi, header, formatString, formatAttribute.FieldWidth));
                }
            }

            return BuildFormattedData(_mailMergeDataList, mailMergeFieldSettings);
        }

        protected abstract string BuildFormattedData(IEnumerable<IMailMergeData> mailMergeDataList, IList<MailMergeFieldSetting> mailmergeFieldSettings);
    }
}
