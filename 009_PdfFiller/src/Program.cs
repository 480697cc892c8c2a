/*
 * Fills form fields of an existing PDF from command-line arguments and writes the result to a new
 * file, optionally opening it afterwards. Main sorts arguments into options and name=value field
 * pairs, opens the source with Docotic, finds each field through GetControlByFullName, sets text
 * boxes and check boxes, and then saves.
 */
using BitMiracle.Docotic;
using BitMiracle.Docotic.Pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PdfFiller
{
    class Program
    {
        static void Main(string[] args)
        {
            LicenseManager.AddLicenseData("YOUR-LICENSE-KEY");

            bool pdfa = false;
            string src = "";
            string dest = "";
            bool show = false;



            Dictionary<string, string> fields = new Dictionary<string, string>();

            foreach (string arg in args)
            {
               if (arg.StartsWith("-pdfa=", true, null))
               {
                   // Split('=') keeps only the text between the first and second '='. bool.Parse
                   // accepts true or false in any letter case and throws FormatException
                   // otherwise.
                   pdfa = bool.Parse(arg.Split('=').GetValue(1).ToString());
               }
                else if(arg.StartsWith("-src=", true, null))
                {
                   src = arg.Split('=').GetValue(1).ToString();
                }
                else if (arg.StartsWith("-dest=", true, null))
                {
                    dest = arg.Split('=').GetValue(1).ToString();
                }
                else if (arg.StartsWith("-show=", true, null))
                {
                    show = bool.Parse(arg.Split('=').GetValue(1).ToString());
                }
                else
                {
                    // Any other argument is a field assignment, so "name=Ann" adds key "name" with
                    // value "Ann". Add throws on a repeated key with the same case, and an
                    // argument with no '=' throws from GetValue(1).
                    fields.Add(arg.Split('=').GetValue(0).ToString(), arg.Split('=').GetValue(1).ToString());
                }
            }

            // If either path is missing, the program ends without output or a message.
            if (src.Length > 0 && dest.Length > 0)
            {
                using (PdfDocument pdf = new PdfDocument(src.ToString()))
                {
                    // The PDF/A setting only takes effect when Save runs.
                    pdf.SaveOptions.ProducePdfA = pdfa;

                    if (fields.Count > 0)
                    {
                        foreach (var field in fields)
                        {
                            var control = GetControlByFullName(pdf, field.Key);

                            if (control!=null)
                            {
                                // Controls of other widget types are found but left unchanged.
                                if (control.Type==PdfWidgetType.Text)
                                {
                                    PdfTextBox textBox = (PdfTextBox)control;
                                    textBox.Text = field.Value;
                                }
                                else if (control.Type == PdfWidgetType.CheckBox)
                                {
                                    PdfCheckBox checkBox = (PdfCheckBox)control;
                                    bool check;
                                    // Only an exact lowercase "true" or "false" changes a check
                                    // box. Any other value skips it through continue, unlike the
                                    // bool.Parse used for the options.
                                    if (field.Value == "true")
                                    {
                                        check = true;
                                    }
                                    else if (field.Value == "false")
                                    {
                                        check = false;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    checkBox.Checked = check;
                                }
                             }
                         }
                     }
                     pdf.Save(dest);
                }

                if (show)
                {
                    // This runs after the using block has closed the saved file, and it opens dest
                    // with whatever application is associated with its file type.
                    Process.Start(dest);
                }
            }
        }

        static PdfControl GetControlByFullName(PdfDocument pdf, string fullname)
        {
            foreach (var control in pdf.Controls)
            {
                // The match ignores case, the first match wins, and null is returned when nothing
                // matches, which Main skips.
                if (control.FullName.ToLower() == fullname.ToLower())
                {
                    return control;
                }
            }

            return null;
        }
    }
}
