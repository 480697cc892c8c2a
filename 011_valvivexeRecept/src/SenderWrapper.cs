/*
 * Runs one request to a SUKL service from start to finish. It parses the user settings, picks the
 * tenant class whose IsContainsSuklApi accepts the function ID, has it build the message, posts it
 * over HTTP, and lets the tenant turn the reply into an XML document and validate it. A local
 * State value is moved forward before each stage, so a caught exception is reported as a
 * GeneralFailure naming the stage where it happened. PostData maps each HttpSender result type to
 * its XML-producing counterpart. When the Synchronizer reports termination, the result is dropped
 * and null is returned instead of a failure.
 */
using valvivex.lib;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace valvivex.eRecept
{
  [ComVisible(false)]
  internal static class SenderWrapper
  {
    public static IResult SuklTrans(
      Synchronizer sr,
      CancellationTokenSource tokenSource,
      ParamsSender input)
    {
      State state = State.Init;
      try
      {
        TraceHelper.WriteLine(null, "+", nameof (SuklTrans));
        state = State.ParsingUserXml;
        User user = new User(input.UserXml, input.functionId, input.InitializeXml);
        TenantCustom tenantCustom = null;
        SuklMessage outputMessage;
        // Message template with a {0} placeholder. It is passed by ref to the tenant's response
        // and validation steps, so those steps receive it and may change it.
        string reason = "Ze serveru nebyl vrácen element s ID zprávy '{0}/Zprava/ID_Podani'.";
        SuklMessageParams suklMessageParams = new SuklMessageParams(user, input.functionId, input.MessageXml);
        state = State.CreatingSuklMessage;
        // The checks run in this order, and the first class that accepts the function ID is used.
        // An ID that no class accepts ends in NotSupportedException, reported with state
        // CreatingSuklMessage.
        if (TenantCuEreceptu.IsContainsSuklApi(input.functionId))
          tenantCustom = new TenantCuEreceptu(input.functionId, sr, tokenSource, input, user, suklMessageParams);
        else if (TenantCuLekovehoZaznamu.IsContainsSuklApi(input.functionId))
          tenantCustom = new TenantCuLekovehoZaznamu(input.functionId, sr, tokenSource, input, user, suklMessageParams);
        else if (TenantCuEpoukaz.IsContainsSuklApi(input.functionId))
          tenantCustom = new TenantCuEpoukaz(input.functionId, sr, tokenSource, input, user, suklMessageParams);
        else if (TenantCuEockovani.IsContainsSuklApi(input.functionId))
          tenantCustom = new TenantCuEockovani(input.functionId, sr, tokenSource, input, user, suklMessageParams);
        else if (TenantApiEockovani.IsContainsSuklApi(input.functionId))
          tenantCustom = new TenantApiEockovani(input.functionId, sr, tokenSource, input, user, suklMessageParams);
        else if (TenantApiEpoukaz.IsContainsSuklApi(input.functionId))
          tenantCustom = new TenantApiEpoukaz(input.functionId, sr, tokenSource, input, user, suklMessageParams);
        else
          throw new NotSupportedException(string.Format("Neocekavany identifikator funkce {0} v SenderWrapper.", (object) input.functionId));
        // Create builds the message, and its XML is logged here before sending, with the password
        // masking used elsewhere.
        outputMessage = tenantCustom.Create();
        TraceHelper.WriteXmlNoPassword((object) null, "", "GeneratedXml", outputMessage.xmlSuklMessage.xmlMessage);
        state = State.SendingData;
        IResult syncResult = SenderWrapper.PostData(sr, tokenSource, ref state, outputMessage, user, input);
        // A terminated run drops the HTTP result. If syncResult is still null when IsSuccessful is
        // read below, the NullReferenceException is caught, and the catch returns null because
        // Terminated is set.
        if (sr.Terminated)
          syncResult = null;
        state = State.ReadingResponse;
        XmlDocument xmlDocument = tenantCustom.ResponseToXmlDocument(ref syncResult, outputMessage, ref reason);
        if (syncResult.IsSuccessful)
        {
          state = State.ValidatingResponse;
          tenantCustom.ValidateResult(xmlDocument, outputMessage, ref reason);
        }
        else
        {
          state = State.BuildingFailResponseXml;
          // On an unsuccessful reply the result is rewrapped as XmlMessageFailure, so the caller
          // gets the failure form rather than the raw result.
          syncResult = new XmlMessageFailure(syncResult).ToIResult();
        }
        TraceHelper.WriteLine(null, "-", nameof (SuklTrans));
        return syncResult;
      }
      catch (Exception ex)
      {
        // Cancellation takes precedence: any exception after termination yields null rather than a
        // failure result.
        if (sr.Terminated)
          return null;
        IResult syncResult = new GeneralFailure(state, input, ex);
        TraceHelper.WriteLine(null, "x", nameof (SuklTrans), ex);
        return syncResult;
      }
    }

    public static IResult PostData(
      Synchronizer sr,
      CancellationTokenSource tokenSource,
      ref State state,
      SuklMessage suklMessage,
      User user,
      ParamsSender input)
    {
      // The credential string is IDLekare and HesloLekare joined by a colon. When the user has a
      // SuklToken, HesloLekare is never set, and concatenating null gives for example "123:".
      Params mParams = new Params(suklMessage.xmlSuklMessage, suklMessage.Url1, suklMessage.SoapAction, user.SslClientCertificate, user.IDLekare + ":" + user.HesloLekare, suklMessage.Version, suklMessage.ServerType, suklMessage.HttpMethod, user.SuklToken);
      mParams.ContentType = suklMessage.ContentType;
      mParams.AcceptType = suklMessage.AcceptType;
      mParams.UseSslCertificate = suklMessage.UseSslCertificate;
      mParams.ResultElementName = suklMessage.ResultElementName;
      mParams.JsonRootName = suklMessage.JsonRootName;
      IResult syncResult1;
      try
      {
        syncResult1 = HttpSender.XmlTrans(sr, tokenSource, mParams);
      }
      catch
      {
        // Any exception from the HTTP layer is swallowed and treated like a null result, so
        // PostData returns null.
        syncResult1 = null;
      }
      if (syncResult1 == null)
        return null;
      IResult syncResult2;
      // Only a successful Result moves state to Done. The failure wrappers record the state as
      // passed in, which is SendingData when called from SuklTrans.
      if (syncResult1 is Result)
      {
        state = State.Done;
        Result result = syncResult1 as Result;
        syncResult2 = new ResultSender(input, result);
      }
      else
      {
        HttpFailure httpFailure = syncResult1 as HttpFailure;
        if (httpFailure != null)
        {
          syncResult2 = new XmlHttpFailure(state, httpFailure);
        }
        else
        {
          WebFailure webFailure = syncResult1 as WebFailure;
          if (webFailure != null)
          {
            syncResult2 = new XmlWebFailure(state, webFailure);
          }
          else
          {
            GeneralFailure generalFailure = syncResult1 as GeneralFailure;
            syncResult2 = generalFailure == null ? (IResult) null : (IResult) new XmlGeneralFailure(state, generalFailure);
          }
        }
      }
      // A result of any type other than the four handled ones ends in ApplicationException rather
      // than null.
      return syncResult2 ?? throw new ApplicationException("neocekavany navratovy kod");
    }
  }
}
