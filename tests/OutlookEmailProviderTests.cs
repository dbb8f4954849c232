/*
 * Checks the email provider's refusals, which happen before any mail is sent. An invalid or empty
 * address list returns false, and a running process named olk raises an application exception with
 * a fixed code. A missing client makes CheckEmailClient return false and write an error line to
 * trace output, which a recording listener captures.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.Notification;
using VALNEVIK.Huxley.MsOffice.Integration.OutlookEmail;
using Xunit;

namespace VALNEVIK.Huxley.MsOffice.Integration.Tests
{
    public class OutlookEmailProviderTests
    {
        /// <summary>
        /// Keeps only whole lines passed to WriteLine and drops Write calls.
        /// </summary>
        private class Recorder : TraceListener
        {
            public readonly List<string> Lines = new List<string>();

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                Lines.Add(message);
            }
        }

        private static bool Send(string addresses)
        {
            // The address list is one semicolon-separated string; the other arguments stay fixed
            // across the tests.
            return new OutlookEmailProvider().SendMessage(addresses, "Invoice", "Dear Ann", default(EmailResourceType), "INV-1", null);
        }

        [Fact]
        public void SendMessageRefusesInvalidOrMissingAddressesBeforeOutlook()
        {
            Assert.False(Send("ann@example.com;not an address"));
            Assert.False(Send(""));
        }

        [Fact]
        public void SendMessageRefusesTheNewOutlookWhileItRuns()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string olk = Path.Combine(folder, "olk");
            // Copying the sleep binary under the name olk yields a process with that name for 30
            // seconds. This relies on /bin/sleep existing, as on Unix.
            File.Copy("/bin/sleep", olk);
            Process process = Process.Start(olk, "30");
            try
            {
                HuxleyApplicationException error = Assert.Throws<HuxleyApplicationException>(() => Send("ann@example.com"));
                Assert.Equal(ExceptionCodes.HUX60004, error.Code);
            }
            finally
            {
                // The process is killed and awaited before the folder is deleted, because its
                // executable lives in that folder.
                process.Kill();
                process.WaitForExit();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CheckEmailClientLogsAndAnswersFalseWithoutOutlook()
        {
            Recorder recorder = new Recorder();
            Trace.Listeners.Add(recorder);
            try
            {
                Assert.False(new OutlookEmailProvider().CheckEmailClient());
            }
            finally
            {
                // Removing the listener in finally stops it from recording other tests' trace
                // output, even when the assertion fails.
                Trace.Listeners.Remove(recorder);
            }
            Assert.Contains(recorder.Lines, line => line.Contains("Error: Outlook is not installed."));
        }
    }
}
