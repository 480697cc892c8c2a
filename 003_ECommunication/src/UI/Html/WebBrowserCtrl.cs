/*
 * Hosts a WinForms WebBrowser that shows HTML supplied as a string and keeps the user on that
 * content. Every navigation except about:blank is cancelled, and http, https and mailto links are
 * handed to the system shell. Because the browser's own shortcuts and context menu are turned off
 * in InitializeComponent, PreviewKeyDown maps Ctrl+C, Ctrl+A, Ctrl+F and Ctrl+P to COM commands on
 * the DOM document or to print preview. The loading and printWhenLoaded flags tie DocumentText,
 * PrintWithPreviewUI and DocumentCompleted together, so a print asked for while the first document
 * is still loading is shown once it completes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ECommunication.UI.Html {
    /// <summary>
    /// WebBrowser control used for displaying documents
    /// </summary>
    [SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class WebBrowserCtrl : UserControl {
        private System.ComponentModel.IContainer components;
        private WebBrowser webBrowser;
        private bool loading;
        private bool printWhenLoaded;

        /// <inheritdoc/>
        [SuppressMessage("Security", "CA5122:PInvokeDeclarationsShouldBeSafeCritical")]
        public WebBrowserCtrl() {
            InitializeComponent();
            // Subscribed here rather than in the designer code; this handler clears loading and
            // runs any deferred print preview.
            webBrowser.DocumentCompleted += webBrowser_DocumentCompleted;
        }

        /// <summary>
        /// Gets or sets HTML content to be displayed
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Security", "CA5369:UseXmlReaderForDeserialize", Justification = "Not a deserialization")]
        public string DocumentText {
            get { return webBrowser.DocumentText; }
            set {
                if (webBrowser.Document == null) {
                    // The first document loads asynchronously; a print asked meanwhile waits for it.
                    loading = true;
                    webBrowser.DocumentText = value;
                    return;
                }
                // Once a document exists, new content is written straight into a replacement
                // document instead of reassigning DocumentText, so loading is never set for later
                // content and a print request is served at once.
                HtmlDocument doc = webBrowser.Document.OpenNew(true);
                doc.Write(value);
                // HtmlDocument exposes no close, so the DOM document's close is called through
                // late binding; it ends the write stream so the browser finishes rendering the
                // written HTML.
                doc.DomDocument.GetType().InvokeMember("close", BindingFlags.Instance | BindingFlags.InvokeMethod, null, doc.DomDocument, null);
            }
        }

        [SuppressMessage("Security", "CA5122:PInvokeDeclarationsShouldBeSafeCritical")]
        private void WebBrowserCtrl_PreviewKeyDown(object? sender, PreviewKeyDownEventArgs e) {
            try {
                // KeyData holds the key plus all modifiers, so each case matches only that exact
                // combination; Ctrl+Shift+C, for example, matches none.
                switch (e.KeyData) {
                    case Keys.C | Keys.Control:
                        ExecCopy(false);
                        break;
                    case Keys.A | Keys.Control:
                        ExecSelectAll(false);
                        break;
                    case Keys.F | Keys.Control:
                        ShowFindDialogUI();
                        break;
                    case Keys.P | Keys.Control:
                        PrintWithPreviewUI();
                        break;
                }
            } catch (Exception ex) {
                // Any failure from the commands, including HRESULTs turned into exceptions, is
                // shown to the user instead of leaving the key event.
                VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
        }

        [SuppressMessage("Usage", "CA2000:Dispose objects before losing scope", Justification = "Process is started detached")]
        [SuppressMessage("Security", "CA5122:PInvokeDeclarationsShouldBeSafeCritical")]
        private void webBrowser_Navigating(object? sender, WebBrowserNavigatingEventArgs e) {
            // Setting DocumentText loads through about:blank, so that load passes; anything else
            // is cancelled and stopped, so the displayed document stays.
            if (e.Url.ToString() != "about:blank") {
                e.Cancel = true;
                webBrowser.Stop();
                // Only http, https and mailto links are opened outside; any other scheme is simply
                // cancelled.
                if (IsExternalLink(e.Url)) {
                    Process.Start(e.Url.AbsoluteUri);
                }
            }
        }

        private static bool IsExternalLink(Uri url) {
            // The null and IsAbsoluteUri checks come first because reading Scheme on a relative
            // Uri throws.
            return url != null && url.IsAbsoluteUri &&
                (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps || url.Scheme == Uri.UriSchemeMailto);
        }

        /// <summary>
        /// Print with print preview
        /// </summary>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
        public void PrintWithPreviewUI() {
            // loading is true only between the first DocumentText assignment and the next
            // DocumentCompleted.
            if (loading) {
                // Several requests while loading collapse into a single preview.
                printWhenLoaded = true;
                return;
            }
            webBrowser.ShowPrintPreviewDialog();
        }

        private void webBrowser_DocumentCompleted(object? sender, WebBrowserDocumentCompletedEventArgs e) {
            loading = false;
            if (printWhenLoaded) {
                // The flag is cleared before the dialog opens, so a failing or re-entered call
                // does not show the preview twice.
                printWhenLoaded = false;
                try {
                    webBrowser.ShowPrintPreviewDialog();
                } catch (Exception ex) {
                    VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
                }
            }
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types")]
        [SuppressMessage("Microsoft.Security", "CA5122:PInvokeDeclarationsShouldBeSafeCritical")]
        private void ShowFindDialogUI() {
            if (webBrowser.Document != null) {

                // If the DOM document does not implement IOleCommandTarget, Ctrl+F does nothing.
                IOleCommandTarget cmdSrv = webBrowser.Document.DomDocument as IOleCommandTarget;
                if (cmdSrv != null) {
                    object pvaIn = null;
                    object pvaOut = null;
                    int hr = cmdSrv.Exec(IntPtr.Zero, OLECMDID.OLECMDID_FIND, OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref pvaIn, ref pvaOut);
                    // A negative HRESULT signals failure; it is turned into an exception for the
                    // key handler to report.
                    if (hr < 0) {
                        Marshal.ThrowExceptionForHR(hr);
                    }
                }
            }
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types")]
        [SuppressMessage("Microsoft.Security", "CA5122:PInvokeDeclarationsShouldBeSafeCritical")]
        private void ExecCopy(bool showUI) {
            if (webBrowser.Document != null) {

                IOleCommandTarget command = webBrowser.Document.DomDocument as IOleCommandTarget;

                object pvaIn = null;
                object pvaOut = null;

                // The key handler passes false, so copy runs without any prompt.
                OLECMDEXECOPT opt = showUI ? OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER : OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER;

                int hr = command.Exec(IntPtr.Zero, OLECMDID.OLECMDID_COPY, opt, ref pvaIn, ref pvaOut);

                if (hr < 0) {
                    Marshal.ThrowExceptionForHR(hr);
                }
            }
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types")]
        private void ExecSelectAll(bool showUI) {
            if (webBrowser.Document != null) {
                // Select all goes through HtmlDocument.ExecCommand rather than IOleCommandTarget.
                webBrowser.Document.ExecCommand("SelectAll", showUI, null);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.AllowNavigation = false;
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(376, 101);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            this.webBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.WebBrowserCtrl_PreviewKeyDown);
            // 
            // WebBrowserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.webBrowser);
            this.Name = "WebBrowserCtrl";
            this.Size = new System.Drawing.Size(376, 101);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
