/*
 * Writes diagnostic lines through System.Diagnostics.Trace when the BooleanSwitch named eRecept is
 * enabled. Its default value is 1, so tracing is on unless configuration turns it off. Every
 * logging overload ends in the four-argument string WriteLine, which builds one pipe-separated
 * line. The stream overload reads a stream's content and leaves it rewound to position 0; the XML
 * overloads mask passwords, PINs and tokens before logging; WriteToFile dumps text to its own
 * file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace valvivex.eRecept
{
  public static class TraceHelper
  {
    private static BooleanSwitch ssIntf1 = new BooleanSwitch("eRecept", "Protokoluje eRecept", "1");

    public static bool Zapisovat() => TraceHelper.ssIntf1.Enabled;

    public static void WriteLine(object holder, string sign, string message)
    {
      TraceHelper.WriteLine(holder, sign, message, "");
    }

    public static void WriteLine(object holder, string sign, string message, string data)
    {
      if (!TraceHelper.Zapisovat())
        return;
      // Line layout is [eRecept]|holder type|sortable "s" timestamp|sign followed by message|data.
      // For example, a null holder with sign "+" and no data gives
      // "[eRecept]|???|<time>|+SuklTrans".
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("[eRecept]");
      stringBuilder.Append("|");
      string holderName = "???";
      if (holder != null)
        holderName = holder.GetType().ToString();
      // Substring(12) removes "valvivex.eRe" from the type name, leaving "cept." in front. For
      // example, "valvivex.eRecept.User" becomes "cept.User".
      if (holderName.StartsWith("valvivex.eRecept."))
        holderName = holderName.Substring(12);
      stringBuilder.Append(holderName);
      stringBuilder.Append("|");
      stringBuilder.Append(DateTime.Now.ToString("s"));
      stringBuilder.Append("|");
      stringBuilder.Append(sign);
      stringBuilder.Append(message);
      // The data field and its separator are added only when data is neither null nor empty.
      if (!string.IsNullOrEmpty(data))
      {
        stringBuilder.Append("|");
        stringBuilder.Append(data);
      }
      System.Diagnostics.Trace.WriteLine(stringBuilder.ToString());
    }

    /// <summary>
    /// Logs the type, message and trimmed stack trace, then recurses into the inner exception. Each
    /// nesting level adds one more line, and its message gains another "|InnerException" suffix. A
    /// null exception logs a fixed notice instead.
    /// </summary>
    public static void WriteLine(object holder, string sign, string message, Exception e)
    {
      if (e == null)
      {
        TraceHelper.WriteLine(holder, sign, message, "Není předána exception");
      }
      else
      {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(e.GetType().ToString());
        stringBuilder.Append("|");
        stringBuilder.Append(e.Message);
        stringBuilder.Append("|");
        if (e.StackTrace != null)
          stringBuilder.Append(e.StackTrace.Trim());
        TraceHelper.WriteLine(holder, sign, message, stringBuilder.ToString());
        if (e.InnerException == null)
          return;
        TraceHelper.WriteLine(holder, sign, message + "|InnerException", e.InnerException);
      }
    }

    public static void WriteLine(object holder, string sign, string message, Stream data)
    {
      // Text longer than maxLength is cut: 15000 characters log as the first 10240 followed by a
      // note giving 10240 and 15000. The doubled braces in the format put literal braces into that
      // note.
      int maxLength = 10240;
      if (!TraceHelper.Zapisovat())
        return;
      // A StreamAdaptor is parsed as XML and logged as its OuterXml, with a parse error logged in
      // its place. Any other stream is decoded as UTF-8. Both paths seek to 0 before and after
      // reading, so the caller's stream ends at position 0.
      if (data is StreamAdaptor)
      {
        string text = "";
        data.Seek(0L, SeekOrigin.Begin);
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        try
        {
          xmlDocument.Load(data);
          text = xmlDocument.OuterXml;
        }
        catch (Exception ex)
        {
          text = "Ve streamAdaptoru není platný xml document. To nemusí být špatně, ale nepočítám s tím. Viz třída TraceHelper. " + ex.Message;
        }
        data.Seek(0L, SeekOrigin.Begin);
        if (text.Length <= maxLength)
        {
          TraceHelper.WriteLine(holder, sign, message, text);
        }
        else
        {
          string head = text.Substring(0, maxLength);
          int length = text.Length;
          string note = $" {{zapsáno prvních {maxLength} znaků z {length}. }}";
          TraceHelper.WriteLine(holder, sign, message, head + note);
        }
      }
      else
      {
        string text = "";
        data.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[data.Length];
        // Streams of int.MaxValue bytes or more are not read; a notice is logged instead.
        if (data.Length >= int.MaxValue)
        {
          text = "Neumím zalogovat dlouhý stream.";
        }
        else
        {
          data.Read(buffer, 0, (int) data.Length);
          text = Encoding.UTF8.GetString(buffer);
        }
        data.Seek(0L, SeekOrigin.Begin);
        if (text.Length <= maxLength)
        {
          TraceHelper.WriteLine(holder, sign, message, text);
        }
        else
        {
          string head = text.Substring(0, maxLength);
          int length = text.Length;
          string note = $" {{zapsáno prvních {maxLength} znaků z {length}. }}";
          TraceHelper.WriteLine(holder, sign, message, head + note);
        }
      }
    }

    public static void WriteXmlNoPassword(
      object holder,
      string sign,
      string message,
      XmlDocument data)
    {
      if (!TraceHelper.Zapisovat())
        return;
      // The masking runs on a copy made by serializing and reloading data, so the caller's
      // document is not changed.
      XmlDocument xmlDocument = new XmlDocument();
      xmlDocument.XmlResolver = null;
      using (MemoryStream output = new MemoryStream())
      {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = false;
        settings.Encoding = new UTF8Encoding(true);
        using (XmlWriter writer = XmlWriter.Create(output, settings))
          data.WriteTo(writer);
        output.Seek(0L, SeekOrigin.Begin);
        xmlDocument.Load(output);
        // local-name() matches elements in any namespace, but only the three listed spellings of
        // each name; for example, PassWord is not matched.
        foreach (XmlNode xmlNode in xmlDocument.SelectNodes("//*[local-name()='Password']"))
          xmlNode.InnerText = "*";
        foreach (XmlNode xmlNode in xmlDocument.SelectNodes("//*[local-name()='password']"))
          xmlNode.InnerText = "*";
        foreach (XmlNode xmlNode in xmlDocument.SelectNodes("//*[local-name()='PASSWORD']"))
          xmlNode.InnerText = "*";
        foreach (XmlNode xmlNode in xmlDocument.SelectNodes("//*[local-name()='Pin']"))
          xmlNode.InnerText = "*";
        foreach (XmlNode xmlNode in xmlDocument.SelectNodes("//*[local-name()='pin']"))
          xmlNode.InnerText = "*";
        foreach (XmlNode xmlNode in xmlDocument.SelectNodes("//*[local-name()='PIN']"))
          xmlNode.InnerText = "*";
        output.Seek(0L, SeekOrigin.Begin);
        // SetLength(0) clears the first serialization so that no trailing bytes of it remain after
        // the masked text is written.
        output.SetLength(0L);
        using (XmlWriter writer = XmlWriter.Create(output, settings))
          xmlDocument.WriteTo(writer);
        string text = "";
        output.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[output.Length];
        if (output.Length >= int.MaxValue)
        {
          text = "Neumím zalogovat dlouhý xml.";
        }
        else
        {
          output.Read(buffer, 0, (int) output.Length);
          text = Encoding.UTF8.GetString(buffer);
        }
        TraceHelper.WriteLine(holder, sign, message, text);
      }
    }

    public static void WriteXmlNoPassword(
      object holder,
      string sign,
      string message,
      UserXml userXml)
    {
      // UserXml.ToXml does the masking. A MemoryStream is not a StreamAdaptor, so the Stream
      // overload logs it as UTF-8 text.
      using (MemoryStream memoryStream = new MemoryStream())
      {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = false;
        settings.Encoding = new UTF8Encoding(true);
        using (XmlWriter w = XmlWriter.Create(memoryStream, settings))
          userXml.ToXml("UserXml", w);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        TraceHelper.WriteLine(holder, sign, message, memoryStream);
      }
    }

    public static void WriteToFile(object holder, string nadpis, string content)
    {
      if (!TraceHelper.Zapisovat())
        return;
      // Each call creates a new file named by a fresh GUID with a .log extension, relative to the
      // current directory. The heading goes on the first line and the content after it.
      File.WriteAllText($"{Guid.NewGuid().ToString()}.log", $"{nadpis}{Environment.NewLine}{content}");
    }
  }
}
