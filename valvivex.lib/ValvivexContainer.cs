using System;
using System.Linq;

namespace valvivex.lib
{
    /// <summary>
    ///     Kontejner sluzeb: vyda implementaci rozhrani z nactenych sestav
    /// </summary>
    public partial class ValvivexContainer
    {
        /// <summary>
        ///     Vytvori instanci prvni verejne tridy nactenych sestav, ktera implementuje <typeparamref name="T" />
        /// </summary>
        public T Resolve<T>()
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetExportedTypes(); } catch { return Type.EmptyTypes; } })
                .FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);

            if (type == null)
            {
                throw new InvalidOperationException(string.Format("Není k dispozici implementace {0}.", typeof(T).FullName));
            }

            return (T)Activator.CreateInstance(type);
        }
    }
}
