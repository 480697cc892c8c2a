/*
 * Declares COM-visible settings tied to one code string, with an XML persistor and batch-export
 * settings.
 */
using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.XML;
using ECommunication.BatchExport;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("3E0F1A52-7C6B-4C1E-9B0D-2D4E7A61C9F1")]
    public interface ISpecificSettings
    {
        string HicCode { get; }
        IXmlPersist GetPersistor();
        IBatchExportSettings BatchExportSettings { get; }
    }
}
