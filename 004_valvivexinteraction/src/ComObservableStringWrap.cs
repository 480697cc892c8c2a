using System;

namespace valvivex.interaction
{
    /// <summary>
    /// Exposed to COM so that the browser script can subscribe to the semaphore stream; it only
    /// forwards to the wrapped observable.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ComObservableStringWrap : IObservable<string>
    {
        private readonly IObservable<string> inner;

        public ComObservableStringWrap(IObservable<string> inner)
        {
            this.inner = inner;
        }

        public IDisposable Subscribe(IObserver<string> observer)
        {
            return inner.Subscribe(observer);
        }
    }
}
