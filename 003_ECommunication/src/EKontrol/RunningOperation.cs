/*
 * Pairs the IAsyncResult of a started asynchronous call, which must not be null, with an
 * operaceType value that callers may set later.
 */
namespace ECommunication.EKontrol
{
    using System;

    using ECommunication.EKontrol.XML;

    internal class RunningOperation
    {
        public RunningOperation(IAsyncResult ar)
        {
            if (ar == null)
                throw new ArgumentNullException("ar");

            this.AsyncResult = ar;
        }

        public IAsyncResult AsyncResult { get; private set; }

        public operaceType Operace { get; set; }
    }
}
