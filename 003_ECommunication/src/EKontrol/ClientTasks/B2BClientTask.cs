/*
 * Defines client-side requests for several B2B queries, driven by the batch runner through
 * CreateServerTask before execution and SetResult afterwards. Each constructor validates its
 * inputs, and CreateServerTask builds the web-reference request object from them. SetResult copies
 * the server task's Error and response. For the kinds that carry AISData, it then compares the
 * local AIS section with the matching part of the response through Comparer.Compare and stores the
 * result in Differences, or null when either side is missing. SuccessfulResponseIsPresent tells a
 * usable response apart from one that is missing or has a non-OK status.
 */
using System;
using System.Linq;

using ECommunication.EKontrol.AIS;
using ECommunicationServer;
using ECommunicationServer.Tasks;

namespace ECommunication.EKontrol.ClientTasks
{
    public abstract class B2BClientTask
    {
        internal abstract Boolean SuccessfulResponseIsPresent { get; }

        internal abstract B2BTask CreateServerTask();

        /// <summary>
        /// Receives the server task that this instance's CreateServerTask produced; each subclass
        /// casts it directly, so any other type throws InvalidCastException.
        /// </summary>
        internal abstract void SetResult(B2BTask serverTask);
        /// <summary>
        /// Filled from the server task in SetResult; the batch runner skips tasks whose Error is
        /// non-null.
        /// </summary>
        public Exception Error { get; internal set; }
        public Difference[] Differences { get; internal set; }
    }

    public class InfoRegPojKeKapitaciB2BClientTask : B2BClientTask
    {
        public string CisloPojistence { get; private set; }
        public string CeleJmenoPojistence { get; set; }
        public DateTime KDatu { get; private set; }
        public kapitaceAIS AISData { get; set; }
        public ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse B2BData { get; internal set; }
        public InfoRegPojKeKapitaciB2BClientTask(String cisloPojistence, DateTime kDatu)
        {
            // An empty string is rejected with ArgumentNullException just like null.
            if (String.IsNullOrEmpty(cisloPojistence))
                throw new ArgumentNullException("cisloPojistence");
            // kDatu must lie after the OLE Automation base date given by FromOADate(0), so
            // default(DateTime) is rejected.
            if (kDatu <= DateTime.FromOADate(0))
                throw new ArgumentOutOfRangeException("kDatu",
                    String.Format("Value kDatu '{0}' is out of range.", kDatu));

            CisloPojistence = cisloPojistence;
            KDatu = kDatu;
        }

        internal override ECommunicationServer.Tasks.B2BTask CreateServerTask()
        {
            // kDatuSpecified must be true for XmlSerializer to emit the value-typed kDatu field;
            // otherwise the date would be left out of the request.
            return new InfoRegPojKeKapitaciB2BTask(
                new ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistrace()
                {
                    cisloPojistence = this.CisloPojistence,
                    kDatu = this.KDatu,
                    kDatuSpecified = true,
                }
            );
        }

        internal override void SetResult(ECommunicationServer.Tasks.B2BTask serverTask)
        {
            if (serverTask == null)
                throw new ArgumentNullException("serverTask");

            InfoRegPojKeKapitaciB2BTask task = (InfoRegPojKeKapitaciB2BTask) serverTask;
            Error = task.Error;
            if (task.Response != null)
                B2BData = task.Response;
            else
                B2BData = null;
            // Compared only when AIS data was supplied and the response has a kapitace section;
            // otherwise Differences is reset so a previous run's result does not remain.
            if (AISData != null && B2BData != null && B2BData.kapitace != null)
            {
                Differences = Comparer.Compare(AISData, B2BData.kapitace);
            }
            else
            {
                Differences = null;
            }
        }

        internal override Boolean SuccessfulResponseIsPresent
        {
            get
            {
                // Usable only when the status equals OK and the kapitace section is present.
                return B2BData != null &&
                       B2BData.stavVyrizeniPozadavku == ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.StavVyrizeniPozadavkuTyp.OK &&
                       B2BData.kapitace != null;
            }
        }
    }

    public class RegistracePojistencePZSB2BClientTask : B2BClientTask
    {
        /// <summary>
        /// Resolved once in the constructor, so an unsupported odbornost code fails at construction
        /// rather than when the request is sent.
        /// </summary>
        ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTypKodOdbornosti _odb;

        public string CisloPojistence { get; private set; }
        public string CeleJmenoPojistence { get; set; }
        public string AktualniICZ { get; set; }
        public bool UpozornitNaRozdielneICP { get; set; }
        public DateTime KDatu { get; private set; }
        public String Odbornost { get; private set; }
        public ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceResponse PortalResponse { get; internal set; }
        public registracePZSAIS AISData { get; set; }
        public ECommunicationServer.Services.RegistracePojistenceWebReference.polozkaOdbornostiTyp B2BData { get; internal set; }
        public RegistracePojistencePZSB2BDifferenceResolver DifferenceResolver { get; set; }
        public RegistracePojistencePZSB2BClientTask(String cisloPojistence, DateTime kDatu, String odbornost)
        {
            if (String.IsNullOrEmpty(cisloPojistence))
                throw new ArgumentNullException("cisloPojistence");
            if (kDatu <= DateTime.FromOADate(0))
                throw new ArgumentOutOfRangeException("kDatu", String.Format("Value kDatu '{0}' is out of range.", kDatu));
            if (String.IsNullOrEmpty(odbornost))
                throw new ArgumentNullException("odbornost");

            CisloPojistence = cisloPojistence;
            KDatu = kDatu;
            _odb = OdbFromString(odbornost);
            Odbornost = odbornost;
        }

        internal override ECommunicationServer.Tasks.B2BTask CreateServerTask()
        {
            var reg = new ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTyp();
            reg.cisloPojistence = CisloPojistence;
            reg.kDatu = KDatu;
            reg.kDatuSpecified = true;
            // The request always asks for exactly one odbornost, the one given to the constructor.
            reg.seznamOdbornosti = new ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTypKodOdbornosti[]{ _odb };
            return new RegistracePojistencePZSB2BTask(reg);
        }

        internal override void SetResult(B2BTask serverTask)
        {
            if (serverTask == null)
                throw new ArgumentNullException("serverTask");

            RegistracePojistencePZSB2BTask task = (RegistracePojistencePZSB2BTask) serverTask;
            Error = task.Error;
            PortalResponse = task.Response;
            // The response list may hold several entries; the first one whose odbornost.kod equals
            // the requested string is used, and the null-conditional chain yields null if the
            // response, the list or a code is missing.
            B2BData = task.Response?.seznamOdbornosti?.FirstOrDefault(P => P.odbornost?.kod == Odbornost);
            if (AISData != null && B2BData != null)
            {
                // This comparison also uses AktualniICZ, KDatu and UpozornitNaRozdielneICP, so the
                // settable ones must be assigned before the run.
                Differences = Comparer.Compare(AISData, B2BData, AktualniICZ, KDatu, UpozornitNaRozdielneICP);
            }
            else
            {
                Differences = null;
            }
        }

        internal override Boolean SuccessfulResponseIsPresent
        {
            // Here success means only that a matching odbornost entry was found; no status field
            // is checked.
            get { return B2BData != null; }
        }

        /// <summary>
        /// Maps the text to an enum value by matching XmlEnumAttribute.Name on the enum's public
        /// members, the same text XmlSerializer writes. Members without the attribute, such as
        /// inherited methods, are skipped, and GetValue(null) works because enum values are static
        /// fields. Any text without a match throws ArgumentException.
        /// </summary>
        private static ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTypKodOdbornosti OdbFromString(String odbornost)
        {
            foreach (var field in typeof(ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTypKodOdbornosti).GetMembers())
            {
                var attr = field.GetCustomAttributes(false).OfType<System.Xml.Serialization.XmlEnumAttribute>().FirstOrDefault();
                if (attr != null && attr.Name == odbornost)
                {
                    return (ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceTypKodOdbornosti)((System.Reflection.FieldInfo)field).GetValue(null);
                }
            }

            throw new ArgumentException("Invalid or unsupported value '" + odbornost + "'.", "odbornost");
        }
    }

    public class OvereniPoskytnutePeceB2BClientTask : B2BClientTask
    {
        public string CisloPojistence { get; private set; }
        public ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTeloTypSkupinaKoduPece SkupinaKoduPece { get; set; }
        public string[] KodyPece { get; private set; }
        public int? Kvadrant { get; private set; }
        public int? Zub { get; private set; }
        public string IdSubjektu { get; private set; }
        public ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.TypSubjektuTyp? TypSubjektu { get; private set; }
        public string DuvodVolani { get; private set; }
        public Guid IdZpravy { get; set; }
        public ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp B2BData { get; internal set; }
        public OvereniPoskytnutePeceB2BClientTask(
            string cisloPojistence, string[] kodyPece,
            int? kvadrant, int? zub,
            string idSubjektu, string duvodVolani
            )
        {
            if (String.IsNullOrEmpty(cisloPojistence))
                throw new ArgumentNullException("cisloPojistence");
            // An empty array is rejected with ArgumentNullException just like null.
            if (kodyPece == null || kodyPece.Length < 1)
                throw new ArgumentNullException("kodyPece");
            if (String.IsNullOrEmpty(idSubjektu))
                throw new ArgumentNullException("idSubjektu");
            if (String.IsNullOrEmpty(duvodVolani))
                throw new ArgumentNullException("duvodVolani");

            CisloPojistence = cisloPojistence;
            // SkupinaKoduPece starts from a fixed value but stays publicly settable until
            // CreateServerTask copies it.
            SkupinaKoduPece = ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTeloTypSkupinaKoduPece.Item;
            KodyPece = kodyPece;
            Kvadrant = kvadrant;
            Zub = zub;
            IdSubjektu = idSubjektu;
            TypSubjektu = ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.TypSubjektuTyp.Item3;
            DuvodVolani = duvodVolani;
            // One id per instance; CreateServerTask sends it in "N" format upper-cased, 32 hex
            // digits without hyphens, so every run of the same instance reuses it unless IdZpravy
            // is reassigned.
            IdZpravy = Guid.NewGuid();
        }

        internal override ECommunicationServer.Tasks.B2BTask CreateServerTask()
        {
            ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTyp request =
                new ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTyp();
            request.duvodVolani = this.DuvodVolani;
            request.idSubjektu = this.IdSubjektu;
            request.idZpravy = this.IdZpravy.ToString("N").ToUpperInvariant();
            request.typSubjektu = this.TypSubjektu.GetValueOrDefault(ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.TypSubjektuTyp.Item3);
            // The constructor always assigns TypSubjektu, so in practice the Specified flag is
            // true and the value is sent.
            request.typSubjektuSpecified = this.TypSubjektu.HasValue;
            request.teloPozadavku = new ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTeloTyp()
            {
                cisloPojistence = this.CisloPojistence,
                kodyPece = this.KodyPece,
                skupinaKoduPece = this.SkupinaKoduPece
            };
            // insertedTask is the same object as request, so the localisation set below is part of
            // the returned request.
            var insertedTask = request;
            // Localisation is sent only when both kvadrant and zub are given; one without the
            // other is ignored. The integers are cast straight to the enum types with no range
            // check.
            if (this.Kvadrant != null && this.Zub != null)
            {
                var kvadrant = this.Kvadrant.GetValueOrDefault();
                var zub = this.Zub.GetValueOrDefault();
                insertedTask.teloPozadavku.lokalizace = new ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.lokalizaceTyp()
                {
                    kodKvadrantu = (ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.lokalizaceTypKodKvadrantu)kvadrant,
                    kodZubu = (ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.lokalizaceTypKodZubu)zub,
                };
            }

            return new OvereniPoskytnutePeceB2BTask(request);
        }

        internal override void SetResult(ECommunicationServer.Tasks.B2BTask serverTask)
        {
            if (serverTask == null)
                throw new ArgumentNullException("serverTask");

            OvereniPoskytnutePeceB2BTask task = (OvereniPoskytnutePeceB2BTask) serverTask;
            Error = task.Error;
            // This kind has no AIS comparison, so Differences is never assigned here.
            B2BData = task.Response;
        }

        internal override Boolean SuccessfulResponseIsPresent
        {
            get
            {
                // Success requires the status to equal Item1 and a response body to be present.
                return B2BData != null && 
                       B2BData.stavVyrizeniPozadavku == ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.StavVyrizeniPozadavkuTyp.Item1 &&
                       B2BData.teloOdpovedi != null;
            }
        }
    }

    public class stavSmlouvyICPICPPB2BClientTask : B2BClientTask
    {
        public string ICP { get; private set; }
        public DateTime KDatu { get; private set; }
        public stavSmlouvyAIS AISData { get; set; }
        public ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved B2BData { get; internal set; }
        public stavSmlouvyICPICPPB2BClientTask(String icp, DateTime kDatu)
        {
            if (String.IsNullOrEmpty(icp))
                throw new ArgumentNullException("icp");
            Int32 icpInt;
            // ICP must parse as an Int32 in invariant culture with only surrounding whitespace
            // allowed. For example, " 123 " passes, while "+123" and "-5" fail because no sign
            // style is given. CreateServerTask parses the stored string again with the same
            // options, so it cannot fail there.
            if (!Int32.TryParse(icp, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, 
                System.Globalization.CultureInfo.InvariantCulture, out icpInt))
                throw new ArgumentException(String.Format("Invalid value ICP='{0}'", icp));
            if (kDatu <= DateTime.FromOADate(0))
                throw new ArgumentOutOfRangeException("kDatu", 
                    String.Format("Value kDatu '{0}' is out of range.", kDatu));

            ICP = icp;
            KDatu = kDatu;
        }

        internal override ECommunicationServer.Tasks.B2BTask CreateServerTask()
        {
            return new stavSmlouvyICPICPPB2BTask(
                new ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BZadost()
                {
                    ICP_ICPP = Int32.Parse(ICP, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, 
                        System.Globalization.CultureInfo.InvariantCulture),
                    kDatu = this.KDatu,
                }
            );
        }

        internal override void SetResult(ECommunicationServer.Tasks.B2BTask serverTask)
        {
            if (serverTask == null)
                throw new ArgumentNullException("serverTask");

            stavSmlouvyICPICPPB2BTask task = (stavSmlouvyICPICPPB2BTask) serverTask;
            Error = task.Error;
            if (task.Response != null)
                B2BData = task.Response;
            else
                B2BData = null;
            // Compared only when AIS data was supplied and the response has a stavSmlouvyPZP
            // section; otherwise Differences is cleared.
            if (AISData != null && B2BData != null && B2BData.stavSmlouvyPZP != null)
            {
                Differences = Comparer.Compare(AISData, B2BData.stavSmlouvyPZP);
            }
            else
            {
                Differences = null;
            }
        }

        internal override Boolean SuccessfulResponseIsPresent
        {
            get
            {
                // Success requires the numeric status to equal 1 and the stavSmlouvyPZP section to
                // be present.
                return B2BData != null && 
                       B2BData.stavVyrizeniPozadavku == 1 &&
                       B2BData.stavSmlouvyPZP != null;
            }
        }
    }

    public class stavPojisteniB2BClientTask : B2BClientTask
    {
        public string CisloPojistence { get; private set; }
        public string CeleJmenoPojistence { get; set; }
        public string Prijmeni { get; private set; }
        public DateTime KDatu { get; private set; }
        public stavPojisteniAIS AISData { get; set; }
        public ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved B2BData { get; internal set; }
        public StavPojisteniB2BDifferenceResolver DifferenceResolver { get; set; }
        public stavPojisteniB2BClientTask(String cisloPojistence, DateTime kDatu)
        {
            if (String.IsNullOrEmpty(cisloPojistence))
                throw new ArgumentNullException("cisloPojistence");
            if (kDatu <= DateTime.FromOADate(0))
                throw new ArgumentOutOfRangeException("kDatu",
                    String.Format("Value kDatu '{0}' is out of range.", kDatu));

            CisloPojistence = cisloPojistence;
            KDatu = kDatu;
        }

        internal override ECommunicationServer.Tasks.B2BTask CreateServerTask()
        {
            return new stavPojisteniB2BTask(
                new ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2B()
                {
                    cisloPojistence = this.CisloPojistence,
                    kDatu = this.KDatu,
                    prijmeni = this.Prijmeni
                }
            );
        }

        internal override void SetResult(ECommunicationServer.Tasks.B2BTask serverTask)
        {
            if (serverTask == null)
                throw new ArgumentNullException("serverTask");

            stavPojisteniB2BTask task = (stavPojisteniB2BTask)serverTask;
            Error = task.Error;
            if (task.Response != null)
                B2BData = task.Response;
            else
                B2BData = null;
            // Compared only when AIS data was supplied and the response has a stavPojisteni
            // section; otherwise Differences is cleared.
            if (AISData != null && B2BData != null && B2BData.stavPojisteni != null)
            {
                Differences = Comparer.Compare(AISData, B2BData.stavPojisteni);
            }
            else
            {
                Differences = null;
            }
        }

        internal override Boolean SuccessfulResponseIsPresent
        {
            get
            {
                // Success requires the numeric status to equal 1 and the stavPojisteni section to
                // be present.
                return B2BData != null &&
                       B2BData.stavVyrizeniPozadavku == 1 &&
                       B2BData.stavPojisteni != null;
            }
        }
    }
}
