/*
 * Forwards each call unchanged to sender.inner.ZavolejSuklFunkcion together with one SuklApi
 * value. It validates nothing, catches nothing and keeps no state beyond the stored sender. The
 * overloads of an operation pass xmlTam, userXml and returnXml in the same order and differ only
 * in how the XML travels. Most operations map to the SuklApi member of the same name; AppPing,
 * AppPingZEP and GetAppInfo map to members ending in CUeP.
 */
using System.Runtime.InteropServices;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace valvivex.eRecept
{
  /// <summary>
  /// COM entry point for the e-voucher calls (CÚEP and the e-voucher API), in the three forms of
  /// EOckovaniCom: IStream for COM, Str with the result in an out parameter, Stream for .NET.
  /// </summary>
  [ComVisible(true)]
  [Guid("7C2E5B1A-3F64-4D8B-9A1E-2B6F0C4D8E51")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class EPoukazCom
  {
    private readonly EReceptSender sender;

    /// <summary>
    /// COM creates a class only through a public parameterless constructor, which this class lacks,
    /// so COM clients receive an instance built in .NET instead of creating one. sender is stored
    /// without a check; if it is null, every call throws NullReferenceException when it reads
    /// sender.inner.
    /// </summary>
    public EPoukazCom(EReceptSender sender)
    {
      this.sender = sender;
    }

    /// <summary>
    /// Maps to SuklApi.AppPingCUeP. In the IStream form the callee writes the reply into the
    /// returnXml stream the caller supplies; the method itself returns nothing.
    /// </summary>
    [ComVisible(true)]
    public void AppPing(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingCUeP, xmlTam, userXml, returnXml);

    /// <summary>
    /// The reply comes back in the out string, so a COM client needs no stream object. The separate
    /// Str name matters because COM interfaces cannot overload by parameter type.
    /// </summary>
    [ComVisible(true)]
    public void AppPingStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingCUeP, xmlTam, userXml, out returnXml);

    /// <summary>
    /// Hidden from COM because System.IO.Stream has no COM form. It serves .NET callers with the
    /// same SuklApi value as the two visible forms.
    /// </summary>
    [ComVisible(false)]
    public void AppPing(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingCUeP, xmlTam, userXml, returnXml);

    /// <summary>
    /// Maps to SuklApi.AppPingZEPCUeP, not to the value used by AppPing. All three overloads must
    /// use the same value, or COM and .NET callers would reach different functions.
    /// </summary>
    [ComVisible(true)]
    public void AppPingZEP(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCUeP, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void AppPingZEPStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCUeP, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void AppPingZEP(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCUeP, xmlTam, userXml, returnXml);

    /// <summary>
    /// Maps to SuklApi.GetAppInfoCUeP. Every operation below maps to the SuklApi member that has
    /// its own name.
    /// </summary>
    [ComVisible(true)]
    public void GetAppInfo(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.GetAppInfoCUeP, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void GetAppInfoStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.GetAppInfoCUeP, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void GetAppInfo(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.GetAppInfoCUeP, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZalozitPoukaz. Exceptions from the call pass straight through, and a COM
    /// caller receives them as a failed HRESULT rather than a .NET exception.
    /// </summary>
    [ComVisible(true)]
    public void ZalozitPoukaz(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitPoukaz, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZalozitPoukazStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitPoukaz, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZalozitPoukaz(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitPoukaz, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZmenitPoukaz with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void ZmenitPoukaz(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitPoukaz, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZmenitPoukazStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitPoukaz, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZmenitPoukaz(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitPoukaz, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZrusitPoukaz. AutoDual lays out the class interface from the public
    /// COM-visible members in declaration order, so inserting or reordering members here changes
    /// the layout that early-bound COM clients were built against.
    /// </summary>
    [ComVisible(true)]
    public void ZrusitPoukaz(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitPoukaz, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZrusitPoukazStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitPoukaz, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZrusitPoukaz(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitPoukaz, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.NacistInformaceOZrusenemPoukazu. The Guid attribute on the class fixes
    /// the class ID that registered COM clients look up, so it must not change.
    /// </summary>
    [ComVisible(true)]
    public void NacistInformaceOZrusenemPoukazu(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistInformaceOZrusenemPoukazu, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void NacistInformaceOZrusenemPoukazuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistInformaceOZrusenemPoukazu, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void NacistInformaceOZrusenemPoukazu(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistInformaceOZrusenemPoukazu, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.NacistPoukaz with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void NacistPoukaz(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistPoukaz, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void NacistPoukazStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistPoukaz, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void NacistPoukaz(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistPoukaz, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.StahnoutPruvodku with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void StahnoutPruvodku(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutPruvodku, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void StahnoutPruvodkuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutPruvodku, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void StahnoutPruvodku(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutPruvodku, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.NacistInformaceOZrusenemVydeji, a separate value from the
    /// NacistInformaceOZrusenemPoukazu one above.
    /// </summary>
    [ComVisible(true)]
    public void NacistInformaceOZrusenemVydeji(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistInformaceOZrusenemVydeji, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void NacistInformaceOZrusenemVydejiStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistInformaceOZrusenemVydeji, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void NacistInformaceOZrusenemVydeji(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistInformaceOZrusenemVydeji, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.NacistVydej with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void NacistVydej(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistVydej, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void NacistVydejStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistVydej, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void NacistVydej(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistVydej, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.PripojitPrilohu. Adding an operation means adding all three overloads
    /// with one SuklApi value and the same ComVisible pattern: true for the IStream and Str forms,
    /// false for the System.IO.Stream form.
    /// </summary>
    [ComVisible(true)]
    public void PripojitPrilohu(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PripojitPrilohu, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void PripojitPrilohuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PripojitPrilohu, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void PripojitPrilohu(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PripojitPrilohu, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZrusitPrilohu with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void ZrusitPrilohu(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitPrilohu, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZrusitPrilohuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitPrilohu, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZrusitPrilohu(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitPrilohu, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.NacistPrilohu with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void NacistPrilohu(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistPrilohu, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void NacistPrilohuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistPrilohu, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void NacistPrilohu(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.NacistPrilohu, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.SeznamPriloh with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void SeznamPriloh(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPriloh, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void SeznamPrilohStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPriloh, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void SeznamPriloh(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPriloh, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.SeznamPoukazuZmena. Neither xmlTam nor userXml is checked here, so empty
    /// or null input reaches the callee as is.
    /// </summary>
    [ComVisible(true)]
    public void SeznamPoukazuZmena(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPoukazuZmena, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void SeznamPoukazuZmenaStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPoukazuZmena, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void SeznamPoukazuZmena(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPoukazuZmena, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.PripravitVydeje with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void PripravitVydeje(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PripravitVydeje, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void PripravitVydejeStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PripravitVydeje, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void PripravitVydeje(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PripravitVydeje, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.StahnoutVydeje with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void StahnoutVydeje(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutVydeje, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void StahnoutVydejeStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutVydeje, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void StahnoutVydeje(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.StahnoutVydeje, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.PrevzitVydeje with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void PrevzitVydeje(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PrevzitVydeje, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void PrevzitVydejeStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PrevzitVydeje, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void PrevzitVydeje(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.PrevzitVydeje, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ProvestSchvaleni with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void ProvestSchvaleni(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ProvestSchvaleni, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ProvestSchvaleniStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ProvestSchvaleni, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ProvestSchvaleni(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ProvestSchvaleni, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZalozitVydej with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void ZalozitVydej(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitVydej, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZalozitVydejStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitVydej, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZalozitVydej(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZalozitVydej, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZmenitVydej with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void ZmenitVydej(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitVydej, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZmenitVydejStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitVydej, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZmenitVydej(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitVydej, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZrusitVydej with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void ZrusitVydej(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitVydej, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZrusitVydejStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitVydej, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZrusitVydej(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZrusitVydej, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZmenitStavPoukazu, a separate value from ZmenitPoukaz and
    /// ZmenitUdajePoukazu.
    /// </summary>
    [ComVisible(true)]
    public void ZmenitStavPoukazu(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitStavPoukazu, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZmenitStavPoukazuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitStavPoukazu, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZmenitStavPoukazu(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitStavPoukazu, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.ZmenitUdajePoukazu with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void ZmenitUdajePoukazu(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitUdajePoukazu, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void ZmenitUdajePoukazuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitUdajePoukazu, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void ZmenitUdajePoukazu(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.ZmenitUdajePoukazu, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.SeznamPredpisuDleDokladu with the caller's streams.
    /// </summary>
    [ComVisible(true)]
    public void SeznamPredpisuDleDokladu(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPredpisuDleDokladu, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void SeznamPredpisuDleDokladuStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPredpisuDleDokladu, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void SeznamPredpisuDleDokladu(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.SeznamPredpisuDleDokladu, xmlTam, userXml, returnXml);

    /// <summary>
    /// Forwards to SuklApi.GetOsoby. Like every other operation, its System.IO.Stream overload
    /// below is hidden from COM.
    /// </summary>
    [ComVisible(true)]
    public void GetOsoby(IStream xmlTam, IStream userXml, IStream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.GetOsoby, xmlTam, userXml, returnXml);

    [ComVisible(true)]
    public void GetOsobyStr(string xmlTam, string userXml, out string returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.GetOsoby, xmlTam, userXml, out returnXml);

    [ComVisible(false)]
    public void GetOsoby(System.IO.Stream xmlTam, System.IO.Stream userXml, System.IO.Stream returnXml) => sender.inner.ZavolejSuklFunkcion(SuklApi.GetOsoby, xmlTam, userXml, returnXml);
  }
}
