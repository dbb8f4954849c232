/*
 * Drives a private, initially hidden Word instance over COM: the constructor creates it, and the
 * other methods open, save and close documents and run a mail merge from a text data file.
 * PerformTextDataSourceMailmerge opens the template and sets the merge type and destination, plus
 * the printer or e-mail settings. It then attaches the data file, runs the merge and restores the
 * previous printer. The oWordApp_ handlers raise this class's events and, after each merged
 * record, replace [[FieldName]] placeholders with that record's values through DoReplacement.
 * Dispose quits Word only when QuitOnDispose is set.
 */
using System;

using Word = Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using VALNEVIK.Huxley.MsOffice.Integration.MailMerge;
using System.Threading;
using System.Reflection;
using VALNEVIK.Huxley.MsOffice.Integration;

namespace VALNEVIK.Huxley.MsOffice.Integration
{
    public partial class MsWordAutomation : IDisposable
    {
        /// <summary>
        /// Pause in milliseconds taken after the constructor, quitting Word, closing or saving a
        /// document, and executing a merge.
        /// </summary>
        const int DEFAULT_SLEEP_TIME_MS = 100;
        private Word.Application _wordApp;
        private bool _handlerAttached;
        /// <summary>
        /// Shared by every instance and passed by ref to Word's optional COM parameters: oMissing
        /// leaves a parameter at its default, and oFalse and oTrue give fixed flags.
        /// </summary>
        public static object oMissing = Missing.Value;
        public static object oFalse = false;
        public static object oTrue = true;
        public event MailMergeHandler MailMergeStarting;
        public event MailMergeHandler MailMergeAfterRecordMerge;
        public event MailMergeHandler MailMergeCompleted;

        /// <summary>
        /// The order matters: the Word instance must exist before event handlers can be attached to
        /// it, and the short sleep follows both steps.
        /// </summary>
        public MsWordAutomation(bool quitOnDispose)
        {
            QuitOnDispose = quitOnDispose;
            _wordApp = GetWordApplication();
            AttachMailMergeAppEvents();
            Thread.Sleep(DEFAULT_SLEEP_TIME_MS);
        }

        private bool _quitOnDispose = true;
        public bool QuitOnDispose
        {
            get { return _quitOnDispose; }
            set { _quitOnDispose = value; }
        }

        /// <summary>
        /// Event handling is detached before Word is shown, so merges the user runs in the visible
        /// window do not raise this class's events until ReattachMailMergeHandler is called.
        /// </summary>
        public void ShowWordApp()
        {
            DetachMailMergeAppEvents();

            if (!_wordApp.Visible)
            {
                _wordApp.Visible = true;
            }
            _wordApp.ShowMe();
        }

        public void ReattachMailMergeHandler()
        {
            AttachMailMergeAppEvents();
        }

        /// <summary>
        /// With QuitOnDispose false, Word is left running and the reference is kept. With it true,
        /// the field is cleared even if quitting failed, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_wordApp != null)
            {
                if (QuitOnDispose)
                {
                    CloseApp(_wordApp);
                    _wordApp = null;
                }
            }
        }

        /// <summary>
        /// The class id is resolved to a COM type, a new instance is created and the result is cast
        /// to Word.Application; it stays hidden until a merge or ShowWordApp makes it visible.
        /// </summary>
        private Word.Application GetWordApplication()
        {
            Type t = Type.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"));
            Word.Application wordApp =
                (Word.Application)Activator.CreateInstance(t);
            wordApp.Visible = false;
            return wordApp;
        }

        /// <summary>
        /// Closes every open document without saving; any COM error is swallowed, so a failure here
        /// never stops the quit that follows in CloseApp.
        /// </summary>
        private void CloseAllOpenDoc(Word._Application oWord)
        {
            try
            {
                if (oWord != null)
                    oWord.Documents.Close(ref oFalse, ref oMissing, ref oMissing);         
            }
            catch
            {

            }
        }

        private void CloseApp(Word._Application oWord)
        {
            CloseAllOpenDoc(oWord);

            try
            {
                // Quits without saving; errors are swallowed so that Dispose still completes.
                oWord.Quit(ref oFalse, ref oMissing, ref oMissing);

                Thread.Sleep(DEFAULT_SLEEP_TIME_MS);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs once for each merged record: subscribers see the document first, and then the
        /// placeholders are filled in.
        /// </summary>
        public void oWordApp_MailMergeAfterRecordMerge(Word.Document doc)
        {
            if (this.MailMergeAfterRecordMerge != null)
                this.MailMergeAfterRecordMerge(doc);

            doc.Application.ShowMe();

            object unit = Word.WdUnits.wdStory;

            // Moves the selection to the start of the whole story so each search begins at the
            // top; with wrap set to continue, the replace-all still covers the document.
            doc.Application.Selection.HomeKey(ref unit, ref oMissing);

            foreach (Word.MailMergeDataField field in doc.MailMerge.DataSource.DataFields)
            {
                // For a field named City whose current value is Oslo, every [[City]] becomes Oslo,
                // matched without regard to case.
                string find = string.Format("[[{0}]]", field.Name);
                string replacement = field.Value;

                DoReplacement(doc, find, replacement, false);
            }
        }

        /// <summary>
        /// The cancel flag and record range are not changed, so the merge always proceeds after
        /// subscribers are notified.
        /// </summary>
        public void oWordApp_MailMergeBeforeMerge(Word.Document doc, int startRecord, int endRecord, ref bool cancel)
        {
            if (this.MailMergeStarting != null)
                this.MailMergeStarting(doc);

            _wordApp.ShowMe();
        }

        public void oWordApp_MailMergeAfterMerge(Word.Document doc, Word.Document docResult)
        {
            // The Application reference is taken before the main document is closed, because the
            // document object is no longer usable afterwards.
            Word.Application wordApp = doc.Application;

            CloseDocument(doc);

            // Undoes the taskbar hiding done just before the merge was executed, and only then
            // hands the merged result document to subscribers.
            wordApp.ShowWindowsInTaskbar = true;
            if (this.MailMergeCompleted != null)
                this.MailMergeCompleted(docResult);
        }

        /// <summary>
        /// Creates a new, unsaved document based on the template rather than opening the template
        /// file itself.
        /// </summary>
        public Word._Document OpenDocumentFromTemplate(Word._Application oWord, String templateFileName)
        {
            object oTemplate = templateFileName;

            return oWord.Documents.Add(ref oTemplate, ref oMissing, ref oMissing, ref oMissing);
        }

        public Word._Document OpenDocument(Word._Application oWord, String fileName, Word.WdOpenFormat format)
        {
            object objFileName = fileName;
            object objFormat = format;
            // Opens without a conversion prompt, not read-only and without adding the file to the
            // recent-files list, using the caller's format.
            return oWord.Documents.Open(ref objFileName, ref oFalse, ref oFalse, ref oFalse,
                ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref objFormat, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);         
        }

        public void CloseDocument(Word._Document oDoc)
        {
            // Closes without saving, so unsaved edits to this document are discarded.
            oDoc.Close(ref oFalse, ref oMissing, ref oMissing);

            Thread.Sleep(DEFAULT_SLEEP_TIME_MS);
        }

        public void SaveActiveDocAs(String saveAsFileName)
        {
            // Always saves in Word's native document format, whatever extension the file name has.
            SaveAs(_wordApp.ActiveDocument, saveAsFileName, Word.WdSaveFormat.wdFormatDocument);
        }

        private void SaveAs(Word._Document oDoc, String saveAsFileName, Word.WdSaveFormat wordFormat)
        {
            object saveFormat = wordFormat;
            object fileName = saveAsFileName;
            // Apart from name and format, every flag passed is false or left at its default.
            oDoc.SaveAs(ref fileName, ref saveFormat, ref oFalse, ref oMissing, ref oFalse, ref oMissing,
                ref oFalse, ref oFalse, ref oFalse, ref oFalse, ref oFalse, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing);

            Thread.Sleep(DEFAULT_SLEEP_TIME_MS);
        }

        public void DoReplacement(Word._Document oDoc, string find, string replacement)
        {
            DoReplacement(oDoc, find, replacement, false);
        }

        public void DoReplacement(Word._Document oDoc, string find, string replacement, bool matchCase)
        {
            // Every search setting is set explicitly because Word's Find keeps options left over
            // from earlier searches in the same session.
            object replaceAll = Word.WdReplace.wdReplaceAll;

            // The search works on the application's current selection, so the document being
            // searched is the one holding that selection.
            _wordApp.Selection.Find.ClearFormatting();

            _wordApp.Selection.Find.Replacement.ClearFormatting();
            _wordApp.Selection.Find.Text = find;
            _wordApp.Selection.Find.Forward = true;
            _wordApp.Selection.Find.Wrap = Word.WdFindWrap.wdFindContinue;
            _wordApp.Selection.Find.Format = true;
            _wordApp.Selection.Find.MatchCase = matchCase;
            _wordApp.Selection.Find.MatchWholeWord = false;
            _wordApp.Selection.Find.MatchWildcards = false;
            _wordApp.Selection.Find.MatchSoundsLike = false;
            _wordApp.Selection.Find.MatchAllWordForms = false;

            // Short replacements go through a single replace-all. A replacement of 256 characters
            // or more, such as one of 300, takes the loop below instead.
            if (replacement.Length < 256)
            {
                _wordApp.Selection.Find.Replacement.Text = replacement;
                _wordApp.Selection.Find.Execute(ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref replaceAll, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            }
            else
            {
                // Each successful Execute selects the next match; the text is deleted and the
                // replacement inserted in its place, and the loop stops when no match remains.
                while (_wordApp.Selection.Find.Execute(ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing))
                {
                    _wordApp.Selection.Delete(ref oMissing, ref oMissing);
                    _wordApp.Selection.InsertBefore(replacement);
                }
            }
        }

        //Usage warning: for any two records of single line of text for given record, 
        //the last charater of the first line must not ta single-byte character when performing TXT DataSource mailmerge.
        //for instance "This text line ends with a a single-byte a text line \r" thrown an exception by the Word's  MailMerge.Execute
        //just add extra char at the end of the line "This text line ends with a a single-byte a text line+ \r"
        //Reason - Buffer overflow or counting error

        public void PerformTextDataSourceMailmerge(string dataFileName, string connectionString, IMailMergeJobSetting mailMergeSetting)
        {
            // Opens the template file itself as the main document, letting Word detect its format.
            Word._Document oDoc = OpenDocument(_wordApp, mailMergeSetting.TemplateName,
                                               Word.WdOpenFormat.wdOpenFormatAuto);
            PerformTextDataSourceMailmerge(oDoc, dataFileName, connectionString, mailMergeSetting);
        }

        private void PerformTextDataSourceMailmerge(Word._Document oDoc, string dataFileName, string connectionString, IMailMergeJobSetting mailMergeSetting)
        {
            // Remembered so the finally block can put back the printer that was active before the
            // merge.
            string printerName = _wordApp.ActivePrinter;

            Word.WdMailMergeMainDocType docType = GetWordMailMergeDocType(mailMergeSetting.DestinationDocType);

            oDoc.MailMerge.MainDocumentType = docType;
            oDoc.MailMerge.Destination = GetWordMailMergeDestinationType(mailMergeSetting.DestinationTargetType);

            // Only printer merges change the active printer. E-mail merges send HTML mail, and the
            // configured address value is used as the name of the data field holding each
            // recipient's address.
            if (mailMergeSetting.DestinationTargetType == MailMergeDestinationTarget.Printer)
            {     
                _wordApp.ActivePrinter = mailMergeSetting.TargetPrinterName;
            }
            else if (mailMergeSetting.DestinationTargetType == MailMergeDestinationTarget.Email)
            {
                oDoc.MailMerge.MailFormat = Word.WdMailMergeMailFormat.wdMailFormatHTML;
                oDoc.MailMerge.MailSubject = mailMergeSetting.TargetEmailSubject;
                oDoc.MailMerge.MailAddressFieldName = mailMergeSetting.TargetEmailAddress;
            }

            try
            {
                // A text data file is opened with the "other" data source subtype, whatever the main
                // document type.
                object mmDataSourceType = Word.WdMergeSubType.wdMergeSubTypeOther;
                // An empty or null connection string is passed as missing so Word uses its default
                // connection for the file.
                object connString = String.IsNullOrEmpty(connectionString) ? oMissing : connectionString;

                // The data file is opened read-only; besides the file name, only the connection
                // string and subtype are set.
                oDoc.MailMerge.OpenDataSource(dataFileName, ref oMissing, ref oMissing, ref oTrue,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref connString, ref oMissing, ref oMissing, ref oMissing, ref mmDataSourceType);
         
                // Word must be visible for the merge to run, so it is minimized and hidden from
                // the taskbar instead; oWordApp_MailMergeAfterMerge sets the taskbar flag back to
                // true.
                _wordApp.ShowWindowsInTaskbar = false;
                _wordApp.WindowState = Word.WdWindowState.wdWindowStateMinimize;
                _wordApp.Visible = true;
                oDoc.MailMerge.Execute(ref oMissing);

                Thread.Sleep(DEFAULT_SLEEP_TIME_MS);
            }
            finally
            {
                // Restores the printer that was active before this merge whenever a printer merge
                // changed it, even when the merge fails.
                if (_wordApp.ActivePrinter != printerName)
                    _wordApp.ActivePrinter = printerName;
            }
        }        

        /// <summary>
        /// An unrecognised document type falls back to form letters, the same as Letter.
        /// </summary>
        private Word.WdMailMergeMainDocType GetWordMailMergeDocType(MailMergeDocType docType)
        {
            switch (docType)
            {                
                case MailMergeDocType.Email:
                    return Word.WdMailMergeMainDocType.wdEMail;
                case MailMergeDocType.Envelope:
                    return Word.WdMailMergeMainDocType.wdEnvelopes;
                case MailMergeDocType.Label:
                    return Word.WdMailMergeMainDocType.wdMailingLabels;
                case MailMergeDocType.Letter:
                    return Word.WdMailMergeMainDocType.wdFormLetters;
                default:
                    return Word.WdMailMergeMainDocType.wdFormLetters;
            }
        }

        /// <summary>
        /// An unrecognised destination falls back to a new document, so the merged output stays in
        /// Word.
        /// </summary>
        private Word.WdMailMergeDestination GetWordMailMergeDestinationType(MailMergeDestinationTarget targetType)
        {
            switch (targetType)
            {
                case MailMergeDestinationTarget.Email:
                    return Word.WdMailMergeDestination.wdSendToEmail;                
                case MailMergeDestinationTarget.NewDocument:
                    return Word.WdMailMergeDestination.wdSendToNewDocument;
                case MailMergeDestinationTarget.Printer:
                    return Word.WdMailMergeDestination.wdSendToPrinter;
                default:
                    return Word.WdMailMergeDestination.wdSendToNewDocument;                    
            }
        }
    }
}
