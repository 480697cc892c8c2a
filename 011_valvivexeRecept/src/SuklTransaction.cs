/*
 * Runs SenderWrapper.SuklTrans through an asynchronous delegate call while a modal wait form
 * blocks the caller, then collects the result. The wait form's CancellationTokenSource is passed
 * to SuklTrans, and the completion callback closes the form, which ends ShowDialog.
 */
using valvivex.lib;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace valvivex.eRecept
{
  [ComVisible(false)]
  public class SuklTransaction
  {
    private IAsyncResult asyncResult;
    private object callback;

    private delegate IResult SuklTransCallback(
      Synchronizer sr,
      CancellationTokenSource tokenSource,
      ParamsSender input);

    public IResult Send(
      Synchronizer sr,
      SuklApi functionId,
      XmlDocument messageXml,
      UserXml userXml,
      IServerIDInitializeDoc initializeXml)
    {
      IResult syncResult = null;
      ParamsSender paramsSender = new ParamsSender(functionId, messageXml, userXml, initializeXml);
      int result = 0;
      // The owner window handle comes from Uzivatel/parent. When the element is missing or not an
      // integer, 0 is used.
      if (userXml.SelectSingleNode("Uzivatel/parent") != null)
        int.TryParse(userXml.SelectSingleNode("Uzivatel/parent").InnerText, out result);
      IWin32Window owner = new ParentWin32Window(result);
      using (WaitFormFactory wait = new WaitFormFactory(null, owner, functionId == SuklApi.NactiLekovyZaznamCU))
      {
        SuklTransCallback suklTransCallback = new SuklTransCallback(SenderWrapper.SuklTrans);
        this.callback = suklTransCallback;
        // BeginInvoke runs SuklTrans on a thread-pool thread; its callback closes the form when
        // the work finishes.
        this.asyncResult = suklTransCallback.BeginInvoke(sr, wait.tokenSource, paramsSender, (AsyncCallback) (ar =>
        {
          wait.Close();
        }), null);
        wait.ShowDialog();
        // Timeout.Infinite waits indefinitely. The wait normally returns at once because the dialog
        // closes only on completion.
        if (this.asyncResult.AsyncWaitHandle.WaitOne(Timeout.Infinite))
        {
          // callback is stored as object, so its type is checked before EndInvoke. EndInvoke
          // returns SuklTrans's result and would rethrow any exception that escaped it.
          if (!(this.callback is SuklTransCallback callback))
            throw new InvalidOperationException("Neocekavany typ callbacku " + this.callback.GetType().ToString());
          syncResult = callback.EndInvoke(this.asyncResult);
        }
        else
          syncResult = null;
      }
      return syncResult;
    }
  }
}
