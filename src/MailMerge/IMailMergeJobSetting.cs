/*
 * Settings for one mail-merge job: the template, the kind of document produced and the destination
 * (new document, printer or e-mail) with its target details, plus whether the merged result is
 * shown or saved, and where.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    public interface IMailMergeJobSetting
    { 
        string TemplateName { get; set; }

        MailMergeDocType DestinationDocType { get; set; }

        MailMergeDestinationTarget DestinationTargetType { get; set; }

        string TargetPrinterName { get; set; }

        string TargetEmailAddress { get; set; }

        string TargetEmailSubject { get; set; }

        bool ShowMergeDocument { get; set; }

        bool SaveMergeDocument { get; set; }

        string SaveMergeDocumentTo { get; set; } 
    }
}
