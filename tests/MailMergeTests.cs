/*
 * Tests the mail merge data export and the merge provider through the factory only. Each export
 * test builds an extractor for one format over fixed records and compares its whole text output
 * with the expected lines. A record property becomes a column only through its field-format
 * attribute, which gives the header label, an optional format string and an optional width. The
 * last test expects a merge with a template path that does not exist to fail with a file-not-found
 * error naming that path.
 */
using System;
using System.IO;
using VALNEVIK.Huxley.MsOffice.Integration;
using VALNEVIK.Huxley.MsOffice.Integration.MailMerge;
using Xunit;

namespace VALNEVIK.Huxley.MsOffice.Integration.Tests
{
    public class MailMergeTests
    {
        /// <summary>
        /// Only Name, Joined and Note appear in the expected outputs. Password carries the flag
        /// form of the attribute and Unmarked has none, and neither is expected as a column; Note
        /// has no label and is headed by its property name.
        /// </summary>
        public class Member : IMailMergeData
        {
            [MailMergeFieldFormat("Full Name", 10)]
            public string Name { get; set; }

            [MailMergeFieldFormat("Joined", "yyyy-MM-dd", 12)]
            public DateTime Joined { get; set; }

            [MailMergeFieldFormat]
            public string Note { get; set; }

            [MailMergeFieldFormat(true)]
            public string Password { get; set; }

            public string Unmarked { get; set; }
        }

        private static readonly Member[] Members =
        {
            new Member { Name = "Ann Lee", Joined = new DateTime(2020, 3, 1), Note = "a\tb", Password = "x", Unmarked = "y" },
            new Member { Name = "Bob", Joined = new DateTime(2021, 12, 31), Note = "" }
        };

        /// <summary>
        /// Every line, the last included, ends with Environment.NewLine, so each output is expected
        /// to end with a line break; line breaks inside a value stay as written.
        /// </summary>
        private static string Lines(params string[] lines)
        {
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        /// <summary>
        /// Holds a quote and an embedded line break, and leaves Joined at DateTime.MinValue, which
        /// the Joined column then shows in its yyyy-MM-dd format.
        /// </summary>
        private static readonly Member[] Quoted = { new Member { Name = "Ann \"Jo\" Lee", Note = "1 Main St\r\nSydney" } };

        private static string Export(DataExportType format, Member[] members = null)
        {
            return OfficeAutomationFactory.CreateDataExtractor(format, members ?? Members).GetFormattedData();
        }

        [Fact]
        public void CsvExportQuotesEveryValueUnderItsLabelAndFormat()
        {
            // An empty value leaves nothing after its comma, while every other value, the header
            // included, is wrapped in quotes with inner quotes doubled.
            Assert.Equal(Lines(
                "\"Full Name\",\"Joined\",\"Note\"",
                "\"Ann Lee\",\"2020-03-01\",\"a\tb\"",
                "\"Bob\",\"2021-12-31\","), Export(DataExportType.CSV));
            Assert.Equal(Lines(
                "\"Full Name\",\"Joined\",\"Note\"",
                "\"Ann \"\"Jo\"\" Lee\",\"0001-01-01\",\"1 Main St\r\nSydney\""), Export(DataExportType.CSV, Quoted));
        }

        [Fact]
        public void EachFormatLaysOutTheRecordsItsOwnWay()
        {
            // Tab output leaves the header and plain values bare and quotes only values holding a
            // tab, a quote or a line break.
            Assert.Equal(Lines(
                "Full Name\tJoined\tNote",
                "Ann Lee\t2020-03-01\t\"a\tb\"",
                "Bob\t2021-12-31\t"), Export(DataExportType.Tab));
            Assert.Equal(Lines(
                "Full Name\tJoined\tNote",
                "\"Ann \"\"Jo\"\" Lee\"\t0001-01-01\t\"1 Main St\r\nSydney\""), Export(DataExportType.Tab, Quoted));
            Assert.Equal(Lines(
                "<HTML><HEAD><TITLE>Personalised Letters</TITLE></HEAD><BODY><TABLE>",
                "<TR><TD><B>Full Name</B></TD><TD><B>Joined</B></TD><TD><B>Note</B></TD></TR>",
                "<TR><TD>Ann Lee</TD><TD>2020-03-01</TD><TD>a\tb</TD></TR>",
                "<TR><TD>Bob</TD><TD>2021-12-31</TD><TD></TD></TR>"), Export(DataExportType.HTML));
            // Widths pad values with spaces: 10 for the first column, so the nine-character label
            // gets one space, and 12 for the date, so a ten-character date gets two. Note has no
            // width and is not padded.
            Assert.Equal(Lines(
                "Full Name Joined      Note",
                "Ann Lee   2020-03-01  a\tb",
                "Bob       2021-12-31  "), Export(DataExportType.FixedLengthText));
        }

        [Fact]
        public void AnUnlistedFormatFallsBackToCsv()
        {
            Assert.Equal(Export(DataExportType.CSV), Export((DataExportType)99));
        }

        [Fact]
        public void ExportToTempDataFileWritesTheDataToANewTxtFile()
        {
            IMailMergeDataExtractor extractor = OfficeAutomationFactory.CreateDataExtractor(DataExportType.Tab, Members);
            string file = extractor.ExportToTempDataFile();
            try
            {
                Assert.EndsWith(".TXT", file);
                // GetTempPath ends with a separator and GetDirectoryName drops it, so one is added
                // back before both sides are normalised.
                Assert.Equal(Path.GetFullPath(Path.GetTempPath()), Path.GetFullPath(Path.GetDirectoryName(file) + Path.DirectorySeparatorChar));
                Assert.Equal(extractor.GetFormattedData(), File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MailMergeRefusesAMissingTemplateBeforeStartingWord()
        {
            IMailMergeProvider provider = OfficeAutomationFactory.CreateMailMergeProvider();
            IMailMergeJobSetting setting = provider.GetMailMergeJobSetting();
            setting.TemplateName = Path.Combine(Path.GetTempPath(), "no-such-template.dotx");

            FileNotFoundException error = Assert.Throws<FileNotFoundException>(() => provider.PerformMailMerge(Members, setting));
            Assert.Contains(setting.TemplateName, error.Message);
        }
    }
}
