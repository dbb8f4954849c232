using System.Collections.Generic;
using System.IO;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.MsOffice.Integration.MailMerge {
    internal class WordMailMergeProvider : IMailMergeProvider {

        public bool PerformMailMerge(IEnumerable<IMailMergeData> mailMergeData, IMailMergeJobSetting mailMergeSetting) {

            if (File.Exists(mailMergeSetting.TemplateName) == false)
                throw new FileNotFoundException("Unable to access template file " + mailMergeSetting.TemplateName);

            // Word always receives CSV, whatever export format other callers use.
            MailMergeDataExtractor mailMergeDataExtractor = new MailMergeDataCSVExtractor(mailMergeData);

            string dataFile = mailMergeDataExtractor.ExportToTempDataFile();
            MsWordAutomation msWordAutomation = null;

            try {
                // Create Word Document automation object...
                msWordAutomation = new MsWordAutomation(false);
                msWordAutomation.PerformTextDataSourceMailmerge(dataFile, string.Empty, mailMergeSetting);

                // Delete data file...
                if (File.Exists(dataFile)) {
                    try {
                        // A failed delete leaves the temporary file in the temp folder.
                        File.Delete(dataFile);
                    } catch {
                        /* Ignore and delete files on tidy up... */
                    }
                }

                // Save word document if required...
                if (mailMergeSetting.SaveMergeDocument)
                    msWordAutomation.SaveActiveDocAs(mailMergeSetting.SaveMergeDocumentTo);

                // Display word document or document...
                if (mailMergeSetting.ShowMergeDocument)
                    msWordAutomation.ShowWordApp();

                // Word quits on dispose only when the document is not being shown, so a shown
                // document stays open for the user.
                msWordAutomation.QuitOnDispose = mailMergeSetting.ShowMergeDocument == false;

                // Dispose of automation object...
                msWordAutomation.Dispose();
            } catch {
                // Any automation failure is replaced by this code and the inner exception is
                // dropped; Word is quit and the data file deleted first.
                if (msWordAutomation != null) {
                    msWordAutomation.QuitOnDispose = true;
                    msWordAutomation.Dispose();
                }
                try {
                    File.Delete(dataFile);
                } catch {
                    /* Ignore and delete files on tidy up... */
                }
                throw new HuxleyApplicationException(ExceptionCodes.HUX60001);
            }

            return true;
        }

        public IMailMergeJobSetting GetMailMergeJobSetting() {
            return new MailMergeJobSetting();
        }
    }
}
