/*
 * Shows the per-insurer settings held in hicSettingsCol in a read-only grid, fills each row's URL
 * and mailbox flag from the assigned PortalSettings, and shows a mini viewer for the selected row.
 * Assigning PortalSettings, and each grid DataBindingComplete, runs RefreshData; RowEnter drives
 * SetCurrentRecordInfo. Enter, a double-click on a cell or row header, or the detail button opens
 * an editing dialog on an XML copy of the settings, and the copy is written back only on OK. Rows
 * whose certificates have expired or expire soon get error text and are painted red or orange,
 * with certificate lookups cached. InitHicCode is read once, after load, when the initial row is
 * selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using VALVIVEX.Tools.UI.Common;
using VALVIVEX.Tools.Certificates;
using System.ComponentModel;

namespace ECommunication.UI.Settings {
    internal partial class HicSettingsViewer : UserControl {
        /// <summary>
        /// Null until the setter runs; the getter fills it with an empty instance only in design
        /// mode.
        /// </summary>
        private PortalSettings _settings;
        /// <summary>
        /// Keyed by issuer and serial number. A failed store lookup is cached as null too, so that
        /// certificate is not searched for again while this control lives.
        /// </summary>
        private Dictionary<CertificateInfo, Certificate> _certificateCache = new Dictionary<CertificateInfo, Certificate>();

        public HicSettingsViewer() {
            InitializeComponent();
        }

		/// <summary>
		/// Hidden from the designer. Only AfterLoad reads it, so a value set after AfterLoad has
		/// run changes nothing.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string InitHicCode { get; set; }

		/// <summary>
		/// In design mode the getter creates empty settings, so the designer can render the control
		/// without a caller supplying any.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalSettings PortalSettings {
			get {
				if (_settings == null && DesignMode) {
					_settings = new PortalSettings();
				}
				return _settings;
			}
			set {
				// Null is rejected, so after the first assignment the getter never returns null at
				// run time. Each assignment re-reads all rows and their error texts.
				if (value == null) throw new ArgumentNullException("value");
				_settings = value;
				RefreshData();
			}
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
            // Skipped in the designer so AfterLoad cannot throw there for missing settings.
            if (!UIHelper.IsDesignMode(this)) {
                // Nutno volat az po nacteni, PortalSettings se inicializuje dodatecne, InitHicCode se inicalizuje pred nacteninm
                BeginInvoke(new MethodInvoker(AfterLoad));
            }
        }

        /// <summary>
        /// Runs from a posted message. At run time, missing settings raise
        /// InvalidOperationException there, outside any handler in this class.
        /// </summary>
        private void AfterLoad() {
            #region Kontrola vstupnich dat
            if (PortalSettings == null) {
                if (UIHelper.IsDesignMode(this)) {
                    PortalSettings = new PortalSettings();
                }
                else {
                    throw new InvalidOperationException("No Settings specified");
                }
            }
            #endregion
            #region Inicializace
            // A null or empty InitHicCode leaves the grid's default selection in place.
            if (!string.IsNullOrEmpty(InitHicCode)) {
                dataGridView.SetActiveRecordByUniqueID("HicCode", InitHicCode);
			}
			#endregion
		}

		/// <summary>
		/// KeyData must equal Return exactly, so Shift+Enter or Ctrl+Enter do not open the detail.
		/// Handled stops the grid's own Enter handling.
		/// </summary>
		private void dataGridView_KeyDown(object sender, KeyEventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				if (e.KeyData == Keys.Return) {
					e.Handled = true;
					ShowDetail();
				}
			}
			catch (Exception ex) {
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		private void dataGridView_DoubleClick(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				// Cursor.Position is in screen coordinates. It is converted to grid client
				// coordinates so the hit test can tell where the double-click landed; clicks on
				// column headers or empty space do nothing.
				System.Drawing.Point location = Cursor.Position;
				location = dataGridView.PointToClient(location);
				DataGridView.HitTestInfo hit = dataGridView.HitTest(location.X, location.Y);
				
				if (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader) {
					ShowDetail();
				}
			}
			catch (Exception ex) {
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		private void btDetail_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				ShowDetail();
			}
			catch (Exception ex) {
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// The grid row index is used directly as an index into hicSettingsCol, here and in
		/// GetRowError.
		/// </summary>
		private void dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e) {
			SetCurrentRecordInfo(e.RowIndex);
        }

        /// <summary>
        /// Each rebinding of the grid fills URLs, mailbox flags and error texts again.
        /// </summary>
        private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
            RefreshData();
        }

        /// <summary>
        /// Only data cells of text-box columns get custom painting; headers and the check box
        /// column keep the default look.
        /// </summary>
        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
            if (e.RowIndex < 0) {
                return;
            }
            // Without settings, GetRowError would dereference null.
            if (PortalSettings == null) {
                return;
            }

            if (e.ColumnIndex >= 0 && dataGridView.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn) {
                Color foreColor = Color.Empty;
                bool warningOnly;
                // Runs for every painted text cell, which is why GetCertificate caches store
                // lookups.
                string error = GetRowError(dataGridView.Rows[e.RowIndex], out warningOnly);

                if (!string.IsNullOrWhiteSpace(error)) {
                    foreColor = warningOnly ? Color.Orange : Color.Red;
                }

                // Everything but the text is painted normally, then the text is drawn in the
                // warning colour. For example, a row whose certificate expired shows red text in
                // all its text columns; one that only expires soon shows orange.
                if (foreColor != Color.Empty) {
                    e.Handled = true;
                    e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);

                    string formattedValue = e.FormattedValue as string;
                    if (formattedValue != null) {
                        // The flags copy the cell's alignment and wrapping, so recoloured text
                        // sits where the grid would have drawn it.
                        TextFormatFlags flags = ComputeTextFormatFlags(
                            dataGridView.RightToLeft == RightToLeft.Yes, e.CellStyle.Alignment, e.CellStyle.WrapMode);

                        Rectangle cellBounds = e.CellBounds;
                        TextRenderer.DrawText(e.Graphics, formattedValue, e.CellStyle.Font, cellBounds, foreColor, flags);
                    }
                }
            }
        }

        /// <summary>
        /// Maps alignment to TextRenderer flags. For example, MiddleRight left-to-right gives
        /// VerticalCenter|Right, while right-to-left gives VerticalCenter plus the RightToLeft flag
        /// added at the end. Any value not listed, such as NotSet, is centred both ways.
        /// </summary>
        private static TextFormatFlags ComputeTextFormatFlags(bool rightToLeft, DataGridViewContentAlignment alignment, DataGridViewTriState wrapMode) {
            // Nutno udelat, viz: http://referencesource.microsoft.com/#System.Windows.Forms/winforms/Managed/System/WinForms/DataGridViewCell.cs,10d53fdc26b0c6d9
            TextFormatFlags flags;
            switch (alignment) {
                case DataGridViewContentAlignment.TopLeft:
                    flags = TextFormatFlags.Default;
                    if (rightToLeft)
                        flags |= TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.TopCenter:
                    flags = TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.TopRight:
                    flags = TextFormatFlags.Default;
                    if (!rightToLeft)
                        flags |= TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.MiddleLeft:
                    flags = TextFormatFlags.VerticalCenter;
                    if (rightToLeft)
                        flags |= TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.MiddleCenter:
                    flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
                case DataGridViewContentAlignment.BottomCenter:
                    flags = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.BottomRight:
                    flags = TextFormatFlags.Bottom;
                    if (!rightToLeft)
                        flags |= TextFormatFlags.Right;
                    break;

                case DataGridViewContentAlignment.MiddleRight:
                    flags = TextFormatFlags.VerticalCenter;
                    if (!rightToLeft)
                        flags |= TextFormatFlags.Right;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                    flags = TextFormatFlags.Bottom;
                    if (rightToLeft)
                        flags |= TextFormatFlags.Right;
                    break;
                default:
                    flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
            }

            // Only an explicit False draws a single line; True and NotSet both wrap at word
            // breaks.
            if (wrapMode == DataGridViewTriState.False) {
                flags |= TextFormatFlags.SingleLine;
            }
            else {
                flags |= TextFormatFlags.WordBreak;
            }


            // NoPrefix shows '&' literally instead of as a mnemonic underline.
            // PreserveGraphicsClipping keeps the text inside the painting clip.
            flags |= TextFormatFlags.NoPrefix;
            flags |= TextFormatFlags.PreserveGraphicsClipping;
            if (rightToLeft) {
                flags |= TextFormatFlags.RightToLeft;
            }
            return flags;
        }

        private void RefreshData() {
            // Until the settings are assigned there is nothing to read; the setter refreshes later.
            if (PortalSettings == null) {
                return;
            }
            // Copies the portal URL from the specific settings of each row's portal type.
            // UseMailboxes is set only for PortalZP and VZP rows. Other rows keep their earlier
            // value, and rows with no portal type are left untouched.
            foreach (HicSettingsObj obj in hicSettingsCol) {
                switch (obj.PortalType) {
                    case PortalType.PortalZP:
                        ECommunication.PortalZP.PortalZpSpecificSettings portalZpSettings = this.PortalSettings.PortalZpSettings.GetOrCreateSpecificPortalSettings(obj.HicCode);
                        obj.PortalUrl = portalZpSettings.PortalURL;
                        obj.UseMailboxes = portalZpSettings.UseMailboxes;
                        break;
                    case PortalType.SOLBEDEX:
                        obj.PortalUrl = PortalSettings.PortalSolbedexSettings.GetOrCreateSpecificPortalSettings(obj.HicCode).PortalURL;
                        break;
                    case PortalType.PVZP:
                        obj.PortalUrl = PortalSettings.PortalPvzpSettings.GetOrCreateSpecificPortalSettings(obj.HicCode).PortalURL;
                        break;
                    case PortalType.VZP:
                        ECommunication.VZP.PortalVzpSpecificSettings portalVzpSettings = this.PortalSettings.PortalVzpSettings.GetOrCreateSpecificPortalSettings(obj.HicCode);
                        obj.PortalUrl = portalVzpSettings.PortalURL;
                        obj.UseMailboxes = portalVzpSettings.UseMailboxes;
                        break;
                }
            }
            // Forces a repaint so CellPainting recomputes colours from the new values.
            dataGridView.Invalidate();

            RefreshDataGridViewErrors();
        }

        /// <summary>
        /// Chooses the viewer by ApplicationSettings' default portal type for the HicCode, not by
        /// the row's PortalType. The matching mini viewer gets that insurer's specific settings; an
        /// unlisted type shows the empty tpNoPortal page.
        /// </summary>
        private void SetCurrentRecordInfo(int rowIndex) {
            var settingsObj = hicSettingsCol[rowIndex];
            var defaultPortalType = ApplicationSettings.GetDefaultPortalTypeForHic(settingsObj.HicCode);
            TabPage neededTab;

            switch (defaultPortalType) {
                case PortalType.PortalZP:
                    cmvPortalZP.Settings = PortalSettings.PortalZpSettings.GetOrCreateSpecificPortalSettings(settingsObj.HicCode);
                    neededTab = tpPortalZP;
                    break;
                case PortalType.VZP:
                    cmvVZP.Settings = PortalSettings.PortalVzpSettings.GetOrCreateSpecificPortalSettings(settingsObj.HicCode);
                    neededTab = tpVZP;
                    break;
                case PortalType.SOLBEDEX:
                    cmvSOLBEDEX.Settings = PortalSettings.PortalSolbedexSettings.GetOrCreateSpecificPortalSettings(settingsObj.HicCode);
                    neededTab = tpSOLBEDEX;
                    break;
				case PortalType.PVZP:
					cmvPVZP.Settings = PortalSettings.PortalPvzpSettings.GetOrCreateSpecificPortalSettings(settingsObj.HicCode);
					neededTab = tpPVZP;
					break;
				default:
                    neededTab = tpNoPortal;
                    break;
            }
            // The finally block re-enables the tab control even if selecting the tab throws.
            try {
                tcMiniViewers.Enabled = false;
                tcMiniViewers.SelectedTab = neededTab;
            }
            finally {
                tcMiniViewers.Enabled = true;
            }
        }

        private void ShowDetail() {
			// The grid's CurrencyManager for hicSettingsCol gives the current row object. Without
			// a current HicSettingsObj nothing happens.
			CurrencyManager cm = (CurrencyManager)dataGridView.BindingContext[hicSettingsCol];
			HicSettingsObj settingsObj = cm.Current as HicSettingsObj;

			if (settingsObj != null) {
				// The XML round trip gives the dialog an independent copy, so Cancel leaves
				// PortalSettings as it was.
				PortalSettings pom = new PortalSettings();
				pom.FromXml(PortalSettings.ToXml());
				if (Starter.ShowZPConfiguration(pom, settingsObj.HicCode, this) == DialogResult.OK) {
					// OK loads the edited XML into the existing PortalSettings instance instead of
					// replacing it, so the PortalSettings setter and its null check do not run.
					// The grid and the current mini viewer are then rebuilt.
					PortalSettings.FromXml(pom.ToXml());
					RefreshData();
					SetCurrentRecordInfo(cm.Position);
				}
			}
        }

        /// <summary>
        /// The warning flag is ignored here, so warnings and errors show the same way in the row's
        /// error text.
        /// </summary>
        private void RefreshDataGridViewErrors() {
            foreach (DataGridViewRow row in dataGridView.Rows) {
                bool warnningOnly;
                string error = GetRowError(row, out warnningOnly);
                row.ErrorText = error;
            }
        }

        /// <summary>
        /// Returns an empty string, with warningOnly true, when nothing is wrong. PortalZP rows are
        /// checked only when authentication is by certificate, and then only the signing
        /// certificate. VZP rows give one combined message when the alternative portal is used or
        /// both certificates are equal; otherwise signing and authentication get separate messages
        /// joined by CRLF. For example, a signing certificate expiring soon plus an expired
        /// authentication certificate gives both messages with warningOnly false.
        /// </summary>
        private string GetRowError(DataGridViewRow row, out bool warningOnly) {
            string error = string.Empty;
            warningOnly = true;

            var obj = hicSettingsCol[row.Index];
            if (obj.PortalType.HasValue) {
                if (obj.PortalType.Value == PortalType.PortalZP) {
                    if (PortalSettings.PortalZpSettings.AuthenticationType == ECommunication.PortalZP.PortalZPAuthenticationType.Certificate) {
                        // A null entry for this HicCode gives no message.
                        var settings = PortalSettings.PortalZpSettings.SpecificSettings[obj.HicCode];
                        if (settings != null) {
                            var cert = GetCertificate(settings.SigningCertificateInfo);
                            if (cert != null) {
                                if (IsCertificateExpired(cert)) {
                                    error = Properties.Resources.CERTIFICATE_IS_EXPIRED;
                                    warningOnly = false;
                                } else if (CertificateExpiresSoon(cert)) {
                                    error = Properties.Resources.CERTIFICATE_WILL_EXPIRE_SOON;
                                }
                            }
                        }
                    }
                }
            }
            if (obj.PortalType.HasValue) {
                if (obj.PortalType.Value == PortalType.VZP) {
                    var settings = PortalSettings.PortalVzpSettings.SpecificSettings[obj.HicCode];
                    if (settings != null) {
                        var signCert = GetCertificate(settings.SigningCertificateInfo);
                        var authCert = GetCertificate(settings.AuthenticationCertificateInfo);
                        if (settings.UseAlternativePortal || (signCert != null && signCert.Equals(authCert))) {
                            if (signCert != null) {
                                if (IsCertificateExpired(signCert)) {
                                    error = Properties.Resources.CERTIFICATE_IS_EXPIRED;
                                    warningOnly = false;
                                } else if (CertificateExpiresSoon(signCert)) {
                                    error = Properties.Resources.CERTIFICATE_WILL_EXPIRE_SOON;
                                }
                            }
                        } else {
                            if (signCert != null) {
                                if (IsCertificateExpired(signCert)) {
                                    error = Properties.Resources.CERTIFICATE_SIGN_IS_EXPIRED;
                                    warningOnly = false;
                                } else if (CertificateExpiresSoon(signCert)) {
                                    error = Properties.Resources.CERTIFICATE_SIGN_WILL_EXPIRE_SOON;
                                }
                            }
                            if (authCert != null) {
                                if (IsCertificateExpired(authCert)) {
                                    if (!string.IsNullOrWhiteSpace(error)) {
                                        error += "\r\n";
                                    }
                                    error += Properties.Resources.CERTIFICATE_AUTH_IS_EXPIRED;
                                    warningOnly = false;
                                } else if (CertificateExpiresSoon(authCert)) {
                                    if (!string.IsNullOrWhiteSpace(error)) {
                                        error += "\r\n";
                                    }
                                    error += Properties.Resources.CERTIFICATE_AUTH_WILL_EXPIRE_SOON;
                                }
                            }
                        }
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Null info yields null. Otherwise the personal store is searched once per issuer and
        /// serial number, and the result, found or not, is cached.
        /// </summary>
        private Certificate GetCertificate(valvivex.lib.Certificates.ICertificateInfo ici) {
            Certificate cert = null;
            if (ici != null) {
                var key = new CertificateInfo(ici.Issuer, ici.SerialNumber);
                if (!_certificateCache.TryGetValue(key, out cert)) {
                    cert = CertificateHelper.FindCertificateInPersonalStore(key);
                    _certificateCache[key] = cert;
                }
            }
            return cert;
        }

        /// <summary>
        /// Counts a certificate that is not yet valid as expired too. Both bounds are compared with
        /// local time.
        /// </summary>
        private static bool IsCertificateExpired(Certificate cert) {
            DateTime now = DateTime.Now;
            return cert.NotBefore > now || cert.NotAfter < now;
        }

        /// <summary>
        /// With the setting at 30, a NotAfter 20 days away returns true and one 40 days away
        /// returns false. Zero or a negative setting turns the warning off. Already expired
        /// certificates also return true, but every caller tests IsCertificateExpired first.
        /// </summary>
        private static bool CertificateExpiresSoon(Certificate cert) {
            int daysBeforeExpiration = ApplicationSettings.CertificatesExpirationWarningDaysBefore;
            if (daysBeforeExpiration > 0) {
                DateTime now = DateTime.Now;
                if (cert.NotAfter < now + new TimeSpan(daysBeforeExpiration, 0, 0, 0)) {
                    return true;
                }
            }
            return false;
        }
    }
}
