/*
 * Builds a form record from an incoming ePN XML document, stores it in the neschopenky table under
 * an assigned number, and afterwards updates its submission state there. FromInputXml must run
 * first on a new object. It moves an unqualified FormularHPN into the n0 namespace, validates the
 * required items, adds missing numbering elements and keeps the caller's XmlDocument as
 * messageXml. InsertIntoDb then allocates a date-keyed sequence number or the next order number,
 * writes all columns with up to five attempts, and puts the number back into the XML. Set* methods
 * update a few columns by id, and LoadFromDb and the static Get* helpers read rows back.
 */
using valvivex.eneschopenka.Persistor;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.eneschopenka.UI
{
    // dataobal; jako zaznam v gridu
    internal class Neschopenka : INeschopenkaGridRecord
    {
        /// <summary>
        /// Namespace bound to prefix n0 in every XPath query on FormularHPN and its children.
        /// FromInputXml rewrites an unqualified form into it, so later lookups can always use the
        /// prefix. The Settings part of the input is never moved into it and is queried without a
        /// prefix.
        /// </summary>
        private const string NAMESPACECSSZ = "http://schemas.cssz.cz/nem/hpn/1.0.0";
        /// <summary>
        /// Set by the first FromInputXml call, so a second call on the same object throws. The flag
        /// that follows starts true, so an object filled only by LoadFromDb counts as already
        /// stored and InsertIntoDb gives it no new number. FromInputXml clears that flag and
        /// InsertIntoDb sets it again at its end.
        /// </summary>
        private bool vyplneno;
        //mutable
        private bool vdbJizUlozeno = true;
        //immutable fromDb
        private Guid id;
        private string pacientJmeno;
        private string pacientPrijmeni;
        private string pacientRC;
        /// <summary>
        /// Taken from /ePN/Settings/PacientId, not from the form itself, and it must parse as int.
        /// </summary>
        private int pacientId;
        /// <summary>
        /// Chosen from the typFormulare attribute. It decides which numbering checks FromInputXml
        /// applies, and InsertIntoDb allocates a fresh sequence number only when it is I_dil on a
        /// non-corrective form.
        /// </summary>
        private DataTableNeschopenkyTyp typ;
        private DataTableNeschopenkyStavCssz stavCssz;
        private DataTableNeschopenkyAktivni aktivni;
        private DataTableNeschopenkyDruhyOdeslani druhyOdeslani;
        private DateTime vznik;
        private bool opravna;
        private DataTableNeschopenkyPrijetiCssz prijetiCssz;
        /// <summary>
        /// Issuer Icpe taken from CisloHPN/ECN/ICPE. The value 0 means the record is identified by
        /// vystavilCpn instead, and OznacPredchoziPodani and LoadFromDb both branch on that.
        /// </summary>
        private int vystavilIcpe;
        /// <summary>
        /// Full number, made of a date key times 10000 plus a sequence: date key 251109 with
        /// sequence 42 gives 2511090042. Right after FromInputXml it holds whatever PoradoveCislo
        /// the input carried, or 0. InsertIntoDb replaces it when it allocates a new number.
        /// </summary>
        private long vystavilPorCislo;
        /// <summary>
        /// Value that is split for the table into vystavilporcislo1 (divided by 10000) and
        /// vystavilporcislo2 (remainder). After LoadFromDb it keeps the stored value even when
        /// vystavilPorCislo is set to 0.
        /// </summary>
        private long vystavilPorCisloDb;
        /// <summary>
        /// Order counter among rows that share the issuer Icpe, both number parts and the CPN.
        /// InsertIntoDb starts it at 1 and raises it to the stored maximum plus one.
        /// </summary>
        private int vystavilPorCislo3;
        /// <summary>
        /// Uppercased CPN from the input, or empty when the element is absent. It takes part in the
        /// order-counter lookup and in OznacPredchoziPodani.
        /// </summary>
        private string vystavilCpn;
        /// <summary>
        /// Sender Icpe from ZaslaniLekarId/ICPE. FromInputXml rejects 0 and non-numeric text, and
        /// EnabledForIcpe compares the user's Icpe against it.
        /// </summary>
        private int odesilaIcpe;
        private string userJmeno;
        private int userId;
        /// <summary>
        /// The caller's XmlDocument itself, changed in place by FromInputXml and later by
        /// SetSSZKod, SetDruhyOdeslani and the numbering step of InsertIntoDb. Its InnerXml is what
        /// the xml column holds.
        /// </summary>
        private XmlDocument messageXml;
        /// <summary>
        /// This default, shared with pollKdy, is the same floor value that SetOdeslani clamps to
        /// and that GetOdeslani starts from.
        /// </summary>
        private DateTime odeslani = new DateTime(1970, 1, 1);
        private string correlationId = "";
        private DateTime pollKdy = new DateTime(1970, 1, 1);
        /// <summary>
        /// SetNextPool caps this at 43200 before storing it.
        /// </summary>
        private int pollInterval;
        //konstruktory        
        public Neschopenka()
        {

        }

        //implementace INeschopenkaGridRecord:

        public Guid Id
        {
            get
            {
                return id;
            }
        }
        public string PacientJmeno
        {
            get
            {
                return pacientJmeno;
            }
        }
        public string PacientPrijmeni
        {
            get
            {
                return pacientPrijmeni;
            }
        }
        public string PacientPrijmeniJmeno
        {
            get
            {
                // Surname first, with one space between. A null part adds nothing, so a missing
                // surname leaves a leading space.
                return pacientPrijmeni + " " + pacientJmeno;
            }
        }

        public string PacientRC
        {
            get
            {
                return pacientRC;
            }
        }

        public DataTableNeschopenkyTyp Typ
        {
            get
            {
                return typ;
            }
        }

        public DataTableNeschopenkyStavCssz StavCssz
        {
            get
            {
                return stavCssz;
            }
        }

        public DataTableNeschopenkyAktivni Aktivni
        {
            get
            {
                return aktivni;
            }
        }

        public DataTableNeschopenkyDruhyOdeslani DruhyOdeslani
        {
            get
            {
                return druhyOdeslani;
            }
        }

        public IkonyDoGridu GridStavPn
        {
            get
            {
                throw new NotImplementedException("Properties GridStavPn neschopenka.cs");
            }
        }

        public DateTime Vznik
        {
            get
            {
                return vznik;
            }
        }

        public bool Opravna
        {
            get
            {
                return opravna;
            }
        }

        public DataTableNeschopenkyPrijetiCssz PrijetiCssz
        {
            get
            {
                return prijetiCssz;
            }
        }

        public int VystavilIcpe
        {
            get
            {
                return vystavilIcpe;
            }
        }
        public long VystavilPorCislo
        {
            get
            {
                // Full number as described at the vystavilPorCislo field. After LoadFromDb it is 0
                // whenever the issuer Icpe is 0.
                return vystavilPorCislo;
            }
        }
        public string VystavilCpn
        {
            get
            {
                return vystavilCpn;
            }
        }

        public string GridCisloPn
        {
            get
            {
                throw new NotImplementedException("Properties GridCisloPn neschopenka.cs");
            }
        }

        public int OdesilaIcpe
        {
            get
            {
                return odesilaIcpe;
            }
        }

        public string UserJmeno
        {
            get
            {
                return userJmeno;
            }
        }

        public int UserId
        {
            get
            {
                return userId;
            }
        }

        public bool Selected
        {
            get
            {
                throw new NotImplementedException("Properties Selected neschopenka.cs");
            }

            set
            {
                throw new NotImplementedException("Properties Selected neschopenka.cs");
            }
        }

        public DateTime Odeslani
        {
            get
            {
                return odeslani;
            }
        }

        public string CorrelationId
        {
            get
            {
                return correlationId;
            }
        }

        public DateTime PollKdy
        {
            get
            {
                return pollKdy;
            }
        }

        public int PollInterval
        {
            get
            {
                return pollInterval;
            }
        }

        public bool EnabledForIcpe(int icpeUser)
        {
            // True only when the record's sender Icpe equals the caller's, for example 12345 and
            // 12345. No other field is considered.
            return EnabledForIcpeStatic(this.odesilaIcpe, icpeUser);

        }

        // veci ktere majiplnit vlastnosti tridy:
        internal void FromInputXml(XmlDocument inputMessage)
        {
            TraceHelper.WriteLine(this, "+", "FromInputXml");
            // A filled object cannot be filled again, so each input document needs a new instance.
            if (vyplneno)
            {
                throw new Exception("Neschopenka je jiz postavena, udelej si jinou.");
            }           
            // Marking the object as not yet stored makes the next InsertIntoDb allocate numbers.
            // Each input gets a fresh random id, which becomes the row key.
            vdbJizUlozeno = false;
            vyplneno = true;
            this.aktivni = DataTableNeschopenkyAktivni.Aktivni;
            this.druhyOdeslani = DataTableNeschopenkyDruhyOdeslani.Prvni;
            this.id = Guid.NewGuid();
            // The manager maps n0 to the namespace constant and shares the input's name table, so
            // the names in the XPath queries resolve against the same table.
            XmlNamespaceManager ns = new XmlNamespaceManager(inputMessage.NameTable);
            ns.AddNamespace("n0", NAMESPACECSSZ);
            XmlNode n = null;
            // The namespaced form is tried first. If it is absent, an unqualified /ePN/FormularHPN
            // is accepted and rewritten into the namespace below, so every later n0 query finds
            // it.
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN", ns);
            if (n == null)
            {
                n = inputMessage.SelectSingleNode("/ePN/FormularHPN");
                if (n == null)
                {
                    throw new System.Exception("Chybí celá neschopenka - formulář /ePN/FormularHPN.");
                }
                TraceHelper.WriteLine(this, "", "FromInputXml", "dodelam namespace");
                // WriteContentTo copies only the children of the old element, not its attributes,
                // into an XElement that has the same name. That is why the root attributes are
                // added back at the end of this block.
                var originalNode = new XElement(n.Name);
                using (var writer = originalNode.CreateWriter())
                {
                    n.WriteContentTo(writer);
                }
                XNamespace ne = NAMESPACECSSZ;
                // Every element, the root included, gets the namespace and keeps its local name.
                // Attributes are removed and re-added under namespaced names. The root has none at
                // this point, so only attributes deeper in the form end up namespaced.
                foreach (var element in originalNode.DescendantsAndSelf())
                {
                    element.Name = ne.GetName(element.Name.LocalName);
                    var attrs = element.Attributes().ToList();
                    element.Attributes().Remove();
                    foreach (var attr in attrs)
                    {
                        element.Add(new XAttribute(ne.GetName(attr.Name.LocalName), attr.Value));
                    }
                }
                // The old node is detached and the rewritten one is appended to the same parent,
                // where it becomes the last child. The temporary XmlDocument only turns the
                // XElement back into a node that ImportNode can bring into the input document.
                var oldElement = n.ParentNode;
                oldElement.RemoveChild(n);
                XmlDocument newElement = new XmlDocument();
                using (XmlReader reader = originalNode.CreateReader())
                {
                    newElement.Load(reader);
                }
                var newNode = inputMessage.ImportNode(newElement.FirstChild, true);
                oldElement.AppendChild(newNode);
                // The detached n still holds its original attributes. They are copied onto the new
                // node without a namespace, so lookups by plain name, such as typFormulare and
                // poradoveCislo, keep working.
                foreach (XmlAttribute attr in n.Attributes)
                {
                    var newAttr = inputMessage.CreateAttribute(attr.Name);
                    newAttr.Value = attr.Value;
                    newNode.Attributes.Append(newAttr);
                }
            }
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 1");
            // Required patient items. A missing element throws, but an empty one is accepted and
            // kept as empty text.
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:PojistenecIdentifikace/n0:Jmeno", ns);
            if (n == null)
            {
                throw new System.Exception("Chybí jméno pacienta položka /ePN/FormularHPN/PojistenecIdentifikace/Jmeno.");
            }
            this.pacientJmeno = n.InnerText;
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:PojistenecIdentifikace/n0:Prijmeni", ns);
            if (n == null)
            {
                throw new System.Exception("Chybí příjmení pacienta položka /ePN/FormularHPN/PojistenecIdentifikace/Prijmeni.");
            }
            this.pacientPrijmeni = n.InnerText;
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:PojistenecIdentifikace/n0:RodneCislo", ns);
            if (n == null)
            {
                throw new System.Exception("Chybí rodné číslo pacienta položka /ePN/FormularHPN/PojistenecIdentifikace/RodneCislo.");
            }
            this.pacientRC = n.InnerText;
            // The id must parse as int: "42" works, while "4a" or an empty element throws.
            n = inputMessage.SelectSingleNode("/ePN/Settings/PacientId");
            if (n == null)
            {
                throw new System.Exception("Chybí id pacienta, položka /ePN/Setting/PacientId.");
            }
            int i = 0;
            if (int.TryParse(n.InnerText, out i) == false)
            {
                throw new System.Exception("Špatně idpacienta, neni cislo, položka /ePN/Setting/PacientId.");
            }
            pacientId = i;
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 2");
            // The form is selected again because n was reused. After the rewrite above, this
            // lookup succeeds for both input shapes.
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN", ns);
            if (n == null)
            {
                throw new System.Exception("Chybí celá neschopenka - formulář /ePN/FormularHPN.");
            }
            if (n.Attributes["typFormulare"] == null)
            {
                throw new System.Exception("Chybí typ formuláře - atribut /ePN/FormularHPN typFormulare=...");
            }
            // Matching is exact and case-sensitive. HPNDil1, HPNDil2 and HPNHOL map to I_dil,
            // II_dil and HOL, and anything else, such as hpndil1, throws.
            string typ_text = n.Attributes["typFormulare"].InnerText;
            switch (typ_text)
            {
                case "HPNDil1":
                    typ = DataTableNeschopenkyTyp.I_dil;
                    break;
                case "HPNDil2":
                    typ = DataTableNeschopenkyTyp.II_dil;
                    break;
                case "HPNHOL":
                    typ = DataTableNeschopenkyTyp.HOL;
                    break;
                default:
                    throw new System.Exception("Špatně typ formuláře - atribut /ePN/FormularHPN typFormulare=..., povoleno HPNDil1, HPNDil2 , HPNDHOL");
            }
            // A new record starts as Pripraveno, which PodminkaOdeslani requires together with
            // Aktivni. vznik is also the source of the date key that InsertIntoDb builds numbers
            // from.
            stavCssz = DataTableNeschopenkyStavCssz.Pripraveno;
            vznik = DateTime.Now;
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 3");
            // Only the two part types carry FormularOprava, and its text must be exactly true or
            // false, so True or 1 throw. HOL forms are never corrective.
            if (typ == DataTableNeschopenkyTyp.I_dil || typ == DataTableNeschopenkyTyp.II_dil)
            {
                n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:FormularOprava", ns);
                if (n == null)
                {
                    throw new System.Exception("Chybí ozančení původní-opravné podání, položka /ePN/FormularHPN/FormularOprava.");
                }
                string nx = n.InnerText;
                switch (nx)
                {
                    case "false":
                        opravna = false;
                        break;
                    case "true":
                        opravna = true;
                        break;
                    default:
                        throw new System.Exception("Špatně ozančení původní-opravné podání, položka /ePN/FormularHPN/FormularOprava, povoleno true nebo false.");
                }
            }
            else
            {
                opravna = false;
            }
            prijetiCssz = DataTableNeschopenkyPrijetiCssz.Undef;
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 4");
            // The sender Icpe is mandatory for every type and must be a nonzero int. For example,
            // "00012345" parses to 12345, while "0" or "abc" throws.
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:ZaslaniLekarId/n0:ICPE", ns);
            if (n == null)
            {
                throw new System.Exception("Chybí zasílající IČPE, položka /ePN/FormularHPN/ZaslaniLekarId/ICPE");
            }
            i = 0;
            if (int.TryParse(n.InnerText, out i) == false)
            {
                throw new System.Exception("Špatně IČPE, neni cislo, položka /ePN/FormularHPN/ZaslaniLekarId/ICPE.");
            }
            if (i == 0)
            {
                throw new System.Exception("Špatně IČPE, je 0, /ePN/FormularHPN/ZaslaniLekarId/ICPE");
            }
            this.odesilaIcpe = i;
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 5");
            // vystavilIcpe starts at 0 and is set only from ECN/ICPE. On I_dil it becomes the
            // sender Icpe whenever the element exists. For the other types it takes the element's
            // own value, with blank meaning 0, and it is not compared with the sender.
            this.vystavilIcpe = 0;
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN/n0:ICPE", ns);
            if (typ == DataTableNeschopenkyTyp.I_dil)
            {
                if (n != null)
                {
                    int j = 0;
                    if (!string.IsNullOrWhiteSpace(n.InnerText))
                    {
                        if (int.TryParse(n.InnerText, out j) == false)
                        {
                            throw new System.Exception("Špatně IČPE, neni cislo, /ePN/FormularHPN/CisloHPN/ECN/ICPE, buď žádný, nebo 0, nebo správný.");
                        }
                        // On a first part the given Icpe may be blank, 0 or the sender's own
                        // value. With sender 12345, "12345" and "0" pass and "54321" throws.
                        if (this.odesilaIcpe != j && j != 0)
                        {
                            throw new System.Exception("Na 1. díle /ePN/FormularHPN/CisloHPN/ECN/ICPE buď žádný, nebo 0, nebo stejný jako v /ePN/FormularHPN/ZaslaniLekarId/ICPE.");
                        }
                    }
                    // This is assigned even when the element was blank or 0, so a first part with
                    // an ICPE element always carries the sender as issuer.
                    this.vystavilIcpe = this.odesilaIcpe; //jen na 1. díle
                }
                else
                {
                    // doplnim prazdny atribut do dokumentu
                    n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN", ns);
                    // The missing levels of CisloHPN/ECN/ICPE are built one at a time, each only
                    // when absent, with CisloHPN placed first inside the form. The later writes to
                    // ICPE and PoradoveCislo on a first part therefore always find their element.
                    if (n == null)
                    {
                        //1
                        //vytvor cislo pn
                        XmlNode newN = inputMessage.CreateElement("CisloHPN",NAMESPACECSSZ);
                        inputMessage.SelectSingleNode("/ePN/n0:FormularHPN", ns).InsertBefore(newN, inputMessage.SelectSingleNode("/ePN/n0:FormularHPN", ns).FirstChild);
                    }
                    n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN", ns);
                    if (n == null)
                    {
                        //2
                        //vytvor element v cislu pn
                        XmlNode newECN = inputMessage.CreateElement("ECN",NAMESPACECSSZ);
                        inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN", ns).AppendChild(newECN);
                    }
                    n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN/n0:ICPE", ns);
                    if (n == null)
                    {
                        //4

                        //vytvor element v cislu pn
                        XmlNode newICPE = inputMessage.CreateElement("ICPE",NAMESPACECSSZ);
                        inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN", ns).AppendChild(newICPE);
                        //doplnim ho, jen pro nove neopravne pn
                        if (!this.opravna)
                        {
                            //doplnim - novy zaznam - ICPE odesilatele
                            string stringICPE = this.odesilaIcpe.ToString();
                            // The sender Icpe is left-padded to 8 digits, so 1234 becomes
                            // 00001234, and longer values are kept whole. A corrective first part
                            // without this element keeps vystavilIcpe at 0, so it must name the
                            // original by CPN.
                            stringICPE = stringICPE.Trim().PadLeft(8, '0');
                            newICPE.InnerText = stringICPE;
                            this.vystavilIcpe = odesilaIcpe;
                        }
                    }
                }
            }
            else if(n !=null)
                {
                // For II_dil and HOL, a present Icpe is taken as given, with blank meaning 0. An
                // absent element also leaves 0.
                int j = 0;
                if (!string.IsNullOrWhiteSpace(n.InnerText))
                {
                    if (int.TryParse(n.InnerText, out j) == false)
                    {
                        throw new System.Exception("Špatně IČPE, neni cislo, /ePN/FormularHPN/CisloHPN/ECN/ICPE, buď žádný, nebo 0, nebo správný.");
                    }
                }
                this.vystavilIcpe = j;
            }
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 6");
            // In PoradoveCislo, blank counts as 0. A new, non-corrective first part must not bring
            // its own number because InsertIntoDb allocates one. A corrective first part may carry
            // the original's number.
            this.vystavilPorCisloDb = 0;
            this.vystavilPorCislo = 0;
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN/n0:PoradoveCislo", ns);
            if (n != null)
            {
                long j = 0;
                if (!string.IsNullOrWhiteSpace(n.InnerText))
                {
                    if (long.TryParse(n.InnerText, out j) == false)
                    {
                        throw new System.Exception("Špatně por. cislo, neni cislo, /ePN/FormularHPN/CisloHPN/ECN/PoradoveCislo, buď žádný, nebo 0, nebo správný.");
                    }
                    if (typ == DataTableNeschopenkyTyp.I_dil && j != 0 && !opravna)
                    {
                        throw new System.Exception("Na prvním díle /ePN/FormularHPN/CisloHPN/ECN/PoradoveCislo, buď žádný, nebo 0, nebo prázdný.");
                    }
                }
                this.vystavilPorCislo = j; //temporary
            }
            else
                if (typ == DataTableNeschopenkyTyp.I_dil)
            {
                // na prvním musí existovat
                n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN/n0:PoradoveCislo", ns);
                // This is reached only for a first part without PoradoveCislo, and its ECN element
                // exists by now. The empty element created here receives the allocated number in
                // InsertIntoDb.
                if (n == null)
                {
                    XmlNode newPC = inputMessage.CreateElement("PoradoveCislo",NAMESPACECSSZ);
                    inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN", ns).AppendChild(newPC);
                    //toto se na serveru doplni
                }
            }
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 7");
            this.vystavilCpn = "";
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:CPN", ns);
            if (n != null)
            {
                // The CPN is kept uppercased, so ab12 becomes AB12. Absence leaves it empty.
                this.vystavilCpn = n.InnerText.ToUpper();
            }

            // SSZKod must be empty or missing, because SetSSZKod fills it later. A missing element
            // is created right after CisloHPN. When CisloHPN is missing too, InsertAfter with a
            // null reference node inserts at the start of the form.
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:SSZKod", ns);
            if (n != null)
            {
                if (!string.IsNullOrWhiteSpace(n.InnerText))
                {
                    throw new System.Exception("Číslo pobočky nevyplňovat, vyplní ho modul /ePN/FormularHPN/SSZKod.");
                }
            }
            else
            {
                //vytvor cislo pbočky odkud se pn odesílá
                XmlNode newSZZKod = inputMessage.CreateElement("SSZKod", NAMESPACECSSZ);
                inputMessage.SelectSingleNode("/ePN/n0:FormularHPN", ns).InsertAfter(newSZZKod, inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN", ns));
            }
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 8");
            this.userJmeno = "";
            // User name and id are required from Settings. The name may be empty, but the id must
            // parse as int.
            n = inputMessage.SelectSingleNode("/ePN/Settings/UserName");
            if (n == null)
            {
                throw new System.Exception("Chybí jméno uživatele položka /ePN/Settings/UserName.");
            }
            this.userJmeno = n.InnerText;
            this.userId = 0;
            i = 0;
            n = inputMessage.SelectSingleNode("/ePN/Settings/UserId");
            if (n == null)
            {
                throw new System.Exception("Chybí id uživatele, položka /ePN/Settings/UserId.");
            }
            if (int.TryParse(n.InnerText, out i)==false)
            {
                throw new System.Exception("Špatně id uživatele, neni cislo, položka /ePN/Settings/UserId.");
            }
            userId = i;
            //kontrola dat?
            if (typ == DataTableNeschopenkyTyp.HOL || typ == DataTableNeschopenkyTyp.II_dil || opravna) //na opravach a dalsich dilech
            {
                // For HOL, II_dil and corrective forms, the referenced number must be given one
                // way only: either CPN, or Icpe plus PoradoveCislo with both nonzero. CPN AB12
                // with Icpe 0 and number 0 passes. CPN AB12 with Icpe 12345 throws. No CPN, with
                // Icpe 12345 and number 0, throws.
                if (String.IsNullOrWhiteSpace(vystavilCpn))
                {
                    if (vystavilIcpe == 0)
                    {
                        throw new System.Exception("Chybí číslo neschopenky /CisloHPN/ECN/ICPE+por. cislo nebo CisloHPN/CPN");
                    }
                    if (vystavilPorCislo == 0)
                    {
                        throw new System.Exception("Chybí číslo neschopenky /CisloHPN/ECN/ICPE+por. cislo nebo CisloHPN/CPN");
                    }
                }
                else
                {
                    if (vystavilIcpe != 0)
                    {
                        throw new System.Exception("Navíc číslo neschopenky, vyplnit jen /CisloHPN/ECN/ICPE+por. cislo nebo CisloHPN/CPN");
                    }
                    if (vystavilPorCislo != 0)
                    {
                        throw new System.Exception("Navíc číslo neschopenky, vyplnit jen /CisloHPN/ECN/ICPE+por. cislo nebo CisloHPN/CPN");
                    }
                }
            }
            //ICPE pokud je prazdny
            if (typ == DataTableNeschopenkyTyp.I_dil)
            {
                // Every first part has the ICPE element at this point, so its text is overwritten
                // with the 8-digit form. A corrective first part that came without ICPE gets
                // 00000000.
                n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN/n0:ICPE", ns);
                n.InnerText = this.vystavilIcpe.ToString().PadLeft(8, '0');
            }
            TraceHelper.WriteLine(this, "", "FromInputXml", "dalsi polozky 9");
            // The root gets an unqualified poradoveCislo attribute of 1 unless the input already
            // has one.
            n = inputMessage.SelectSingleNode("/ePN/n0:FormularHPN", ns);
            if (n.Attributes["poradoveCislo"] == null)
            {
                XmlAttribute newPCAtr = inputMessage.CreateAttribute("poradoveCislo");
                newPCAtr.Value = "1";
                n.Attributes.Append(newPCAtr);
            }
            // The caller's document is kept by reference, so the caller sees every change above.
            // Sending time and correlation id go back to their defaults.
            messageXml = inputMessage;
            odeslani = new DateTime(1970, 1, 1);
            correlationId = "";

            TraceHelper.WriteLine(this, "-", "FromInputXml");
        } //HLAVNI

        internal string InsertIntoDb(EpnSqlClient epnSqlClient)
        {
            TraceHelper.WriteLine(this, "+", "InsertIntoDb");
            // cisloPn means a new sequence number is allocated, and cisloPostupne means the next
            // order counter for an existing number. Both stay false for an object that is already
            // stored, so that object is written as it stands.
            bool cisloPn = false;
            bool cisloPostupne = false;
            ConfigurationUser.ConfUser conf = null;
            if (!vdbJizUlozeno)
            {
                // A first write starts the order counter at 1, and only the cisloPostupne query
                // below can raise it.
                vystavilPorCislo3 = 1;
                // Only a new, non-corrective first part gets a fresh number. The user
                // configuration is loaded by issuer Icpe and user id. Its starting value must lie
                // between 0 and 9000, otherwise the method stops before it touches the table.
                if (typ == DataTableNeschopenkyTyp.I_dil && !opravna)
                {
                    cisloPn = true;
                    TraceHelper.WriteLine(this, "", "InsertIntoDb", "novePorCislo");
                    conf = new ConfigurationUser.ConfUser();
                    conf.LoadFromDb(epnSqlClient, vystavilIcpe, userId);
                    if (conf.CislovatPnOd < 0)
                    {
                        throw new System.ApplicationException("Chybná uživatelská konfigurace modulu: Hodnota Číslovat PN od je menší než nula.");
                    }
                    if (conf.CislovatPnOd > 9000)
                    {
                        throw new System.ApplicationException("Chybná uživatelská konfigurace modulu: Hodnota Číslovat PN od je větší než 9000.");
                    }
                    TraceHelper.WriteLine(this, "", "InsertIntoDb", "novePorCislo konfigurace nactena");

                }
                else
                {
                    cisloPostupne = true;
                    TraceHelper.WriteLine(this, "", "InsertIntoDb", "novePoradi");
                }
            }
            // Up to five passes. The numbering is recomputed on every pass, so a duplicate-key
            // FaultException caused by a number taken in the meantime leads to a new query and
            // another attempt.
            for (int i = 1; i <= 5; i++)
            {
                TraceHelper.WriteLine(this, "", "InsertIntoDb", "pokuscislovat " + i.ToString());
                if (cisloPn)
                {
                    string select = "FROM " + DataTables.neschopenky.ToString()
                        + " where " + DataTableNeschopenky.vystavilicpe + "=@pvysticpe and "
                        + DataTableNeschopenky.vystavilporcislo1 + "=@pvystporc";
                    string[] names = { "@pvysticpe:int32", "@pvystporc:int32" };
                    // Date key from vznik: the year string loses its first two characters, then
                    // year part times 10000, plus month times 100, plus day. Year part 25, month
                    // 11 and day 9 give 251109.
                    object[] values = { vystavilIcpe, int.Parse(vznik.Year.ToString().Substring(2)) * 10000 + vznik.Month * 100 + vznik.Day };

                    // The LIMIT 1 query only tests whether any row exists for this Icpe and date
                    // key. If one does, the max query supplies the last sequence. With no rows the
                    // sequence stays 1.
                    string sql = "SELECT " + DataTableNeschopenky.vystavilporcislo2 + " " + select + " LIMIT 1";
                    vystavilPorCislo = 1;
                    TraceHelper.WriteLine(this, "", "InsertIntoDb noveporcislo", sql.ToString());
                    foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), names, values))
                    {
                        sql = "SELECT max(" + DataTableNeschopenky.vystavilporcislo2 + ") as vystavilnextpc " + select;
                        TraceHelper.WriteLine(this, "", "InsertIntoDb noveporcislo", sql.ToString());
                        foreach (object[] row2 in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), names, values))
                        {
                            // The next sequence is the stored maximum plus one, so 41 gives 42.
                            vystavilPorCislo = long.Parse(row2[0].ToString()) + 1;
                            break;
                        }
                        break;
                    }
                    // The configured starting value acts as a floor. With CislovatPnOd 100 and no
                    // earlier rows, sequence 1 becomes 100. With a stored maximum of 150, the
                    // sequence stays 151.
                    if (vystavilPorCislo < conf.CislovatPnOd)
                    {
                        vystavilPorCislo = conf.CislovatPnOd;
                    }
                    // The full number is date key times 10000 plus sequence, so 251109 and 42 give
                    // 2511090042. The database field gets the same value and is later split back
                    // into 251109 and 42.
                    this.vystavilPorCislo = (long.Parse(vznik.Year.ToString().Substring(2)) * 10000 + vznik.Month * 100 + vznik.Day) * 10000 + vystavilPorCislo;
                    this.vystavilPorCisloDb = vystavilPorCislo;

                }
                if (cisloPostupne)
                {
                    // For other records, the order counter is looked up under the number they
                    // reference. With a CPN, the earlier check forces the parsed PoradoveCislo to
                    // 0, so the stored number is only the date key times 10000, for example
                    // 2511090000.
                    this.vystavilPorCisloDb = this.VystavilPorCislo;
                    if (!string.IsNullOrWhiteSpace(this.vystavilCpn))
                    {
                        this.vystavilPorCisloDb = (long.Parse(vznik.Year.ToString().Substring(2)) * 10000 + vznik.Month * 100 + vznik.Day) * 10000 + vystavilPorCislo;
                    }
                    string select = "FROM " + DataTables.neschopenky.ToString()
                        + " where " + DataTableNeschopenky.vystavilicpe + "=@pvysticpe and "
                        + DataTableNeschopenky.vystavilporcislo1 + "=@pvystporc1 and "
                        + DataTableNeschopenky.vystavilporcislo2 + "=@pvystporc2 and "
                        + DataTableNeschopenky.vystavilcpn + "=@pvystcpn";
                    string[] names = { "@pvysticpe:int32", "@pvystporc1:int32", "@pvystporc2:int32", "@pvystcpn:string" };
                    // The number parts come from vystavilPorCisloDb by the same division and
                    // remainder the insert uses, so the lookup matches rows written here before.
                    object[] values = { vystavilIcpe,
                        this.vystavilPorCisloDb / 10000,
                        this.vystavilPorCisloDb % 10000,
                        this.vystavilCpn};

                    // First an existence test, then the maximum, as for the sequence. With stored
                    // counters 1 and 2 for the same number and CPN, the new row gets 3. With none,
                    // it keeps 1.
                    string sql = "SELECT " + DataTableNeschopenky.vystavilporcislo3 + " " + select + " LIMIT 1";
                    vystavilPorCislo3 = 1;
                    TraceHelper.WriteLine(this, "", "InsertIntoDb nove poradi", sql.ToString());
                    foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), names, values))
                    {
                        sql = "SELECT max(" + DataTableNeschopenky.vystavilporcislo3 + ") as vystavilnextpc " + select;
                        TraceHelper.WriteLine(this, "", "InsertIntoDb nove poradi", sql.ToString());
                        foreach (object[] row2 in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), names, values))
                        {
                            vystavilPorCislo3 = int.Parse(row2[0].ToString()) + 1;
                            break;
                        }
                        break;
                    }

                }
                // Column names and values are matched by position, so both arrays must keep the
                // same order. The full number is split into its two stored parts here.
                string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.pacientjmeno.ToString(),
                     DataTableNeschopenky.pacientprijmeni.ToString(),
                     DataTableNeschopenky.pacientrc.ToString(),
                     DataTableNeschopenky.pacientid.ToString(),
                     DataTableNeschopenky.typ.ToString(),
                     DataTableNeschopenky.stavcssz.ToString(),
                     DataTableNeschopenky.aktivni.ToString(),
                     DataTableNeschopenky.druhyodeslani.ToString(),
                     DataTableNeschopenky.vznik.ToString(),
                     DataTableNeschopenky.opravna.ToString(),
                     DataTableNeschopenky.prijeticssz.ToString(),
                     DataTableNeschopenky.vystavilcpn.ToString(),
                     DataTableNeschopenky.vystavilicpe.ToString(),
                     DataTableNeschopenky.vystavilporcislo1.ToString(),
                     DataTableNeschopenky.vystavilporcislo2.ToString(),
                     DataTableNeschopenky.vystavilporcislo3.ToString(),
                     DataTableNeschopenky.odesilaicpe.ToString(),
                     DataTableNeschopenky.userjmeno.ToString(),
                     DataTableNeschopenky.userid.ToString(),
                     DataTableNeschopenky.xml.ToString(),
                     DataTableNeschopenky.correlationid.ToString(),
                     DataTableNeschopenky.odeslani.ToString(),
                     DataTableNeschopenky.pollkdy.ToString(),
                     DataTableNeschopenky.pollinterval.ToString()
                };
                object[] value2 = {
                    this.id,
                    this.pacientJmeno,
                    this.pacientPrijmeni,
                    this.pacientRC,
                    this.pacientId,
                    (int)this.typ,
                    (int)this.stavCssz,
                    (int)this.aktivni,
                    (int)this.druhyOdeslani,
                    this.vznik,
                    this.opravna,
                    (int)this.prijetiCssz,
                    this.vystavilCpn,
                    this.vystavilIcpe,
                    this.vystavilPorCisloDb/10000,
                    this.vystavilPorCisloDb%10000,
                    this.vystavilPorCislo3,
                    this.odesilaIcpe,
                    this.userJmeno,
                    this.userId,
                    this.messageXml.InnerXml,
                    this.correlationId,
                    this.odeslani,
                    this.pollKdy,
                    this.pollInterval
                };
                bool okey = true;
                try
                {
                    TraceHelper.WriteLine(this, "", "InsertIntoDb", "set record");
                    epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
                    TraceHelper.WriteLine(this, "", "InsertIntoDb", "set record ok");
                    okey = true;
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    TraceHelper.WriteLine(this, "", "InsertIntoDb", "set record exception");
                    // Retry only for a FaultException whose uppercased message contains all of
                    // ERROR:, 23505, DUPLICATE KEY and CISLOVANIPN, and only on passes 1 to 4. Any
                    // other FaultException, or this one on the fifth pass, is thrown again.
                    if (ex.Message.ToUpper().Contains("ERROR:")
                        && ex.Message.ToUpper().Contains("23505")
                        && ex.Message.ToUpper().Contains("DUPLICATE KEY")
                        && ex.Message.ToUpper().Contains("CISLOVANIPN")
                        && i <= 4
                        )
                    {
                        okey = false;
                        //nechame cyklit, mozna se trefime do dalsiho
                    }
                    else
                    {
                        okey = true;
                        throw ex;
                    }
                }
                // Without numbering there is nothing to recompute, so the loop ends after one pass
                // whether or not the write succeeded.
                if (okey || (!cisloPn && !cisloPostupne)) //ok anebo nema cislovani
                {
                    TraceHelper.WriteLine(this, "", "InsertIntoDb", "konec pokusu");
                    break;
                }
            }
            //verifikovat, jestli je neschopenka vˇzdycky v databazi
            if (!kontrolaDb(epnSqlClient, this.id))
            {
                // Reached when kontrolaDb does not count exactly one row with this id. The method
                // then throws before any XML update is written.
                TraceHelper.WriteLine(this, "", "InsertIntoDb", "kontroladb - kriticka chyba - nebyla nalezena nechopenka v databazi");
                throw new System.Exception("Neschopenku se nepodařilo uložit do databáze.");
            }
            // zapsat do hlavicky posledni, muzeme objevit i cisla jina nez predtim? nemuzeme, cislo pridelime pri prvnim ulozeni

            if (cisloPn)
            {
                // Only newly numbered first parts write the full number into the PoradoveCislo
                // element that FromInputXml guaranteed. The changed XML is then stored again under
                // the same id.
                TraceHelper.WriteLine(this, "", "InsertIntoDb", "poradove cislo do xml");
                XmlNamespaceManager ns = new XmlNamespaceManager(this.messageXml.NameTable);
                ns.AddNamespace("n0", NAMESPACECSSZ);
                messageXml.SelectSingleNode("/ePN/n0:FormularHPN/n0:CisloHPN/n0:ECN/n0:PoradoveCislo", ns).InnerText = this.vystavilPorCislo.ToString();
                string[] names3 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.xml.ToString()
                };
                object[] value3 = {
                    this.id,
                    this.messageXml.InnerXml
                };
                TraceHelper.WriteLine(this, "", "InsertIntoDb", "set record xml do db");
                epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names3, value3);
            }

            // From here on the object counts as stored, so another InsertIntoDb call writes the
            // row without allocating numbers.
            vdbJizUlozeno = true;
            TraceHelper.WriteLine(this, "-", "InsertIntoDb");
            // The result joins id, issuer Icpe, full number and CPN with |. A new first part
            // without a CPN gives id|12345|2511090042| with an empty last part.
            return this.id.ToString() + "|" + this.vystavilIcpe.ToString() + "|" + this.vystavilPorCislo.ToString() + "|" + this.vystavilCpn;
        }

        internal void SaveCSSZContent(MemoryStream ms, bool preliminary)
        {
            TraceHelper.WriteLine(this, "+", "SaveCSSZContent");
            // Only a copy of FormularHPN is written, as the root of a new document, and messageXml
            // is not changed. The n0 manager built on messageXml's name table also serves the
            // queries on the copy, because only its prefix mapping is used.
            XmlDocument fresh = new XmlDocument();
            XmlNamespaceManager ns = new XmlNamespaceManager(this.messageXml.NameTable);
            ns.AddNamespace("n0", NAMESPACECSSZ);
            var og = messageXml.SelectSingleNode("/ePN/n0:FormularHPN", ns);
            var to = fresh.ImportNode(og, true); //z inputu muze nejt primo
            fresh.AppendChild(to);
            TraceHelper.WriteLine(this, "", "SaveCSSZContent", "pridam atributy");
            // A deep ImportNode already brings the attributes. Appending an attribute with the
            // same name replaces the existing one in the collection, so the set stays the same.
            foreach (XmlAttribute xatr in og.Attributes)
            {
                var newAttr = fresh.CreateAttribute(xatr.Name);
                newAttr.Value = xatr.Value;
                to.Attributes.Append(newAttr);
            }
            // A preliminary copy gets fixed placeholder texts where the record has no value yet: a
            // first part with no allocated number gets one in PoradoveCislo, and an empty SSZKod
            // gets one too. Both placeholders exist only in the copy.
            if (preliminary)
            {
                TraceHelper.WriteLine(this, "", "SaveCSSZContent", "premilinary, dodelam nejaka data");
                if (this.typ == DataTableNeschopenkyTyp.I_dil)
                {
                    XmlNode cislo = fresh.SelectSingleNode("/n0:FormularHPN/n0:CisloHPN/n0:ECN/n0:PoradoveCislo", ns);
                    if (this.vystavilPorCislo == 0)
                    {
                        cislo.InnerText = "1010100001";
                    }
                }
                XmlNode sz = fresh.SelectSingleNode("/n0:FormularHPN/n0:SSZKod", ns);
                if (sz != null)
                {
                    if (string.IsNullOrWhiteSpace(sz.InnerText))
                    {
                        sz.InnerText = "220";
                    }
                }
            }
            // The document is written at the stream's current position, and the stream is not
            // rewound here.
            fresh.Save(ms);
            TraceHelper.WriteLine(this, "-", "SaveCSSZContent");
        }

        internal void SetSSZKod(EpnSqlClient epnSqlClient, string pobockaSSZ)
        {
            TraceHelper.WriteLine(this, "+", "SetSSZKod", "pobocka: " + pobockaSSZ);
            XmlNamespaceManager ns = new XmlNamespaceManager(this.messageXml.NameTable);
            ns.AddNamespace("n0", NAMESPACECSSZ);
            // This needs the SSZKod element, which FromInputXml ensures for forms it built. The
            // whole updated XML is then stored under the id.
            messageXml.SelectSingleNode("/ePN/n0:FormularHPN/n0:SSZKod", ns).InnerText = pobockaSSZ;
            TraceHelper.WriteLine(this, "", "SetSSZKod", "do xml ok");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.xml.ToString()
                };
            object[] value2 = {
                    this.id,
                    this.messageXml.InnerXml
                };
            TraceHelper.WriteLine(this, "", "SetSSZKod", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetSSZKod");
        }

        internal void SetChyby(EpnSqlClient epnSqlClient, XmlElement chyby)
        {
            TraceHelper.WriteLine(this, "+", "SetChyby");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.chybycssz.ToString()
                };
            // Only the inner markup of the given element is stored, not the element itself.
            // GetChyby later parses that text, and SelectStringChyby looks for a Result element at
            // its top.
            var pomocChyby = chyby;
            //osetreni max.delky db
            if (chyby.InnerXml.Length > 8000)
            {
                TraceHelper.WriteLine(this, "", "SetChyby", "dlouhy xml " + chyby.InnerXml.Length);
                // Content longer than 8000 characters is cut to its first 8000 and kept as plain
                // text in a CDATA section under Root/Result, so the stored value is a Result
                // element wrapping raw text. No structured error element can be found in it, so
                // SelectStringChyby returns its generic message for such a record.
                XmlDocument pomocDocChyby = new XmlDocument();
                var newNodeChyby = pomocDocChyby.CreateElement("Root");
                pomocDocChyby.AppendChild(newNodeChyby);
                var newNodeChybyResult = pomocDocChyby.CreateElement("Result");
                newNodeChyby.AppendChild(newNodeChybyResult);
                var newCData = pomocDocChyby.CreateCDataSection(chyby.InnerXml.Substring(0, 8000));
                newNodeChybyResult.AppendChild(newCData);
                TraceHelper.WriteLine(this, "", "SetChyby - XML hloupě uloženo, bylo neočekávaně delší než 8000 znaků.");
                pomocChyby = pomocDocChyby.DocumentElement;
            }
            object[] value2 = {
                    this.id,
                    pomocChyby.InnerXml
                };
            TraceHelper.WriteLine(this, "", "SetChyby", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetChyby");
        }

        internal void SetOdeslani(EpnSqlClient epnSqlClient, DateTime kdyOdeslani)
        {
            TraceHelper.WriteLine(this, "+", "SetOdeslani");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.odeslani.ToString()
                };
            // Earlier times, such as DateTime.MinValue, are raised to the default floor before
            // they are kept and stored.
            if (kdyOdeslani < new DateTime(1970, 1, 1))
            {
                kdyOdeslani = new DateTime(1970, 1, 1); //specificke
                TraceHelper.WriteLine(this, "", "SetOdeslani", "nizke datum, dam minimum 1970");
            }
            this.odeslani = kdyOdeslani; //jen pro display!
            object[] value2 = {
                    this.id,
                    this.odeslani
                };
            TraceHelper.WriteLine(this, "", "SetOdeslani", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetOdeslani");
        }

        internal void SetCorrelationId(EpnSqlClient epnSqlClient, string corrId)
        {
            TraceHelper.WriteLine(this, "+", "SetCorrelationId");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.correlationid.ToString()
                };
            // Field and column get the same value without any check, so an empty id is stored as
            // given.
            this.correlationId = corrId; //jen pro display!
            object[] value2 = {
                    this.id,
                    corrId
                };
            TraceHelper.WriteLine(this, "", "SetCorrelationId", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetCorrelationId");
        }

        internal void SetStavCssz(EpnSqlClient epnSqlClient, DataTableNeschopenkyStavCssz stavCssz)
        {
            TraceHelper.WriteLine(this, "+", "SetStavCssz");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.stavcssz.ToString()
                };
            // The parameter shadows the field, hence this.. After the update, kontrolaDb must find
            // exactly one row with the id, otherwise the method throws with the field already
            // changed.
            this.stavCssz = stavCssz;
            object[] value2 = {
                    this.id,
                    (int)this.stavCssz
                };
            TraceHelper.WriteLine(this, "", "SetStavCssz", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            //verifikovat, jestli je neschopenka vždycky v databazi
            if (!kontrolaDb(epnSqlClient, this.id))
            {
                TraceHelper.WriteLine(this, "", "SetStavCssz", "kontroladb - kriticka chyba - nebyla nalezena nechopenka v databazi");
                throw new System.Exception("Neschopenku se nepodařilo najít v databázi.");
            }
            TraceHelper.WriteLine(this, "-", "SetStavCssz");
        }

        internal void SetPrijetiCssz(EpnSqlClient epnSqlClient, DataTableNeschopenkyPrijetiCssz prijeti)
        {
            TraceHelper.WriteLine(this, "+", "SetPrijetiCssz");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.prijeticssz.ToString()
                };
            // The field is updated first, and then only the prijeticssz column is written under
            // the id.
            this.prijetiCssz = prijeti;
            object[] value2 = {
                    this.id,
                    (int)this.prijetiCssz
                };
            TraceHelper.WriteLine(this, "", "SetPrijetiCssz", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetPrijetiCssz");
        }

        internal void SetAktivni(EpnSqlClient epnSqlClient, DataTableNeschopenkyAktivni aktivni)
        {
            TraceHelper.WriteLine(this, "+", "SetAktivni");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.aktivni.ToString()
                };
            // Same pattern: the field is set, and only the aktivni column is stored under the id.
            this.aktivni = aktivni;
            object[] value2 = {
                    this.id,
                    (int)this.aktivni
                };
            TraceHelper.WriteLine(this, "", "SetAktivni", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetAktivni");
        }

        internal void SetDruhyOdeslani(EpnSqlClient epnSqlClient, DataTableNeschopenkyDruhyOdeslani druhy)
        {
            TraceHelper.WriteLine(this, "+", "SetDruhyOdeslani");
            XmlNamespaceManager ns = new XmlNamespaceManager(this.messageXml.NameTable);
            ns.AddNamespace("n0", NAMESPACECSSZ);
            XmlNode zmena = null;
            // For HOL, one space is appended to the patient's first name in the XML. For the part
            // types, the space goes to the residence municipality, and the form is marked
            // corrective in the field and, when present, in FormularOprava. Each call adds one
            // more space, so two calls leave two. The pacientJmeno field keeps its old value.
            if (typ == DataTableNeschopenkyTyp.HOL) // pokud hol tak jen jmeno
            {
                zmena = messageXml.SelectSingleNode("/ePN/n0:FormularHPN/n0:PojistenecIdentifikace/n0:Jmeno", ns);
            }
            else
            {
                zmena = messageXml.SelectSingleNode("/ePN/n0:FormularHPN/n0:PobytVDobeNeschopnostiAdresa/n0:Obec", ns);
                opravna = true;
                //znacim jako opravne, popripade jmeno
                var opravnaXml = messageXml.SelectSingleNode("/ePN/n0:FormularHPN/n0:FormularOprava", ns);
                if (opravnaXml != null)
                {
                    opravnaXml.InnerText = "true";
                }
            }
            // If the chosen element is missing, the XML text stays as it was apart from the
            // corrective marking.
            if (zmena != null)
                zmena.InnerText = zmena.InnerText + " ";
            this.druhyOdeslani = druhy; //jen pro display!
            // Kind of sending, XML and corrective flag are written in one SetRecord call.
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.druhyodeslani.ToString(),
                     DataTableNeschopenky.xml.ToString(),
                     DataTableNeschopenky.opravna.ToString()
                };
            object[] value2 = {
                    this.id,
                    (int)this.druhyOdeslani,
                    this.messageXml.InnerXml,
                    opravna
                };
            TraceHelper.WriteLine(this, "", "SetDruhyOdeslani", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetDruhyOdeslani");
        }

        internal void SetNextPool(EpnSqlClient epnSqlClient, DateTime pPollKdy, int pPollInterval)
        {
            TraceHelper.WriteLine(this, "+", "SetPoll");
            string[] names2 = {
                    DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.pollkdy.ToString(),
                     DataTableNeschopenky.pollinterval.ToString()
                };
            this.pollKdy = pPollKdy; //jen pro display!
            // An interval above 43200 is cut to it, so 50000 becomes 43200. Smaller and negative
            // values pass unchanged.
            if (pPollInterval>43200)
            {
                pPollInterval = 43200;
            }
            this.pollInterval = pPollInterval;
            object[] value2 = {
                    this.id,
                    this.pollKdy,
                    this.pollInterval
                };
            TraceHelper.WriteLine(this, "", "SetPoll", "set record");
            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetPoll");
        }

        internal void SetHistorie(EpnSqlClient epnSqlClient, string popis)
        {
            TraceHelper.WriteLine(this, "+", "SetHistorie");
            string[] names2 = {
                    DataTableHistorie.uniqueid.ToString(),
                     DataTableHistorie.neschopenka_id.ToString(),
                     DataTableHistorie.kdy.ToString(),
                     DataTableHistorie.popis.ToString()
                };
            // A null description throws here. The text is trimmed and cut to 200 characters (250
            // become 200). It is trimmed again when stored, because the cut can end on a space.
            popis = popis.Trim();
            if (popis.Length > 200)
            {
                popis = popis.Substring(0, 200);
            }
            // Each history row gets its own new id and the current local time, and it links to the
            // record through neschopenka_id.
            object[] value2 = {
                    System.Guid.NewGuid(),
                    this.id,
                    DateTime.Now,
                    popis.Trim()
                };
            TraceHelper.WriteLine(this, "", "SetHistorie", "set record");
            epnSqlClient.SetRecord(DataTables.historie.ToString(), names2, value2);
            TraceHelper.WriteLine(this, "-", "SetHistorie");
        }

        internal void LoadFromDb(EpnSqlClient epnSqlClient, Guid parId)
        {
            TraceHelper.WriteLine(this, "+", "LoadFromDb", parId.ToString());
            int count = 0;
            // Same column list as in InsertIntoDb. The select below is built from it in this
            // order, so row[c] lines up with names2[c].
            string[] names2 = {
                     DataTableNeschopenky.id.ToString(),
                     DataTableNeschopenky.pacientjmeno.ToString(),
                     DataTableNeschopenky.pacientprijmeni.ToString(),
                     DataTableNeschopenky.pacientrc.ToString(),
                     DataTableNeschopenky.pacientid.ToString(),
                     DataTableNeschopenky.typ.ToString(),
                     DataTableNeschopenky.stavcssz.ToString(),
                     DataTableNeschopenky.aktivni.ToString(),
                     DataTableNeschopenky.druhyodeslani.ToString(),
                     DataTableNeschopenky.vznik.ToString(),
                     DataTableNeschopenky.opravna.ToString(),
                     DataTableNeschopenky.prijeticssz.ToString(),
                     DataTableNeschopenky.vystavilcpn.ToString(),
                     DataTableNeschopenky.vystavilicpe.ToString(),
                     DataTableNeschopenky.vystavilporcislo1.ToString(),
                     DataTableNeschopenky.vystavilporcislo2.ToString(),
                     DataTableNeschopenky.vystavilporcislo3.ToString(),
                     DataTableNeschopenky.odesilaicpe.ToString(),
                     DataTableNeschopenky.userjmeno.ToString(),
                     DataTableNeschopenky.userid.ToString(),
                     DataTableNeschopenky.xml.ToString(),
                     DataTableNeschopenky.correlationid.ToString(),
                     DataTableNeschopenky.odeslani.ToString(),
                     DataTableNeschopenky.pollkdy.ToString(),
                     DataTableNeschopenky.pollinterval.ToString()
                };
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            for (int i = 0; i < names2.Length; i++)
            {
                sql.Append(names2[i]);
                if (i < (names2.Length - 1))
                {
                    sql.Append(',');
                }
            }
            sql.Append(" from ");
            sql.Append(DataTables.neschopenky.ToString());
            sql.Append(" where " + DataTableNeschopenky.id.ToString() + " = @pid");
            TraceHelper.WriteLine(this, "", "LoadFromDb", sql.ToString());
            // The fields are overwritten for every returned row before the count is checked. With
            // zero rows nothing changes. With duplicates, the object already holds the last row's
            // values when the exception is thrown.
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { parId }))
            {
                TraceHelper.WriteLine(this, "", "LoadFromDb", "nalezena");
                count++;
                // The id column matches no branch below, so id comes from the argument. messageXml
                // is replaced by a new document before the xml column is parsed, and text that is
                // not XML throws.
                this.id = parId;
                int c = 0;
                int cisloVystavilPorCislo1 = 0;
                int cisloVystavilPorCislo2 = 0;
                this.messageXml = new XmlDocument();
                foreach (string name in names2)
                {
                    // Names are compared with the enum names regardless of case, and each column
                    // goes to one branch. c advances for every column, whether it matched or not.
                    if (name.ToUpper() == DataTableNeschopenky.pacientjmeno.ToString().ToUpper())
                    {
                        this.pacientJmeno = row[c].ToString().Trim();
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.pacientprijmeni.ToString().ToUpper())
                    {
                        this.pacientPrijmeni = row[c].ToString().Trim();
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.pacientrc.ToString().ToUpper())
                    {
                        this.pacientRC = row[c].ToString().Trim();
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.pacientid.ToString().ToUpper())
                    {
                        this.pacientId = int.Parse(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.typ.ToString().ToUpper())
                    {
                        // Enum values are stored as ints and turned back with Enum.ToObject, which
                        // also accepts numbers that have no defined member.
                        this.typ = (DataTableNeschopenkyTyp)Enum.ToObject(typeof(DataTableNeschopenkyTyp), int.Parse(row[c].ToString()));
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.stavcssz.ToString().ToUpper())
                    {
                        this.stavCssz = (DataTableNeschopenkyStavCssz)Enum.ToObject(typeof(DataTableNeschopenkyStavCssz), int.Parse(row[c].ToString()));
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.aktivni.ToString().ToUpper())
                    {
                        this.aktivni = (DataTableNeschopenkyAktivni)Enum.ToObject(typeof(DataTableNeschopenkyAktivni), int.Parse(row[c].ToString()));
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.druhyodeslani.ToString().ToUpper())
                    {
                        this.druhyOdeslani = (DataTableNeschopenkyDruhyOdeslani)Enum.ToObject(typeof(DataTableNeschopenkyDruhyOdeslani), int.Parse(row[c].ToString()));
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.vznik.ToString().ToUpper())
                    {
                        this.vznik = (DateTime)row[c];
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.opravna.ToString().ToUpper())
                    {
                        this.opravna = (bool)row[c];
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.prijeticssz.ToString().ToUpper())
                    {
                        this.prijetiCssz = (DataTableNeschopenkyPrijetiCssz)Enum.ToObject(typeof(DataTableNeschopenkyPrijetiCssz), int.Parse(row[c].ToString()));
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.vystavilcpn.ToString().ToUpper())
                    {
                        this.vystavilCpn = row[c].ToString().Trim();
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.vystavilicpe.ToString().ToUpper())
                    {
                        this.vystavilIcpe = int.Parse(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.vystavilporcislo1.ToString().ToUpper())
                    {
                        cisloVystavilPorCislo1 = int.Parse(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.vystavilporcislo2.ToString().ToUpper())
                    {
                        cisloVystavilPorCislo2 = int.Parse(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.vystavilporcislo3.ToString().ToUpper())
                    {
                        this.vystavilPorCislo3 = int.Parse(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.odesilaicpe.ToString().ToUpper())
                    {
                        this.odesilaIcpe = int.Parse(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.userjmeno.ToString().ToUpper())
                    {
                        this.userJmeno = row[c].ToString();
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.userid.ToString().ToUpper())
                    {
                        this.userId = int.Parse(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.xml.ToString().ToUpper())
                    {
                        this.messageXml.LoadXml(row[c].ToString());
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.correlationid.ToString().ToUpper())
                    {
                        this.correlationId = row[c].ToString();
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.odeslani.ToString().ToUpper())
                    {
                        this.odeslani = (DateTime)row[c];
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.pollkdy.ToString().ToUpper())
                    {
                        this.pollKdy = (DateTime)row[c];
                    }
                    else
                    if (name.ToUpper() == DataTableNeschopenky.pollinterval.ToString().ToUpper())
                    {
                        this.pollInterval = int.Parse(row[c].ToString());
                    }
                    c++;
                }
                // The two stored parts rebuild the full number. The cast to long is needed because
                // 251109 * 10000 = 2511090000 exceeds the int range.
                this.vystavilPorCisloDb = (long)cisloVystavilPorCislo1 * 10000 + cisloVystavilPorCislo2;
                // With issuer Icpe 0 the record is identified by CPN, so the visible number is 0,
                // while vystavilPorCisloDb keeps a value such as 2511090000.
                if (vystavilIcpe == 0)
                {
                    this.vystavilPorCislo = 0;
                }
                else
                    this.vystavilPorCislo = this.vystavilPorCisloDb;

            }
            // Zero rows means the id is unknown, and more than one means it is ambiguous. Both
            // throw, the latter after the fields were already overwritten.
            if (count <= 0)
            {
                throw new Exception("Neschopenka" + parId.ToString() + " nebyla nalezena v databázi, LoadFromDb().");
            }
            else
            if (count > 1)
            {
                throw new Exception("Neschopenka" + parId.ToString() + " nebyla načtena z databáze, nejdnoznačné id, LoadFromDb().");
            }
            TraceHelper.WriteLine(this, "-", "LoadFromDb", parId.ToString());
        }

        internal List<Guid> OznacPredchoziPodani(EpnSqlClient epnSqlClient)
        {
            TraceHelper.WriteLine(this, "+", "OznacPredchoziPodani");
            List<Guid> ret = new List<Guid>();
            // Only corrective part-type records look for predecessors. Anything else, HOL
            // included, returns an empty list without a query.
            if (this.opravna)
            {
                if (this.typ == DataTableNeschopenkyTyp.I_dil || this.typ == DataTableNeschopenkyTyp.II_dil)
                {
                    TraceHelper.WriteLine(this, "", "OznacPredchoziPodani", "vyhledat");
                    StringBuilder sql = new StringBuilder();
                    sql.Append("select ");
                    sql.Append(DataTableNeschopenky.id.ToString());
                    sql.Append(" from ");
                    sql.Append(DataTables.neschopenky.ToString());
                    sql.Append(" where ");
                    string[] names;
                    object[] values;
                    // Icpe 0 means the original is named by CPN, so rows are matched on CPN alone.
                    // Otherwise they are matched on issuer Icpe and both number parts: 2511090042
                    // gives 251109 and 42.
                    if (this.vystavilIcpe == 0) //talon
                    {
                        TraceHelper.WriteLine(this, "", "OznacPredchoziPodani", "papirova");
                        sql.Append(DataTableNeschopenky.vystavilcpn.ToString());
                        sql.Append(" = @pvystavilcpn");
                        names = new string[] { "@pvystavilcpn:string" };
                        values = new object[] { this.VystavilCpn };
                    }
                    else //elektronicka pn
                    {
                        TraceHelper.WriteLine(this, "", "OznacPredchoziPodani", "elektronicka");
                        sql.Append(DataTableNeschopenky.vystavilicpe.ToString());
                        sql.Append(" = @pvysticpe");
                        sql.Append(" and ");
                        sql.Append(DataTableNeschopenky.vystavilporcislo1.ToString());
                        sql.Append("=@pvystporc1");
                        sql.Append(" and ");
                        sql.Append(DataTableNeschopenky.vystavilporcislo2.ToString());
                        sql.Append("=@pvystporc2");
                        names = new string[] { "@pvysticpe:int32", "@pvystporc1:int32", "@pvystporc2:int32" };
                        values = new object[] { this.vystavilIcpe, this.vystavilPorCisloDb/10000, this.vystavilPorCisloDb%10000 };
                    }
                    sql.Append(" and ");
                    sql.Append(DataTableNeschopenky.aktivni.ToString());
                    sql.Append("=@paktivni");
                    sql.Append(" and ");
                    sql.Append(DataTableNeschopenky.typ.ToString());
                    sql.Append("=@ptyp");
                    sql.Append(" order by ");
                    sql.Append(DataTableNeschopenky.vznik.ToString());
                    // The two shared parameters are appended after the branch-specific ones, so
                    // names and values stay index-aligned.
                    int p = names.Length;
                    Array.Resize(ref names, p + 2);
                    names[p] = "@paktivni:int32";
                    names[p + 1] = "@ptyp:int32";
                    Array.Resize(ref values, p + 2);
                    values[p] = (int)DataTableNeschopenkyAktivni.Aktivni;
                    values[p + 1] = (int)this.typ;
                    TraceHelper.WriteLine(this, "", "OznacPredchoziPodani", sql.ToString());
                    // Every active row of the same type with the same number, except this record,
                    // is set to Oznaceno_k_vymazu, and its id is returned in vznik order. The
                    // current record is excluded by id, whether or not it is already stored.
                    foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), names, values))
                    {
                        if ((Guid)row[0] != this.id)
                        {
                            TraceHelper.WriteLine(this, "", "OznacPredchoziPodani", "set record");
                            epnSqlClient.SetRecord(DataTables.neschopenky.ToString(),
                                new string[] { DataTableNeschopenky.id.ToString(), DataTableNeschopenky.aktivni.ToString() },
                                new object[] { (Guid)row[0], (int)DataTableNeschopenkyAktivni.Oznaceno_k_vymazu });
                            ret.Add((Guid)row[0]);
                        }
                    }
                }
            }
            TraceHelper.WriteLine(this, "-", "OznacPredchoziPodani");
            return ret;
        }

        // statické veci pro tridu:
        // static veci

        internal static XmlElement GetChyby(EpnSqlClient epnSqlClient, Guid Id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.GetChyby", Id.ToString());
            // Exactly one row must match the id, otherwise the method throws. The column text is
            // parsed as XML, so an empty stored value makes LoadXml throw. The returned element
            // belongs to a new document.
            XmlDocument ret = new XmlDocument();
            string sql = "select " + DataTableNeschopenky.chybycssz.ToString()
                          + " from " + DataTables.neschopenky.ToString()
                          + " where " + DataTableNeschopenky.id.ToString()
                          + " = @pid";
            TraceHelper.WriteLine(null, "", "static Neschopenka.GetChyby", sql);
            int pocet = 0;
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { Id }))
            {
                pocet++;
                TraceHelper.WriteLine(null, "", "stat Neschopenka.GetChyby", "nalezena");
                ret.LoadXml(row[0].ToString());
            }
            if (pocet <= 0)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla nalezena v databázi, GetChyby().");
            }
            else
            if (pocet > 1)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla načtena z databáze, nejdnoznačné id, GetChyby().");
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.GetChyby");
            return ret.DocumentElement;
        }

        internal static DataTableNeschopenkyDruhyOdeslani GetDruhyOdeslani(EpnSqlClient epnSqlClient, Guid Id)
        {
            TraceHelper.WriteLine(null, "+", "Stat Neschopenka.GetDruhyOdeslani", Id.ToString());
            // This starting value is never returned on its own: a missing row throws, and a found
            // row overwrites it.
            DataTableNeschopenkyDruhyOdeslani ret = DataTableNeschopenkyDruhyOdeslani.Prvni;
            string sql = "select " + DataTableNeschopenky.druhyodeslani.ToString()
                          + " from " + DataTables.neschopenky.ToString()
                          + " where " + DataTableNeschopenky.id.ToString()
                          + " = @pid";
            TraceHelper.WriteLine(null, "", "stat Neschopenka.GetDruhyOdeslani", sql);
            int pocet = 0;
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { Id }))
            {
                TraceHelper.WriteLine(null, "", "stat Neschopenka.GetDruhyOdeslani", "nalezena");
                pocet++;
                // The stored int is mapped back to the enum without checking that it is a defined
                // member.
                ret = (DataTableNeschopenkyDruhyOdeslani)Enum.ToObject(typeof(DataTableNeschopenkyDruhyOdeslani), int.Parse(row[0].ToString()));
            }
            if (pocet <= 0)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla nalezena v databázi, GetDruhyOdeslani().");
            }
            else
            if (pocet > 1)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla načtena z databáze, nejdnoznačné id, GetDruhyOdeslani().");
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.GetDruhyOdeslani");
            return ret;
        }

        internal static XmlElement GetXml(EpnSqlClient epnSqlClient, Guid Id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.GetXml", Id.ToString());
            // Returns the stored form XML as the root element of a new document, so changes to it
            // do not reach the row.
            XmlDocument ret = new XmlDocument();
            string sql = "select " + DataTableNeschopenky.xml.ToString()
                          + " from " + DataTables.neschopenky.ToString()
                          + " where " + DataTableNeschopenky.id.ToString()
                          + " = @pid";
            TraceHelper.WriteLine(null, "", "stat Neschopenka.GetXml", sql);
            int pocet = 0;
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { Id }))
            {
                TraceHelper.WriteLine(null, "", "stat Neschopenka.GetXml", "nalezena");
                pocet++;
                ret.LoadXml(row[0].ToString());
            }
            if (pocet <= 0)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla nalezena v databázi, GetXml().");
            }
            else
            if (pocet > 1)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla načtena z databáze, nejdnoznačné id, GetXml().");
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.GetXml");
            return ret.DocumentElement;
        }

        internal static DataTableNeschopenkyAktivni GetAktivni(EpnSqlClient epnSqlClient, Guid Id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.GetAktivni", Id.ToString());
            // Same single-row rule as the other getters. The stored int is turned back into the
            // enum.
            DataTableNeschopenkyAktivni ret = DataTableNeschopenkyAktivni.Aktivni;
            string sql = "select " + DataTableNeschopenky.aktivni.ToString()
                          + " from " + DataTables.neschopenky.ToString()
                          + " where " + DataTableNeschopenky.id.ToString()
                          + " = @pid";
            TraceHelper.WriteLine(null, "", "static Neschopenka.GetAktivni", sql);
            int pocet = 0;
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { Id }))
            {
                TraceHelper.WriteLine(null, "", "stat Neschopenka.GetAktivni", "nalezena");
                pocet++;
                ret = (DataTableNeschopenkyAktivni)Enum.ToObject(typeof(DataTableNeschopenkyAktivni), int.Parse(row[0].ToString()));
            }
            if (pocet <= 0)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla nalezena v databázi, GetAktivni().");
            }
            else
            if (pocet > 1)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla načtena z databáze, nejdnoznačné id, GetAktivni().");
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.GetAktivni");
            return ret;
        }

        internal static DataTableNeschopenkyStavCssz GetStavCssz(EpnSqlClient epnSqlClient, Guid Id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.GetStavCssz", Id.ToString());
            // Same single-row rule. The starting value only matters until the found row overwrites
            // it.
            DataTableNeschopenkyStavCssz ret = DataTableNeschopenkyStavCssz.Pripraveno;
            string sql = "select " + DataTableNeschopenky.stavcssz.ToString()
                          + " from " + DataTables.neschopenky.ToString()
                          + " where " + DataTableNeschopenky.id.ToString()
                          + " = @pid";
            TraceHelper.WriteLine(null, "", "static Neschopenka.GetStavCssz", sql);
            int pocet = 0;
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { Id }))
            {
                TraceHelper.WriteLine(null, "", "stat Neschopenka.GetStavCssz", "nalezena");
                pocet++;
                ret = (DataTableNeschopenkyStavCssz)Enum.ToObject(typeof(DataTableNeschopenkyStavCssz), int.Parse(row[0].ToString()));
            }
            if (pocet <= 0)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla nalezena v databázi, GetStavCssz().");
            }
            else
            if (pocet > 1)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla načtena z databáze, nejdnoznačné id, GetStavCssz().");
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.GetStavCssz");
            return ret;
        }

        internal static DateTime GetOdeslani(EpnSqlClient epnSqlClient, Guid Id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.GetOdeslani", Id.ToString());
            DateTime ret = new DateTime(1970, 1, 1);
            string sql = "select " + DataTableNeschopenky.odeslani.ToString()
                          + " from " + DataTables.neschopenky.ToString()
                          + " where " + DataTableNeschopenky.id.ToString()
                          + " = @pid";
            TraceHelper.WriteLine(null, "", "static Neschopenka.GetOdeslani", sql);
            int pocet = 0;
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { Id }))
            {
                TraceHelper.WriteLine(null, "", "stat Neschopenka.GetOdeslani", "nalezena");
                pocet++;
                // The stored value is cast straight to DateTime.
                ret = (DateTime)row[0];
            }
            if (pocet <= 0)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla nalezena v databázi, GetOdeslani().");
            }
            else
            if (pocet > 1)
            {
                throw new Exception("Neschopenka" + Id.ToString() + " nebyla načtena z databáze, nejdnoznačné id, GetOdeslani().");
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.GetOdeslani");
            return ret;
        }

        internal static List<ZaznamHistorieNeschopenky> GetHistorie(EpnSqlClient epnSqlClient, Guid Id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.GetHistorie", Id.ToString());
            // Unlike the other getters, having no rows is not an error: an unknown id gives an
            // empty list. Entries come back ordered by kdy.
            List<ZaznamHistorieNeschopenky> ret = new List<ZaznamHistorieNeschopenky>();
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append(DataTableHistorie.kdy.ToString());
            sql.Append(",");
            sql.Append(DataTableHistorie.popis.ToString());
            sql.Append(" from ");
            sql.Append(DataTables.historie.ToString());
            sql.Append(" where ");
            sql.Append(DataTableHistorie.neschopenka_id.ToString());
            sql.Append(" = @pid");
            sql.Append(" order by ");
            sql.Append(DataTableHistorie.kdy.ToString());

            TraceHelper.WriteLine(null, "", "static Neschopenka.GetHistprie", sql.ToString());
            foreach (object[] row in epnSqlClient.Select(DataTables.historie.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { Id }))
            {
                ZaznamHistorieNeschopenky z = new ZaznamHistorieNeschopenky();
                z.Kdy = (DateTime)row[0];
                z.Popis = row[1].ToString();
                ret.Add(z);
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.GetHistorie");
            return ret;
        }

        internal static bool existPn(EpnSqlClient epnSqlClient, Guid id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.existPn", id.ToString());
            // True when count(*) is at least 1, so duplicate ids also count as existing.
            // kontrolaDb demands exactly 1 instead.
            bool ret = false;
            StringBuilder sql = new StringBuilder();
            sql.Append("select count(*)");
            sql.Append(" from ");
            sql.Append(DataTables.neschopenky.ToString());
            sql.Append(" where ");
            sql.Append(DataTableNeschopenky.id.ToString());
            sql.Append(" = @pid");
            TraceHelper.WriteLine(null, "", "static Neschopenka.existPn", sql.ToString());
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), new string[] { "@pid:Guid" }, new object[] { id }))
            {
                if (int.Parse(row[0].ToString()) < 1)
                    break;
                ret = true;
                break;
            }
            TraceHelper.WriteLine(null, "-", "stat Neschopenka.existPn");
            return ret;
        }

        public static bool PodminkaOdeslani(DataTableNeschopenkyAktivni aktivni, DataTableNeschopenkyStavCssz stavCssz)
        {
            // A record may be sent only while it is active and still Pripraveno. Every other
            // combination returns false.
            return aktivni == DataTableNeschopenkyAktivni.Aktivni && stavCssz == DataTableNeschopenkyStavCssz.Pripraveno;
        }

        // pomocne soubory
        private static bool kontrolaDb(EpnSqlClient epnSqlClient, Guid id)
        {
            TraceHelper.WriteLine(null, "+", "stat neschopenka.kontrolaDb", id.ToString());
            bool ret = false;
            StringBuilder sql = new StringBuilder();
            sql.Append("select count(*) from ");
            sql.Append(DataTables.neschopenky.ToString());
            sql.Append(" where ");
            sql.Append(DataTableNeschopenky.id.ToString());
            sql.Append("=@pid");
            string[] names = { "@pid:Guid" };
            object[] values = { id };
            foreach (object[] row in epnSqlClient.Select(DataTables.neschopenky.ToString(), sql.ToString(), names, values))
            {
                // Only a count of exactly one gives true. Zero and duplicate ids both give false,
                // which makes InsertIntoDb and SetStavCssz throw.
                ret = (int.Parse(row[0].ToString()) == 1);
                break;
            }
            TraceHelper.WriteLine(null, "-", "stat neschopenka.kontrolaDb", id.ToString());
            return ret;
        }
        public static bool EnabledForIcpeStatic(int odesilaIcpe, int icpeUser)
        {
            // Plain equality of the two Icpe values, shared with the instance method
            // EnabledForIcpe.
            return odesilaIcpe == icpeUser;
        }

        public static string SelectStringChyby(XmlNode chybyXml)
        {
            // A null input returns an empty string. Otherwise one error text is chosen by a fixed
            // priority over the structures the stored XML can hold.
            string ret = "";
            XmlNode aKOD = null;
            XmlNode pREDA = null;
            XmlNode gOVTALK = null;
            XmlNode cHYBAMODULU = null;

            XmlNamespaceManager ns = null;

            if (chybyXml != null)
            {
                ns = new XmlNamespaceManager(chybyXml.OwnerDocument.NameTable);
                ns.AddNamespace("gt", "http://www.govtalk.gov.uk/CM/envelope");
                ns.AddNamespace("ns0", "http://schemas.cssz.cz/epodani/protokol/1.0.0");
                // The paths below are relative and start at Result, so the context is adjusted
                // first. A Root element is replaced by the document's /Root. A Result element is
                // replaced by the document node, which makes Result its child. Other names stay as
                // given.
                if (chybyXml.Name == "Root")
                {
                    chybyXml = chybyXml.SelectSingleNode("/Root");
                }
                else
                if (chybyXml.Name == "Result")
                {
                    chybyXml = chybyXml.SelectSingleNode("/");
                }
            }
            if (chybyXml != null)
            {
                // Each group counts only if it has at least one entry. A results list without
                // ZpracovaniVysledek, or an error list without Error, is dropped.
                aKOD = chybyXml.SelectSingleNode("Result/ZpracovaniProtokolXml/ns0:ZpracovaniProtokol/ns0:ZpracovaniVysledky", ns);
                if (aKOD != null)
                {
                    if (aKOD.SelectNodes("ns0:ZpracovaniVysledek", ns).Count == 0)
                        aKOD = null;
                }
                pREDA = chybyXml.SelectSingleNode("Result/ZpracovaniProtokolXml/ns0:ZpracovaniProtokol/ns0:PodaniZpracovaniVysledek", ns);
                gOVTALK = chybyXml.SelectSingleNode("Result/gt:GovTalkMessage/gt:GovTalkDetails/gt:GovTalkErrors", ns);
                if (gOVTALK != null)
                {
                    if (gOVTALK.SelectNodes("gt:Error", ns).Count == 0)
                        gOVTALK = null;
                }
                cHYBAMODULU = chybyXml.SelectSingleNode("Result/ChybaModulu", ns);
                // Priority: processing results, then the main submission result, then envelope
                // errors, then ChybaModulu, otherwise a generic message. Among the processing
                // results, the last non-blank Chyba/Text wins.
                if (aKOD != null)
                {
                    foreach (XmlNode zp in aKOD.SelectNodes("ns0:ZpracovaniVysledek", ns))
                    {
                        var kod = zp.SelectSingleNode("ns0:Chyba/ns0:Text", ns);
                        if (kod != null)
                        {
                            if (!string.IsNullOrWhiteSpace(kod.InnerText))
                            {
                                ret = kod.InnerText.Trim();
                            }
                        }
                    }
                }
                else
                if (pREDA != null)
                {
                    // The main error text may be empty, and a missing HlavniChyba leaves the
                    // result empty.
                    var chybaPoda = pREDA.SelectSingleNode("ns0:HlavniChyba/ns0:Text", ns);
                    if (chybaPoda != null)
                    {
                        ret = chybaPoda.InnerText.Trim();
                    }
                }
                else
                if (gOVTALK != null)
                {
                    // Every Error with a Text overwrites the result, so the last one wins, even
                    // when its text is blank.
                    foreach (XmlNode zp in gOVTALK.SelectNodes("gt:Error", ns))
                    {
                        var kod = zp.SelectSingleNode("gt:Text", ns);
                        if (kod != null)
                        {
                            ret = kod.InnerText.Trim();
                        }
                    }
                }
                else
                {
                // ChybaModulu is an unprefixed child of Result. When none of the four structures
                // is present, the generic text is returned and the whole XML is traced.
                if (cHYBAMODULU != null)
                    {
                        ret = cHYBAMODULU.InnerText.Trim();
                    }
                    else
                    {
                        ret = "Chybu se nepodařilo zobrazit.";
                        TraceHelper.WriteLine(null, "", "SelectStringChyby neocekavana struktura", chybyXml.OuterXml);
                    }
                }
            }
            return ret;
        }
    }
}
