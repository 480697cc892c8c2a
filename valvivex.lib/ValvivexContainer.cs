using System;
using System.Linq;

namespace valvivex.lib
{
    /// <summary>
    ///     Kontejner sluzeb: vyda implementaci rozhrani z nactenych sestav
    /// </summary>
    public class ValvivexContainer : IValvivexContainer
    {
        /// <summary>
        ///     Vytvori instanci prvni verejne tridy nactenych sestav, ktera implementuje <typeparamref name="T" />
        /// </summary>
        public T Resolve<T>()
        {
            Type type = FindImplementation<T>();
            if (type == null)
            {
                // sestavy vedle programu, ktere jeste nikdo nenacetl
                foreach (string file in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    try { System.Reflection.Assembly.LoadFrom(file); } catch { }
                }
                type = FindImplementation<T>();
            }

            if (type == null)
            {
                throw new InvalidOperationException(string.Format("Není k dispozici implementace {0}.", typeof(T).FullName));
            }

            return (T)Activator.CreateInstance(type);
        }

        private static Type FindImplementation<T>()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetExportedTypes(); } catch { return Type.EmptyTypes; } })
                .FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
        }

        /// <summary>
        ///     Ohlásí selhání: zapíše výjimku se zdrojem a zásobníkem do trasování; v interaktivní relaci ji i zobrazí
        /// </summary>
        public static void FailException(Exception ex, string source, System.Diagnostics.StackTrace stackTrace, string[] trackLines = null, object owner = null)
        {
            LogException(ex, source, stackTrace, trackLines);
            if (Environment.UserInteractive)
            {
                System.Windows.Forms.MessageBox.Show(source + Environment.NewLine + ex?.Message, "Chyba", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///     Zapíše výjimku se zdrojem, zásobníkem a sledovanými řádky do trasování
        /// </summary>
        public static void LogException(Exception ex, string source, System.Diagnostics.StackTrace stackTrace, string[] trackLines = null)
        {
            System.Diagnostics.Trace.TraceError("{0}: {1}{2}{3}{2}{4}", source, ex, Environment.NewLine, stackTrace, trackLines == null ? "" : string.Join(Environment.NewLine, trackLines));
        }
    }
}
