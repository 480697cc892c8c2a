/*
 * Holds the latest status XML set by other code and lets a COM script client pick it up. The
 * client can poll an observable or take the value with Confirm or ConfirmXml. Taking the value
 * clears it, so the observable stops emitting until a new XML is set.
 */
using valvivex.interaction.Tools;
using System;
using System.Linq;
using System.Reactive.Linq;

namespace valvivex.interaction
{
    /// <summary>
    /// Udržuje aktuální xml s aktualizací o stavu předmětu interakce.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("EA0E69FE-0407-4465-B5F9-FDF55BA7D657")]
    public class ObservableMonitorSemaphoreFaktory
    {
        public string SemaphoreLastXml { get; set; }

        /// <summary>
        /// Metoda definuje callback pro Javascript v COM++ prostředí InetExplore.
        /// </summary>
        /// <returns>obal sledovaného xml</returns>
        public object Start()
        {
            logger.Logger.MethodAndTrace(
                new logger.LoggerParams("Thread.ID", System.Threading.Thread.CurrentThread.ManagedThreadId)
                );

            // Every 3 seconds emits the current SemaphoreLastXml, skipping ticks where it is null
            // or empty; the same XML repeats on each tick until it is confirmed.
            return new ComObservableStringWrap(
                Observable
                .Interval(TimeSpan.FromSeconds(value: 3))
                .Select(_ => { return this.SemaphoreLastXml; })
                .Where(semaphore => !this.SemaphoreLastXml.IsNullOrEmpty())
                );
        }

        /// <summary>
        /// Uvolni data.
        /// </summary>
        public string Confirm()
        {
            logger.Logger.MethodAndTrace();

            if (SemaphoreLastXml.IsNullOrEmpty())
            {
                return null;
            }
            string r = SemaphoreLastXml;
            SemaphoreLastXml = null;
            return r;
        }

        /// <summary>
        /// Uvolni data do streamu.
        /// </summary>
        public System.Runtime.InteropServices.ComTypes.IStream ConfirmXml()
        {
            logger.Logger.MethodAndTrace();
            System.Runtime.InteropServices.ComTypes.IStream result = null;
            if (SemaphoreLastXml.IsNotNullOrEmpty())
            {
                // A new stream receives the XML; when nothing is pending the method returns null
                // instead of an empty stream.
                result = StreamConventor.FromString(null);

                Xml xml = new Xml(SemaphoreLastXml);
                xml.ToIStream(result);

                SemaphoreLastXml = null;
            }

            return result;
        }
    }
}
