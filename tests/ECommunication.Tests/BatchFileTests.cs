/*
 * Tests the KDAVKA and FDAVKA batch files. Samples embedded as resources are parsed, validated and
 * must write back to the identical text. Altered copies must produce error codes or parse
 * exceptions. A single KDavka14 F line must round-trip. A submission request filled with invoice
 * data must take its total and period from its KDAVKA, produce an FDAVKA and name a missing bank
 * code in validation.
 */
using System;
using System.IO;
using ECommunication.HIFileObjects;
using ECommunication.HIFileObjects.Exceptions;
using VALVIVEX.Tools.ValidationSupport;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// KDAVKA parse, validate and write back on sample batches 81 and 90; FDAVKA made from a request.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class BatchFileTests
    {
        /// <summary>
        /// A wrong resource name gives a null stream, which the StreamReader constructor rejects.
        /// </summary>
        private static string Sample(string name)
        {
            using (var reader = new StreamReader(typeof(BatchFileTests).Assembly.GetManifestResourceStream(name)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Each case gives the sample, the number of rows under the batch's single top row, and
        /// that row's price.
        /// </summary>
        [Theory]
        [InlineData("KDAVKA81.txt", 2, 350.0)]
        [InlineData("KDAVKA90.txt", 1, 300.0)]
        public void KDavka_sample_parses_validates_and_writes_back_unchanged(string file, int doklady, double price)
        {
            string content = Sample(file);
            var kdavka = new KDavka();
            kdavka.Parse(content);
            kdavka.Validate();

            Assert.Equal(0, kdavka.ErrorCode);
            Assert.Single(kdavka.Rows);
            Assert.Equal(doklady, kdavka.Rows[0].Rows.Count);
            Assert.Equal((decimal)price, kdavka.Rows[0].GetPrice());
            // ToString must reproduce the input character for character, line endings included.
            Assert.Equal(content, kdavka.ToString());
        }

        [Fact]
        public void KDavka_faults_are_reported()
        {
            string[] lines = Sample("KDAVKA81.txt").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // A "Z" document is followed by L rows only.
            var kdavka = new KDavka();
            // Header, then lines[4], then lines[2] make a document followed by a row it does not
            // accept; the batch reports 1 and its first row 2.
            kdavka.Parse(string.Join("\r\n", lines[0], lines[4], lines[2]) + "\r\n");
            kdavka.Validate();
            Assert.Equal(1, kdavka.ErrorCode);
            Assert.Equal(2, kdavka.Rows[0].ErrorCode);

            // An impossible date in a V row is an item error.
            kdavka.Parse(string.Join("\r\n", lines[0], lines[1], "V32132026" + lines[2].Substring(9)) + "\r\n");
            // The same KDavka instance is reparsed and validated again here.
            kdavka.Validate();
            Assert.Equal(1, kdavka.ErrorCode);

            // The first row after D must open a document, and the content must start with D.
            Assert.Throws<KDavkaParseException>(() => new KDavka().Parse(string.Join("\r\n", lines[0], lines[2])));
            // Both contents fail in Parse itself, before any Validate: a D line followed directly
            // by a row, and a lone row with no D line.
            Assert.Throws<KDavkaParseException>(() => new KDavka().Parse(lines[1]));
        }

        [Fact]
        public void KDavka14_F_line_builds_its_record()
        {
            string f = "F000000112345678800101123401112026 ";
            // Create picks the record class from the file type and the row letter, here for
            // version 6.2.48, and ToString must give the line back unchanged, trailing space
            // included.
            HIRecord record = HIRecord.Create(HIRecord.GetRecordType(HIFileTypeEnum.KDavka14, "F"), new Version(6, 2, 48));
            record.Parse(f);
            Assert.Equal(f, record.ToString());
        }

        [Fact]
        public void FDavka_is_made_from_the_request_and_its_KDavka()
        {
            // Starter.CreateEmptySubmissionRequest hands out this object to the AIS.
            var r = (ISubmissionRequest)Activator.CreateInstance(typeof(SubmissionRequest), true);
            r.SubmissionType = SubmissionTypeEnum.HealthCareBilling;
            r.InvoiceType = InvoiceType.HealthCareInvoice;
            r.InvoiceNumber = "2026110001";
            r.DateOfIssue = new DateTime(2026, 12, 1);
            r.DateOfMaturity = new DateTime(2026, 12, 15);
            r.HcpCode = "12345678";
            r.HcpOrgNum = "12345678";
            r.HicCode = "111";
            r.HcpAccountNumber = "123456789";
            r.HcpAccountBankCode = "0100";
            // SetKdavkaContent fills TotalSum and PeriodFrom from the batch, as the next two
            // asserts show.
            r.SetKdavkaContent(Sample("KDAVKA81.txt"), true);

            Assert.Equal(350m, r.TotalSum);
            Assert.Equal(new DateTime(2026, 11, 1), r.PeriodFrom);
            // The FDAVKA's first row is the F header and the second a V row starting with the
            // invoice number.
            string fdavka = r.CreateFDavka();
            string[] rows = fdavka.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("F", rows[0]);
            Assert.StartsWith("V2026110001", rows[1]);

            IValidationResult result = r.Validate();
            Assert.Equal(0, result.ErrorCount);
            // Clearing the bank code turns a clean validation into one whose first error names
            // that property.
            r.HcpAccountBankCode = null;
            Assert.Equal("HcpAccountBankCode", r.Validate().GetError(0).PropertyName);
        }
    }
}
