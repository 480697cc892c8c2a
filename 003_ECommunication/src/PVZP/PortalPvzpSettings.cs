/*
 * Holds the portal connection settings: a remember-password flag and a collection of per-code
 * portal entries, which it reads and writes as XML. Every save and load method builds a new
 * XmlPersistor over this instance, and that persistor calls back into the IXmlSerializable members
 * below. ReadXml clears the current state and rebuilds the collection from Portal child elements.
 * WriteXml emits the flag attribute and then each entry through the entry's own persistor. Whether
 * the flag counts, and whether it is written, depends on
 * ApplicationSettings.Instance.AlcatrazService being set, and IsEmpty uses the same conditions as
 * WriteXml.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;

namespace ECommunication.PVZP
{
  /// <summary>
  /// Description of portal connection settings. If you only access this class after one check like
  /// ISettings.Storage.PortalPVZP.IsEmpty, this class doesn't have to be thread-safe.
  /// </summary>
  /// <remarks>This class is NOT THREAD-SAFE.</remarks>
  [XmlRoot("PortalPVZP", Namespace = "", IsNullable = false)]
  public class PortalPvzpSettings : IPortalPvzpSettings, IXmlSerializable
  {
    /// <summary>
    /// Raw stored flag; code in this assembly should read the AllowRememberPassword property
    /// instead, which returns true whenever an AlcatrazService exists.
    /// </summary>
    private bool _allowRememberPassword;
    private PortalPvzpSpecificSettingsCollection _specSettings = new PortalPvzpSpecificSettingsCollection();

    internal PortalPvzpSettings()
    {
      _allowRememberPassword = Defaults.AllowRememberPassword;
    }

    /// <summary>
    /// Mirrors WriteXml: this is true exactly when WriteXml would emit neither the
    /// AllowRememberPassword attribute nor any Portal element. For example, with no service, a flag
    /// that differs from the default and all entries empty, it returns false, because the attribute
    /// would be written.
    /// </summary>
    internal bool IsEmpty
    {
      get
      {
        if (!_specSettings.IsEmpty)
        {
          return false;
        }
        return (
          ApplicationSettings.Instance.AlcatrazService != null || _allowRememberPassword == Defaults.AllowRememberPassword
        );
      }
    }

    /// <summary>
    /// Restores the state of a new instance; ReadXml calls this first, so loading replaces the
    /// current settings rather than merging with them.
    /// </summary>
    internal void Clear()
    {
      _allowRememberPassword = Defaults.AllowRememberPassword;
      _specSettings.Clear();
    }

    #region IPortalPvzpSettings Members

    public PortalPvzpSpecificSettingsCollection SpecificSettings
    {
      get { return _specSettings; }
    }

    IPortalPvzpSpecificSettingsCollection IPortalPvzpSettings.SpecificSettings
    {
      get { return SpecificSettings; }
    }

    /// <summary>
    /// Returns true whenever an AlcatrazService is set, whatever the stored flag says; the stored
    /// flag decides only when no service exists.
    /// </summary>
    internal bool AllowRememberPassword
    {
      get { return (ApplicationSettings.Instance.AlcatrazService != null || _allowRememberPassword); }
    }

    /// <summary>
    /// For backward compatibility only. Password saving ability is based on ApplicationSettings.AlcatrazService existence.
    /// </summary>
    [Obsolete("For backward compatibility only. Password saving ability is based on ApplicationSettings.AlcatrazService existence.")]
    bool IPortalPvzpSettings.AllowRememberPassword
    {
      get { return _allowRememberPassword; }
      set { _allowRememberPassword = value; }
    }

    /// <summary>
    /// The code is trimmed before lookup and creation, so " ABC " and "ABC" resolve to the same
    /// entry, and a null or blank code throws ArgumentNullException. A new entry is added to the
    /// collection before it is returned.
    /// </summary>
    public PortalPvzpSpecificSettings GetOrCreateSpecificPortalSettings(string hicCode)
    {
      if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
      {
        throw new ArgumentNullException("hicCode");
      }
      var spec = _specSettings.Find(hicCode);
      if (spec == null)
      {
        spec = new PortalPvzpSpecificSettings(hicCode);
        _specSettings.Add(spec);
      }
      return spec;
    }

    IPortalPvzpSpecificSettings IPortalPvzpSettings.GetOrCreateSpecificPortalSettings(string hicCode)
    {
      return GetOrCreateSpecificPortalSettings(hicCode);
    }

    /// <summary>
    /// Each call wraps this instance in a new persistor, so an option such as OmitXmlDeclaration
    /// applies only to the operation it is set for.
    /// </summary>
    public IXmlPersist GetPersistor()
    {
      return new XmlPersistor<PortalPvzpSettings>(this);
    }

    public void SaveToFile(string filePath)
    {
      if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
      {
        throw new ArgumentNullException("filePath");
      }
      GetPersistor().SaveToFile(filePath, Encoding.UTF8.CodePage);
    }

    public void SaveToComStream(IStream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }
      GetPersistor().SaveToComStream(stream, Encoding.UTF8.CodePage);
    }

    public void SaveToStream(Stream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }
      GetPersistor().SaveToStream(stream, Encoding.UTF8);
    }

    /// <summary>
    /// The returned string has no XML declaration; the other save methods keep the persistor's
    /// default.
    /// </summary>
    public string ToXml()
    {
      var persistor = GetPersistor();
      persistor.OmitXmlDeclaration = true;
      return persistor.ToXml();
    }

    public void LoadFromFile(string filePath)
    {
      if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
      {
        throw new ArgumentNullException("filePath");
      }
      GetPersistor().LoadFromFile(filePath, Encoding.UTF8);
    }

    public void LoadFromComStream(IStream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }
      GetPersistor().LoadFromComStream(stream, Encoding.UTF8.CodePage);
    }

    public void LoadFromStream(Stream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }
      GetPersistor().LoadFromStream(stream, Encoding.UTF8);
    }

    /// <summary>
    /// Whitespace-only input throws ArgumentNullException, the same as null.
    /// </summary>
    public void FromXml(string xml)
    {
      if (xml == null || (xml = xml.Trim()) == string.Empty)
      {
        throw new ArgumentNullException("xml");
      }
      GetPersistor().FromXml(xml);
    }
    #endregion IPortalPvzpSettings Members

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

      // MoveToContent skips whitespace, comments and the XML declaration; anything other than an
      // element start is then rejected.
      var nodeType = reader.MoveToContent();
      if (nodeType != XmlNodeType.Element)
      {
        throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
      }
      // Captured before ReadStartElement, because an empty element such as <PortalPVZP/> has no
      // content and no end tag to process afterwards.
      var isEmptyNode = reader.IsEmptyElement;
      var startDepth  = reader.Depth;

      Clear();
      // Only the AllowRememberPassword attribute is recognised and others are ignored.
      // XmlConvert.ToBoolean accepts true, false, 1 and 0 and throws FormatException for any other
      // value.
      for (int i = 0; i < reader.AttributeCount; ++i)
      {
        reader.MoveToAttribute(i);
        if (reader.LocalName == "AllowRememberPassword")
        {
          _allowRememberPassword = XmlConvert.ToBoolean(reader.Value);
        }
      }
      reader.MoveToElement(); //moves from attributes back to element

      reader.ReadStartElement();
      if (!isEmptyNode)
      {
        // Loops until the reader is back at the start depth (the end tag) or the input ends. Read
        // is called only when the current node is not an element, because Skip already leaves the
        // reader on the following node, and an extra Read would pass over a sibling element.
        while (reader.Depth > startDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (reader.LocalName == "Portal")
            {
              var portal = new PortalPvzpSpecificSettings();
              var persistor = portal.GetPersistor();
              persistor.LoadFromReader(reader);
              // Entries that hold nothing beyond their code are dropped. A second non-empty Portal
              // with the same code makes Add throw ArgumentException.
              if (!portal.IsEmpty)
              {
                _specSettings.Add(portal);
              }
            }
            else
            {
              reader.Skip();
            }
          }
        }

        // Consumes the closing tag, so the caller's reader continues after this element.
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
      // The attribute is written only when no service exists and the flag differs from the
      // default; XmlConvert writes it as lowercase true or false.
      if (_allowRememberPassword != Defaults.AllowRememberPassword && ApplicationSettings.Instance.AlcatrazService == null)
      {
        writer.WriteAttributeString("AllowRememberPassword", XmlConvert.ToString(_allowRememberPassword));
      }
      // When the collection counts as empty, no Portal is written. Otherwise every entry is
      // written, including empty ones, which ReadXml then drops.
      if (!_specSettings.IsEmpty)
      {
        foreach (PortalPvzpSpecificSettings o in _specSettings)
        {
          var persistor = o.GetPersistor();
          persistor.SaveToWriter(writer);
        }
      }
    }

    #endregion IXmlSerializable Members

    /// <summary>
    /// Needs AlcatrazService to be set, because each entry throws InvalidOperationException without
    /// it. Returns the number of entries whose stored password was moved, and checked makes an
    /// overflowing count throw OverflowException.
    /// </summary>
    internal int MovePasswordsToAlcatraz()
    {
      int countMoved = 0;
      foreach (PortalPvzpSpecificSettings o in SpecificSettings)
      {
        checked { countMoved += o.MovePasswordsToAlcatraz(); }
      }
      return countMoved;
    }
  }
}
