/*
 * Tests ModuleInitializer's per-module name lookups, version gates, InitializeDoc building and
 * reflection-based service injection, then ModuleWrapper's parsing and LoginConfig's product
 * detection from the local machine registry. The fake starter records whatever services the
 * initializer hands it; the fake credential and token services only satisfy the interfaces.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using valvivex.lib.Token;
using VALVIVEX.Tools.Alcatraz;
using Xunit;

namespace raldezo.Tests
{
    public class ModuleInitializerTests
    {
        [Fact] // J002-05
        public void AssemblyAndTypeNames()
        {
            // A module name maps to an assembly and a type whose names need not contain it;
            // "ecommunication" lives in the etransaction assembly.
            Assert.Equal("valvivex.etransaction", ModuleInitializer.GetAssemblyName("ecommunication"));
            Assert.Equal("valvivex.eneschopenka.ECommunicationStarter", ModuleInitializer.GetTypeName("ecommunication"));
            Assert.Equal("valvivex.interaction", ModuleInitializer.GetAssemblyName("interaction"));
            Assert.Equal("valvivex.interaction.ComStarter", ModuleInitializer.GetTypeName("interaction"));
        }

        [Fact] // J002-06
        public void GenerateInitializeElement_BuildsInitializeDoc_AndRefusesOtherUrls()
        {
            var manifest = new XmlDocument();
            manifest.LoadXml("<AisDb><UserContext><UserId>admin</UserId></UserContext></AisDb>");
            var init = new ModuleInitializer("erecept");

            XmlElement doc = init.GenerateInitializeElement("db1", manifest.DocumentElement, "PCDOKTOR", "dcom://ordinace", "127.0.0.1", "18080", true, "cs", null, "S1");

            Assert.Equal("<InitializeDoc><AisDbid>db1</AisDbid><AisDb><UserContext><UserId>admin</UserId></UserContext></AisDb><NetType>0</NetType>"
                + "<ServerName>127.0.0.1</ServerName><ServerPort>18080</ServerPort><ConnectionString>cs</ConnectionString><G2SharedFolderRootDir></G2SharedFolderRootDir><Serial>S1</Serial></InitializeDoc>", doc.OuterXml);
            // The XmlElement indexer returns the first child element with that name.
            Assert.Equal("1", init.GenerateInitializeElement(null, manifest.DocumentElement, "PCDOKTOR", "cache://x", "s", "1", false, null, null, null)["NetType"].InnerText);
            Assert.Throws<ArgumentException>(() => init.GenerateInitializeElement(null, manifest.DocumentElement, "PCDOKTOR", "http://x", "s", "1", false, null, null, null));
        }

        [Fact] // J002-07
        public void VersionGates_AndInicializeModuleSetsServicesByReflection()
        {
            Assert.True(new ModuleInitializer("edokument").IsInitPossible(new Version("1.0.0.189")));
            Assert.False(new ModuleInitializer("edokument").IsInitPossible(new Version("1.0.0.188")));
            Assert.False(new ModuleInitializer("cgmassist").IsLoginPossible(new Version("9.0")));
            Assert.False(new ModuleInitializer("edavky").IsSetAlcatrazServicePossible(new Version("9.0")));

            var alcatraz = new FakeAlcatraz();
            var token = new FakeToken();
            var starter = new FakeStarter();   // its assembly is 1.0.0.0
            // The fake starter's assembly version passes the "nia" gate, so both setters are found
            // by name and called. For "erecept" the same version is refused and the fields stay
            // null.
            new ModuleInitializer("nia").InicializeModule(starter, alcatraz, token);
            var oldStarter = new FakeStarter();
            new ModuleInitializer("erecept").InicializeModule(oldStarter, alcatraz, token);

            Assert.Same(alcatraz, starter.Alcatraz);
            Assert.Same(token, starter.Token);
            Assert.Null(oldStarter.Alcatraz);
            Assert.Null(oldStarter.Token);
        }

        [Fact] // J002-08
        public void ModuleWrapper_ReadsNameAndVersion()
        {
            var doc = new XmlDocument();
            // The name's surrounding spaces are trimmed. A Module without ModuleName gives null,
            // and an unparsable Version falls back to 1.
            doc.LoadXml("<Modules><Module><ModuleName> erecept </ModuleName><Version>3</Version></Module><Module><Version>x</Version></Module></Modules>");

            var module = new ModuleWrapper((XmlElement)doc.DocumentElement.ChildNodes[0]);
            var broken = new ModuleWrapper((XmlElement)doc.DocumentElement.ChildNodes[1]);

            Assert.Equal("erecept", module.ModuleName);
            Assert.Equal(3, module.Version);
            Assert.Null(broken.ModuleName);
            Assert.Equal(1, broken.Version);
        }

        [Fact] // J002-09
        public void LoginConfig_ProductFromRegistry()
        {
            const string keyPath = @"SOFTWARE\DIALOG MIS LTD.\PC DOKTOR\SetupSettings";
            var config = new LoginConfig(new HttpProxy("127.0.0.1", "1"));
            // The key must be absent at the start, so the default name is checked first. Creating
            // the key under HKLM needs write rights there.
            Assert.Null(Registry.LocalMachine.OpenSubKey(keyPath));
            Assert.Equal("PC DOKTOR", config.ProductName);
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath))
                {
                    key.SetValue("ProductVariant", "PC DENT");
                }
                // ProductName gave the default before the value existed and the new variant
                // afterwards, so the same config object rereads the registry on each access.
                Assert.Equal(Products.PCDENT, config.Product);
                Assert.Equal("PC DENT", config.ProductName);
            }
            finally
            {
                // Removes the whole vendor tree that the test created, even when an assert above
                // fails.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DIALOG MIS LTD.");
            }
        }

        /// <summary>
        /// Not derived from any starter type; InicializeModule reaches it only through the two
        /// setter methods, matched by name.
        /// </summary>
        public class FakeStarter
        {
            public IAlcatrazService Alcatraz;
            public ITokenService Token;

            public void SetAlcatrazService(IAlcatrazService service) { Alcatraz = service; }

            public void SetTokenService(ITokenService service) { Token = service; }
        }

        private class FakeAlcatraz : IAlcatrazService
        {
            public ISimpleCredential LoadCredential(string target) { return null; }

            public void SaveCredential(string target, string user, string password) { }

            public void DeleteCredential(string target) { }
        }

        private class FakeToken : ITokenService
        {
            public string DejToken(bool productionServer) { return null; }

            public string VyzadejToken(bool productionServer) { return null; }
        }
    }
}
