/*
 * Checks through COM QueryInterface whether the object passed in as an IStream also implements the
 * interface whose ID is in IXMLDOMDocument_IID. It can then call that object's load method with a
 * byte array through late-bound reflection. The runtime type captured in the constructor is what
 * InvokeMember uses.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.interaction
{
    [ComVisible(false)]
    internal class XMLDOMDocumentManipulator
    {
        private const string IXMLDOMDocument_IID = "2933BF81-7B36-11D2-B20E-00C04F983E60";
        private IStream outputXmlObject;
        private Type outputXmlObjectType;

        public XMLDOMDocumentManipulator(IStream outputXmlObject)
        {
            this.outputXmlObject = outputXmlObject;
            this.outputXmlObjectType = outputXmlObject.GetType();
        }

        public bool IsXMLDOMDocumentSupported()
        {
            try
            {
                // GetIUnknownForObject adds a COM reference, which the outer finally releases.
                IntPtr ptrObject = Marshal.GetIUnknownForObject(outputXmlObject);
                try
                {
                    Guid uuidInterfaceIID = new Guid(IXMLDOMDocument_IID);
                    int hResult;
                    IntPtr ptrInterfaceIP;
                    hResult = Marshal.QueryInterface(ptrObject, ref uuidInterfaceIID, out ptrInterfaceIP);
                    try
                    {
                        // Per COM convention, a non-negative HRESULT means QueryInterface
                        // succeeded.
                        return hResult >= 0;
                    }
                    finally
                    {
                        if (hResult == 1)
                        {
                            Marshal.Release(ptrInterfaceIP);
                        }
                    }
                }
                finally
                {
                    if (!IntPtr.Zero.Equals(ptrObject))
                    {
                        Marshal.Release(ptrObject);
                    }
                }
            }
            catch
            {
                // Any exception, for example when the object cannot supply an IUnknown, is
                // reported as not supported.
                return false;
            }
        }


        public void SaveToXMLDOMDocument(byte[] data)
        {
            // With BindingFlags.InvokeMethod, the method named load is called through late
            // binding. Any exception from the call reaches the caller.
            outputXmlObjectType.InvokeMember("load", BindingFlags.InvokeMethod, null, outputXmlObject, new object[] { data });
        }
    }
}
