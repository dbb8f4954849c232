// Stand-in for Word's interop assembly: no package registry serves it, and Mono has no COM, so Word
// itself can't start here. It declares only the members that the library calls; nothing implements them.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public delegate void MailMergeBeforeMergeEventHandler(Document Doc, int StartRecord, int EndRecord, ref bool Cancel);
    public delegate void MailMergeAfterRecordMergeEventHandler(Document Doc);
    public delegate void MailMergeAfterMergeEventHandler(Document Doc, Document DocResult);

    public interface _Application
    {
        bool Visible { get; set; }
        bool ShowWindowsInTaskbar { get; set; }
        string ActivePrinter { get; set; }
        WdWindowState WindowState { get; set; }
        Documents Documents { get; }
        Document ActiveDocument { get; }
        Selection Selection { get; }
        void ShowMe();
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Application : _Application
    {
        event MailMergeBeforeMergeEventHandler MailMergeBeforeMerge;
        event MailMergeAfterRecordMergeEventHandler MailMergeAfterRecordMerge;
        event MailMergeAfterMergeEventHandler MailMergeAfterMerge;
    }

    public interface Documents
    {
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible);
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }

    public interface _Document
    {
        Application Application { get; }
        MailMerge MailMerge { get; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
    }

    public interface Document : _Document
    {
    }

    public interface MailMerge
    {
        WdMailMergeMainDocType MainDocumentType { get; set; }
        WdMailMergeDestination Destination { get; set; }
        WdMailMergeMailFormat MailFormat { get; set; }
        string MailSubject { get; set; }
        string MailAddressFieldName { get; set; }
        MailMergeDataSource DataSource { get; }
        void OpenDataSource(string Name, ref object Format, ref object ConfirmConversions, ref object ReadOnly,
            ref object LinkToSource, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Connection,
            ref object SQLStatement, ref object SQLStatement1, ref object OpenExclusive, ref object SubType);
        void Execute(ref object Pause);
    }

    public interface MailMergeDataSource
    {
        MailMergeDataFields DataFields { get; }
    }

    /// <summary>
    /// Only enumeration is declared here. Word's MailMergeDataFields also offers Count and an Item
    /// lookup by name or position.
    /// </summary>
    public interface MailMergeDataFields : IEnumerable
    {
    }

    public interface MailMergeDataField
    {
        string Name { get; }
        string Value { get; }
    }

    public interface Selection
    {
        Find Find { get; }
        int HomeKey(ref object Unit, ref object Extend);
        int Delete(ref object Unit, ref object Count);
        void InsertBefore(string Text);
    }

    public interface Find
    {
        string Text { get; set; }
        bool Forward { get; set; }
        WdFindWrap Wrap { get; set; }
        bool Format { get; set; }
        bool MatchCase { get; set; }
        bool MatchWholeWord { get; set; }
        bool MatchWildcards { get; set; }
        bool MatchSoundsLike { get; set; }
        bool MatchAllWordForms { get; set; }
        Replacement Replacement { get; }
        void ClearFormatting();
        bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl);
    }

    public interface Replacement
    {
        string Text { get; set; }
        void ClearFormatting();
    }

    /// <summary>
    /// These enums hold only the members the library uses, numbered from zero, so several differ
    /// from Word's values. In Word, wdStory is 6, wdReplaceAll is 2, wdFindContinue is 1,
    /// wdWindowStateMinimize is 2, wdMailFormatHTML is 1 and wdEMail is 4. The destination values 0
    /// to 2 match Word's.
    /// </summary>
    public enum WdUnits { wdStory }
    public enum WdReplace { wdReplaceAll }
    public enum WdFindWrap { wdFindContinue }
    public enum WdOpenFormat { wdOpenFormatAuto }
    public enum WdSaveFormat { wdFormatDocument }
    public enum WdWindowState { wdWindowStateMinimize }
    public enum WdMailMergeMailFormat { wdMailFormatHTML }
    public enum WdMailMergeMainDocType { wdFormLetters, wdMailingLabels, wdEnvelopes, wdEMail }
    public enum WdMergeSubType { wdMergeSubTypeOther }
    public enum WdMailMergeDestination { wdSendToNewDocument, wdSendToPrinter, wdSendToEmail }
}
