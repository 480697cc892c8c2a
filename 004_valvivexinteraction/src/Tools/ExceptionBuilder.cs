/*
 * Turns one exception into an XML result document and hands it to the host as text or through an
 * IStream. Build must run first: before it, ToString returns null and ToIStream passes empty data
 * on.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Linq;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Dokument o výjimce pro hostitele: &lt;Result&gt;&lt;exception/&gt;&lt;message/&gt;&lt;data/&gt;&lt;/Result&gt;,
    /// stejný tvar jako chybový výstup HighestInteractionService.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExceptionBuilder : IDisposable
    {
        private readonly Exception exception;
        private Xml xml;

        public ExceptionBuilder(Exception exception)
        {
            this.exception = exception;
        }

        public void Build()
        {
            // A null exception still yields all three elements, each empty, because the
            // null-conditional calls give null content.
            xml = new Xml(new XElement("Result",
                new XElement("exception", exception?.GetType().FullName),
                new XElement("message", exception?.Message),
                new XElement("data", exception?.ToString())
                ).ToString());
        }

        public void ToIStream(IStream xmlOutput)
        {
            StreamConventor.StringToIStream(xmlOutput, ToString());
        }

        public override string ToString() => xml?.ToString();

        public void Dispose()
        {
            xml?.Dispose();
        }
    }
}
