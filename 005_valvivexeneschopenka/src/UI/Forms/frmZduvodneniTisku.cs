/*
 * Prints the protocols for the selected entry, each with the justification text typed into the
 * selection control. ZduvodneniTiskuForm asks for a printer when the selection control loads. On
 * Print it swaps in the progress control, fetches two lists from the web service and prints them
 * in turn. FormPrint prints each protocol on one fixed page: it downloads the submission XML,
 * picks a WPF view and XPath by protocol type, adds the justification to the XML and binds the XML
 * to the view's DataPn provider. After each print that returns true, the form writes state P for
 * that protocol through the service.
 */
using valvivex.eNeschopenka.UI.Forms.DetailPodaniView;
using valvivex.eneschopenka.logger;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Xml;
using valvivex.eNeschopenka.Tools.UI.Common;

namespace valvivex.eNeschopenka.UI.Forms
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class ZduvodneniTiskuForm : GraphicBaseFrm
	{
		private System.ComponentModel.IContainer components;
		public ZduvodneniTiskuVyberCtr CtrVyber;

		/// <summary>
		/// Service address passed to the count, list and state-write calls; empty by default.
		/// </summary>
		public string uri { get; set; } = "";
		public ServerCertificatePolicy serverCertificatePolicy { get; set; }

		/// <summary>
		/// Created and confirmed in CtrVyber_Load; Print gives it to FormPrint, which sets the
		/// ticket orientation again for each protocol.
		/// </summary>
		private System.Windows.Controls.PrintDialog printDialog { get; set; }

		private ZduvodneniTiskuPrubehCtr CtrPrubeh { get; set; }

		/// <summary>
		/// Index 0 in the combo box means no filter: Print then sends an empty string instead of
		/// the item text.
		/// </summary>
		public int SelectIcpe
		{
			get
			{
				return CtrVyber.cbSelectIcpe.SelectedIndex;
			}
			set
			{
				this.CtrVyber.cbSelectIcpe.SelectedIndex = value;
			}
		}

		public ZduvodneniTiskuForm()
		{
			this.InitializeComponent();
			// Created here but placed into pnlContainer only by Print, where it replaces the
			// selection control.
			this.CtrPrubeh = new ZduvodneniTiskuPrubehCtr();
			this.CtrPrubeh.Dock = DockStyle.Fill;
			this.CtrPrubeh.Location = new Point(0, 0);
			this.CtrPrubeh.Name = "CtrVyber";
			this.CtrPrubeh.Size = new Size(434, 211);
			this.CtrPrubeh.TabIndex = 0;
		}

		public int AddIcpe(string icpe)
		{
			return CtrVyber.cbSelectIcpe.Items.Add(icpe);
		}

		public void Print()
		{
			// The finally block restores the cursor and closes the form whether printing succeeds
			// or fails, so the form closes after a single Print call.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				pnlContainer.Controls.Remove(CtrVyber);
				pnlContainer.Controls.Add(CtrPrubeh);

				using (var ws = new WsServices(serverCertificatePolicy, null))
				{
					// The bar maximum comes from the service's count, not from the sizes of the
					// two lists fetched below.
					CtrPrubeh.StavMaximum = ws.PocetNeodeslanych(uri);
					CtrPrubeh.StavValue = 0;

					CtrPrubeh.Refresh();

					using (FormPrint printer = new FormPrint())
					{
						// One printer, service connection and progress counter serve both lists,
						// so the counter keeps rising from the first list into the second.
						printer.printDialog = printDialog;
						printer.serverCertificatePolicy = serverCertificatePolicy;

						//tisknu jen podani
						using (SeznamProtokolu seznamProtokolu = ws.DejSeznamAsObject(
							uri,
							0,
							0,
							"",
							"",
							"",
							CtrVyber.cbSelectIcpe.SelectedIndex == 0 ? "" : CtrVyber.cbSelectIcpe.Text,
							"S",
							"",
							"",
							DateTime.Parse("1.1.1900"),
							DateTime.Parse("1.1.1900"),
							""
							))
						{
							this.PrintSeznam(
								printer: printer,
								seznam: seznamProtokolu,
								ws: ws
							);
						}
						// Same query as above but with state filter F. It runs even after a cancel
						// during the first list; PrintSeznam then returns before printing
						// anything.
						using (SeznamProtokolu seznamProtokolu = ws.DejSeznamAsObject(
							uri,
							0,
							0,
							"",
							"",
							"",
							CtrVyber.cbSelectIcpe.SelectedIndex == 0 ? "" : CtrVyber.cbSelectIcpe.Text,
							"F",
							"",
							"",
							DateTime.Parse("1.1.1900"),
							DateTime.Parse("1.1.1900"),
							""
							))
						{
							this.PrintSeznam(
								printer: printer,
								seznam: seznamProtokolu,
								ws: ws
							);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including one from the service calls, is reported here with code
				// 0.
				CsszException.FailException(ex, 0, "Chyba při tisku náhradních neschopenek", new StackTrace(), null, null, null);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				this.Close();
			}

		}

		private void PrintSeznam(FormPrint printer,
								 SeznamProtokolu seznam,
								 WsServices ws)
		{
			// Each pass pumps messages and checks the cancel flag before printing. A cancel takes
			// effect before the next protocol, and the protocol already printing is finished.
			for (int i = 0; i < seznam.Count(); i++)
			{
				System.Windows.Forms.Application.DoEvents();

				if (this.CtrPrubeh.isCanceled)
				{
					Logger.Hint("Tisk přerušen uživatelem");
					return;
				}
				// The counter moves before printing, so it counts protocols attempted, failed ones
				// included.
				this.CtrPrubeh.StavValue += 1;
				this.CtrPrubeh.Refresh();

				if (
					printer.PrintOneProtokol(
					protokol: seznam.protokoly.protokol[i],
					zduvodneni: this.CtrVyber.teZduvodneni.Text)
				)
				{
					// State P is written only when PrintOneProtokol returns true. A print that
					// returns false leaves the server state unchanged and shows no message here.
					if (!ws.ZapisOdpoved(uri,
						seznam.protokoly.protokol[i].idprotokol,
						null,
						null,
						"P")
					)
					{
						Logger.Warning(
							MethodInfo.GetCurrentMethod(),
							"Nepodařilo se uložit stav protokolu " + seznam.protokoly.protokol[i].idprotokol.ToString()
							);

						MessageBox.Show(
							"Nepodařilo se uložit aktualizaci stavu protokolu.",
							"Chyba",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error
							);
					}
				}
			}
		}

		/// <summary>
		/// Preselects the default queue and its default ticket. The form closes unless ShowDialog
		/// returns exactly true, since the result is a bool? and a null result also counts as not
		/// confirmed.
		/// </summary>
		private void CtrVyber_Load(object sender, EventArgs e)
		{
			printDialog = new System.Windows.Controls.PrintDialog();
			printDialog.PrintQueue = LocalPrintServer.GetDefaultPrintQueue();
			printDialog.PrintTicket = printDialog.PrintQueue.DefaultPrintTicket;
			if (printDialog.ShowDialog() != true)
			{
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.CtrVyber = new ZduvodneniTiskuVyberCtr();
			this.pnlContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.Controls.Add(this.CtrVyber);
			this.pnlContainer.Dock = DockStyle.Fill;
			this.pnlContainer.Location = new Point(0, 0);
			this.pnlContainer.Size = new Size(458, 211);
			// 
			// CtrVyber
			// 
			this.CtrVyber.Dock = DockStyle.Fill;
			this.CtrVyber.Location = new Point(0, 0);
			this.CtrVyber.Name = "CtrVyber";
			this.CtrVyber.Size = new Size(458, 211);
			this.CtrVyber.TabIndex = 0;
			this.CtrVyber.Load += new EventHandler(this.CtrVyber_Load);
			// 
			// ZduvodneniTiskuForm
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(458, 211);
			this.DoubleBuffered = true;
			this.Name = "ZduvodneniTiskuForm";
			this.Text = "Zdůvodnění";
			this.pnlContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Prints one protocol per call through the PrintDialog the caller assigns; the caller also
	/// sets serverCertificatePolicy for the service call made per protocol.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class FormPrint : IDisposable
	{
		public ServerCertificatePolicy serverCertificatePolicy { get; set; }
		public System.Windows.Controls.PrintDialog printDialog { get; set; }

		#region Dispose
		public void Dispose()
		{
			GC.SuppressFinalize(true);
		}
		#endregion

		/// <summary>
		/// Returns false when the service gives no submission, the type has no view, or any step
		/// throws; a thrown exception is reported with code 11010.
		/// </summary>
		public bool PrintOneProtokol(Protokol protokol, string zduvodneni)
		{
			DateTime start = Logger.Method(MethodInfo.GetCurrentMethod(), new LoggerParams("protokol.idprotokol", protokol.idprotokol.ToString()));

			bool ret = true;

			try
			{
				FixedDocument fixedDocument = new FixedDocument();

				// These five types print portrait at the first size, all others landscape with
				// width and height swapped. The orientation is written into the shared ticket, so
				// it persists into later prints.
				if ((new string[] { "HOL", "ZOLUSU", "ZOLUSOU", "ZPNPUS", "ZUSPVY" }).Contains(protokol.typpodani))
				{
					fixedDocument.DocumentPaginator.PageSize = new System.Windows.Size(793.7007874015748, 1122.51968503937);
					printDialog.PrintTicket.PageOrientation = PageOrientation.Portrait;
				}
				else
				{
					fixedDocument.DocumentPaginator.PageSize = new System.Windows.Size(1122.51968503937, 793.7007874015748);
					printDialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
				}

				PageContent pageContent = new PageContent();
				FixedPage fixedPage = new FixedPage();
				fixedPage.Width = fixedDocument.DocumentPaginator.PageSize.Width;
				fixedPage.Height = fixedDocument.DocumentPaginator.PageSize.Height;

				// Opens its own service connection for each protocol, with 20 * 1000 as the second
				// argument where the form passes null.
				using (var ws = new WsServices(this.serverCertificatePolicy, 20 * 1000))
				{
					var nepPodani = ws.DejPodani(protokol.idprotokol, true, false);
					if (nepPodani == null)
					{
						return false;
					}
					protokol.addXml(nepPodani);
				}

				System.Windows.Controls.UserControl userCtrl = null;

				//nalezeni spravneho view a xpath v podani
				string xpath = string.Empty;
				string xpath_name = string.Empty;

				// RDPN1, RDPN3 and PTDPN share the NH view and also set xpath_name for the
				// renaming below. Any other type leaves xpath empty and returns false.
				switch (protokol.typpodani)
				{
					case "RDPN1":
						userCtrl = new NH();
						xpath = "Envelope/Body/IkreDpnPripravPodaniRdpn1";
						xpath_name = "PodaniRdpn1";
						break;
					case "RDPN3":
						userCtrl = new NH();
						xpath = "Envelope/Body/IkreDpnPripravPodaniRdpn3";
						xpath_name = "PodaniRdpn3";
						break;
					case "PTDPN":
						userCtrl = new NH();
						xpath = "Envelope/Body/IkreDpnPripravPodaniPtdpn";
						xpath_name = "PodaniPtdpn";
						break;

					case "HOL":
						userCtrl = new HOL();
						xpath = "Envelope/Body/IkreDpnPripravPodaniHol";
						break;
					case "ZOLUSU":
						userCtrl = new ZOLUSU();
						xpath = "Envelope/Body/IkreDpnPripravPodaniZolusu";
						break;

					case "ZOLUSOU":
						userCtrl = new ZOLUSOU();
						xpath = "Envelope/Body/IkreDpnPripravPodaniZolusou";
						break;

					case "ZPNPUS":
						userCtrl = new ZPNPUS();
						xpath = "Envelope/Body/IkreDpnPripravPodaniZpnpus";
						break;

					case "ZUSPVY":
						userCtrl = new ZUSPVY();
						xpath = "Envelope/Body/IkreDpnPripravPodaniZuspvy";
						break;
				}
				if (xpath == string.Empty)
				{
					return false;
				}
				//nesestavnavam stav podani
				if ((protokol.stav != "S") &&
					(protokol.stav != "F") &&
					(protokol.stav != "X") &&
					(protokol.stav != "P")
				   )
				{
					// Protocols whose stav is not S, F, X or P return true without printing, so
					// the caller still writes state P for them.
					return true;
				}

				// Namespaces are stripped first so that the unprefixed XPath strings match.
				XmlDocument xml = XmlTool.RemoveNamespace(protokol.aisXml);
				if (userCtrl is NH)
				{
					XmlNode node = xml.SelectSingleNode(xpath);
					if (xpath_name != "")
					{
						// Keeps only the selected element and swaps every occurrence of xpath_name
						// in its markup by plain text replacement; e.g. for RDPN1 the root
						// IkreDpnPripravPodaniRdpn1 becomes IkreDpnPripravData, which matches the
						// xpath set below.
						xml.LoadXml(
							xml.SelectSingleNode(xpath).OuterXml.Replace(xpath_name, "Data"
						).ToString());
					}
					else
					{
						xml.LoadXml(
							xml.SelectSingleNode(xpath).OuterXml.ToString()
						);
					}

					xpath = "IkreDpnPripravData";

					string docType = "";
					if (protokol.typpodani == "RDPN1")
					{
						docType = "I";
					}
					else if (protokol.typpodani == "RDPN3")
					{
						docType = "III";
					}
					else if (protokol.typpodani == "PTDPN")
					{
						docType = "PTDPN";
					}

					// AddElement appends each value as a new last child of that renamed root.
					xml = this.AddElement(xml, "docType", docType);
					xml = this.AddElement(xml, "zduvodneni", zduvodneni);
				}
				else
				{
					// Other views keep the whole document, and the justification goes under the
					// element the switch selected; if that element is missing, AppendChild on null
					// throws and the catch returns false.
					XmlNode nodeRed = xml.SelectSingleNode(xpath);
					XmlNode node = xml.CreateNode(XmlNodeType.Element, "zduvodneni", null);
					node.InnerText = zduvodneni;
					nodeRed.AppendChild(node);
				}

				// The view must define an XmlDataProvider resource named DataPn. DeferRefresh
				// applies the document, synchronous mode and XPath as a single refresh when the
				// block ends, so the data is loaded before the page is measured.
				var dp = (XmlDataProvider)userCtrl.TryFindResource("DataPn");
				using (dp.DeferRefresh())
				{
					dp.Document = xml;
					dp.IsAsynchronous = false;
					dp.XPath = xpath;
				}

				fixedPage.Children.Add(userCtrl);

				// Lays the view out at page size before the page is added to the document and
				// printed.
				fixedPage.Measure(fixedDocument.DocumentPaginator.PageSize);

				((IAddChild)pageContent).AddChild(fixedPage);
				fixedDocument.Pages.Add(pageContent);
				string caption;
				// The job name is the type, a space, then the RodneCislo text, or the
				// DatumNarozeni text when no RodneCislo node exists. For example, RDPN1 with
				// neither node yields "Náhradní eNeschopenka RDPN1 ".
				caption = "Náhradní eNeschopenka " + protokol.typpodani.ToString() + " ";
				if (xml != null)
				{
					var pojmenovatelResult = new XmlNode[1];
					if (xml.SelectSingleNode(xpath + "/PozadavekData/Data/Pojistenec/RodneCislo") != null)
					{
						pojmenovatelResult[0]=xml.SelectSingleNode(xpath + "/PozadavekData/Data/Pojistenec/RodneCislo");
						caption += pojmenovatelResult[0]!=null ? pojmenovatelResult[0].InnerText.ToString() : "";
					}
					if (pojmenovatelResult[0] == null && xml.SelectSingleNode(xpath + "/PozadavekData/Data/Pojistenec/DatumNarozeni") != null)
					{
						pojmenovatelResult[0] = xml.SelectSingleNode(xpath + "/PozadavekData/Data/Pojistenec/DatumNarozeni");
						caption += pojmenovatelResult[0]!=null ? pojmenovatelResult[0].InnerText.ToString() : "";
					}
					pojmenovatelResult[0]=null;
				}
				this.printDialog.PrintDocument(fixedDocument.DocumentPaginator, caption);
				xml=null;
			}
			catch (Exception ex)
			{
				ret = false;
				CsszException.FailException(ex
					, 11010
					, string.Format("Tisk náhradního protokolu '{0}' se nezdařil", protokol.idprotokol)
					, new StackTrace()
					, null
					, null
					, null
				);
			}

			// Only paths that reach this point log a result; the early returns above skip it.
			Logger.Result(MethodInfo.GetCurrentMethod(), start, new LoggerParams("ProtokolId", protokol.idprotokol.ToString()));

			return ret;
		}

		/// <summary>
		/// Mutates and returns the same document. LastChild is the element appended on the line
		/// before, so the text lands inside it; a document without a root element throws.
		/// </summary>
		private XmlDocument AddElement(XmlDocument sourceXml,
									   string nameElement,
									   string valueElement)
		{
			XmlElement element = sourceXml.CreateElement(nameElement);
			XmlText createdText = sourceXml.CreateTextNode(valueElement);
			sourceXml.DocumentElement.AppendChild(element);
			sourceXml.DocumentElement.LastChild.AppendChild(createdText);
			return sourceXml;
		}



	}
}
