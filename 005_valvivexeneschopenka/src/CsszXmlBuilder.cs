/*
 * Builds the CSSZ request body as an XDocument: a root element named after the operation, with
 * namespace declarations, a service version attribute, the user's request header and, when the
 * operation asks for it, the application message moved into the service namespaces. BuildXml
 * creates the CsszSoapFaktory and namespace manager, and PozadavekDataToXElement resolves its urn
 * and urn2 prefixes through that same manager.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
	[ComVisible(false)]
	public class CsszXmlBuilder: IDisposable
	{
		public XDocument xml { get; private set; }
		public CsszSoapFaktory csszSoapInfo { get; set;}
		
		public XmlNamespaceManager namespaceManager  { get; private set;}
		
		public XDocument BuildXml(User user, CsszFunctionID csszFunctionId, XmlDocument appZprava)
		{
			Logger.Method(MethodBase.GetCurrentMethod());
			try
			{
				csszSoapInfo = new CsszSoapFaktory(csszFunctionId);
				NamespaceManagerBuilder namespaceManagerBuilder = new NamespaceManagerBuilder();
				namespaceManager = namespaceManagerBuilder.Create(null, csszSoapInfo);  
								
				XNamespace v1CS = (XNamespace)namespaceManager.LookupNamespace("soapenv");
				XNamespace urn = (XNamespace)namespaceManager.LookupNamespace("urn");
				XNamespace urn1 = (XNamespace)namespaceManager.LookupNamespace("urn1");
				XNamespace urn2 = (XNamespace)namespaceManager.LookupNamespace("urn2");
				

				// Passing an XElement to new XElement copies it, and the null given when putZprava
				// is false is ignored. verzeSluzby gets Globals.XsdVersion unchanged, without the
				// "1.0.0" fallback.
				XDocument xcssz = new XDocument(
					new XElement (urn + csszSoapInfo.rootElementName
							      , new XAttribute( XNamespace.Xmlns + "urn",namespaceManager.LookupNamespace("urn"))
							      , new XAttribute( XNamespace.Xmlns + "urn1",namespaceManager.LookupNamespace("urn1"))
							      , new XAttribute( XNamespace.Xmlns + "urn2",namespaceManager.LookupNamespace("urn2"))
							      , new XAttribute( "verzeSluzby",Globals.XsdVersion)
							      //pozadavekHlavicka
							      , new XElement (user.PozadavekHlavicka.ToXElement())    
							      , csszSoapInfo.putZprava ? (new XElement (PozadavekDataToXElement( appZprava, namespaceManager)) ) : (null)
					                     ));

				this.xml = xcssz;

			}catch (CsszException){ throw;
			}catch (Exception e){
				// CsszExceptions have already passed through unchanged; others are logged and then
				// rethrown raw or wrapped with code 11001.
				Logger.Exception(e, MethodBase.GetCurrentMethod(), false);
				if (Globals.ShowErrorRequested) throw;
				throw new CsszException(11001, e.Message, e);
			}
			Logger.Result(MethodBase.GetCurrentMethod());
			return xml;
		}
		
		private XElement PozadavekDataToXElement(XmlDocument zprava, XmlNamespaceManager xns)
		{	
			XNamespace urn = (XNamespace)xns.LookupNamespace("urn");
			XNamespace urn2 = (XNamespace)xns.LookupNamespace("urn2");
			XDocument doch = new XDocument();
			try
			{
				
				doch.Add (new XElement("root"
				                       , new XAttribute( XNamespace.Xmlns + "urn",xns.LookupNamespace("urn"))
				                       , new XAttribute( XNamespace.Xmlns + "urn1",xns.LookupNamespace("urn1"))
				                       , new XAttribute( XNamespace.Xmlns + "urn2",xns.LookupNamespace("urn2"))
				                       , zprava.ToXDocument().Root
				                      )
				         );
	
				// Renames elements by depth under the temporary root. For example, PozadavekData
				// and PozadavekData/OveritPodpis go to urn, and PozadavekData/OveritPodpis/X goes
				// to urn2.
				foreach	(XElement el in doch.Root.Descendants() )
				{
					if  ((el.Parent != null && el.Parent == doch.Root)  || (el.Parent.Parent != null && el.Parent.Parent == doch.Root)) 
					{  el.Name = urn + el.Name.LocalName; }
					else
					{  el.Name = urn2 + el.Name.LocalName; }
				}
	
			}catch(Exception ex){
				throw CsszException.FailException(ex, 11001, ex.Message, new StackTrace(true));
			}
			
			// Returns OveritPodpis when present and otherwise PozadavekData, or null if neither
			// exists; the prefixes resolve to the namespaces just assigned.
			return doch.XPathSelectElement("root/urn:PozadavekData/urn:OveritPodpis", xns) ?? doch.XPathSelectElement("root/urn:PozadavekData",xns);
		}
		

		public void Dispose()
		{
		    GC.SuppressFinalize(this);
		}		
    }	
}
