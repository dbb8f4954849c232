/*
 * Export file formats, and a callback type that receives a Word document for mail merge.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration
{
    public enum DataExportType
    {
        Tab,
        CSV,
        HTML,
        FixedLengthText
    }

    public delegate void MailMergeHandler(Microsoft.Office.Interop.Word._Document doc);
}
