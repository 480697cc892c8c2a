/*
 * Wraps another IHttpProxy so that SOAP calls pass straight through to it, while the product
 * identity is worked out locally from the machine's registry. Product reads the registry on every
 * access, and ProductName maps that result to a display string, so both reflect the registry at
 * call time rather than at construction.
 */
#region " Using "

using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;

#endregion

namespace raldezo
{
    internal class LoginConfig : IProxyConnection, ILoginConfig, IHttpProxy
    {
        /// <summary>
        /// Target of every WebInvokeSoap call; it is assigned only in the constructor.
        /// </summary>
        private IHttpProxy proxy;
        
        #region IProxyConnection Members

        private string serverName { get; set; }

        public LoginConfig(IHttpProxy proxy)
        {
            // A null proxy is not rejected here; it would only fail at the first WebInvokeSoap
            // call.
            this.proxy = proxy;
        }

        #endregion
        
        #region IProxyConnection Members

        public Products Product
        {
            get
            {
                // Stays the default when the key is absent, the value is missing, or the value
                // holds any other text.
                Products retval = Products.PCDOKTOR;

                // Opened read-only and disposed after the lookup; OpenSubKey returns null rather
                // than throwing when the key does not exist, hence the null check.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DIALOG MIS LTD.\PC DOKTOR\SetupSettings", false))
                {
                    string productVariant = null;
                    if (null != key)
                    {
                        // The cast throws if the value is stored as a non-string registry type; a
                        // missing value yields null, which fails the comparison below and keeps
                        // the default.
                        productVariant = (string) key.GetValue("ProductVariant");
                    }
                    // Exact, case-sensitive match, so other casing or extra whitespace leaves the
                    // default.
                    if (productVariant == "PC DENT") retval = Products.PCDENT;
                }

                return retval;
            }
        }

        public string ProductName
        {
            get
            {
                string productName;

                // Each call re-reads the registry through Product; the default branch covers any
                // enum value not listed.
                switch (Product)
                {
                    case Products.PCDOKTOR:
                        productName = "PC DOKTOR";
                        break;
                    case Products.PCDENT:
                        productName = "PC DENT";
                        break;
                    case Products.AMICUS:
                        productName = "AMICUS";
                        break;
                    case Products.DENTIST:
                        productName = "DENTIST+";
                        break;
                    default:
                        productName = "VALVIVEX";
                        break;
                }

                return productName;
            }
        }

        public string ServerName
        {
            get
            {
                return serverName;
            }
        }

        #endregion

        #region IHttpProxy Members

        public void WebInvokeSoap(string dir, int timeout, out string outStream, string inStream, string soapAction, string username, string password)
        {
            // Pure delegation: the output string comes entirely from the wrapped proxy.
            proxy.WebInvokeSoap(dir, timeout, out outStream, inStream, soapAction, username, password);
        }

        #endregion
    }
}
