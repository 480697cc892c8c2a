/*
 * Drives one CSSZ transaction from the UI side. PrepareXml and PrepareXmlWithSign build the
 * message, and SendToServer runs CsszTrans.CsszTransCall asynchronously while a modal wait form is
 * shown. When the call finishes, its completion callback closes the form. EndInvoke then yields
 * the IResult, the CsszResult and any CsszException, and the last two are kept on the instance.
 * Offline, cancelled and BIS modes replace the result with a CsszOfflineModeWriter and update the
 * shared Globals flags.
 */
namespace valvivex.eNeschopenka
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Xml;
    using valvivex.eneschopenka.logger;
    using valvivex.eNeschopenka.UI.Forms;

    [ComVisible(false)]
    internal class CsszTransaction : IDisposable
    {
        public ServerCertificatePolicy ServerCertPolicy { get; set; }
        /// <summary>
        /// Disposes the result, exception and certificate policy held by the instance and drops the
        /// delegate and async-handle references.
        /// </summary>
        public void Dispose()
        {
            csszResult?.Dispose();
            Exception?.Dispose();
            ServerCertPolicy?.Dispose();

            if(callback != null)
            {
                callback = null;
            }
            if(asyncResult != null)
            {
                asyncResult = null;
            }
        }
        public CsszTransaction()
        {
        }
        public CsszMessageCustom PrepareXml(User user, CsszFunctionID csszFunctionId, XmlDocument messageXml, ServerCertificatePolicy serverCertPolicy, int cisloProtokolu)
        {
            CsszParamsFactory csszParamsFactory = new CsszParamsFactory(user, csszFunctionId, messageXml);

            CsszMessageCustom csszMessage = new CsszMessageFactory().Create(csszParamsFactory, Globals.GetUrl(), serverCertPolicy);
            // The protocol number travels with the message, and CsszTrans uses it to choose how
            // the response is recorded.
            csszMessage.idProtokol = cisloProtokolu;
            return csszMessage;
        }
        public CsszMessageCustom PrepareXmlWithSign(User user, CsszFunctionID csszFunctionId, XmlDocument messageXml, ServerCertificatePolicy serverCertPolicy)
        {
            CsszParamsFactory csszParamsFactory = new CsszParamsFactory(user, csszFunctionId, messageXml);
            return new CsszMessageFactory().CreateWithSign(csszParamsFactory, Globals.GetUrl(), serverCertPolicy);
        }

        /// <summary>
        /// Kept between BeginInvoke and EndInvoke; callback holds the delegate so that EndInvoke is
        /// called on the same delegate that started the call.
        /// </summary>
        private IAsyncResult asyncResult { get; set; }
        private object callback { get; set; }
        public CsszException Exception { get; private set; }
        /// <summary>
        /// Its signature mirrors CsszTrans.CsszTransCall so that method can be run through
        /// BeginInvoke and EndInvoke.
        /// </summary>
        private delegate IResult CsszTransCallback(CancellationToken token, ParamsWriter input, ServerCertificatePolicy serverCertPolicy, out CsszResult csszResult, out CsszException exc);
        public CsszResult csszResult { get; private set; } = new CsszResult();
        public IResult SendToServer(CsszFunctionID functionId, CsszMessageCustom csszMessage, UserXml userXml, IServerIDInitializeDoc initializeXml, CancellationTokenSource token)
        {
            IResult data = null;
            ParamsWriter input = new ParamsWriter(functionId, csszMessage, userXml, initializeXml);
            // The service is contacted only when neither offline nor BIS mode is set.
            if (!Globals.CsszOffline && !Globals.BISmode)
            {
                ParentWin32Window parent = new ParentWin32Window(0);
                using (WaitFormFactory wait = new WaitFormFactory(token, parent, userXml.ShowWaitForm))
                {
                    CsszTransCallback _callbackTransm = new CsszTransCallback(CsszTrans.CsszTransCall);
                    callback = _callbackTransm;
                    CsszResult _csszResult = new CsszResult();
                    CsszException _exc = null;
                    // The completion callback closes the wait form, which ends ShowDialog below.
                    // The out arguments given to BeginInvoke are not filled by the asynchronous
                    // call; the real values come from EndInvoke.
                    asyncResult = _callbackTransm.BeginInvoke(wait.tokenSource.Token, input, ServerCertPolicy, out _csszResult, out _exc, delegate (IAsyncResult ar)
                    {
                        wait.Close();
                        return;
                    }, null);
                    if (_exc != null)
                    {
                        Exception = _exc;
                    }
                    // Blocks this thread until the wait form closes.
                    wait.ShowDialog();
                    
                    // Waits without a timeout, so even after a cancel the call's own result and
                    // CsszResult are collected.
                    if (asyncResult.AsyncWaitHandle.WaitOne(System.Threading.Timeout.Infinite))
                    {
                        CsszTransCallback csszTransm = (callback as CsszTransCallback);
                        if (csszTransm != null)
                        {
                            CsszResult _csszResult2;
                            CsszException _exc2;
                            data = csszTransm.EndInvoke(out _csszResult2, out _exc2, asyncResult);
                            if (_exc2 != null)
                            {
                                Exception = _exc2;
                            }
                            csszResult = _csszResult2;
                        }
                        else
                        {
                            throw new InvalidOperationException("Neocekavany typ callbacku " + callback.GetType().ToString());
                        }
                    }
                    // A cancelled or offline wait forces protocol state S.
                    if (wait.IsCanceled || wait.IsOffline)
                    {
                        csszResult.stavProtokolu = "S";
                    }
                    // Offline mode stays set in Globals once reached, while the cancel flag
                    // reflects only this call.
                    Globals.CsszOffline = Globals.CsszOffline || wait.IsOffline;
                    Globals.CsszUserCancel =  wait.IsCanceled;
                    

                }
            }
            // Also runs after a cancelled online call, replacing its result with an offline
            // writer. The cancel flag is reset so the next call starts clean, and BIS mode reports
            // Success where the other cases report Cancel.
            if (Globals.CsszOffline || Globals.CsszUserCancel || Globals.BISmode)
            {
                Globals.CsszUserCancel = false;
                data = new CsszOfflineModeWriter(input);
                csszResult.OfflineMode = Globals.CsszOffline;

                if(Globals.BISmode)
                {
                    csszResult.HttpStatusCssz = "Success";
                }
                else  
                {
                    csszResult.HttpStatusCssz = "Cancel";
                }
                
            }
            return data;
        }

    }
}
