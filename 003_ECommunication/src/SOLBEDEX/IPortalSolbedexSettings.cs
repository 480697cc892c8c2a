/*
 * COM-visible contract for saving and loading the SOLBEDEX settings through a file, a COM IStream,
 * a .NET stream or an XML string, with direct access to the persistor.
 */
using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.XML;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication.SOLBEDEX
{
    [ComVisible(true)]
    [Guid("D41B7A36-9E2C-4F58-8A1D-5C7E3B9F2A60")]
    public interface IPortalSolbedexSettings
    {
        IXmlPersist GetPersistor();

        void SaveToFile(string filePath);
        void SaveToComStream(IStream stream);
        void SaveToStream(System.IO.Stream stream);
        string ToXml();

        void LoadFromFile(string filePath);
        void LoadFromComStream(IStream stream);
        void LoadFromStream(System.IO.Stream stream);
        void FromXml(string xml);
    }
}
