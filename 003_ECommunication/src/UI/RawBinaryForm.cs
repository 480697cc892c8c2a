/*
 * A modal form that shows a byte array as a hex dump next to a printable-character column. It can
 * also save the raw bytes to a file chosen by the user. Save errors are translated into
 * user-facing exceptions and shown by the form instead of being propagated.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using ECommunication.IOTools;

namespace ECommunication.UI
{
	internal partial class RawBinaryForm : FormBase
	{
		/// <summary>
		/// Never null: the setter replaces null with an empty array.
		/// </summary>
		private byte[] _binaryData = new byte[0];

		//---------------------------------------------------------------------

		public RawBinaryForm()
		{
			InitializeComponent();
		}

		//---------------------------------------------------------------------

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte[] BinaryData
		{
			get { return _binaryData; }
			set
			{
				// The displayed dump is rebuilt from the stored array each time the property is
				// set.
				_binaryData = value ?? new byte[0];
				textBox.Text = FormatBinaryData(_binaryData);
				textBox.Select(0, 0); // zruší případný výběr (tečky)
			}
		}

		//---------------------------------------------------------------------

		private string FormatBinaryData(byte[] data)
		{
			// aby nebylo přetypování unsigned na signed integer

			if (data.Length > Int32.MaxValue)
			{
				throw new NotSupportedException(string.Format("Data length '{0}' is not supported", (Int64)data.Length));
			}

			//------------------

			StringBuilder sb = new StringBuilder(data.Length / 16 + (data.Length % 16 > 0 ? 1 : 0) + 76);

			// One pass over the bytes. Each row holds 16 bytes, split into two groups of 8.
			for (int idx = 0; idx < data.Length; ++idx)
			{
				// At the start of each row a line break is inserted, except before the first row.
				if (idx % 16 == 0)
				{
					if (sb.Length > 0)
					{
						sb.AppendLine();
					}

					// The row label is the row index idx/16 in eight hex digits. For example, idx
					// 32 gives "00000002 ".
					sb.AppendFormat("{0:x8} ", idx / 16);
				}
				else if (idx % 8 == 0)
				{
					// An extra space separates the first 8 bytes of a row from the second 8.
					sb.Append(' ', 1);
				}

				//------------------

				sb.AppendFormat(" {0:X2}", data[idx]);

				//------------------

				if (idx % 16 == 15 || idx == data.Length - 1)
				{
					// zarovnání zleva

					int cB = idx % 16;
					// The last row is padded so its character column lines up with full rows. With
					// 5 bytes, cB is 4, giving 3·11+1 = 34 spaces: 3 for each missing byte, plus
					// the middle-gap space not yet written.
					sb.Append(' ', 3 * (16 - 1 - cB) + (cB < 8 ? 1 : 0));

					//------------------

					sb.Append(' ', 2);

					// The character column covers only the bytes of the current row, from idx−cB
					// to idx.
					for (int j = idx - cB; j <= idx; ++j)
					{
						int iC = data[j];

						// Bytes 32 through 127 appear as characters. All others appear as '.'.
						if (iC >= 32 && iC <= 127)
						{
							sb.Append((char)iC);
						}
						else
						{
							sb.Append('.');
						}
					}
				}
			}

			// Empty data produces just this single line break.
			sb.AppendLine();

			return sb.ToString();
		}

		//---------------------------------------------------------------------

		private void btnSave_Click(object sender, EventArgs e)
		{
			// The cursor is reset at the end on every path, because every exception is caught
			// below.
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				using (SaveFileDialog saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.RestoreDirectory = true;
					saveFileDialog.DefaultExt = "bin";
					saveFileDialog.Filter = Properties.Resources.ALL_FILES_DIALOG_FILTER;

					//------------------

					if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
					{
						try
						{
							// The stored array is written unchanged, not the hex text.
							File.WriteAllBytes(saveFileDialog.FileName, BinaryData);
						}
						catch (SecurityException ex)
						{
							throw new UserException(
								string.Format(Properties.Resources.FILE_0_SAVE_SECURITY_EXCEPTION,
									saveFileDialog.FileName), ex);
						}
						catch (UnauthorizedAccessException ex)
						{
							throw new UserException(
								string.Format(Properties.Resources.FILE_0_UNAUTHORIZED_ACCESS_EXCEPTION,
									saveFileDialog.FileName), ex);
						}
						catch (IOException ex)
						{
							// HRESULT of ERROR_SHARING_VIOLATION
							if (System.Runtime.InteropServices.Marshal.GetHRForException(ex) == -2147024864)
							{
								// A file locked by another process becomes a DiskException that
								// names the file.
								throw new DiskException(
									string.Format(Properties.Resources.FILE_0_SAVE_SHARING_VIOLATION_EXCEPTION,
										saveFileDialog.FileName), ex);
							}
							else
							{
								// Other I/O errors are translated. When the translator returns the
								// same instance, a bare rethrow keeps the original stack trace.
								Exception trEx = IOTools.IOTools.TranslateIOException(ex);

								if (trEx != ex)
								{
									throw trEx;
								}
								else
								{
									throw;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Every error, including the translated ones, ends here and is shown to the user.
				this.ShowError(ex);
			}

			//------------------

			Cursor.Current = Cursors.Default;
		}

		//---------------------------------------------------------------------

		public static void ShowBinaryData(IWin32Window dlgOwner, byte[] data, string caption = null)
		{
			// The form is disposed once the modal dialog closes.
			using (RawBinaryForm form = new RawBinaryForm())
			{
				// A null caption keeps the designer's window title.
				if (caption != null)
				{
					form.Text = caption;
				}

				// Setting the data also fills the text box, so this happens before the dialog is
				// shown.
				form.BinaryData = data;

				form.ShowDialog(dlgOwner);
			}
		}
	}
}
