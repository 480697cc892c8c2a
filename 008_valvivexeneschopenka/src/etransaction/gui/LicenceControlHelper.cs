/*
 * Interprets a licence status for the panels: whether the licence is violated, the licensed and
 * used user counts, and a warning text built from them. The one-argument constructor takes the
 * system name from the default integration system info, and that name is inserted into the
 * warning.
 */
namespace valvivex.eneschopenka.etransaction.gui
{
    using valvivex.eneschopenka.etransaction.Wrapper;
    using valvivex.etransaction.Integration;
    using System;
    using System.Linq;

    class LicenceControlHelper
    {
        private readonly string systemName;
        private LicenceStatusWrapper licenceStatus;

        public LicenceControlHelper(LicenceStatusWrapper licenceStatus)
            : this(licenceStatus, IntegrationSystemInfo.Default.SystemName)
        {
        }

        public LicenceControlHelper(LicenceStatusWrapper licenceStatus, string systemName)
        {
            this.licenceStatus = licenceStatus;
            this.systemName = systemName;
        }

        public bool IsLicenceViolation
        {
            get
            {
                // A value of exactly "1" in this app setting turns the check off, whatever the
                // status says.
                if ("1".Equals(System.Configuration.ConfigurationManager.AppSettings["DisableNevilMeddiLicenceCheck"]))
                {
                    return false;
                }

                // Missing licence data is treated as no violation.
                if (this.licenceStatus == null)
                {
                    return false;
                }

                return !this.licenceStatus.IsLicenced;
            }
        }

        public int LicenceCount
        {
            get
            {
                var result = 0;
                // Falls back to 0 when there is no status.
                if (this.licenceStatus?.LicenceCount != null)
                {
                    result = this.licenceStatus.LicenceCount;
                }

                return result;
            }
        }

        public string Message
        {
            get
            {
                var result = "";
                // Empty unless a violation is found. A licence count of 0 gives the not-licensed
                // text; otherwise the count text, where {2} is used minus licensed, so 7 used
                // users with 5 licences asks to disconnect at least 2.
                if (this.IsLicenceViolation)
                {
                    if (this.licenceStatus == null)
                    {
                        result = "";
                    }
                    else
                    {
                        if (this.LicenceCount == 0)
                        {
                            result = string.Format("Nadstavbový modul není aktuálně uvedený ve Vaší licenci.\nObjednejte si prosím odpovídající rozsah propojení na tel. 555 000 000 nebo emailu sales@vendor.example");
                        }
                        else
                        {
                            result = string.Format("Identifikovali jsme nesoulad v počtu propojených úzivatelů s aplikací {3}.\nPonižte prosím počet propojení přes níže uvedené tlačítko odpojit, aby odpovídal předplaceným paušálům\nnebo si objednejte odpovídající rozsah propojení na tel. 555 000 000 nebo emailu sales@vendor.example.\nV případě, že tak neučiníte, přestane propojení s aplikací {3} fungovat pro všechny uživatele.\n\nNadstavbový modul je nyní propojen s tímto počtem uživatelů: {0}.\nMaximální povolený počet uživatelů v aktuální licenci je {1}.\nPro správné použití modulu je potřeba odpojit alespoň {2} uživatelů nebo dokoupit příslušný počet licencí.\nObjednejte si prosím odpovídající rozsah propojení na tel. 555 000 000 nebo emailu sales@vendor.example", this.UsedDoctorsCount, this.LicenceCount, this.UsedDoctorsCount - this.LicenceCount, this.systemName);
                        }
                    }
                }

                return result;
            }
        }

        public int UsedDoctorsCount
        {
            get
            {
                var result = 0;
                // Counts the used doctor entries, or 0 when the status or its list is null.
                if (this.licenceStatus?.UsedDoctors != null)
                {
                    result = this.licenceStatus.UsedDoctors.Count();
                }

                return result;


            }
        }

        /// <summary>
        /// Exactly one code maps to its own product label; every other value, null and other letter
        /// case included, maps to the second label.
        /// </summary>
        public static string AisTypeToProduct(string aistype)
        {
            string result;
            if (aistype == "MEDICUS")
            {
                result = "MEDICUS";
            }
            else
            {
                result = "PC DOKTOR";
            }

            return result;
        }
        
    }
}
