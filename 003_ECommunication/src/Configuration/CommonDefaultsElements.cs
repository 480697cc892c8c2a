/*
 * Configuration elements for the Common section of Defaults.xml. Every property reads and writes
 * the element's attribute bag through the indexer, and a declared DefaultValue is what an absent
 * attribute yields. ApplicationSettings reads these values: CommonSpecificDefaults supplies
 * per-insurer names, portals, account handling and ZUHR, and FDavkaTypeRuleElementCollection
 * supplies the rules GetFDavkaType searches by insurer code.
 */
using System;
using System.Configuration;

namespace ECommunication.Configuration
{
    /// <summary>
    /// Prvky sekce Common v Defaults.xml.
    /// </summary>
    internal class BookOfSubmissionsDefaults : ConfigurationElement
    {
        /// <summary>
        /// An absent attribute means false; BookOfSubmissionsSettings compares its own value
        /// against this to decide what to write.
        /// </summary>
        [ConfigurationProperty("UsePagedGrid", DefaultValue = false)]
        public bool UsePagedGrid
        {
            get { return (bool)this["UsePagedGrid"]; }
            set { this["UsePagedGrid"] = value; }
        }
    }

    /// <summary>
    /// Mailbox message view defaults: paged grid off, marking viewed items as read on (also when
    /// the selection changes), and a timeout of 0 unless configured.
    /// </summary>
    internal class MailboxMessagesDefaults : ConfigurationElement
    {
        [ConfigurationProperty("UsePagedGrid", DefaultValue = false)]
        public bool UsePagedGrid
        {
            get { return (bool)this["UsePagedGrid"]; }
            set { this["UsePagedGrid"] = value; }
        }

        [ConfigurationProperty("MarkViewedItemAsRead", DefaultValue = true)]
        public bool MarkViewedItemAsRead
        {
            get { return (bool)this["MarkViewedItemAsRead"]; }
            set { this["MarkViewedItemAsRead"] = value; }
        }

        [ConfigurationProperty("MarkViewedItemAsReadTimeout", DefaultValue = 0)]
        public int MarkViewedItemAsReadTimeout
        {
            get { return (int)this["MarkViewedItemAsReadTimeout"]; }
            set { this["MarkViewedItemAsReadTimeout"] = value; }
        }

        [ConfigurationProperty("MarkViewedItemAsReadWhenSelectionChanges", DefaultValue = true)]
        public bool MarkViewedItemAsReadWhenSelectionChanges
        {
            get { return (bool)this["MarkViewedItemAsReadWhenSelectionChanges"]; }
            set { this["MarkViewedItemAsReadWhenSelectionChanges"] = value; }
        }
    }

    internal class BatchExportSettingsDefaults : ConfigurationElement
    {
        /// <summary>
        /// Of the three switches, only ClearNotEmptyExportFolder defaults to off when its attribute
        /// is absent.
        /// </summary>
        [ConfigurationProperty("ClearNotEmptyExportFolder", DefaultValue = false)]
        public bool ClearNotEmptyExportFolder
        {
            get { return (bool)this["ClearNotEmptyExportFolder"]; }
            set { this["ClearNotEmptyExportFolder"] = value; }
        }

        [ConfigurationProperty("CreateNewExportFolderIfNotExists", DefaultValue = true)]
        public bool CreateNewExportFolderIfNotExists
        {
            get { return (bool)this["CreateNewExportFolderIfNotExists"]; }
            set { this["CreateNewExportFolderIfNotExists"] = value; }
        }

        [ConfigurationProperty("ExportCoverLetter", DefaultValue = true)]
        public bool ExportCoverLetter
        {
            get { return (bool)this["ExportCoverLetter"]; }
            set { this["ExportCoverLetter"] = value; }
        }
    }

    /// <summary>
    /// Read through ApplicationSettings.CertificatesExpirationWarningDaysBefore, which therefore
    /// gives 30 when Defaults.xml omits the attribute.
    /// </summary>
    internal class CertificatesDefaults : ConfigurationElement
    {
        /// <summary>
        /// Kolik dni pred koncem platnosti se na certifikat upozornuje.
        /// </summary>
        [ConfigurationProperty("ExpirationWarningDays", DefaultValue = 30)]
        public int ExpirationWarningDays
        {
            get { return (int)this["ExpirationWarningDays"]; }
            set { this["ExpirationWarningDays"] = value; }
        }
    }

    /// <summary>
    /// With no Timeout attribute the limit is 300 seconds, i.e. five minutes.
    /// </summary>
    internal class CommunicationDefaults : ConfigurationElement
    {
        /// <summary>
        /// Casovy limit pozadavku na portal v sekundach.
        /// </summary>
        [ConfigurationProperty("Timeout", DefaultValue = 300)]
        public int Timeout
        {
            get { return (int)this["Timeout"]; }
            set { this["Timeout"] = value; }
        }
    }

    /// <summary>
    /// Pojistovna: kod, nazev a vychozi portal pro podani.
    /// </summary>
    internal class CommonSpecificDefaults : ConfigurationElement
    {
        /// <summary>
        /// Required and used as the element key, so an insurer entry without Code is rejected by
        /// the configuration reader.
        /// </summary>
        [ConfigurationProperty("Code", IsKey = true, IsRequired = true)]
        public string Code
        {
            get { return (string)this["Code"]; }
            set { this["Code"] = value; }
        }

        [ConfigurationProperty("Name")]
        public string Name
        {
            get { return (string)this["Name"]; }
            set { this["Name"] = value; }
        }

        /// <summary>
        /// Nazev hodnoty PortalType; prazdny, nema-li pojistovna portal.
        /// </summary>
        [ConfigurationProperty("DefaultPortal")]
        public string DefaultPortal
        {
            // ApplicationSettings.GetDefaultPortalTypeForHic trims this and parses it
            // case-insensitively, so lower-case text still matches, while an unknown name throws
            // there.
            get { return (string)this["DefaultPortal"]; }
            set { this["DefaultPortal"] = value; }
        }

        /// <summary>
        /// Doplnit cislo uctu nulami zleva na 10 znaku.
        /// </summary>
        [ConfigurationProperty("HcpAccountNumberPadLeft0", DefaultValue = false)]
        public bool HcpAccountNumberPadLeft0
        {
            // GetHcpAccountNumberPadLeft0 reports false both for this default and for an insurer
            // that GetSpecificDefaults does not find.
            get { return (bool)this["HcpAccountNumberPadLeft0"]; }
            set { this["HcpAccountNumberPadLeft0"] = value; }
        }

        /// <summary>
        /// Doplnit predcisli uctu nulami zleva na 6 znaku.
        /// </summary>
        [ConfigurationProperty("HcpAccountPrefixPadLeft0", DefaultValue = false)]
        public bool HcpAccountPrefixPadLeft0
        {
            // Same false default, read through GetHcpAccountPrefixPadLeft0.
            get { return (bool)this["HcpAccountPrefixPadLeft0"]; }
            set { this["HcpAccountPrefixPadLeft0"] = value; }
        }

        /// <summary>
        /// Predcisli uctu, kdyz zadne neni vyplneno; prazdne = ponechat.
        /// </summary>
        [ConfigurationProperty("EmptyHcpAccountPrefix")]
        public string EmptyHcpAccountPrefix
        {
            // GetEmptyHcpAccountPrefix trims the value and returns null for whitespace-only text.
            get { return (string)this["EmptyHcpAccountPrefix"]; }
            set { this["EmptyHcpAccountPrefix"] = value; }
        }

        /// <summary>
        /// Druh uhrady (ZUHR) vety Z ve FDAVKA; prazdny = nemenit.
        /// </summary>
        [ConfigurationProperty("ZUHR")]
        public string ZUHR
        {
            // GetZUHR returns it, trimmed, only when the submission has capitation, and null for
            // whitespace-only text.
            get { return (string)this["ZUHR"]; }
            set { this["ZUHR"] = value; }
        }
    }

    /// <summary>
    /// Pravidlo typu FDAVKA pro pojistovnu.
    /// </summary>
    internal class FDavkaTypeRuleElement : ConfigurationElement
    {
        [ConfigurationProperty("Code", IsKey = true, IsRequired = true)]
        public string Code
        {
            get { return (string)this["Code"]; }
            set { this["Code"] = value; }
        }

        /// <summary>
        /// A rule that omits Type yields FDAVKA_FZ, whereas an insurer with no rule at all gets
        /// FDAVKA_FVD from GetFDavkaType.
        /// </summary>
        [ConfigurationProperty("Type", DefaultValue = FDavkaType.FDAVKA_FZ)]
        public FDavkaType Type
        {
            get { return (FDavkaType)this["Type"]; }
            set { this["Type"] = value; }
        }
    }

    internal class FDavkaTypeRuleElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            // Gives the configuration reader an empty rule to fill from each element in the file.
            return new FDavkaTypeRuleElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Rules are keyed by insurer Code.
            return ((FDavkaTypeRuleElement)element).Code;
        }
    }
}
