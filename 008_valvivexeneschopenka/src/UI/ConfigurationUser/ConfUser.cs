/*
 * Holds one user's configuration: branch code and its name, notice mail, certificate, starting
 * number, server id and a print text. LoadFromDb fills the properties from the icpe row keyed by
 * icpe and the certifikaty row keyed by user id. SaveToDb writes the same values back through
 * SetRecord. ShowConfiguration opens ConfigurationFrm with this instance attached and saves only
 * when the dialog closes with OK, while FromConfigurationForm overwrites the properties with new
 * values. The branch name is never stored; it is always derived from the code by NajdiPobockuCSSZ
 * against the Pobocky XML resource.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using valvivex.eneschopenka.Persistor;
using valvivex.eneschopenka.Properties;
using VALVIVEX.Tools.Certificates;
using valvivex.lib.Certificates;

namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    [ExcludeFromCodeCoverage()]
    internal class ConfUser
    {
        internal string PobockaCsszKod { get; private set; }
        internal string PobockaCsszNaz { get; private set; }
        internal string NoticeMail { get; private set; }
        internal ICertificateInfo Certificate { get; private set; }
        internal int CislovatPnOd { get; private set; }
        internal DataTableIcpeServerId ServerId { get; private set; }
        internal string TextTiskDil2b { get; private set; }

        /// <summary>
        /// Takes the icpe number and user id from userProperties and delegates to the overload
        /// below.
        /// </summary>
        internal void LoadFromDb(EpnSqlClient epnSqlClient, UserProperties userProperties)
        {
            LoadFromDb(epnSqlClient, userProperties.Icpe, userProperties.UserId);
        }

        internal void LoadFromDb(EpnSqlClient epnSqlClient, int icpe, int userId)
        {
            TraceHelper.WriteLine(this, "+", "LoadFromDb");

            // Defaults are set first so that a missing icpe row or certificate row still leaves a
            // defined state: for example, ServerId stays Ostry1 and Certificate stays null.
            PobockaCsszKod = "";
            PobockaCsszNaz = "";
            NoticeMail = "";
            CislovatPnOd = 0;
            Certificate = null;
            ServerId = DataTableIcpeServerId.Ostry1;
            TextTiskDil2b = "";

            // db icpe
            TraceHelper.WriteLine(this, "", "LoadFromDb", "tabulka icpe");
            string[] fieldsIcpe =
            { 
                DataTableIcpe.pobockacssz.ToString(), 
                DataTableIcpe.noticemail.ToString(),
                DataTableIcpe.serverid.ToString(),
                DataTableIcpe.cislovatpnod.ToString(),
                DataTableIcpe.texttiskdil2b.ToString()
            };
            StringBuilder stmIcpe = new StringBuilder();
            stmIcpe.Append("select ");
            // Joins the column names with commas and no trailing comma. With these five fields the
            // statement becomes select pobockacssz,noticemail,serverid,cislovatpnod,texttiskdil2b
            // from icpe where icpe = @picpe.
            for (int i = 0; i < fieldsIcpe.Length; i++)
            {
                stmIcpe.Append(fieldsIcpe[i]);
                if (i < fieldsIcpe.Length - 1)
                {
                    stmIcpe.Append(',');
                }
            }
            stmIcpe.Append(" from "); stmIcpe.Append(DataTables.icpe.ToString());
            stmIcpe.Append(" where icpe = @picpe");

            TraceHelper.WriteLine(this, "", "LoadFromDb", stmIcpe.ToString());

            // The parameter is declared by name and type next to its value. Only the first
            // returned row is used, because the loop body ends with break.
            foreach (object[] values in epnSqlClient.Select(DataTables.icpe.ToString(), stmIcpe.ToString(), 
                new string[] { "@picpe:int32" }, new object[] { icpe }))
            {
                int i = 0;
                // Values come back in the order of fieldsIcpe, so the running index i pairs each
                // key with its value. Keys are compared by upper-casing both sides.
                foreach (string key in fieldsIcpe)
                {
                    if (key.ToUpper() == DataTableIcpe.noticemail.ToString().ToUpper()) { NoticeMail = values[i].ToString().Trim(); }
                    else if (key.ToUpper() == DataTableIcpe.pobockacssz.ToString().ToUpper()) { PobockaCsszKod = values[i].ToString().Trim(); }
                    else if (key.ToUpper() == DataTableIcpe.serverid.ToString().ToUpper()) { ServerId = (DataTableIcpeServerId)System.Enum.ToObject(typeof(DataTableIcpeServerId), int.Parse(values[i].ToString())); }
                    else if (key.ToUpper() == DataTableIcpe.cislovatpnod.ToString().ToUpper()) { CislovatPnOd = int.Parse(values[i].ToString()); }
                    else if (key.ToUpper() == DataTableIcpe.texttiskdil2b.ToString().ToUpper()) { TextTiskDil2b = values[i].ToString().Trim(); }
                    i++;
                }
                break;
            }

            TraceHelper.WriteLine(this, "", "LoadFromDb najdu pobocku", PobockaCsszKod);
            string pobockaNaz = "";
            // A code that is unknown or not three characters long yields an empty name; the
            // boolean result is not used here.
            NajdiPobockuCSSZ(PobockaCsszKod, out pobockaNaz);
            PobockaCsszNaz = pobockaNaz;

            // db certifikaty
            TraceHelper.WriteLine(this, "", "LoadFromDb", "tabulka certifikaty");
            string[] fieldsCert =
            { 
                DataTableCertifikaty.issuer.ToString(), 
                DataTableCertifikaty.serialnumber.ToString()
            };
            StringBuilder stmCert = new StringBuilder();
            stmCert.Append("select ");
            // Same comma join as above, giving select issuer,serialnumber from certifikaty where
            // userid = @puserid.
            for (int i = 0; i < fieldsCert.Length; i++)
            {
                stmCert.Append(fieldsCert[i]);
                if (i < fieldsCert.Length - 1)
                {
                    stmCert.Append(',');
                }
            }
            stmCert.Append(" from "); stmCert.Append(DataTables.certifikaty.ToString());
            stmCert.Append(" where userid = @puserid");

            TraceHelper.WriteLine(this, "", "LoadFromDb", stmCert.ToString());

            foreach (object[] values in epnSqlClient.Select(DataTables.certifikaty.ToString(), stmCert.ToString(),
                new string[] { "@puserid:int32" }, new object[] { userId }))
            {
                int i = 0;
                string issuer = "";
                string serialNumber = "";

                foreach (string key in fieldsCert)
                {
                    if (key.ToUpper() == DataTableCertifikaty.issuer.ToString().ToUpper()) { issuer = values[i].ToString().Trim(); }
                    else if (key.ToUpper() == DataTableCertifikaty.serialnumber.ToString().ToUpper()) { serialNumber = values[i].ToString().Trim(); }
                    i++;
                }

                // A row with a blank issuer or serial number leaves Certificate null rather than
                // building a partial certificate.
                if (string.IsNullOrWhiteSpace(issuer) || string.IsNullOrWhiteSpace(serialNumber))
                {
                    break;
                }

                TraceHelper.WriteLine(this, "", "LoadFromDb", "new CertificateInfo");
                this.Certificate = new CertificateInfo(issuer, serialNumber);
                // Only the first certificate row for the user is considered.
                break;
            }

            TraceHelper.WriteLine(this, "-", "LoadFromDb");
        }

        internal void SaveToDb(EpnSqlClient epnSqlClient, UserProperties userProperties)
        {
            TraceHelper.WriteLine(this, "+", "SaveToDb");

            // icpe
            string[] fieldsIcpe = 
            { 
                DataTableIcpe.icpe.ToString(), 
                DataTableIcpe.noticemail.ToString(),
                DataTableIcpe.pobockacssz.ToString(),
                DataTableIcpe.cislovatpnod.ToString(),
                DataTableIcpe.serverid.ToString(),
                DataTableIcpe.texttiskdil2b.ToString()
            };
            // Values line up by position with fieldsIcpe, so a new field needs its value at the
            // same index. The print text is cut to 100 characters: a 130-character text keeps its
            // first 100, while a short one is padded to 100 and the padding is trimmed off again.
            // ServerId is stored as its int value.
            object[] valuesIcpe = 
            { 
                userProperties.Icpe, 
                NoticeMail.Trim(), 
                PobockaCsszKod.Trim(),
                CislovatPnOd,
                (int)ServerId,
                TextTiskDil2b.PadRight(100).Substring(0, 100).Trim()
            };

            TraceHelper.WriteLine(this, "", "SaveToDb", "set record icpe");
            epnSqlClient.SetRecord(DataTables.icpe.ToString(), fieldsIcpe, valuesIcpe);

            // certifikaty
            string[] fieldsCert = 
            { 
                DataTableCertifikaty.userid.ToString(), 
                DataTableCertifikaty.issuer.ToString(), 
                DataTableCertifikaty.serialnumber.ToString()
            };
            string cIssuer = "";
            string cSerialNumber = "";
            // Without a certificate, or with blank parts, empty strings are written; LoadFromDb
            // later reads these back as no certificate.
            if (Certificate != null && !string.IsNullOrWhiteSpace(Certificate.Issuer))
            {
                cIssuer = Certificate.Issuer.Trim();
            }
            if (Certificate != null && !string.IsNullOrWhiteSpace(Certificate.SerialNumber))
            {
                cSerialNumber = Certificate.SerialNumber.Trim();
            }
            object[] valuesCert = 
            { 
                userProperties.UserId, 
                cIssuer, 
                cSerialNumber 
            };

            TraceHelper.WriteLine(this, "", "SaveToDb", "set record certifikaty");
            epnSqlClient.SetRecord(DataTables.certifikaty.ToString(), fieldsCert, valuesCert);

            TraceHelper.WriteLine(this, "-", "SaveToDb");
        }

        internal DialogResult ShowConfiguration(int dlgOwnerHandle, EpnSqlClient epnSqlClient, UserProperties userProperties)
        {
            TraceHelper.WriteLine(this, "+", "ShowConfiguration");

            DialogResult retVal = DialogResult.None;

            // A handle of 0 is passed as IntPtr.Zero; any other int is wrapped as the owner window
            // handle for the dialog.
            IWin32Window frmOwner = UIHelper.WindowFromHandle(dlgOwnerHandle == 0 ? System.IntPtr.Zero :
                        new System.IntPtr(dlgOwnerHandle));

            using (ConfigurationFrm frm = new ConfigurationFrm("Konfigurace"))
            {
                // Both are assigned before ShowDialog because the form's setters push them into
                // its hosted control at assignment time.
                frm.UserProperties = userProperties;
                frm.ConfUser = this;

                TraceHelper.WriteLine(this, "", "ShowConfiguration", "show dialog");
                retVal = frm.ShowDialog(frmOwner);
                
                // Only OK persists, and SaveToDb writes whatever the properties hold when the
                // dialog closes.
                if (retVal == DialogResult.OK)
                {
                    TraceHelper.WriteLine(this, "", "ShowConfiguration", "savetodb");
                    SaveToDb(epnSqlClient, userProperties);
                }
            }

            TraceHelper.WriteLine(this, "-", "ShowConfiguration");

            return retVal;
        }

        /// <summary>
        /// Strings are trimmed before they are stored, and the branch name is looked up again so it
        /// matches the new code.
        /// </summary>
        internal void FromConfigurationForm(string pobocka, string mail, 
            int cislovatPnOd, ICertificateInfo cert, DataTableIcpeServerId serverId,
            string textTiskDil2b)
        {
            TraceHelper.WriteLine(this, "+", "FromConfigurationForm");

            PobockaCsszKod = pobocka.Trim();
            NoticeMail = mail.Trim();
            this.Certificate = cert;
            this.ServerId = serverId;
            this.CislovatPnOd = cislovatPnOd;
            this.TextTiskDil2b = textTiskDil2b.Trim();
            
            string pobockaNaz = "";
            NajdiPobockuCSSZ(PobockaCsszKod, out pobockaNaz);
            PobockaCsszNaz = pobockaNaz;

            TraceHelper.WriteLine(this, "-", "FromConfigurationForm");
        }

        /// <summary>
        /// Returns true and the name when the trimmed code has exactly three characters and equals
        /// a Kod element under /C_OKR/Okr. Otherwise it returns false and an empty name. The XML
        /// resource is parsed on every call, and the loop does not stop at a match, so with
        /// duplicate codes the last matching Naz wins.
        /// </summary>
        internal static bool NajdiPobockuCSSZ(string pobockaKod, out string pobockaNaz)
        {
            TraceHelper.WriteLine(null, "+", "stat ConfUser.NajdiPobockuCSSZ");
            pobockaNaz = "";
            bool retVal = false;

            pobockaKod = pobockaKod.Trim();
            if (pobockaKod.Length == 3)
            {
                System.Xml.XmlDocument csszPobocky = new System.Xml.XmlDocument();
                TraceHelper.WriteLine(null, "", "stat Confuser.NajdiPobockuCSSZ", "load xml");
                csszPobocky.LoadXml(Resources.Pobocky);
                XmlNodeList nodeList = csszPobocky.SelectNodes(@"/C_OKR/Okr");
                foreach (XmlNode node in nodeList)
                {
                    XmlNode nodeKod = node.SelectSingleNode("Kod");
                    if (nodeKod != null && nodeKod.InnerText == pobockaKod)
                    {
                        retVal = true;
                        pobockaNaz = node.SelectSingleNode("Naz").InnerText;
                    }
                }
            }
            TraceHelper.WriteLine(null, "-", "stat ConfUser.NajdiPobockuCSSZ");
            return retVal;
        }
    }
}
