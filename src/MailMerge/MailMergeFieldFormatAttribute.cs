/*
 * Marks a property of a mail-merge record as an export column, carrying its header label, a .NET
 * format specifier, an exclude flag and a fixed-length width.
 */
using System;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    /// <summary>
    /// AllowMultiple = false means a property carries at most one instance, which matches the
    /// extractor's check for exactly one attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class MailMergeFieldFormatAttribute : Attribute
    {
        public string Label { get; private set; }
        public string FormatString { get; private set; }
        public bool Exclude { get; private set; }

        public int FieldWidth { get; private set; }

        /// <summary>
        /// Every constructor chains to the four-argument one, so values left unset are an empty
        /// Label and FormatString, Exclude false and FieldWidth 0; an empty Label falls back to the
        /// property name, and an empty FormatString falls back to "{0}".
        /// </summary>
        public MailMergeFieldFormatAttribute()
            : this(string.Empty, string.Empty, false)
        {
        }

        public MailMergeFieldFormatAttribute(int fieldWidth)
            : this(string.Empty, string.Empty, false, fieldWidth)
        {
        }

        public MailMergeFieldFormatAttribute(bool exclude)
            : this(string.Empty, string.Empty, exclude)
        {
        }

        public MailMergeFieldFormatAttribute(string label)
            : this(label, string.Empty, false)
        {
        }

        public MailMergeFieldFormatAttribute(string label, int fieldWidth)
            : this(label, string.Empty, false, fieldWidth)
        {
        }

        public MailMergeFieldFormatAttribute(string label, string formatString)
            : this(label, formatString, false)
        {
        }

        public MailMergeFieldFormatAttribute(string label, string formatString, int fieldWidth)
            : this(label, formatString, false, fieldWidth)
        {
        }

        public MailMergeFieldFormatAttribute(string label, string formatString, bool exclude)
            : this(label, formatString, exclude, 0)
        {
        }

        public MailMergeFieldFormatAttribute(string label, string formatString, bool exclude, int fieldWidth)
        {
            Label = label;
            // Holds only the part that follows the colon, such as "dd/MM/yyyy", which the
            // extractor wraps into "{0:dd/MM/yyyy}".
            FormatString = formatString;
            Exclude = exclude;
            FieldWidth = fieldWidth;
        }
    }
}
