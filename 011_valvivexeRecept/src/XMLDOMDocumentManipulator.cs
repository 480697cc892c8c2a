/*
 * Wraps a COM object received as an IStream and checks whether it also supports the interface
 * whose GUID is held in IXMLDOMDocument_IID. If so, data can be handed to that object's load
 * method through late binding.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Reflection;

namespace valvivex.eRecept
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
      bool supported;
      try
      {
        // Any exception during the query makes the method return false. Once obtained, the
        // IUnknown pointer is released in every case.
        IntPtr objectIlUnknown = Marshal.GetIUnknownForObject(this.outputXmlObject);
        try
        {
          Guid riid = new Guid("2933BF81-7B36-11D2-B20E-00C04F983E60");
          IntPtr ppv;
          int hresult = Marshal.QueryInterface(objectIlUnknown, ref riid, out ppv);
          try
          {
            // A non-negative HRESULT means the QueryInterface call succeeded.
            supported = hresult >= 0;
          }
          finally
          {
            if (hresult == 1)
              Marshal.Release(ppv);
          }
        }
        finally
        {
          Marshal.Release(objectIlUnknown);
        }
      }
      catch
      {
        supported = false;
      }
      return supported;
    }

    public void SaveToXMLDOMDocument(byte[] data)
    {
      // load is invoked by name on the runtime type captured in the constructor, with the byte
      // array as its single argument. Errors from the call are not caught here.
      this.outputXmlObjectType.InvokeMember("load", BindingFlags.InvokeMethod, (Binder) null, (object) this.outputXmlObject, new object[1]
      {
        (object) data
      });
    }
  }
}
