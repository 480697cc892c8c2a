/*
 * Validates an incoming XML sick-leave message and, in one path, stores it in the database. Both
 * methods rewind and load the input stream into a Neschopenka, write its CSSZ content to a memory
 * stream, validate that content and write the results into resultXml. PrevezmiPn then saves the
 * record only when the validation code is zero, logs its history and marks each earlier filing it
 * replaces. ValidujPn stops after validation and returns the code.
 */
using valvivex.eneschopenka;
using valvivex.eneschopenka.Persistor;
using System;
using System.IO;
using System.Xml;

namespace valvivex.eneschopenka.UI.NonVisual
{
  internal class NonVisual
  {
    /// <summary>
    /// Database client used only by PrevezmiPn, and only after validation passes; it has to be
    /// assigned through the property before then.
    /// </summary>
    private EpnSqlClient epnSqlClient;

    internal EpnSqlClient EpnSqlClient { get { return epnSqlClient; } set { epnSqlClient = value; } }

    /// <summary>
    /// Returns the value from InsertIntoDb when validation gives zero, otherwise an empty string.
    /// </summary>
    internal string PrevezmiPn(Stream messageXml, Stream resultXml)
    {
      TraceHelper.WriteLine(this, "+", "PrevezmiPn");

      XmlDocument inputPn = new XmlDocument();
      // Rewinds so the whole message is loaded even if the caller left the position at the end;
      // the stream must support seeking.
      messageXml.Seek(0, SeekOrigin.Begin);

      // With no resolver, Load does not fetch external DTDs or entities.
      inputPn.XmlResolver = null;
      inputPn.Load(messageXml);
      int valres = 0;

      CsszMessageBuilder csszMessageBuilder = new CsszMessageBuilder();
      Neschopenka neschopenka = new Neschopenka();
      TraceHelper.WriteLine(this, "", "PrevezmiPn", "nactu neschopenku");
      neschopenka.FromInputXml(inputPn);
      TraceHelper.WriteLine(this, "", "PrevezmiPn", "neschopenka nactena");
      using (MemoryStream csszMessageStream = new MemoryStream())
      {
        TraceHelper.WriteLine(this, "", "PrevezmiPn", "zvaliduju pn");

        neschopenka.SaveCSSZContent(csszMessageStream, true);
        // Without this rewind the validator would start reading at the end of the just-written
        // content.
        csszMessageStream.Seek(0, SeekOrigin.Begin);
        var validationResults = csszMessageBuilder.ValidateFormNative(csszMessageStream);
        valres = CsszMessageBuilder.valres2istream(resultXml, validationResults);
        TraceHelper.WriteLine(this, "", "PrevezmiPn", "pn zvalidovana " + valres.ToString());
      }

      string uspesna = "";
      // Any nonzero validation code skips every database step.
      if (valres == 0)
      {
        TraceHelper.WriteLine(this, "", "PrevezmiPn", "ulozim do db");
        uspesna = neschopenka.InsertIntoDb(epnSqlClient);
        neschopenka.SetHistorie(epnSqlClient, "Vznik");
        TraceHelper.WriteLine(this, "", "PrevezmiPn", "opravna pn prenda predchozi pn do ucha sklad");
        // Runs after the insert; each returned id is loaded and gets a "Nahrazena" history entry.
        foreach (Guid g in neschopenka.OznacPredchoziPodani(epnSqlClient))
        {
          Neschopenka np = new Neschopenka();
          np.LoadFromDb(epnSqlClient, g);
          np.SetHistorie(epnSqlClient, "Nahrazena");
        }
      }
      TraceHelper.WriteLine(this, "-", "PrevezmiPn");
      return uspesna;
    }

    /// <summary>
    /// Same load-and-validate steps as PrevezmiPn without touching the database; returns the
    /// validation code, zero meaning it passed.
    /// </summary>
    internal int ValidujPn(Stream messageXml, Stream resultXml)
    {
      TraceHelper.WriteLine(this, "+", "ValidujPn");

      XmlDocument inputPn = new XmlDocument();
      messageXml.Seek(0, SeekOrigin.Begin);

      inputPn.XmlResolver = null;
      inputPn.Load(messageXml);
      int valres = 0;

      CsszMessageBuilder csszMessageBuilder = new CsszMessageBuilder();
      TraceHelper.WriteLine(this, "", "ValidujPn", "nactu pn");
      Neschopenka neschopenka = new Neschopenka();
      neschopenka.FromInputXml(inputPn);
      TraceHelper.WriteLine(this, "", "ValidujPn", "pn nactena");
      using (MemoryStream csszMessageStream = new MemoryStream())
      {
        TraceHelper.WriteLine(this, "", "ValidujPn", "budu validovat");

        neschopenka.SaveCSSZContent(csszMessageStream, true);
        csszMessageStream.Seek(0, SeekOrigin.Begin);
        var validationResults = csszMessageBuilder.ValidateFormNative(csszMessageStream);
        valres = CsszMessageBuilder.valres2istream(resultXml, validationResults);
        TraceHelper.WriteLine(this, "", "ValidujPn", "zvalidovano " + valres.ToString());
      }
      TraceHelper.WriteLine(this, "-", "ValidujPn");
      return valres;
    }
  }
}
