#region " Using "

using System;

#endregion

namespace raldezo
{
    /// <summary>
    ///     Zaklad klientu, kteri volaji server pres <see cref="IHttpProxy" />
    /// </summary>
    public abstract class Invoker
    {
        /// <summary>
        ///     vychozi timeout volani serveru [ms]
        /// </summary>
        protected const int DEFAULT_TIMEOUT = 30000;

        protected Invoker(IHttpProxy proxy)
        {
            if (proxy == null)
            {
                throw new ArgumentNullException("proxy");
            }
        }
    }
}
