/*
 * Wraps communication failures as IResult values whose IsSuccessful is always false. Three classes
 * pass ToXml straight to the wrapped failure object, and XmlWebFailureFilled writes an already
 * built error document as it is. Only XmlWebFailure takes NeedFillFailMessage from its failure, so
 * only it can return true.
 */
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eRecept
{
    /// <summary>
    /// Obálka obecné chyby odeslání; vše předává zabalené chybě.
    /// </summary>
    [ComVisible(false)]
    public class XmlGeneralFailure : IResult
    {
        protected State State;
        protected GeneralFailure Failure;

        public XmlGeneralFailure(State state, GeneralFailure failure)
        {
            State = state;
            Failure = failure;
        }

        public bool IsSuccessful => false;

        /// <summary>
        /// Constant false, so this wrapper never asks for a fail message to be filled in.
        /// </summary>
        public bool NeedFillFailMessage => false;

        /// <summary>
        /// A null failure passed to the constructor surfaces here as a NullReferenceException, not
        /// at construction.
        /// </summary>
        public void ToXml(string elementName, XmlWriter w) => Failure.ToXml(elementName, w);
    }

    /// <summary>
    /// Obálka chyby při čtení odpovědi HTTP.
    /// </summary>
    [ComVisible(false)]
    public class XmlHttpFailure : IResult
    {
        protected State State;
        protected readonly HttpFailure Failure;

        public XmlHttpFailure(State state, HttpFailure failure)
        {
            State = state;
            Failure = failure;
        }

        public bool IsSuccessful => false;

        public bool NeedFillFailMessage => false;

        public void ToXml(string elementName, XmlWriter w) => Failure.ToXml(elementName, w);
    }

    /// <summary>
    /// Obálka webové chyby; NeedFillFailMessage přebírá od zabalené chyby.
    /// </summary>
    [ComVisible(false)]
    public class XmlWebFailure : IResult
    {
        protected State State;
        protected WebFailure Failure;

        public XmlWebFailure(State state, WebFailure failure)
        {
            State = state;
            Failure = failure;
        }

        public bool IsSuccessful => false;

        /// <summary>
        /// Unlike the other wrappers, this flag follows the wrapped WebFailure, so it can be true.
        /// </summary>
        public bool NeedFillFailMessage => Failure.NeedFillFailMessage;

        public void ToXml(string elementName, XmlWriter w) => Failure.ToXml(elementName, w);
    }

    /// <summary>
    /// Výsledek z hotového dokumentu chyby (s doplněným popisem); zapíše jeho kořen beze změny.
    /// </summary>
    [ComVisible(false)]
    internal class XmlWebFailureFilled : IResult
    {
        protected State State;
        protected XmlDocument XmlDocFailure;

        public XmlWebFailureFilled(State state, XmlDocument xmlDocFailure)
        {
            State = state;
            XmlDocFailure = xmlDocFailure;
        }

        public bool IsSuccessful => false;

        public bool NeedFillFailMessage => false;

        /// <summary>
        /// elementName is ignored: the document's root element is written under its own name, and a
        /// document without a root throws here.
        /// </summary>
        public void ToXml(string elementName, XmlWriter w) => XmlDocFailure.DocumentElement.WriteTo(w);
    }
}
