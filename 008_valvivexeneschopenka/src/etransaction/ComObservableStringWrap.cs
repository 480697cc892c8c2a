/*
 * Wraps another string observable in a COM-visible class. Each subscription is handed straight to
 * the inner observable. Construction and subscription write entry and exit trace lines when the
 * class's switch is on. The optional name is what ToString returns and, when set, what the hash
 * code is built from.
 */
using System;
using System.Reactive.Linq;
using System.Reactive;

namespace valvivex.eneschopenka.etransaction
{
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.Guid("853C4FF0-87C4-43EB-BF2C-09DEF1F596BB")]
    public class ComObservableStringWrap : IObservable<string>
    {
        IObservable<string> inner;
        string name;

        public ComObservableStringWrap(IObservable<string> inner)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+raldezo.ComObservableStringWrap|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), inner));
            this.inner = inner;
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-raldezo.ComObservableStringWrap|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Chains to the one-argument constructor, so that constructor's trace pair is written
        /// first and the name is set afterwards.
        /// </summary>
        public ComObservableStringWrap(IObservable<string> inner, string name) : this(inner)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+raldezo.ComObservableStringWrap|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), inner, name));
            this.name = name;
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-raldezo.ComObservableStringWrap|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Two wraps with the same name hash alike; an unnamed wrap falls back to the default
        /// object hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (name != null)
            {
                return name.GetHashCode();
            }
            return base.GetHashCode();
        }

        public IDisposable Subscribe(IObserver<string> observer)
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+raldezo.ComObservableStringWrap.Subscribe|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), name, observer));
            // The inner observable's disposable is returned as is, so disposing it ends the
            // subscription on the inner source.
            var res = inner.Subscribe(observer);
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-raldezo.ComObservableStringWrap.Subscribe|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), name, res));
            return res;
        }

        /// <summary>
        /// Returns null for a wrap built with the one-argument constructor.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Named after the lowercase class name and on by default ("1") unless configuration sets
        /// it otherwise.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(ComObservableStringWrap).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(ComObservableStringWrap).ToString(), "1");
    }
}
