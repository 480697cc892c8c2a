/*
 * Holds the settings for one portal, identified by its code, and serialises them as a Portal
 * element. The string setters turn blank values into null, and PortalURL falls back to a default
 * derived from the code. Credentials go to the private password field, or, when
 * ApplicationSettings.Instance.AlcatrazService is set, to that service under the key from
 * AlcatrazTarget. ReadXml resets every field, then reads the attributes and an optional
 * TrustedHttpsCertificate child. WriteXml writes only non-default values, and IsEmpty is true
 * exactly when WriteXml would write nothing beyond the code.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VALVIVEX.Tools.Alcatraz;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;

namespace ECommunication.PVZP
{
  /// <summary>
  /// Description of a PVZP specific portal settings.
  /// </summary>
  /// <remarks>This class is NOT THREAD-SAFE.</remarks>
  [XmlRoot("Portal", Namespace = "", IsNullable = false)]
  public class PortalPvzpSpecificSettings : IPortalPvzpSpecificSettings, IXmlSerializable
  {
    /// <summary>
    /// Set by the constructor, trimmed, or by ReadXml from the Code attribute exactly as read; it
    /// is the key for the collection lookup and for the credential target.
    /// </summary>
    private string _hicCode;

    #region Options

    private string _url;

    private string _hcpId;

    private string _user;

    /// <summary>
    /// Holds the password only when no AlcatrazService exists, or until MovePasswordsToAlcatraz or
    /// SetCredentials clears it.
    /// </summary>
    private string _password;

    private string _comment;

    #endregion Options

    private string _trustedHttpsCertificateDigest;

    #region .ctors

    /// <summary>
    /// Used by the parent's ReadXml, which fills in the code when it reads the Portal element.
    /// </summary>
    internal PortalPvzpSpecificSettings()
    {
    }

    internal PortalPvzpSpecificSettings(string hicCode)
    {
      if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
      {
        throw new ArgumentNullException("hicCode");
      }
      _hicCode = hicCode;
    }

    #endregion .ctors

    public string HicCode
    {
      get { return _hicCode; }
    }

    /// <summary>
    /// Return a PortalPvzpSpecificSettings persistor object, that enables to save/load settings.
    /// </summary>
    /// <returns></returns>
    public IXmlPersist GetPersistor()
    {
      return new XmlPersistor<PortalPvzpSpecificSettings>(this);
    }

    #region Common options properties and methods

    public string PortalURL
    {
      get
      {
        // Null, empty or whitespace values, including the null that ReadXml resets the field to,
        // fall back to the default for the code.
        if (string.IsNullOrWhiteSpace(_url)) // a sometimes the _url is set to empty string...
        {
          return GetDefaultUrl(HicCode);
        }
        else
        {
          return _url;
        }
      }
      // Setting the default URL explicitly is allowed, but WriteXml does not write it because it
      // compares equal to the default.
      set { _url = TransformString(value); }
    }

    public string HcpId
    {
      get { return _hcpId; }
      set { _hcpId = TransformString(value); }
    }

    /// <summary>
    /// Digest (fingerprint) of the trusted HTTPS certificate of the portal.
    /// </summary>
    public string TrustedHttpsCertificateDigest
    {
      get { return _trustedHttpsCertificateDigest; }
      set
      {
        // Empty and whitespace-only digests become null, so IsEmpty and WriteXml treat them as
        // absent.
        if (value != null && (value = value.Trim()) != string.Empty)
        {
          _trustedHttpsCertificateDigest = value;
        }
        else
        {
          _trustedHttpsCertificateDigest = null;
        }
      }
    }

    public string User
    {
      get { return _user; }
      set { _user = TransformString(value); }
    }

    /// <summary>
    /// For backward compatibility only. Use ApplicationSettings.AlcatrazService instead.
    /// </summary>
    [Obsolete("For backward compatibility only. Use ApplicationSettings.AlcatrazService instead.")]
    public string Password
    {
      get { return _password; }
      // Unlike the other setters, this one does not trim: only the empty string becomes null, so a
      // whitespace password is kept as given.
      set { _password = (value == string.Empty ? null : value); }
    }

    public string Comment
    {
      get { return _comment; }
      set { _comment = TransformString(value); }
    }

    /// <summary>
    /// Trims the value and returns null for null, empty or whitespace input; "  " becomes null and
    /// " a " becomes "a".
    /// </summary>
    private string TransformString(string s)
    {
      if (s != null && (s = s.Trim()) == string.Empty)
      {
        s = null;
      }
      return s;
    }

    private bool IsDefaultUrl(string url, string companyCode)
    {
      string defUrl = GetDefaultUrl(companyCode);
      // The comparison ignores case, so a URL that differs from the default only in letter case
      // counts as the default and is not written.
      return string.Equals(url, defUrl, StringComparison.InvariantCultureIgnoreCase);
    }

    internal string GetDefaultUrl(string companyCode)
    {
      return Defaults.GetDefaultUrlForHealthInsuranceCompany(companyCode);
    }

    internal string AlcatrazTarget
    {
      // Key under which this portal's credentials are stored; code ABC gives EDA:PVZP:ABC. If the
      // format changed, lookups would no longer find credentials saved under the old form.
      get { return string.Format("EDA:PVZP:{0}", HicCode); }
    }

    /// <summary>
    /// Without a service, the password is kept in the field, with an empty string turned into null,
    /// and is later written to XML. With a service, the field is cleared; a null or empty password
    /// deletes the stored credential, and any other value replaces it.
    /// </summary>
    internal void SetCredentials(string user, string password)
    {
      User = user;
      if (ApplicationSettings.Instance.AlcatrazService == null)
      {
        _password = (password == string.Empty ? null : password);
      }
      else
      {
        _password = null;
        if (string.IsNullOrEmpty(password))
        {
          ApplicationSettings.Instance.AlcatrazService.DeleteCredential(AlcatrazTarget);
        }
        else
        {
          ApplicationSettings.Instance.AlcatrazService.SaveCredential(AlcatrazTarget, User, password);
        }
      }
    }

    /// <summary>
    /// Changes only the user name. When a stored credential exists under a different login name, it
    /// is saved again with the new name and the same password. Without a service, or with no stored
    /// credential, only the User property changes.
    /// </summary>
    internal void SetCredentials(string user)
    {
      User = user;
      if (ApplicationSettings.Instance.AlcatrazService != null)
      {
        ISimpleCredential credential = ApplicationSettings.Instance.AlcatrazService.LoadCredential(AlcatrazTarget);
        if (credential != null && credential.LoginName != user)
        {
          ApplicationSettings.Instance.AlcatrazService.SaveCredential(AlcatrazTarget, user, credential.Password);
        }
      }
    }

    /// <summary>
    /// A stored credential takes precedence over the fields, and its login name is used unless it
    /// is blank, in which case User is used. pwdSavedInAlcatraz is true only when the stored
    /// password is non-empty. A stored credential with an empty password does not fall back to the
    /// field.
    /// </summary>
    internal void GetCredentials(out string user, out string password, out bool pwdSavedInAlcatraz)
    {
      ISimpleCredential credential = null;
      if (ApplicationSettings.Instance.AlcatrazService != null)
      {
        credential = ApplicationSettings.Instance.AlcatrazService.LoadCredential(AlcatrazTarget);
      }
      if (credential != null)
      {
        user = string.IsNullOrWhiteSpace(credential.LoginName) ? User : credential.LoginName;
        password = credential.Password;
        pwdSavedInAlcatraz = !string.IsNullOrEmpty(password);
      }
      else
      {
        user = User;
        password = _password;
        pwdSavedInAlcatraz = false;
      }
    }

    internal void GetCredentials(out string user, out string password)
    {
      bool unusedOut;
      GetCredentials(out user, out password, out unusedOut);
    }

    /// <summary>
    /// Returns 1 when a non-empty field password was saved to the service and cleared, and 0
    /// otherwise; throws when no service exists.
    /// </summary>
    internal int MovePasswordsToAlcatraz()
    {
      IAlcatrazService alcatrazService = ApplicationSettings.Instance.AlcatrazService;
      if (alcatrazService == null)
      {
        throw new InvalidOperationException("Alcatraz service is not initialized.");
      }
      int countMoved = 0;
      if (!string.IsNullOrEmpty(_password))
      {
        alcatrazService.SaveCredential(AlcatrazTarget, User, _password);
        _password = null;
        ++countMoved;
      }
      return countMoved;
    }

    #endregion Common options properties and methods

    #region IXmlSerializable Members

    XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }

      var nodeType = reader.MoveToContent();
      if (nodeType != XmlNodeType.Element)
      {
        throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
      }
      var isEmptyNode = reader.IsEmptyElement;
      var startDepth  = reader.Depth;

      // All fields are reset first, so attributes missing from this element do not keep values
      // from an earlier load.
      _hicCode = null;
      _url = null;
      _hcpId = null;
      _user = null;
      _password = null;
      _comment = null;
      _trustedHttpsCertificateDigest = null;

      // The setters are used where normalising applies, while Code and Password are taken as read,
      // without trimming. Unknown attributes are ignored, and the order of the attributes does not
      // matter.
      for (int i = 0; i < reader.AttributeCount; ++i)
      {
        reader.MoveToAttribute(i);
        switch (reader.LocalName)
        {
          case "Code":
            _hicCode = reader.Value;
            break;
          case "URL":
            PortalURL = reader.Value;
            break;
          case "HcpId":
            HcpId = reader.Value;
            break;
          case "User":
            User = reader.Value;
            break;
          case "Password":
            _password = reader.Value;
            break;
          case "Comment":
            Comment = reader.Value;
            break;
        }
      }

      // Checked only after all attributes are read, because Code may appear at any position.
      if (string.IsNullOrWhiteSpace(HicCode))
      {
        throw new InvalidDataException("Required attribute Code is missing");
      }
      reader.MoveToElement(); //moves from attributes back to element

      reader.ReadStartElement();
      if (!isEmptyNode)
      {
        // Same loop pattern as the parent's ReadXml: Read is called only when the current node is
        // not an element, because Skip already leaves the reader on the next node.
        while (reader.Depth > startDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (reader.LocalName == "TrustedHttpsCertificate")
            {
              var o = new XmlTrustedHttpsCertificate();
              var p = new XmlPersistor<XmlTrustedHttpsCertificate>(o);
              p.LoadFromReader(reader);
              // An empty digest keeps the earlier value; when there are several such children, the
              // last non-empty one wins.
              if (!o.IsEmpty)
              {
                TrustedHttpsCertificateDigest = o.Digest;
              }
            }
            else
            {
              reader.Skip();
            }
          }
        }
        nodeType = reader.MoveToContent();
        if (nodeType == XmlNodeType.EndElement)
        {
          reader.ReadEndElement();
        }
      }
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      writer.WriteAttributeString("Code", HicCode);
      if (!string.IsNullOrWhiteSpace(PortalURL) && !IsDefaultUrl(PortalURL, HicCode))
      {
        writer.WriteAttributeString("URL", PortalURL);
      }
      if (!string.IsNullOrWhiteSpace(HcpId))
      {
        writer.WriteAttributeString("HcpId", HcpId);
      }
      if (!string.IsNullOrWhiteSpace(User))
      {
        writer.WriteAttributeString("User", User);
      }
      // With a service, a password still held in the field is saved to the service instead of the
      // XML; the field itself is not cleared here.
      if (ApplicationSettings.Instance.AlcatrazService == null)
      {
        if (!string.IsNullOrEmpty(_password))
        {
          writer.WriteAttributeString("Password", _password);
        }
      }
      else
      {
        if (!string.IsNullOrEmpty(_password))
        {
          ApplicationSettings.Instance.AlcatrazService.SaveCredential(AlcatrazTarget, User, _password);
        }
      }
      if (!string.IsNullOrWhiteSpace(Comment))
      {
        writer.WriteAttributeString("Comment", Comment);
      }

      // The child element is written last, because XmlWriter accepts attributes only before any
      // element content.
      if (!string.IsNullOrWhiteSpace(TrustedHttpsCertificateDigest))
      {
        var o = new XmlTrustedHttpsCertificate();
        o.Digest = TrustedHttpsCertificateDigest;
        var p = new XmlPersistor<XmlTrustedHttpsCertificate>(o);
        p.SaveToWriter(writer);
      }
    }

    #endregion IXmlSerializable Members

    /// <summary>
    /// The parent uses this to drop entries on load and to decide whether anything needs writing. A
    /// null URL counts as the default, because PortalURL then returns the default.
    /// </summary>
    internal bool IsEmpty
    {
      get
      {
        return (
          IsDefaultUrl(PortalURL, HicCode)
          && string.IsNullOrWhiteSpace(HcpId)
          && string.IsNullOrWhiteSpace(User)
          && string.IsNullOrEmpty(_password)
          && string.IsNullOrWhiteSpace(Comment)
          && string.IsNullOrWhiteSpace(TrustedHttpsCertificateDigest)
          );
      }
    }
  }
}
