/*
 * Wraps a COM object that arrives typed as IStream and checks whether it also exposes the DOM
 * document interface whose ID is held in the constant. If it does, XML bytes can be handed to it.
 * Call IsXMLDOMDocumentSupported before SaveToXMLDOMDocument, because the save step late-binds a
 * "load" method that only such an object has.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    internal class XMLDOMDocumentManipulator
    {
        #region Constants

        private const string IXMLDOMDocument_IID = "2933BF81-7B36-11D2-B20E-00C04F983E60";

        #endregion

        #region Private fields

        private IStream outputXmlObject;
        private Type outputXmlObjectType;

        #endregion Private fields

        #region Constructors

        public XMLDOMDocumentManipulator(IStream outputXmlObject)
        {
            this.outputXmlObject = outputXmlObject;
            // The runtime type is cached for the late-bound InvokeMember call in
            // SaveToXMLDOMDocument.
            outputXmlObjectType = outputXmlObject.GetType();
        }

        #endregion Constructors

        public bool IsXMLDOMDocumentSupported()
        {
            bool outputXmlObjectSupportsXMLDOMDocument;
            try
            {
                // Obtaining the IUnknown adds a reference, which the outer finally releases.
                IntPtr outputXmlObjectIUnknown = Marshal.GetIUnknownForObject(outputXmlObject);
                try
                {
                    Guid IXMLDOMDocument_GUID = new Guid(IXMLDOMDocument_IID);
                    IntPtr IXMLDOMDocument_INTERFACE;
                    // QueryInterface returns an HRESULT; non-negative values count as success.
                    int result = Marshal.QueryInterface(outputXmlObjectIUnknown, ref IXMLDOMDocument_GUID,
                        out IXMLDOMDocument_INTERFACE);
                    try
                    {
                        outputXmlObjectSupportsXMLDOMDocument = (result >= 0);
                    }
                    finally
                    {
                        // A successful query adds a reference to the returned interface, so it is
                        // released right away; only the yes/no answer is kept.
                        if (result == 0)
                        {
                            Marshal.Release(IXMLDOMDocument_INTERFACE);
                        }
                    }
                }
                finally
                {
                    if (!IntPtr.Zero.Equals(outputXmlObjectIUnknown))
                    {
                        Marshal.Release(outputXmlObjectIUnknown);
                    }
                }
            }
            catch
            {
                // Any failure, such as an object that is not a COM object, is reported as
                // unsupported rather than thrown.
                outputXmlObjectSupportsXMLDOMDocument = false;
            }

            return outputXmlObjectSupportsXMLDOMDocument;
        }

        #region SaveToXMLDOMDocument

        public void SaveToXMLDOMDocument(byte[] data)
        {
            // The byte array is passed as the single argument of the COM object's "load" method.
            outputXmlObjectType.InvokeMember("load", BindingFlags.InvokeMethod, null, outputXmlObject,
                new object[] {data});
        }

        #endregion
    }
}
