/*
 * Kinds of merged document and the destinations for a merge result. The explicit values fix the
 * integer behind each name.
 */
namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge
{
    public enum MailMergeDocType
    {
        Letter = 0,
        Email = 1,
        Envelope = 2,
        Label = 3
    }

    public enum MailMergeDestinationTarget
    {
        NewDocument = 0,
        Printer = 1,
        Email = 2
    }
}
