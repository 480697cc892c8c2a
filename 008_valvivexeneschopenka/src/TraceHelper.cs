using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

namespace valvivex.eneschopenka
{

    /// <summary>
    /// Pomocná třída pro logování využívající Trace.
    /// </summary>
    public static class TraceHelper
    {
        /// <summary>
        /// Předává informaci zda je vůbec nějaký důvod zapisovat do logu.
        /// </summary>
        public static bool Zapisovat()
        {
            // Tracing is on if any of the four switches is on. They are separate switches because
            // the names differ only in letter case.
            return (ssIntf1.Enabled || ssIntf2.Enabled || ssIntf3.Enabled || ssIntf4.Enabled);
        }




        /// <summary>
        /// Zalogování informací ve standardním formátu.
        /// </summary>
        /// <param name="holder">Zdroj hlášení</param>
        /// <param name="sign">podpis / klíčové slovo / prefix, podle kterého lze rychle vyhledávat</param>
        /// <param name="message">Hlášení, co nastalo</param>
        public static void WriteLine(object holder, string sign, string message)
        {
            WriteLine(holder, sign, message, "");
        }

        /// <summary>
        /// Zalogování informací ve standardním formátu.
        /// </summary>
        /// <param name="holder">Zdroj hlášení</param>
        /// <param name="sign">podpis / klíčové slovo / prefix, podle kterého lze rychle vyhledávat</param>
        /// <param name="message">Hlášení, co nastalo</param>
        /// <param name="data">doplňující informace složená ze dvou a více informací (úvodní signatura \"s:\", konečná signatura \"e:\")</param>
        public static void WriteLine(object holder, string sign, string message, string data)
        {
            // Nothing is built when all switches are off, so callers may call this often at no
            // cost.
            if (Zapisovat())
            {
                StringBuilder r = new StringBuilder();
                // The line has the form [epn]|type|time|sign+message|data. The sign is joined to
                // the message with no separator, and data with its separator is left out when
                // empty.
                r.Append("[epn]");
                r.Append("|");
                // "???" stands in for the source when holder is null.
                string t = "???";
                if (holder != null)
                {
                    t = holder.GetType().ToString();
                }

                if (t.StartsWith("valvivex.eneschopenka."))
                {
                    t = t.Substring(17);
                }
                r.Append(t);
                r.Append("|");
                // The "s" format is sortable, for example 2024-01-31T14:05:09, in local time.
                r.Append(DateTime.Now.ToString("s"));
                r.Append("|");
                r.Append(sign);
                r.Append(message);
                if (!String.IsNullOrEmpty(data))
                {
                    r.Append("|");
                    r.Append(data);
                }
                Trace.WriteLine(r.ToString());
            }
        }

        /// <summary>
        /// Zalogování interní chyby ve standardním formátu.
        /// </summary>
        /// <param name="holder">Zdroj hlášení</param>
        /// <param name="sign">podpis / klíčové slovo / prefix, podle kterého lze rychle vyhledávat</param>
        /// <param name="message">Hlášení, co nastalo</param>
        /// <param name="e">výjimka pro zachycení informací</param>
        public static void WriteLine(object holder, string sign, string message, Exception e)
        {
            // A null exception still produces a line, with a fixed note as the extra data.
            if (e == null)
            {
                WriteLine(holder, sign, message, "Není předána exception");
                return;
            }
            StringBuilder r = new StringBuilder();
            r.Append(e.GetType().ToString());
            r.Append("|");
            r.Append(e.Message);
            r.Append("|");
            if (e.StackTrace != null)
            {
                r.Append(e.StackTrace.Trim());
            }
            WriteLine(holder, sign, message, r.ToString());
            // Inner exceptions are logged recursively, one line each, with "|InnerException" added
            // to the message once per level. Two levels down, for example, the message ends in
            // "|InnerException|InnerException".
            if (e.InnerException != null)
            {
                WriteLine(holder, sign, message + "|InnerException", e.InnerException);
            }
        }

        /// <summary>
        /// Zalogování informací ve standardním formátu.
        /// </summary>
        /// <param name="holder">Zdroj hlášení</param>
        /// <param name="sign">podpis / klíčové slovo / prefix, podle kterého lze rychle vyhledávat</param>
        /// <param name="message">Hlášení, co nastalo</param>
        /// <param name="data">data, pro zalogování</param>
        public static void WriteLine(object holder, string sign, string message, Stream data)
        {
            if (Zapisovat())
            {
                string tmp = "";

                // The stream is rewound before reading, so the whole content is logged whatever
                // the caller's position was.
                data.Seek(0, SeekOrigin.Begin);
                byte[] bytes = new byte[data.Length];
                if (data.Length >= int.MaxValue)
                {
                    tmp = "Neumím zalogovat dlouhý stream.";
                }
                else
                {
                    data.Read(bytes, 0, (int)data.Length);
                    tmp = System.Text.Encoding.UTF8.GetString(bytes);
                }
                // The position is reset to the start afterwards, so the caller can read the stream
                // again from the beginning.
                data.Seek(0, SeekOrigin.Begin);
                WriteLine(holder, sign, message, tmp);
            }
        }




        /// <summary>
        /// Zalogování informací ve standardním formátu - XML dokument se skrytými hesly.
        /// </summary>
        /// <param name="holder">Zdroj hlášení</param>
        /// <param name="sign">podpis / klíčové slovo / prefix, podle kterého lze rychle vyhledávat</param>
        /// <param name="message">Hlášení, co nastalo</param>
        /// <param name="data">xml pro zapsání</param>
        public static void WriteXmlNoPassword(object holder, string sign, string message, XmlDocument data)
        {
            if (Zapisovat()){

                // The XML is written out and loaded into a new document, so the masking changes
                // only this copy and never the caller's document.
                XmlDocument data2 = new XmlDocument();

                using (MemoryStream stream2 = new MemoryStream())
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = false;
                    settings.Encoding = new System.Text.UTF8Encoding(true);
                    using (XmlWriter writer = XmlWriter.Create(stream2, settings))
                    {
                        data.WriteTo(writer);
                    }


                    stream2.Seek(0, SeekOrigin.Begin);
                    data2.Load(stream2);

                    // Only elements named exactly Password, password or PASSWORD are masked,
                    // wherever they sit in the tree. Other spellings and attributes keep their
                    // values.
                    foreach (XmlNode node1 in data2.SelectNodes("//Password"))
                    {
                        node1.InnerText = "*";
                    }
                    foreach (XmlNode node1 in data2.SelectNodes("//password"))
                    {
                        node1.InnerText = "*";
                    }
                    foreach (XmlNode node1 in data2.SelectNodes("//PASSWORD"))
                    {
                        node1.InnerText = "*";
                    }
                    stream2.Seek(0, SeekOrigin.Begin);
                    // The stream is emptied before the masked copy is written, so the old unmasked
                    // bytes cannot remain behind a shorter new text.
                    stream2.SetLength(0);
                    using (XmlWriter writer = XmlWriter.Create(stream2, settings))
                    {
                        data2.WriteTo(writer);
                    }


                    // The masked document is read back from the start; the length check keeps the
                    // cast to int within range, and anything longer is replaced by a short notice
                    // instead of its content.
                    string tmp = "";

                    stream2.Seek(0, SeekOrigin.Begin);
                    byte[] bytes = new byte[stream2.Length];
                    if (stream2.Length >= int.MaxValue)
                    {
                        tmp = "Neumím zalogovat dlouhý xml.";
                    }
                    else
                    {
                        stream2.Read(bytes, 0, (int)stream2.Length);
                        tmp = System.Text.Encoding.UTF8.GetString(bytes);
                    }

                    WriteLine(holder, sign, message, tmp);
                }
            }
        }


        /// <summary>
        /// Zapsání hodnoty do souboru.
        /// </summary>
        public static void WriteToFile(object holder, string nadpis, string content)
        {
            if (Zapisovat())
            {
                // Every call writes a new file named by a fresh GUID in the current directory, so
                // earlier dumps are never overwritten.
                File.WriteAllText(Guid.NewGuid().ToString() + ".log", nadpis + System.Environment.NewLine + content);
            }
        }

        /// <summary>
        /// Výrazy zapínání debugovací konzole
        /// </summary>
        private static BooleanSwitch ssIntf1 = new BooleanSwitch("eNeschopenka", "Protokoluje eNeschopenka", "0");
        private static BooleanSwitch ssIntf2 = new BooleanSwitch("eneschopenka", "Protokoluje eNeschopenka", "0");
        private static BooleanSwitch ssIntf3 = new BooleanSwitch("epn", "Protokoluje eNeschopenka", "0");
        private static BooleanSwitch ssIntf4 = new BooleanSwitch("ePN", "Protokoluje eNeschopenka", "0");





    }
}
