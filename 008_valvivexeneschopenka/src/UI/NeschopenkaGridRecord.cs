/*
 * Holds one row of the sick-note grid, built from a column-name array and a matching value array,
 * and exposes it as properties for a DataGridView. The constructor matches each name, ignoring
 * case, against DataTableNeschopenky members, and ColnamesForConstructor returns the names it
 * recognises. GridStavPn and GridCisloPn are computed from the stored fields on every read. The
 * static dataGridView_CellPainting handler then draws those values as icons, tooltips and
 * formatted text, picking the column by its Name. GetTextChyby builds a multi-line status text
 * from the state fields, plus error XML and a second-send flag that it fetches through Neschopenka
 * with the given EpnSqlClient.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Xml;

using valvivex.eneschopenka.Persistor;

namespace valvivex.eneschopenka.UI {
	/// <summary>
	/// Most fields are filled only by the constructor. Any column missing from colNames leaves its
	/// field at the default: Guid.Empty, null string, the zero enum value, false, 0 or
	/// DateTime.MinValue.
	/// </summary>
	internal class NeschopenkaGridRecord : INeschopenkaGridRecord {
		private Guid id;
		private String pacientJmeno;
		private String pacientPrijmeni;
		private String pacientRC;
		private DataTableNeschopenkyTyp typ;
		private DataTableNeschopenkyStavCssz stavCssz;		
		private DataTableNeschopenkyAktivni aktivni;
		private DataTableNeschopenkyPrijetiCssz prijetiCssz;
		private System.DateTime vznik;
		private bool opravna;
		private int vystavilIcpe;
		/// <summary>
		/// This part and vystavilPorCislo2 are kept apart here and combined only by
		/// VystavilPorCislo.
		/// </summary>
		private int vystavilPorCislo1;
		private int vystavilPorCislo2;
		private String vystavilCpn;
		private int odesilaIcpe;
		private String userJmeno;
		/// <summary>
		/// Not read by the constructor, so every record starts unselected and changes only through
		/// the Selected setter.
		/// </summary>
		private bool selected;
		private System.DateTime odeslani;
		private System.DateTime pollKdy;
		private int pollInterval;

		/// <summary>
		/// colNames and values must be parallel and in the same order. The index i moves forward on
		/// every name, matched or not, so an unknown column is skipped without shifting later
		/// values. Both sides are upper-cased, so the comparison ignores case. A null value throws
		/// on ToString, and a values array shorter than colNames throws IndexOutOfRangeException.
		/// </summary>
		internal NeschopenkaGridRecord(String[] colNames, Object[] values) {
			int i = 0;
			foreach (String colName in colNames) {
				if (colName.ToUpper() == DataTableNeschopenky.id.ToString().ToUpper()) {
					// new Guid(string) throws FormatException unless the trimmed text is a GUID.
					id = new Guid(values[i].ToString().Trim());
				} else if (colName.ToUpper() == DataTableNeschopenky.pacientjmeno.ToString().ToUpper()) {
					pacientJmeno = values[i].ToString().Trim();
				} else if (colName.ToUpper() == DataTableNeschopenky.pacientprijmeni.ToString().ToUpper()) {
					pacientPrijmeni = values[i].ToString().Trim();
				} else if (colName.ToUpper() == DataTableNeschopenky.pacientrc.ToString().ToUpper()) {
					pacientRC = values[i].ToString().Trim();
				} else if (colName.ToUpper() == DataTableNeschopenky.typ.ToString().ToUpper()) {
					// The value must be numeric text, because int.Parse rejects an enum name.
					// Enum.ToObject accepts any int, including one no enum member defines.
					typ = (DataTableNeschopenkyTyp)Enum.ToObject(typeof(DataTableNeschopenkyTyp), int.Parse(values[i].ToString()));
				} else if (colName.ToUpper() == DataTableNeschopenky.stavcssz.ToString().ToUpper()) {
					stavCssz = (DataTableNeschopenkyStavCssz)Enum.ToObject(typeof(DataTableNeschopenkyStavCssz), int.Parse(values[i].ToString()));
				} else if (colName.ToUpper() == DataTableNeschopenky.aktivni.ToString().ToUpper()) {
					aktivni = (DataTableNeschopenkyAktivni)Enum.ToObject(typeof(DataTableNeschopenkyAktivni), int.Parse(values[i].ToString()));
				} else if (colName.ToUpper() == DataTableNeschopenky.vznik.ToString().ToUpper()) {
					// Unboxing needs a boxed DateTime exactly, so DBNull or a string here throws
					// InvalidCastException. The same holds for opravna, odeslani and pollKdy.
					vznik = (DateTime)values[i];
				} else if (colName.ToUpper() == DataTableNeschopenky.opravna.ToString().ToUpper()) {
					opravna = (bool)values[i];
				} else if (colName.ToUpper() == DataTableNeschopenky.prijeticssz.ToString().ToUpper()) {
					prijetiCssz = (DataTableNeschopenkyPrijetiCssz)Enum.ToObject(typeof(DataTableNeschopenkyPrijetiCssz), int.Parse(values[i].ToString()));
				} else if (colName.ToUpper() == DataTableNeschopenky.vystavilcpn.ToString().ToUpper()) {
					vystavilCpn = values[i].ToString().Trim();
				} else if (colName.ToUpper() == DataTableNeschopenky.vystavilicpe.ToString().ToUpper()) {
					vystavilIcpe = int.Parse(values[i].ToString());
				} else if (colName.ToUpper() == DataTableNeschopenky.vystavilporcislo1.ToString().ToUpper()) {
					vystavilPorCislo1 = int.Parse(values[i].ToString());
				} else if (colName.ToUpper() == DataTableNeschopenky.vystavilporcislo2.ToString().ToUpper()) {
					vystavilPorCislo2 = int.Parse(values[i].ToString());
				} else if (colName.ToUpper() == DataTableNeschopenky.odesilaicpe.ToString().ToUpper()) {
					odesilaIcpe = int.Parse(values[i].ToString());
				} else if (colName.ToUpper() == DataTableNeschopenky.userjmeno.ToString().ToUpper()) {
					// Unlike the other text columns, this one is stored without Trim.
					userJmeno = values[i].ToString();
				} else if (colName.ToUpper() == DataTableNeschopenky.odeslani.ToString().ToUpper()) {
					odeslani = (DateTime)values[i];
				} else if (colName.ToUpper() == DataTableNeschopenky.pollkdy.ToString().ToUpper()) {
					pollKdy = (DateTime)values[i];
				} else if (colName.ToUpper() == DataTableNeschopenky.pollinterval.ToString().ToUpper()) {
					pollInterval = int.Parse(values[i].ToString());
				}
				// Incremented for every name so that i stays aligned with values.
				i++;
			}
		}

		/// <summary>
		/// Returns the names in their own enum casing, the same set the constructor recognises. A
		/// caller can request these columns and pass the values back in this order.
		/// </summary>
		public static String[] ColnamesForConstructor() {
			return new String[] { 
				DataTableNeschopenky.id.ToString(), 
				DataTableNeschopenky.pacientjmeno.ToString(), 
				DataTableNeschopenky.pacientprijmeni.ToString(), 
				DataTableNeschopenky.pacientrc.ToString(), 
				DataTableNeschopenky.typ.ToString(), 
				DataTableNeschopenky.stavcssz.ToString(), 
				DataTableNeschopenky.aktivni.ToString(), 
				DataTableNeschopenky.vznik.ToString(), 
				DataTableNeschopenky.opravna.ToString(), 
				DataTableNeschopenky.prijeticssz.ToString(), 
				DataTableNeschopenky.vystavilcpn.ToString(), 
				DataTableNeschopenky.vystavilicpe.ToString(), 
				DataTableNeschopenky.vystavilporcislo1.ToString(), 
				DataTableNeschopenky.vystavilporcislo2.ToString(), 
				DataTableNeschopenky.odesilaicpe.ToString(), 
				DataTableNeschopenky.userjmeno.ToString(), 
				DataTableNeschopenky.odeslani.ToString(), 
				DataTableNeschopenky.pollkdy.ToString(), 
				DataTableNeschopenky.pollinterval.ToString() 			
			};
		}

		public Guid Id {
			get { return id; }
		}

		public String PacientPrijmeniJmeno {
			// Surname first, then a space, then the first name. A null part adds nothing, so a
			// record with neither name gives a single space.
			get { return pacientPrijmeni + " " + pacientJmeno; }
		}

		public String PacientRC {
			get { return pacientRC; }
		}

		public DataTableNeschopenkyTyp Typ {
			get { return typ; }
		}

		/// <summary>
		/// This setter, and those of Aktivni, PrijetiCssz and Opravna, feed GridStavPn, so a change
		/// shows in the icon on the next read without rebuilding the record.
		/// </summary>
		public DataTableNeschopenkyStavCssz StavCssz {
			get { return stavCssz; }
			set { stavCssz = value; }
		}

		public DataTableNeschopenkyAktivni Aktivni {
			get { return aktivni; }
			set { aktivni = value; }
		}	

		/// <summary>
		/// The order of the checks matters. Both aktivni deletion states are tested before
		/// stavCssz, so a deleted record shows as deleted whatever its send state. opravna only
		/// separates the two Pripraveno icons. Delete with prijetiCssz other than Odmitnuto or
		/// Prijato, and any unlisted state, gives None.
		/// </summary>
		public IkonyDoGridu GridStavPn {
			get {
				IkonyDoGridu ikonky = IkonyDoGridu.None;
				if (aktivni == DataTableNeschopenkyAktivni.VymazalUser) {
					ikonky = IkonyDoGridu.SmazanaUzi;
				} else if (aktivni == DataTableNeschopenkyAktivni.VymazalModul) {
					ikonky = IkonyDoGridu.Nahrazena; 
				} else if (stavCssz == DataTableNeschopenkyStavCssz.Pripraveno && opravna == true) {
					ikonky = IkonyDoGridu.PripravenaOpravna; 
				} else if (stavCssz == DataTableNeschopenkyStavCssz.Pripraveno) {
					ikonky = IkonyDoGridu.PripravenaPuvodni; 					
				} else if (stavCssz == DataTableNeschopenkyStavCssz.SendBegin) {
					ikonky = IkonyDoGridu.Sending;
				} else if (stavCssz == DataTableNeschopenkyStavCssz.SendFinish) {
					ikonky = IkonyDoGridu.Send;
				} else if (stavCssz == DataTableNeschopenkyStavCssz.Poll) {
					ikonky = IkonyDoGridu.Poll;
				} else if (stavCssz == DataTableNeschopenkyStavCssz.Delete && prijetiCssz == DataTableNeschopenkyPrijetiCssz.Odmitnuto) {
					ikonky = IkonyDoGridu.DeletedOdmitnuto;
				} else if (stavCssz == DataTableNeschopenkyStavCssz.Delete && prijetiCssz == DataTableNeschopenkyPrijetiCssz.Prijato) {
					ikonky = IkonyDoGridu.DeletedPrijato;
				}
				return ikonky;
			}
		}

		public DataTableNeschopenkyPrijetiCssz PrijetiCssz {
			get { return prijetiCssz; }
			set { prijetiCssz = value; }
		}

		public System.DateTime Vznik {
			get { return vznik; }
		}
			
		public bool Opravna {
			get { return opravna; }
			set { opravna = value; }
		}

		public int VystavilIcpe {
			get { return vystavilIcpe; }
		}

		/// <summary>
		/// Combines the two parts as part1 × 10000 + part2, with both cast to long before
		/// multiplying so the product cannot overflow int. For example, 12 and 345 give 120345, and
		/// 1 and 5 give 10005.
		/// </summary>
		public long VystavilPorCislo {
			get { return ((long)vystavilPorCislo1 * (long)10000) + (long)vystavilPorCislo2; }
		}

		public String VystavilCpn {
			get { return vystavilCpn; }
		}

		/// <summary>
		/// Recomputed on every read from the ICPE, the combined order number and the CPN.
		/// </summary>
		public String GridCisloPn {
			get { return FormatCisloPn(vystavilIcpe, VystavilPorCislo, vystavilCpn); }
		}

		public int OdesilaIcpe {
			get { return odesilaIcpe; }
		}

		public String UserJmeno {
			get { return userJmeno; }
		}

		public bool Selected {
			get { return selected; }
			set { selected = value; }
		}

		public DateTime Odeslani {
			get { return odeslani; }
			set { odeslani = value; }
		}

		public DateTime PollKdy {
			get { return pollKdy; }
			set { pollKdy = value; }
		}

		public int PollInterval {
			get { return pollInterval; }
			set { pollInterval = value; }
		}

		
		/// <summary>
		/// The rule is in Neschopenka.EnabledForIcpeStatic. Only the record's sending ICPE is
		/// passed with the user's ICPE; the issuing ICPE is not.
		/// </summary>
		public bool EnabledForIcpe(int icpeUser) {
			return Neschopenka.EnabledForIcpeStatic(odesilaIcpe, icpeUser);
		}

		/// <summary>
		/// The text is built in three parts. First comes a line chosen by stavCssz and aktivni.
		/// Next comes the error text, only for a rejected record in Poll or Delete. Last comes a
		/// line when the note was sent a second time. Both Neschopenka lookups run on every call,
		/// even when their result is not appended.
		/// </summary>
		internal String GetTextChyby(EpnSqlClient epnSqlClient) {
			StringBuilder result = new StringBuilder();

			switch (stavCssz) {
				case DataTableNeschopenkyStavCssz.Pripraveno: {
					if (aktivni == DataTableNeschopenkyAktivni.Platny) {
						result.AppendLine("Připraveno k odeslání.");
					} else if (aktivni == DataTableNeschopenkyAktivni.VymazalModul) {
						result.AppendLine("Nahrazeno, smazáno.");
					} else {
						result.AppendLine("Smazáno.");
					}
					break;}
				case DataTableNeschopenkyStavCssz.SendBegin: {
					if (aktivni == DataTableNeschopenkyAktivni.Platny) {
						result.AppendLine("Odeslání nedokončeno, stav nelze zjistit.");
					} else {
						result.AppendLine("Odeslání nedokončeno, smazáno.");
					}
					break;}
				case DataTableNeschopenkyStavCssz.SendFinish: {
					result.AppendLine("Odesláno, čeká se na zpracování v ČSSZ.");
					break;}
				// Poll and Delete share the acceptance lines. Poll adds its unfinished-download
				// line first, and a prijetiCssz other than Prijato or Odmitnuto adds nothing.
				case DataTableNeschopenkyStavCssz.Poll:
				case DataTableNeschopenkyStavCssz.Delete: {
					if (stavCssz == DataTableNeschopenkyStavCssz.Poll) {
						result.AppendLine("Stažení doručenky není dokončeno.");
					}
					switch (PrijetiCssz) {
						case DataTableNeschopenkyPrijetiCssz.Prijato: {
							result.AppendLine("Přijato.");
							break;}
						case DataTableNeschopenkyPrijetiCssz.Odmitnuto: {
							result.AppendLine("Odmítnuto.");
							break;}
						default: {
							break;}
					}
					break;}
				default: {
					break;}
			}

			// Fetched for every state, but appended only when the record is rejected and in Poll
			// or Delete. Delete with Odmitnuto, for example, gives "Odmítnuto." followed by the
			// error text.
			XmlElement returnXmlElement = Neschopenka.GetChyby(epnSqlClient, id);
			if (returnXmlElement != null && prijetiCssz == DataTableNeschopenkyPrijetiCssz.Odmitnuto) {			
				if (stavCssz == DataTableNeschopenkyStavCssz.Poll || stavCssz == DataTableNeschopenkyStavCssz.Delete) {
					result.AppendLine(Neschopenka.SelectStringChyby(returnXmlElement));
				}
			}

			if (Neschopenka.GetDruhyOdeslani(epnSqlClient, id) == DataTableNeschopenkyDruhyOdeslani.Druhy) {
				result.AppendLine("Druhé odeslání.");
			}

			// Each part ends with a line break. The result is empty when no case applies and there
			// is no second send.
			return result.ToString();
		}		

		/// <summary>
		/// Header cells have RowIndex -1 and are found by column position, while body cells are
		/// found by column Name. So renaming a designer column, or reordering the first three,
		/// changes what gets painted. Setting e.Handled stops the grid's default painting. Every
		/// branch that leaves it false lets the grid draw the cell normally.
		/// </summary>
		internal static void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			if (e.RowIndex == -1) {
				if (e.ColumnIndex == 0 || e.ColumnIndex == 1) {
					UIHelper.PaintDataGridViewCell(e, null, e.FormattedValue.ToString(), true);
					e.Handled = true;
				}
			}
			// Only the third header, and only when it is the selection column, gets the icon. The
			// alignment is set before painting so that UIHelper centres it.
			if (e.RowIndex == -1 && e.ColumnIndex == 2 && ((DataGridView)sender).Columns[e.ColumnIndex].Name == "selectedDataGridViewTextBoxColumn") {
				// The icon is disposed as soon as the header is painted, and the same pattern is
				// used for every body icon below.
				using (System.Drawing.Icon headerIcon = (System.Drawing.Icon)global::valvivex.eneschopenka.Properties.Resources.RowGridHeaderSelected) {
					e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;		//do ikonky
					UIHelper.PaintDataGridViewCell(e, headerIcon, "", false);
					e.Handled = true;
				}
			}

			// Types are compared by Name rather than with an is-check. Typ supplies
			// DataTableNeschopenkyTyp and GridStavPn supplies IkonyDoGridu as boxed enum values.
			if (e.RowIndex > -1 && e.ColumnIndex > -1) {
				if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "typDataGridViewTextBoxColumn") {
					if (e.Value != null && e.Value.GetType().Name == typeof(DataTableNeschopenkyTyp).Name) {
						DataTableNeschopenkyTyp typDil = (DataTableNeschopenkyTyp)e.Value;
						switch (typDil) {
							case DataTableNeschopenkyTyp.I_dil: {
								((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "I. díl – Založení PN";
								using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.Dil_1)
									UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
								e.Handled = true;
								break; }
							case DataTableNeschopenkyTyp.II_dil: {
								((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "II. díl – Ukončení PN";
								using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.Dil_2)
									UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
								e.Handled = true;
								break; }
							case DataTableNeschopenkyTyp.HOL: {
								((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Hlášení ošetřujícího lékaře";
								using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.Dil_H)
									UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
								e.Handled = true;
								break; }
						}
					}
				} else if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "gridStavPnDataGridViewTextBoxColumn") {
					// A missing or foreign value returns without setting Handled, so the grid
					// paints the cell itself.
					if (e.Value == null || e.Value.GetType().Name != typeof(IkonyDoGridu).Name) {
						return;
					}
					IkonyDoGridu typGridStavPn = (IkonyDoGridu)e.Value;						
					switch (typGridStavPn) {
						case IkonyDoGridu.SmazanaUzi: {
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Smazáno";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_deleted)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }
						case IkonyDoGridu.Nahrazena: {
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Nahrazeno";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_deleted)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }
						case IkonyDoGridu.PripravenaPuvodni: {
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Připraveno k odeslání";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_ready1)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }
						case IkonyDoGridu.PripravenaOpravna: {
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Opravné podání, připravené k odeslání";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_ready2)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }
						case IkonyDoGridu.Sending: {
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Odesílá se";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_sending)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }
						case IkonyDoGridu.Send:
						// Poll uses the same tooltip and icon as Send.
						case IkonyDoGridu.Poll: { //chova se stejne jako send
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Odesláno, čeká se na zpracování v ČSSZ";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_ontehroad)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }
						case IkonyDoGridu.DeletedPrijato: {
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Přijato";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_accepted)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }
						case IkonyDoGridu.DeletedOdmitnuto: {
							((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Odmítnuto";
							using (System.Drawing.Icon stavCsszIkonka = global::valvivex.eneschopenka.Properties.Resources.PN_decline)
								UIHelper.PaintDataGridViewCell(e, stavCsszIkonka, "", (e.CellStyle.ForeColor.ToArgb() == System.Drawing.Color.Black.ToArgb()));
							e.Handled = true;
							break; }							
						// None and any other value return unhandled, leaving the cell to default
						// painting.
						default: {
							return; }
					}
				} else if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "selectedDataGridViewTextBoxColumn") {
					((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText = "Zda odeslat";					
					return;
				} else if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "pacientRCDataGridViewTextBoxColumn") {
					// A slash is inserted after the first six characters. For example,
					// "1234567890" becomes "123456/7890", and an exactly six-character value gets
					// a trailing slash. A shorter value is shown unchanged.
					if (e.Value != null && e.Value.GetType().Name == typeof(System.String).Name) {
						StringBuilder formattedRC = new StringBuilder();  
						if (((string)e.Value).Length >= 6) {
							formattedRC.Append(((string)e.Value).Substring(0, 6));
							formattedRC.Append("/");
							if (((string)e.Value).Length >= 7) {
								formattedRC.Append(((string)e.Value).Substring(6));
							}
						} else {
							formattedRC.Append((string)e.Value);
						}
						UIHelper.PaintDataGridViewCell(e, null, formattedRC.ToString(), true);
						e.Handled = true;
						return;
					}
				} else if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "odeslaniDataGridViewTextBoxColumn" ||
						   ((DataGridView)sender).Columns[e.ColumnIndex].Name == "vznikDataGridViewTextBoxColumn") {
					if (e.Value != null && e.Value.GetType().Name == typeof(DateTime).Name) {
						String formattedDateTime = "";
						// Values at or before this cutoff show as blank, which covers the
						// DateTime.MinValue the constructor leaves for a missing date column.
						if ((DateTime)e.Value <= new DateTime(1970, 1, 1)) {
							formattedDateTime = "";
						} else {
							// In a custom .NET format, "/" is the current culture's date
							// separator, so the separator shown depends on the machine's culture.
							formattedDateTime = String.Format("{0:dd/MM/yyyy HH:mm}", (DateTime)e.Value);
						}
						UIHelper.PaintDataGridViewCell(e, null, formattedDateTime, true);
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// When the ICPE is zero, the CPN is returned as it is, possibly null. Otherwise the ICPE
		/// is left-padded with zeros to eight digits and joined to the order number with a hyphen.
		/// For example, ICPE 1234567 with order number 120345 gives "01234567-120345".
		/// </summary>
		internal static String FormatCisloPn(int vystavilIcpe, long vystavilPorCislo, String vystavilCpn) {
			String result = "";
			if (vystavilIcpe == 0) {
				result = vystavilCpn;
			} else {
				result = vystavilIcpe.ToString();
				if (result.Length < 8) {
					result = result.PadLeft(8, '0');
				}
				result = result + "-" + vystavilPorCislo.ToString();
			}
			return result;
		}
	}
}
