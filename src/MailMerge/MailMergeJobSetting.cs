/*
 * Holds the settings for one mail-merge run; the Word provider hands out a new default instance,
 * reads SaveMergeDocumentTo only when SaveMergeDocument is true, and quits Word on dispose unless
 * ShowMergeDocument is set.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    internal class MailMergeJobSetting : IMailMergeJobSetting
    {
        public MailMergeJobSetting()
        {}

        public string TemplateName { get; set; }
        public MailMergeDocType DestinationDocType { get; set; }
        public MailMergeDestinationTarget DestinationTargetType { get; set; }
        public string TargetPrinterName { get; set; }
        public string TargetEmailAddress { get; set; }
        public string TargetEmailSubject { get; set; }
        public bool ShowMergeDocument { get; set; }
        public bool SaveMergeDocument { get; set; }
        public string SaveMergeDocumentTo { get; set; }
    }
}
