/*
 * Reads a module's name and version from an XML element supplied at construction, re-running the
 * XPath on every property access rather than caching the values. Each property looks only at the
 * text node of the first matching child.
 */
#region " Using "

using System;
using System.Diagnostics;
using System.Xml;
using valvivex.eMessageLib;

#endregion

namespace raldezo
{
    /// <summary>
    ///     Serializovana reprezentace IInitModule
    /// </summary>
    internal class ModuleWrapper : IInitModule
    {
        /// <summary>
        ///     predem serializovany modul
        /// </summary>
        private readonly XmlElement xmlElement;

        /// <summary>
        ///     inicializuje <see cref="xmlElement" />
        /// </summary>
        /// <param name="moduleElement">element(modul) v InitializeDoc</param>
        public ModuleWrapper(XmlElement moduleElement)
        {
            // Not null-checked; a null element makes both getters throw.
            xmlElement = moduleElement;
        }

        /// <summary>
        ///     Logicke jmeno modulu <see cref="IInitModule.ModuleName" />
        /// </summary>
        public string ModuleName
        {
            get
            {
                // An element without a ModuleName child, or with an empty one that has no text
                // node, yields null instead of throwing.
                XmlNode node = xmlElement.SelectSingleNode("ModuleName/text()");
                if (node == null)
                {
                    return null;
                }

                return node.Value.Trim();
            }
        }

        /// <summary>
        ///     Verze modulu <see cref="IInitModule.Version" />
        /// </summary>
        public int Version
        {
            get
            {
                XmlNode node = xmlElement.SelectSingleNode("Version/text()");
                string versionText = node != null ? node.Value.Trim() : null;
                int version;

                // Missing, empty or non-integer text, e.g. "1.2" or "abc", is traced and replaced
                // by 1, so callers never see a parse failure here.
                if (!int.TryParse(versionText, out version))
                {
                    Trace.WriteLine(string.Format("Module-version je ve špatném formátu: {0}|{1}", versionText, xmlElement.OuterXml));

                    version = 1;
                }

                return version;
            }
        }
    }
}
