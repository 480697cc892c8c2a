/*
 * Runs a case restore on a worker thread while a modal wait dialog keeps the UI busy, then stores
 * the returned case in Pripad. Build picks the CSSZ or BIS loader by Globals.BISmode and starts it
 * with BeginInvoke, passing the dialog's cancellation source and progress form. The completion
 * callback closes the dialog so that ShowDialog returns, and EndInvoke then collects the result.
 * Dispose only drops the stored references.
 */
using valvivex.eNeschopenka.UI.Forms;
using System;
using System.Threading;

namespace valvivex.eNeschopenka.Threads
{
    class RestorePripaduFactory : IDisposable
    {
        public RestorePripadu Pripad { get; private set; }

        private IAsyncResult asyncResult { get; set; }
        private object callback { get; set; }

        /// <summary>
        /// Nutno dat pozor, aby v teto metode nedoslo k otevreni modalniho okna, tak by byla rozbita thread bezpecnost.
        /// </summary>
        public void Build(RestoreSetting rs)
        {
            using (WaitProgressFormFactory wait = new WaitProgressFormFactory(new ParentWin32Window(0), true))
            {
                RestorePripaduCallback rp;
                if (!Globals.BISmode)
                    rp = RestorePripadu.RestorePripaduFromCssz;
                else
                    rp = RestorePripadu.RestorePripaduFromBIS;

                // zavolame v asynchronnim modu
                callback = rp;
                asyncResult = rp.BeginInvoke(rs, wait.tokenSource, wait.waitFormMulti
                        , new AsyncCallback((IAsyncResult ar) =>
                        {

                            wait.Close();

                        }), null);

                // Blocks here until the completion callback closes the dialog.
                wait.ShowDialog();

                if (asyncResult.AsyncWaitHandle.WaitOne())
                {
                    var call = callback as RestorePripaduCallback;
                    if (call == null)
                        throw new InvalidOperationException("Neocekavany typ callbacku " + callback.GetType().ToString());

                    // EndInvoke rethrows any exception the loader threw, so Pripad is not set in
                    // that case.
                    this.Pripad = call.EndInvoke(asyncResult);
                }
            }
        }

        public void Dispose()
        {
            if (this.asyncResult != null)
            {
                this.asyncResult = null;
            }

            if (callback != null)
            {
                callback = null;
            }

        }

        /// <summary>
        /// Shared signature of both loader methods, so either can be assigned to rp.
        /// </summary>
        private delegate RestorePripadu RestorePripaduCallback(RestoreSetting input, CancellationTokenSource token, WaitMultiForm waitForm);
    }
}
