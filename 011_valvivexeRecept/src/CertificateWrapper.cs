/*
 * Finds a signing certificate from the given certificate info and prepares its RSA private key,
 * all inside the constructor. The steps run in a fixed order: lookup, private-key check, validity
 * window against local time, then key retrieval. Each failure is traced and thrown as an
 * ApplicationException with a Czech user message, so a constructed wrapper always holds a non-null
 * certificate.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using valvivex.lib.Certificates;

namespace valvivex.eRecept
{
  /// <summary>
  /// Declared without an access modifier, so it is internal and usable only inside this assembly.
  /// </summary>
  class CertificateWrapper
  {
    public RSA RSAkey { get; private set; }
    public X509Certificate2 Certifikat { get; private set; }

    /// <summary>
    /// If the lookup finds nothing, the error names the certificate by hash when a hash is given,
    /// and otherwise as issuer / serial number.
    /// </summary>
    public CertificateWrapper(ICertificateInfo certificateInfo)
    {
      TraceHelper.WriteLine(this, "+", "CertificateWrapper.ctor");

      CertStore st = new CertStore();
      this.Certifikat = st.GetCertificateFromStore(certificateInfo);
      if (this.Certifikat == null)
      {
        string msg;
        if (string.IsNullOrEmpty(certificateInfo.HashString))
          msg = " '" + certificateInfo.Issuer + " / " + certificateInfo.SerialNumber + "'";
        else
          msg = " hash: '" + certificateInfo.HashString + "'";
        TraceHelper.WriteLine(this, "*", "CertificateWrapper.ctor.CertificaIsNull", "Certificate " + msg + " not found.");
        throw new ApplicationException("Nebyl nalezen certifikát pro podpis " + msg + ".");
      }

      // The catch below also receives the missing-key ApplicationException; its message lacks the
      // keyset phrase, so it is rethrown unchanged. Only a provider error containing that phrase
      // becomes a not-found message, with reinsert-the-card advice when the key is on a hardware
      // device.
      try
      {
        if (Certifikat.GetRSAPrivateKey() == null)
        {
          TraceHelper.WriteLine(this, "*", "CertificateWrapper.ctor.GetPrivateKey", "Certificate without private key.");
          throw new ApplicationException("Osobní certifikát neobsahuje odkaz na privátní klíč.");
        }
      }
      catch (Exception ex)
      {
        TraceHelper.WriteLine(this, "*", "CertificateWrapper.ctor.GetPrivateKey", ex.Message);
        if (ex.Message.Contains("Sada klíčů není definována"))
        {
          if (IsHardwareDevice())
            throw new ApplicationException(
              "Nebyl nalezen certifikát.\n"
              + "Pokud používáte certifikát na kartě nebo tokenu, vyjměte jej a opět zasuňte do PC.\n"
              + "A opakujte vystavení eReceptu."
              );
          else
            throw new ApplicationException("Nebyl nalezen certifikát.");
        }
        else
          throw;
      }

      // The expiry date goes into the inner exception rather than the user message.
      if (Certifikat.NotAfter < DateTime.Now)
      {
        TraceHelper.WriteLine(this, "*", "CertificateWrapper.ctor.NoAfter", "Certificate expired.");
        throw new ApplicationException("Osobní certifikát již není platný.", new Exception(
          string.Format("Platnost osobního certifikátu skončila {0}.", Certifikat.NotAfter)));
      }

      if (Certifikat.NotBefore > DateTime.Now)
      {
        TraceHelper.WriteLine(this, "*", "CertificateWrapper.ctor.NoBefore", "Certificate before valid.");
        throw new ApplicationException("Osobní certifikát ještě není platný.", new Exception(
          string.Format("Platnost osobní certifikát bude až od {0}.", Certifikat.NotBefore)));
      }

      // If the PIN path fails, for example because the key is not an RSACryptoServiceProvider, the
      // catch falls back to GetRSAPrivateKey.
      try
      {
        // pro SmartCard, pro které je definováno PIN, musí se PIN předat do
        // CspParameters.KeyPassword.
        if (IsHardwareDevice() && !string.IsNullOrEmpty(certificateInfo.Pin))
        {
          RSACryptoServiceProvider pk = (RSACryptoServiceProvider)Certifikat.PrivateKey;
          // Copying the container info makes the new provider open the certificate's own key
          // container, with the PIN attached as KeyPassword.
          CspParameters cp = new CspParameters()
          {
            ProviderName = pk.CspKeyContainerInfo.ProviderName,
            ProviderType = pk.CspKeyContainerInfo.ProviderType,
            KeyContainerName = pk.CspKeyContainerInfo.KeyContainerName,
            KeyNumber = (int)pk.CspKeyContainerInfo.KeyNumber,
            Flags = CspProviderFlags.UseUserProtectedKey
          };
          System.Security.SecureString pin = new System.Security.SecureString();
          foreach (char ch in certificateInfo.Pin.ToCharArray())
            pin.AppendChar(ch);
          cp.KeyPassword = pin;
          this.RSAkey = new RSACryptoServiceProvider(cp);
        }
        else
          this.RSAkey = Certifikat.GetRSAPrivateKey();
      }
      catch
      {
        try
        {
          this.RSAkey = Certifikat.GetRSAPrivateKey();
        }
        catch (Exception ex)
        {
          TraceHelper.WriteLine(this, "*", "CertificateWrapper.ctor.RSAkey", ex.Message);
          throw new ApplicationException("Nepodařilo se získat RSA klíč k certifikátu.");
        }
      }

      TraceHelper.WriteLine(this, "-", "CertificateWrapper.ctor");
    }

    /// <summary>
    /// Any failure, such as a key that is not an RSACryptoServiceProvider, yields false, so an
    /// unknown key counts as software.
    /// </summary>
    public bool IsHardwareDevice()
    {
      try
      {
        return ((RSACryptoServiceProvider)Certifikat.PrivateKey).CspKeyContainerInfo.HardwareDevice;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Static variant for an ICertificateDescriptor2; it traces the exception before returning
    /// false.
    /// </summary>
    public static bool IsHardwareDevice(ICertificateDescriptor2 cert)
    {
      try
      {
        return ((RSACryptoServiceProvider)cert.Certificate.PrivateKey).CspKeyContainerInfo.HardwareDevice;
      }
      catch (Exception ex)
      {
        TraceHelper.WriteLine(null, "x", "SelectCertificateFromServerStore", ex);
        return false;
      }
    }

  }
}
