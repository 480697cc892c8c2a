/*
 * Tests that open the certificate-selection and error dialogs and answer them from code.
 * OnNextDialog registers an Application.Idle handler before the call that opens a modal dialog;
 * the handler runs while that dialog's message loop is idle, acts on the first visible open form,
 * and the blocking call then returns with the outcome the handler chose.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VALVIVEX.Tools.Certificates;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// The dialogs of J003-24 and J003-25 under Xvfb: the first window that opens is handed to the
    /// test, which closes it as a user would.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class DialogTests
    {
        /// <summary>
        /// The handler must be registered before the blocking call, because that call does not
        /// return until the dialog closes. It removes itself before calling act, so it acts on one
        /// form only. Forms that are not visible are skipped, and if no form is visible the handler
        /// stays registered for the next idle event.
        /// </summary>
        private static void OnNextDialog(Action<Form> act)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Visible)
                        continue;
                    Application.Idle -= idle;
                    act(form);
                    return;
                }
            };
            Application.Idle += idle;
        }

        /// <summary>
        /// Collects the text of the control and every descendant depth-first, one text per line, so
        /// that a message inside a nested label can be searched.
        /// </summary>
        private static string AllText(Control control)
        {
            string text = control.Text;
            foreach (Control child in control.Controls)
                text += "\n" + AllText(child);
            return text;
        }

        [Fact]
        public void J003_25_SelectCertificateFromPersonalStore_offers_the_preferred_certificate()
        {
            var helper = ComClassTests.Create<ICertificateHelper>("ECommunication.CertificateHelper");
            X509Certificate2 x509 = TestCertificate.Create("J003-25 dialog " + Guid.NewGuid(), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(30));
            Certificate cert = helper.CertificateFromByteArray(x509.Export(X509ContentType.Cert));
            helper.AddCertificateToPersonalStore(cert);
            try
            {
                string title = null;
                // Setting DialogResult on a modal form closes it and makes that result the
                // dialog's answer.
                OnNextDialog(form => { title = form.Text; form.DialogResult = DialogResult.OK; });
                Certificate selected = helper.SelectCertificateFromPersonalStore(helper.CreateCertificateInfo(cert.Issuer, cert.SerialNumber), 0);

                Assert.NotNull(title);
                Assert.NotNull(selected);
                // Pressing OK without choosing anything returns the preferred certificate, which
                // shows it was the one offered first.
                Assert.Equal(cert.Thumbprint, selected.Thumbprint);

                OnNextDialog(form => form.DialogResult = DialogResult.Cancel);
                // Cancelling the general selection dialog makes SelectCertificate return null.
                Assert.Null(helper.SelectCertificate(helper.LoadCertificatesFromPersonalStore(), cert, 0));
            }
            finally
            {
                helper.RemoveCertificateFromPersonalStore(cert);
            }
        }

        [Fact]
        public void J003_24_ShowError_variants_show_the_error_and_keep_it()
        {
            var wrapper = ComClassTests.Create<IComWrapper>("ECommunication.ComWrapper");
            // Resume on error is on, so the unknown property below shows its error and keeps it
            // instead of throwing.
            wrapper.InitializeByProgID("ECommunication.PortalSettings", true);

            string shown = null;
            OnNextDialog(form => { shown = AllText(form); form.Close(); });
            wrapper.GetPropertyValueShowError("NoSuchProperty", 0);
            Assert.NotNull(shown);
            // The error is still recorded after the dialog is closed.
            Assert.NotEqual(0, wrapper.Error);
            Assert.Contains("NoSuchProperty", wrapper.ErrorDescription);

            shown = null;
            OnNextDialog(form => { shown = AllText(form); form.Close(); });
            // ShowLastException shows the last recorded error again in a new dialog.
            wrapper.ShowLastException(0);
            Assert.NotNull(shown);
        }
    }
}
