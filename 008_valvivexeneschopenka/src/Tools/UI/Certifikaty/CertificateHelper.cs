using System;
using System.Windows.Forms;
using valvivex.eneschopenka.Tools.UI.Certifikaty;

namespace valvivex.eneschopenka.Tools.UI.Certifikaty
{
	/// <summary>
	/// This class provides means to perform tasks such as enumerating certificates
	/// that are in your certificate stores, displaying certificates that are contained
	/// in those stores, and selecting certificates that you want to use in your application.
	/// </summary>
	public class CertificateHelper : ICertificateHelper
	{
		#region ICertificateHelper Members

		VALVIVEX.Tools.Certificates.Certificate ICertificateHelper.SelectCertificate(
			VALVIVEX.Tools.Certificates.CertificateCollection certificateCollection,
			valvivex.lib.Certificates.ICertificateInfo preferredCertificate,
			Int32 dlgOwnerHandle)
		{
			// This explicit interface entry point takes the owner handle as an Int32; 0 maps to no
			// owner.
			return this.SelectCertificate(certificateCollection, preferredCertificate, "", dlgOwnerHandle == 0 ? IntPtr.Zero : new IntPtr(dlgOwnerHandle));
		}

		/// <summary>
		/// Displays a dialog where a user may select a certificate from a given certificate collection.
		/// </summary>
		/// <param name="certificateCollection">
		/// The <see cref="VALVIVEX.Tools.Certificates.CertificateCollection">CertificateCollection</see>
		/// containing certificates to be selected from.
		/// </param>
		/// <param name="preferredCertificate">
		/// The <see cref="valvivex.lib.Certificates.ICertificateInfo">ICertificateInfo</see>
		/// containing certificate data which will be preselected. If a certificate with
		/// specified thumbprint is not present in specified certificate collection, the first
		/// certificate in the collection will be preselected. If no preferred certificate is
		/// specified, the first certificate in specified collection will always be preselected.
		/// </param>
		/// <param name="caption">
		/// Title of the dialog.
		/// </param>
		/// <param name="dlgOwnerHandle">
		/// A <b>HWND</b> of a window which will own this dialog.
		/// </param>
		/// <returns>
		/// A <see cref="Certificate">Certificate</see> selected by user
		/// or <b>null</b> (VB <b>Nothing</b>) if the user canceled the dialog.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// Thrown when <paramref name="certificateCollection"/> is <b>null</b>.
		/// </exception>
		public VALVIVEX.Tools.Certificates.Certificate SelectCertificate(
			VALVIVEX.Tools.Certificates.CertificateCollection certificateCollection,
			valvivex.lib.Certificates.ICertificateInfo preferredCertificate,
			string caption,
			IntPtr dlgOwnerHandle)
		{
			// A null collection is rejected before any window is created.
			if (certificateCollection == null)
			{
				throw new ArgumentNullException("certificateCollection");
			}

			IWin32Window dlgOwnerWindow = null;
			if (dlgOwnerHandle != IntPtr.Zero)
			{
				// FromHandle gives an IWin32Window only for a handle that belongs to a
				// NativeWindow; otherwise the result may be null, and ShowDialog then picks its
				// owner itself.
				dlgOwnerWindow = NativeWindow.FromHandle(dlgOwnerHandle);
			}

			// The form is disposed when this block ends, so SelectedCertificate is read before
			// leaving it. Any result other than OK, including Cancel and closing the window,
			// returns null.
			using (SelectCertificateFrm frm = new SelectCertificateFrm(caption))
			{
				frm.Certificates = certificateCollection;
				VALVIVEX.Tools.Certificates.CertificateTools helper = new VALVIVEX.Tools.Certificates.CertificateTools();
				// The preselection is looked up through FindCertificateInPersonalStore, not
				// within certificateCollection, so the preferred certificate is resolved against
				// the personal store whichever collection is shown.
				frm.SelectedCertificate = helper.FindCertificateInPersonalStore(preferredCertificate);
				if (frm.ShowDialog(dlgOwnerWindow) == DialogResult.OK)
				{
					return frm.SelectedCertificate;
				}
				return null;
			}
		}

		/// <summary>
		/// Displays a dialog where a user may select a certificate from the
		/// personal certificate store.
		/// </summary>
		/// <param name="preferredCertificate">
		/// The <see cref="valvivex.lib.Certificates.ICertificateInfo">ICertificateInfo</see>
		/// containing certificate data which will be preselected.
		/// </param>
		/// <param name="caption">
		/// A dialog caption.
		/// </param>
		/// <param name="dlgOwnerHandle">
		/// A <b>HWND</b> of a window which will own this dialog.
		/// </param>
		/// <returns>
		/// A <see cref="Certificate">Certificate</see> selected by user
		/// or <b>null</b> (VB <b>Nothing</b>) if the user canceled the dialog.
		/// </returns>
		public VALVIVEX.Tools.Certificates.Certificate SelectCertificateFromPersonalStore(
			valvivex.lib.Certificates.ICertificateInfo preferredCertificate,
			string caption,
			IntPtr dlgOwnerHandle)
		{
			VALVIVEX.Tools.Certificates.CertificateTools helper =
				new VALVIVEX.Tools.Certificates.CertificateTools();
			// The personal store is loaded on every call, and a fresh helper is created for it.
			VALVIVEX.Tools.Certificates.CertificateCollection certCol = helper.LoadCertificatesFromPersonalStore();
			return this.SelectCertificate(certCol,
				preferredCertificate,
				caption,
				dlgOwnerHandle);
		}

		VALVIVEX.Tools.Certificates.Certificate ICertificateHelper.SelectCertificateFromPersonalStore(
			valvivex.lib.Certificates.ICertificateInfo preferredCertificate,
			string caption,
			Int32 dlgOwnerHandle)
		{
			// This is the Int32 overload required by the interface; a handle of 0 means no owner
			// window.
			return this.SelectCertificateFromPersonalStore(preferredCertificate, caption, dlgOwnerHandle == 0 ? IntPtr.Zero : new IntPtr(dlgOwnerHandle));
		}

		#endregion
	}
}
