using System;
using System.Linq;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Security.Cryptography.Xml;
using valvivex.lib.Certificates;
using ECommunication.UI;

namespace ECommunication
{
    /// <summary>
    /// Provides some helping methods for both files and streams
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C4701CFD-0920-4212-9999-7A5684DC1777")]
    public class CertificateHelper : ICertificateHelper
    {
        #region ICertificateHelper Members

        /// <summary>
        /// Explicit COM entry point: the owner window arrives as an Int32 handle, and 0 means no
        /// owner.
        /// </summary>
        Certificate ICertificateHelper.SelectCertificate(CertificateCollection certificateCollection, ICertificateInfo preferredCertificate, Int32 dlgOwnerHandle)
        {
            // A zero handle becomes IntPtr.Zero. Any other value is wrapped unchanged as the owner
            // window handle.
            return SelectCertificate(certificateCollection, preferredCertificate, dlgOwnerHandle == 0 ? IntPtr.Zero : new IntPtr(dlgOwnerHandle));
        }

        /// <summary>
        /// Same handle convention as the COM SelectCertificate above: 0 means no owner window.
        /// </summary>
        Certificate ICertificateHelper.SelectCertificateFromPersonalStore(ICertificateInfo preferredCertificate, Int32 dlgOwnerHandle)
        {
            return SelectCertificateFromPersonalStore(preferredCertificate, dlgOwnerHandle == 0 ? IntPtr.Zero : new IntPtr(dlgOwnerHandle));
        }

        #endregion

        /// <summary>
        /// Dialog for selecting proper certificate from given certificate collection
        /// </summary>
        /// <param name="certificateCollection">Certificate collection to select certificate from</param>
        /// <param name="preferredCertificate">Certificate issuer and serial to select (can be null)</param>
        /// <param name="dlgOwnerHandle">The handle to the owner dialog</param>
        /// <returns>Selected certificate or null (no certificate selected)</returns>
        public Certificate SelectCertificate(CertificateCollection certificateCollection, ICertificateInfo preferredCertificate, IntPtr dlgOwnerHandle)
        {
            // A null caption keeps the form's own default title.
            return SelectCertificate(certificateCollection, preferredCertificate, dlgOwnerHandle, null);
        }
        
        /// <summary>
        /// Dialog for selecting proper certificate from given certificate collection
        /// </summary>
        /// <param name="certificateCollection">Certificate collection to select certificate from</param>
        /// <param name="preferredCertificate">Certificate issuer and serial to select (can be null)</param>
        /// <param name="dlgOwnerHandle">The handle to the owner dialog</param>
        /// <param name="formCaption">Select form caption (null to use default)</param>
        /// <returns>Selected certificate or null (no certificate selected)</returns>
        internal Certificate SelectCertificate(CertificateCollection certificateCollection, ICertificateInfo preferredCertificate, IntPtr dlgOwnerHandle, string formCaption)
        {
            // A null collection is rejected before any UI work, so no form is created.
            if (certificateCollection == null)
            {
                throw new ArgumentNullException("certificateCollection");
            }

            // Visual settings are applied before the form is constructed and shown.
            UIHelper.ApplyVisualSettings();

            // The resolved window is passed to ShowDialog as the dialog owner.
            var ownerWindow = UIHelper.WindowFromHandle(dlgOwnerHandle);

            // The using block disposes the form on every path, including both returns below.
            using (var sc = new SelectCertificateForm())
            {
                // A null or empty caption leaves the form's default caption untouched.
                if (!string.IsNullOrEmpty(formCaption))
                {
                    sc.Text = formCaption;
                }

                // The list is assigned before the preferred certificate is applied to the
                // selection.
                sc.Certificates = certificateCollection;                
                sc.SetSelectedCertificate(preferredCertificate);                
                // Any dialog result other than OK, such as Cancel or closing the window, yields
                // null.
                if (sc.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    // The selection is read inside the using block, before the form is disposed.
                    return sc.SelectedCertificate;
                }

                return null;
            }
        }

        /// <summary>
        /// Dialog for selecting proper certificate from Windows computer certificate store
        /// </summary>
        /// <param name="preferredCertificate">Certificate issuer and serial to select (can be null)</param>
        /// <param name="dlgOwnerHandle">The handle to the owner dialog</param>
        /// <returns>Selected certificate or null (no certificate selected)</returns>
        public Certificate SelectCertificateFromPersonalStore(ICertificateInfo preferredCertificate, IntPtr dlgOwnerHandle)
        {
            return SelectCertificateFromPersonalStore(preferredCertificate,dlgOwnerHandle,null);
        }

        /// <summary>
        /// Dialog for selecting proper certificate from Windows computer certificate store
        /// </summary>
        /// <param name="preferredCertificate">Certificate issuer and serial to select (can be null)</param>
        /// <param name="dlgOwnerHandle">The handle to the owner dialog</param>
        /// <param name="formCaption">Select form caption (null to use default)</param>
        /// <returns>Selected certificate or null (no certificate selected)</returns>
        internal Certificate SelectCertificateFromPersonalStore(ICertificateInfo preferredCertificate, IntPtr dlgOwnerHandle, string formCaption)
        {
            // The personal store is read again on every call, so the dialog always shows its
            // current contents.
            CertificateCollection certificateCollection = LoadCertificatesFromPersonalStore();
            return SelectCertificate(certificateCollection,preferredCertificate,dlgOwnerHandle, formCaption);
        }

        /// <summary>
        /// Loads certificate data from certificate file
        /// </summary>
        /// <param name="filePath">The certificate file path</param>
        /// <returns>Returns certificate or null if data file does not exist</returns>
        public Certificate LoadCertificateFromFile(string filePath)
        {
            // Each wrapper creates a fresh CertificateTools, so this class holds no state between
            // calls.
            var helper = new CertificateTools();
            return helper.LoadCertificateFromFile(filePath);
        }
        /// <summary>
        /// Loads certificate from stream
        /// </summary>
        /// <param name="stream">Stream containing certficate data</param>
        /// <returns>
        /// Loaded certificate or null if stream is null
        /// </returns>
        public Certificate LoadCertificateFromStream(Stream stream)
        {
            var helper = new CertificateTools();
            return helper.LoadCertificateFromStream(stream);
        }

        /// <summary>
        /// Loads certificate from stream
        /// </summary>
        /// <param name="stream">Stream containing certficate data</param>
        /// <returns>
        /// Loaded certificate or null if stream is null
        /// </returns>
        public Certificate LoadCertificateFromComStream(IStream stream)
        {
            var helper = new CertificateTools();
            return helper.LoadCertificateFromComStream(stream);
        }


        /// <summary>
        /// Loads certificate from byte array
        /// </summary>
        /// <param name="buffer">ByteArray containing certificate data in DER encoded format </param>
        /// <returns>loaded certificate</returns>
        public Certificate CertificateFromByteArray(Byte[] buffer)
        {
            var helper = new CertificateTools();
            return helper.CertificateFromByteArray(buffer);
        }

        /// <summary>
        /// Adds certificate to the certificate computer store "Personal" with Global context
        /// </summary>
        /// <param name="certificate">Certificate to add</param>
        public void AddCertificateToPersonalStore(Certificate certificate)
        {
            var helper = new CertificateTools();
            helper.AddCertificateToPersonalStore(certificate);
        }

        /// <summary>
        /// Removes certificate from the certificate computer store "Personal", computer context
        /// </summary>
        /// <param name="certificateInfo">Certificate info to remove</param>
        public void RemoveCertificateFromPersonalStore(ICertificateInfo certificateInfo)
        {
            var helper = new CertificateTools();
            helper.RemoveCertificateFromPersonalStore(certificateInfo);
        }

        /// <summary>
        /// Loads certificates from the certificate computer store "Personal", computer context
        /// </summary>
        /// <returns>Collection of certificates from computer store</returns>
        public CertificateCollection LoadCertificatesFromPersonalStore()
        {
            var helper = new CertificateTools();
            return helper.LoadCertificatesFromPersonalStore();
        }

        /// <summary>
        /// Creates certificate from informations provided
        /// </summary>
        /// <param name="issuer">The certificate issuer</param>
        /// <param name="serialNumber">Serial number</param>
        /// <returns>Instance of the CertificateInfo with issuer and serial number specified</returns>
        public CertificateInfo CreateCertificateInfo(string issuer, string serialNumber)
        {
            var helper = new CertificateTools();
            return helper.CreateCertificateInfo(issuer, serialNumber);
        }

        /// <summary>
        /// Creates certificate of type Certificate.
        /// </summary>
        /// <param name="certificate">System.Security.Cryptography.X509Certificates.X509Certificate certificate</param>
        /// <returns>Certificate or null when certificate is null</returns>
        public Certificate CertificateFromX509Certificate(X509Certificate certificate)
        {
            var helper = new CertificateTools();
            return helper.CertificateFromX509Certificate(certificate);
        }

        /// <summary>
        /// Finds certificate in personal store by specified digest. 
        /// </summary>
        /// <param name="digest">Hexa-decimal digest string </param>
        /// <returns>Certificate or null if certificate was not found</returns>
        public Certificate FindCertificateInPersonalStoreByDigest(string digest)
        {
            var helper = new CertificateTools();
            return helper.FindCertificateInPersonalStoreByDigest(digest);
        }

        /// <summary>
        /// Finds certificate in personal store by specified issuer and serial number. 
        /// </summary>
        /// <param name="certInfo">Certificate info</param>
        /// <returns>Certificate or null if certificate was not found</returns>
        internal static Certificate FindCertificateInPersonalStore(ICertificateInfo certInfo)
        {
            // Static, so internal callers need no CertificateHelper instance.
            return new CertificateTools().FindCertificateInPersonalStore(certInfo);
        }


        internal static X509Certificate2 FindCertificateByIssuerSerial(StoreName storeName, string issuer,
            string serial)
        {
            return new CertificateTools().FindCertificateByIssuerSerial(storeName, issuer, serial);
        }

        /// <summary>
        /// This static overload takes two ICertificateInfo arguments. Calls with that argument type
        /// bind here instead of to object.Equals(object, object).
        /// </summary>
        internal static Boolean Equals(ICertificateInfo a, ICertificateInfo b)
        {
            return new CertificateTools().Equals(a, b);
        }

    }
}
