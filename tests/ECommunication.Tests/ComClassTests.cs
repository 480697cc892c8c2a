/*
 * Tests that create the COM classes from their full type names and call them only through their
 * interfaces. They cover settings loaded from a file, stream and XML string and written back out;
 * ComWrapper initialised by ProgID and CLSID, including how errors behave with and without resume;
 * CertificateHelper adding, finding and removing certificates in the personal store;
 * expiring-certificate lookup; and moving stored passwords into an AlcatrazService. The Collection
 * attribute puts these tests in one collection with the other classes that change
 * ApplicationSettings.Instance, so xUnit does not run them in parallel with each other.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using VALVIVEX.Tools.Certificates;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// J003-02, 24, 25, 26: the COM classes created by their type, as the AIS does by ProgID, and
    /// called through their COM interfaces.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class ComClassTests
    {
        /// <summary>
        /// The settings document has five sections and holds exactly three password values: the SMS
        /// password of PortalZP, the SOLBEDEX portal 213 password and the PVZP portal PV1 password.
        /// The MovePasswordsToAlcatraz test counts on exactly three, so adding a password here
        /// changes that expected count.
        /// </summary>
        internal const string SettingsXml =
            "<Settings>" +
            "<Common><BookOfSubmissions UsePagedGrid=\"true\" /><hic Code=\"111\"><BatchExportSettings ExportCoverLetter=\"false\">/tmp/export</BatchExportSettings></hic></Common>" +
            "<PortalZP AuthenticationType=\"SMS\" SmsAuthenticationLogin=\"lekar1\" SmsAuthenticationPassword=\"tajne\"><Portal Code=\"205\" URL=\"http://127.0.0.1:18080/zp/205/\" /></PortalZP>" +
            "<PortalSOLBEDEX><Portal Code=\"213\" Password=\"heslo213\" Email=\"ordinace@example.cz\" /></PortalSOLBEDEX>" +
            "<PortalVZP><Portal Code=\"111\" UserId=\"U123\"><SigningCertificate Issuer=\"CN=Test CA\" SerialNumber=\"0A1B\" /></Portal></PortalVZP>" +
            "<PortalPVZP><Portal Code=\"PV1\" URL=\"http://127.0.0.1:18080/pvzp/\" User=\"u1\" Password=\"p1\" /></PortalPVZP>" +
            "</Settings>";

        /// <summary>
        /// GetType is called with throwOnError true, so an unknown name throws instead of returning
        /// null. The type is looked up in the assembly that defines IPortalSettings and built with
        /// its parameterless constructor. The result is then cast to the interface, which throws
        /// InvalidCastException if the class does not implement it. DialogTests and PortalZpTests
        /// use this helper as well.
        /// </summary>
        internal static T Create<T>(string progId)
        {
            return (T)Activator.CreateInstance(typeof(IPortalSettings).Assembly.GetType(progId, true));
        }

        private static string WriteTemp(string content)
        {
            // GetTempFileName already creates an empty file, which WriteAllText then overwrites;
            // the caller must delete the file.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void J003_02_PortalSettings_LoadFromFile_ToXml_and_stream_round_trip()
        {
            var settings = Create<IPortalSettings>("ECommunication.PortalSettings");
            string path = WriteTemp(SettingsXml);
            settings.LoadFromFile(path);
            // The file is deleted straight after loading, so every assertion below depends only on
            // what LoadFromFile kept in memory.
            File.Delete(path);

            string xml = settings.ToXml();
            Assert.Contains("<Portal Code=\"205\" URL=\"http://127.0.0.1:18080/zp/205/\" />", xml);
            Assert.Contains("<SigningCertificate Issuer=\"CN=Test CA\" SerialNumber=\"0A1B\" />", xml);
            // Element text must survive as well as attributes: the export folder is the text
            // content of BatchExportSettings.
            Assert.Contains("ExportCoverLetter=\"false\">/tmp/export</BatchExportSettings>", xml);
            Assert.True(settings.CommonSettings.BookOfSubmissionsSettings.UsePagedGrid);
            Assert.Equal("U123", settings.PortalVzpSettings.SpecificSettings.GetItem(0).UserId);

            var copy = Create<IPortalSettings>("ECommunication.PortalSettings");
            using (var ms = new MemoryStream())
            {
                settings.SaveToStream(ms);
                // Without rewinding, LoadFromStream would start at the end of what SaveToStream
                // wrote and find nothing to read.
                ms.Position = 0;
                copy.LoadFromStream(ms);
            }
            // Identical XML from the copy shows that the save-and-load pass through the stream
            // loses nothing that ToXml reports.
            Assert.Equal(xml, copy.ToXml());
        }

        [Fact]
        public void J003_24_ComWrapper_by_ProgID_and_CLSID_reads_properties_and_invokes_methods()
        {
            var wrapper = Create<IComWrapper>("ECommunication.ComWrapper");
            // The second argument is the resume-on-error flag; with false, a failure throws, as
            // the ResumeOnError test shows.
            wrapper.InitializeByProgID("ECommunication.PortalSettings", false);
            // GetPropertyValue hands back the actual property object, not a string form of it.
            Assert.IsType<CommonSettings>(wrapper.GetPropertyValue("CommonSettings"));
            wrapper.InvokeMethod("FromXml", new object[] { SettingsXml });
            // A null argument array calls a method that takes no parameters; "lekar1" comes from
            // the SMS login in SettingsXml.
            Assert.Contains("lekar1", (string)wrapper.InvokeMethod("ToXml", null));
            Assert.Equal(0, wrapper.Error);

            // Initialising again replaces the wrapped object; the CLSID is given as a string and
            // has to resolve to the same PortalSettings class.
            wrapper.InitializeByCLSID("525005A9-FDFD-46c4-A604-7D2096A9591B", false);
            Assert.IsAssignableFrom<IPortalSettings>(wrapper.WrappedObject);
        }

        [Fact]
        public void ComWrapper_ResumeOnError_keeps_the_error_instead_of_throwing()
        {
            var wrapper = Create<IComWrapper>("ECommunication.ComWrapper");
            // With resume set to true, the failure is recorded in Error and ErrorDescription
            // instead of being thrown, and the description names the missing class.
            wrapper.InitializeByProgID("ECommunication.NoSuchClass", true);
            Assert.NotEqual(0, wrapper.Error);
            Assert.Contains("ECommunication.NoSuchClass", wrapper.ErrorDescription);

            // The same failure with resume set to false surfaces as an ArgumentException.
            Assert.Throws<ArgumentException>(() => wrapper.InitializeByProgID("ECommunication.NoSuchClass", false));

            wrapper.InitializeByProgID("ECommunication.PortalSettings", true);
            // A successful initialisation sets Error back to 0 after the failure above.
            Assert.Equal(0, wrapper.Error);
            wrapper.GetPropertyValue("NoSuchProperty");
            // An unknown property only sets Error here, because this instance was initialised with
            // resume set to true.
            Assert.NotEqual(0, wrapper.Error);
        }

        [Fact]
        public void J003_25_CertificateHelper_loads_adds_finds_and_removes_in_the_personal_store()
        {
            var helper = Create<ICertificateHelper>("ECommunication.CertificateHelper");
            // The GUID in the subject makes the certificate unique, so certificates left in the
            // store by earlier runs cannot match it; it is valid from one day ago to 30 days
            // ahead.
            X509Certificate2 x509 = TestCertificate.Create("J003-25 " + Guid.NewGuid(), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(30));
            string path = Path.GetTempFileName();
            // Exporting as X509ContentType.Cert writes only the public certificate, without its
            // private key.
            File.WriteAllBytes(path, x509.Export(X509ContentType.Cert));
            Certificate cert = helper.LoadCertificateFromFile(path);
            File.Delete(path);
            Assert.Equal(x509.Thumbprint, cert.Thumbprint);

            helper.AddCertificateToPersonalStore(cert);
            try
            {
                Assert.True(helper.LoadCertificatesFromPersonalStore().Contains(cert));
                // The thumbprint is padded with spaces and lower-cased, so this lookup only
                // succeeds if it trims the digest and ignores case.
                Certificate found = helper.FindCertificateInPersonalStoreByDigest(" " + x509.Thumbprint.ToLowerInvariant() + " ");
                Assert.NotNull(found);
                Assert.Equal(x509.Subject, found.Subject);
            }
            finally
            {
                // This removal runs in finally, so the store is cleaned up even when an assertion
                // fails; the lower-cased issuer checks that removal matches the issuer name
                // without regard to case.
                helper.RemoveCertificateFromPersonalStore(helper.CreateCertificateInfo(cert.Issuer.ToLowerInvariant(), cert.SerialNumber));
            }
            // A digest lookup that finds nothing returns null rather than throwing.
            Assert.Null(helper.FindCertificateInPersonalStoreByDigest(x509.Thumbprint));
        }

        [Fact]
        public void J003_26_GetExpiringCertificates_is_strict_and_reports_a_shared_certificate_once()
        {
            var helper = Create<ICertificateHelper>("ECommunication.CertificateHelper");
            X509Certificate2 x509 = TestCertificate.Create("J003-26 " + Guid.NewGuid(), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(30));
            Certificate cert = helper.CertificateFromByteArray(x509.Export(X509ContentType.Cert));
            helper.AddCertificateToPersonalStore(cert);
            try
            {
                var settings = Create<IPortalSettings>("ECommunication.PortalSettings");
                string certElement = string.Format("<SigningCertificate Issuer=\"{0}\" SerialNumber=\"{1}\" />", cert.Issuer, cert.SerialNumber);
                // Both portals name the same certificate, which should still be reported only
                // once.
                settings.FromXml("<Settings><PortalVZP><Portal Code=\"111\">" + certElement + "</Portal><Portal Code=\"112\">" + certElement + "</Portal></PortalVZP></Settings>");

                // The limit is strict: for a NotAfter of 12:00:00, a limit of 12:00:01 reports the
                // certificate, while a limit of exactly 12:00:00 in the next assertion reports
                // nothing. Assert.Single also shows that the two portal references collapse into
                // one entry.
                Certificate[] expiring = settings.GetExpiringCertificates(cert.NotAfter.AddSeconds(1));
                Assert.Single(expiring);
                Assert.Equal(cert.Thumbprint, expiring[0].Thumbprint);
                Assert.Empty(settings.GetExpiringCertificates(cert.NotAfter));
            }
            finally
            {
                helper.RemoveCertificateFromPersonalStore(cert);
            }
        }

        [Fact]
        public void J003_26_MovePasswordsToAlcatraz_moves_the_stored_passwords_out_of_the_settings()
        {
            var settings = Create<IPortalSettings>("ECommunication.PortalSettings");
            settings.FromXml(SettingsXml);
            // Without an AlcatrazService set on ApplicationSettings, the move throws
            // InvalidOperationException instead of returning 0.
            Assert.Throws<InvalidOperationException>(() => settings.MovePasswordsToAlcatraz());

            var alcatraz = new HostServices.AlcatrazService();
            // ApplicationSettings.Instance is shared by every test in the collection, so the
            // service is cleared again in finally.
            ApplicationSettings.Instance.AlcatrazService = alcatraz;
            try
            {
                // The three moved passwords are the SMS password and the two portal passwords;
                // each one goes under a credential key made from the section and the
                // authentication type or portal code, as the next three lines read them back.
                Assert.Equal(3, settings.MovePasswordsToAlcatraz());
                Assert.Equal("tajne", alcatraz.LoadCredential("EDA:PortalZP:SMS").Password);
                Assert.Equal("heslo213", alcatraz.LoadCredential("EDA:SOLBEDEX:213").Password);
                Assert.Equal("p1", alcatraz.LoadCredential("EDA:PVZP:PV1").Password);
                string xml = settings.ToXml();
                // Even the SmsAuthenticationPassword attribute name contains "Password", so this
                // also checks that the attributes are removed and not just emptied.
                Assert.DoesNotContain("Password", xml);
                // A second call finds nothing left to move and returns 0.
                Assert.Equal(0, settings.MovePasswordsToAlcatraz());
            }
            finally
            {
                ApplicationSettings.Instance.AlcatrazService = null;
            }
        }
    }
}
