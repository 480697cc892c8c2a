/*
 * Exposes a set of SuklApi operations to COM and .NET callers. Each operation comes in three
 * overloads that differ only in how the XML travels: COM IStream, plain strings with an out
 * result, and System.IO.Stream. All three forward the same SuklApi value and arguments to the
 * sender's inner ZavolejSuklFunkcion, so the class holds no logic or state beyond the sender
 * reference. Adding an operation means adding its triple of overloads and choosing its SuklApi
 * value.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace valvivex.eRecept
{
  /// <summary>
  /// The fixed Guid is the class identity registered for COM. AutoDual publishes a class interface
  /// whose layout follows the public members, so changing the Guid or reordering, renaming or
  /// removing public methods breaks early-bound COM clients built against the old layout.
  /// </summary>
  [ComVisible(true)]
  [Guid("4E7410A4-8D3D-45F0-8DBD-4CC337884A9D")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class EOckovaniCom
  {
    /// <summary>
    /// Set once in the constructor and reached through its inner member on every call, so a null
    /// sender only fails on the first call, with a NullReferenceException.
    /// </summary>
    private readonly EReceptSender sender;

    /// <summary>
    /// Because there is no parameterless constructor, COM cannot create this class on its own; an
    /// instance must be built in .NET code with a sender and then handed to the COM client.
    /// </summary>
    public EOckovaniCom(EReceptSender sender)
    {
      this.sender = sender;
    }

    #region AppPing

    /// <summary>
    /// The caller supplies all three streams, including returnXml, which is passed in rather than
    /// returned, so the result comes back through a stream the caller already holds.
    /// </summary>
    [ComVisible(true)]
    public void AppPing(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingCUzO, xmlTam, userXml, returnXml);
    }

    /// <summary>
    /// String form for COM clients that cannot supply an IStream; the out parameter is assigned
    /// only if the call returns without throwing.
    /// </summary>
    [ComVisible(true)]
    public void AppPingStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingCUzO, xmlTam, userXml, out returnXml);
    }

    /// <summary>
    /// This .NET Stream overload has no ComVisible attribute, so the class-level setting applies to
    /// it, unlike the stream overloads in the Ockování region, which are hidden from COM.
    /// </summary>
    public void AppPing(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingCUzO, xmlTam, userXml, returnXml);
    }

    #endregion AppPing

    #region AppPingZEP

    /// <summary>
    /// Only the SuklApi value sets this group apart from AppPing, so all three overloads must keep
    /// naming the same value.
    /// </summary>
    [ComVisible(true)]
    public void AppPingZEP(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCUzO, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void AppPingZEPStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCUzO, xmlTam, userXml, out returnXml);
    }

    public void AppPingZEP(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCUzO, xmlTam, userXml, returnXml);
    }

    #endregion AppPingZEP

    #region GetAppInfo

    [ComVisible(true)]
    public void GetAppInfo(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.GetAppInfoCUzO, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void GetAppInfoStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.GetAppInfoCUzO, xmlTam, userXml, out returnXml);
    }

    public void GetAppInfo(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.GetAppInfoCUzO, xmlTam, userXml, returnXml);
    }

    #endregion GetAppInfo

    #region Ockování

    /// <summary>
    /// The ComVisible(false) stream overloads here keep COM clients on the IStream and string
    /// forms; removing the attribute would add them to the AutoDual interface and change its
    /// layout.
    /// </summary>
    [ComVisible(true)]
    public void PripravitZaznam(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.PripravitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void PripravitZaznamStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.PripravitZaznamOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void PripravitZaznam(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.PripravitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    /// <summary>
    /// Method names in this region drop the Ockovani suffix of their SuklApi values, so search by
    /// the SuklApi value when tracing an operation.
    /// </summary>
    [ComVisible(true)]
    public void ZalozitZaznam(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void ZalozitZaznamStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitZaznamOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void ZalozitZaznam(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    /// <summary>
    /// If one overload pointed at a different value, COM and .NET callers would run different
    /// operations under one name.
    /// </summary>
    [ComVisible(true)]
    public void ZmenitZaznam(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void ZmenitZaznamStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitZaznamOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void ZmenitZaznam(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void ZrusitZaznam(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void ZrusitZaznamStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitZaznamOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void ZrusitZaznam(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitZaznamOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void NacistZaznam(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.NacistZaznamOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void NacistZaznamStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.NacistZaznamOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void NacistZaznam(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.NacistZaznamOckovani, xmlTam, userXml, returnXml);
    }

    /// <summary>
    /// Here the method name matches its SuklApi value exactly, unlike most others in the region.
    /// </summary>
    [ComVisible(true)]
    public void NacistVypisProvedenehoOckovani(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.NacistVypisProvedenehoOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void NacistVypisProvedenehoOckovaniStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.NacistVypisProvedenehoOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void NacistVypisProvedenehoOckovani(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.NacistVypisProvedenehoOckovani, xmlTam, userXml, returnXml);
    }

    /// <summary>
    /// Selects StahnouCertifikatOckovani; the COM-facing name and the SuklApi member differ, so
    /// each must be renamed separately.
    /// </summary>
    [ComVisible(true)]
    public void StahnoutCertifikatPDF(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.StahnouCertifikatOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void StahnoutCertifikatPDFStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.StahnouCertifikatOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void StahnoutCertifikatPDF(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.StahnouCertifikatOckovani, xmlTam, userXml, returnXml);
    }

    /// <summary>
    /// Likewise, the PDF suffix exists only in the COM name; the selected value is
    /// StahnoutVypisProvedenehoOckovani.
    /// </summary>
    [ComVisible(true)]
    public void StahnoutVypisPDF(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutVypisProvedenehoOckovani, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void StahnoutVypisPDFStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutVypisProvedenehoOckovani, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void StahnoutVypisPDF(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutVypisProvedenehoOckovani, xmlTam, userXml, returnXml);
    }

    /// <summary>
    /// CiselnikSarzi closes the region with the same triple. Because of AutoDual, a new operation
    /// added after the existing members keeps the earlier dispatch slots in place.
    /// </summary>
    [ComVisible(true)]
    public void CiselnikSarzi(IStream xmlTam, IStream userXml, IStream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.CiselnikSarzi, xmlTam, userXml, returnXml);
    }

    [ComVisible(true)]
    public void CiselnikSarziStr(string xmlTam, string userXml, out string returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.CiselnikSarzi, xmlTam, userXml, out returnXml);
    }

    [ComVisible(false)]
    public void CiselnikSarzi(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml)
    {
      sender.inner.ZavolejSuklFunkcion(SuklApi.CiselnikSarzi, xmlTam, userXml, returnXml);
    }


    #endregion Ockování
  }
}
