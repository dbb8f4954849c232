/*
 * Sends an Outlook mail item and reports whether Outlook can be automated from this process.
 * SendMessage validates the addresses, then attaches to a running OUTLOOK process through COM, or
 * else creates a new instance from a class ID. It then fills in and sends a single MailItem.
 * Errors while creating the item raise application exceptions, except for an aborted operation,
 * while errors while filling or sending it are logged and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.Notification;
using VALNEVIK.Huxley.API.Entities.Notification.ExtensionMethods;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.VersionIndependent.Utilities.Logging;

namespace VALNEVIK.Huxley.MsOffice.Integration.OutlookEmail {
    public class OutlookEmailProvider: INativeEmailProvider {

        /// <summary>
        /// A body that contains this marker anywhere is inserted as HTML as it stands; any other
        /// body is converted from plain text first.
        /// </summary>
        private const string HtmlTag = "1199ECA1-66C7-42D4-BB49-1E62DAB567DB";

        /// <summary>
        /// determine what if body is html
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        private bool UseHTMLBody(string body) {


            //we suppose that the body is not html
            if (body.Contains(HtmlTag))
                return true;

            return false;
        }

        /// <summary>
        /// Emails the message.
        /// </summary>
        /// <param name="emailAddresses">The email address.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="body">The body.</param>
        /// <returns></returns>
        public bool SendMessage(string emailAddresses, string subject, string body, EmailResourceType resourceType, string documentNumber
            , IEnumerable<IAttachmentContent> attachments) {
            // Validate email address
            if (!EmailUtility.ValidateEmailAdresses(emailAddresses).All(i => i.Item1))
                return false;

            Outlook.Application outlookApp = null;
            bool isClassicOutlook = false;

            // The presence of any process named olk stops the send with HUX60004, even when an
            // OUTLOOK process is also running.
            if (System.Diagnostics.Process.GetProcessesByName("olk").Any()) {
                throw new HuxleyApplicationException(ExceptionCodes.HUX60004);
            }
            if (System.Diagnostics.Process.GetProcessesByName("OUTLOOK").Any()) {
                try {
                    // If GetActiveObject throws a COMException, the warning is logged and
                    // isClassicOutlook stays false, so a new instance is created below.
                    outlookApp = Marshal.GetActiveObject("Outlook.Application") as Outlook.Application;
                    isClassicOutlook = true;
                } catch (COMException ex) {
                    LogManager.GetCurrentClassLogger().LogException(LogLevel.Warn, "Failed to get Classic Outlook application: " + ex.Message, ex);
                }
            }

            if (!isClassicOutlook) {
                // CSharp Reflection is used to create the object is to avoid a tight dependancy on the Outlook interop dll.
                outlookApp = (Outlook.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));
            }

            Outlook.MailItem mailItem = null;

            try {
                mailItem = (MailItem)outlookApp.CreateItem(OlItemType.olMailItem);
                mailItem.To = emailAddresses;
                mailItem.Subject = subject;
                mailItem.BodyFormat = OlBodyFormat.olFormatHTML;
                mailItem.Importance = OlImportance.olImportanceNormal; //Indicates normal importance. This constant can be used only in the Importance property.
                // Display(false) shows the item without blocking; the body is set only after this,
                // and prepending to HTMLBody keeps whatever HTML the item already holds.
                mailItem.Display(false);

            } catch (COMException ex) {
                // A COM error whose message contains "Operation aborted" returns false with
                // nothing logged; any other COM error is wrapped in HUX60003.
                if (ex.Message.Contains("Operation aborted")) {
                    return false;
                }
                throw new HuxleyApplicationException(ExceptionCodes.HUX60003, ex);
            }
            try {
                if (body != null && this.UseHTMLBody(body)) {
                    mailItem.HTMLBody = body + mailItem.HTMLBody;
                } else {
                    mailItem.HTMLBody = StringUtility.GetEncodedHtmlFromPlainText(body) + mailItem.HTMLBody;
                }

                if (attachments != null) {
                    foreach (var attachmentContent in attachments) {
                        string fileName = System.IO.Path.GetFileName(attachmentContent.ContentLocation);
                        // Each file is added by value at position 1, with its file name as the
                        // display name; ContentLocation must be a path that Outlook can read.
                        mailItem.Attachments.Add(attachmentContent.ContentLocation, OlAttachmentType.olByValue, 1, fileName);
                    }
                }
                // Send runs straight after Display, so the item goes out without waiting for the
                // user; only a COMException is caught here.
                mailItem.Send();
                return true;
            } catch (COMException ex) {
                LogManager.GetCurrentClassLogger().LogException(LogLevel.Warn, "Failed to send email: " + ex.Message, ex);
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is email client installed] [the specified email client name].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is email client installed] [the specified email client name]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckEmailClient() {
            try {
                // Returns true only when the Outlook.Application ProgID is registered and either
                // the OUTLOOK admin check returns no value or its result equals that of the
                // Huxley.Application process; any exception is logged and yields false.
                var outlookExists = Type.GetTypeFromProgID("Outlook.Application") != null;
                var outlookOwnerAdmin = ProcessPermissionHelper.IsProcessOwnerAdmin("OUTLOOK");
                return outlookExists && (!outlookOwnerAdmin.HasValue || outlookOwnerAdmin == ProcessPermissionHelper.IsProcessOwnerAdmin("Huxley.Application"));
            } catch (Exception ex) {
                LogManager.GetCurrentClassLogger().LogException(LogLevel.Error, "Outlook is not installed.", ex);
                return false;
            }
        }
    }
}
