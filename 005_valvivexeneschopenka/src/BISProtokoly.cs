/*
 * Moves protocol data between the web service and JSON. Export fetches three protocol lists by
 * state code (E, S and F) and lets each list add its data to the same JObject in turn. Import
 * walks the ZpracovanePodani array of a received JSON and records each decoded response protocol
 * through WsServices. Both use the certificate policy from the constructor. DejSeznam opens a new
 * WsServices for each list, while Import opens one for the whole run.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Xml;

namespace valvivex.eNeschopenka
{
    internal class BISProtokoly : IDisposable
    {
        private ServerCertificatePolicy serverCertificatePolicy { get; set; }
        public BISProtokoly(ServerCertificatePolicy serverCertificatePolicy)
        {
            // A null policy is rejected with 10015, the code this class uses for every missing
            // argument.
            if (serverCertificatePolicy == null)
            { throw new CsszException(10015, $"Argument 'ctor.json' is requeired."); }

            this.serverCertificatePolicy = serverCertificatePolicy;
        }

        /// <summary>
        /// targetJson is replaced by the result of each ExportFromBIS call, so the caller ends up
        /// with the object returned for list F. Any failure, including a list fetch, is rethrown as
        /// CsszException 10016, so a normal return is always 0.
        /// </summary>
        public int Export(ref JObject targetJson)
        {
            int result = 0;
            SeznamProtokolu protokoly = null;
            SeznamProtokolu protokolyE = null;
            SeznamProtokolu protokolyF = null;

            try
            {
                protokolyE = DejSeznam("E");
                protokoly = DejSeznam("S");
                protokolyF = DejSeznam("F");

                #region Проведем экспорт протоколов по КП и ОП

                // Lists are exported in the order S, E, F, whatever order they were fetched in.
                targetJson = protokoly.ExportFromBIS(this.serverCertificatePolicy, targetJson);
                targetJson = protokolyE.ExportFromBIS(this.serverCertificatePolicy, targetJson);
                targetJson = protokolyF.ExportFromBIS(this.serverCertificatePolicy, targetJson);

                #endregion Проведем экспорт протоколов по КП и ОП
            }
            catch (Exception ex)
            {
                result = 10016;
                throw new CsszException(result, null, ex);
            }
            finally { protokolyE = null; protokoly = null; }
            return result;
        }

        /// <summary>Импорт данных полученных от ЭлНет</summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public int Import(JObject json)
        {
            if (json == null)
            { throw new CsszException(10015, $"Argument 'json' is requeired."); }
            int errorCode = 0;
            XmlDocument protokol = null;
            try
            {
                using (WsServices service = new WsServices(this.serverCertificatePolicy))
                {
                    int prcsId = 0;

                    // If the JSON has no ZpracovanePodani token, SelectToken returns null and the
                    // foreach throws; the generic catch below turns that into CsszException 10300.
                    foreach (JToken zp in json.SelectToken("ZpracovanePodani"))
                    {
                        // Each entry needs protokol, stav and cssz; an entry missing any of them,
                        // or whose decoded cssz is empty, is skipped silently.
                        string zpracovaniId = zp.SelectToken("protokol")?.ToString();
                        string stav = zp.SelectToken("stav")?.ToString();
                        string cssznew = Base64.Decode(zp.SelectToken("cssz")?.ToString());

                        if (!string.IsNullOrEmpty(zpracovaniId) && !string.IsNullOrEmpty(stav) && !string.IsNullOrEmpty(cssznew))
                        {
                            // A non-integer protokol skips the entry; e.g. "123" gives process id
                            // 123, while "12a" is skipped.
                            if (!int.TryParse(zpracovaniId, out prcsId))
                            { prcsId = 0; continue; }

                            protokol = new XmlDocument();
                            // The decoded text must be XML; LoadXml throws on anything else, which
                            // ends the whole loop through the generic catch.
                            protokol.LoadXml(cssznew);

                            using (CsszResult cssz = new CsszResult(protokol))
                            { service.ZapisOdpoved(Globals.GetUrl(), prcsId, cssz, protokol, stav); }
                            protokol = null;
                        }
                    }
                }
            }
            catch (CsszException ex)
            {
                // A CsszException stops the loop at that entry; entries already written stay
                // written, and the exception's code is returned instead of thrown.
                errorCode = ex.errorCode;
            }
            catch (Exception ex)
            { errorCode = 10300; throw new CsszException(10300, null, ex); }
            finally
            { protokol = null; }
            return errorCode;
        }

        /// <summary>
        /// Fetches all protocols in one state; every other filter is passed as empty, zero or the
        /// same fixed date, which is parsed from text using the current culture.
        /// </summary>
        private SeznamProtokolu DejSeznam(string stav)
        {
            if (string.IsNullOrEmpty(stav))
            { throw new CsszException(10015, $"Argument 'DejSeznam.stav' is requeired."); }
            SeznamProtokolu seznam = null;

            using (WsServices service = new WsServices(this.serverCertificatePolicy))
            {
                seznam = service.DejSeznamAsObject(Globals.BaseUri, 0, 0, "", "", "", "", stav, "", "", DateTime.Parse("1.1.1900"), DateTime.Parse("1.1.1900"), "");
            }

            return seznam;
        }

        public void Dispose()
        {
            // Only clears the reference; the policy object is not disposed here.
            this.serverCertificatePolicy = null;
            GC.SuppressFinalize(this);
        }
    }
}
