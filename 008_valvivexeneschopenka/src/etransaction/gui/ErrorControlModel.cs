/*
 * Drives an error panel for a failed call to the external system and, when the error shows the
 * database server needs an upgrade, the upgrade button and its progress polling.
 * UpdateServerStatus or ReportException stores the latest status and refreshes every bound
 * property; the upgrade case is recognised from a fixed message prefix or from the last polled
 * upgrade status. Init must run first to create the one-second poll timer, which stays off until a
 * binding reads PgUpgradeButtonEnabled while an upgrade is detected; each tick fetches the status
 * document from the parent, and once it reports finished the timer stops and the stored error is
 * cleared.
 */
namespace valvivex.eneschopenka.etransaction.gui
{
    using valvivex.eneschopenka.etransaction.Wrapper;
    using valvivex.etransaction.Integration;
    using valvivex.lib;
    using Newtonsoft.Json.Linq;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Threading;
    using System.Xml;

    public class ErrorControlModel : IModel, INotifyPropertyChanged, System.Windows.Input.ICommand, IIntegrationSystemAware
    {
        /// <summary>
        /// Checked with StartsWith, so it matches only when the message begins with exactly this
        /// text, leading space included.
        /// </summary>
        private const string PG9ERROR_PREFIX = " javax.servlet.ServletException: ERROR: syntax error at or near \"ON\"";

        /// <summary>
        /// The {0} placeholder is filled with SystemName in Message.
        /// </summary>
        private const string PGUPGRADE_MESSAGE = "Nyní používáte starší verzi databáze. Před aktivací {0} je třeba aktualizovat databázi na novější verzi.\nPřed stiskem 'Aktualizovat' nedříve ukončete program na všech stanicích a proveďte zálohu Vašeho programu.\nProces aktualizace bude trvat 5-10 minut.";

        private readonly IErrorControlModelParent parent;

        /// <summary>
        /// Created in Init; if Init is never called it stays null and no polling happens.
        /// </summary>
        private DispatcherTimer dispatcherTimer;

        /// <summary>
        /// Null until the first timer tick, then replaced on every tick.
        /// </summary>
        private PostgresUpgradeStatus postgresUpgradeStatus;

        private BaseWrapper serverStatus;

        public ErrorControlModel(IErrorControlModelParent parent)
        {
            this.parent = parent;
        }

        public event EventHandler CanExecuteChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public string IntegrationSystemCode => this.parent.IntegrationSystemCode;

        /// <summary>
        /// A detected upgrade overrides any server text; otherwise a blank server message falls
        /// back to the exception's message, and the result may still be null.
        /// </summary>
        public string Message
        {
            get
            {
                var message = this.serverStatus?.Message;

                if (this.IsPg9Detected())
                {
                    message = string.Format(PGUPGRADE_MESSAGE, this.SystemName);
                }
                else if (string.IsNullOrWhiteSpace(message))
                {
                    message = this.serverStatus?.Exception?.Message;
                }

                return message;
            }
        }

        public string PgUpgradeButtonContent
        {
            get
            {
                var result = "Aktualizovat";
                if (!this.PgUpgradeButtonEnabled)
                {
                    result = "Probíhá aktualizace...";
                }

                return result;
            }
        }

        /// <summary>
        /// Reading this getter has a side effect: when an upgrade is detected it switches the poll
        /// timer on, so polling starts once the view binds this property. Before the first poll the
        /// button is enabled; afterwards only while migration is needed and no upgrade job runs, so
        /// needed=true with inProgress=true gives false.
        /// </summary>
        public bool PgUpgradeButtonEnabled
        {
            get
            {
                var result = false;

                if (this.serverStatus != null && this.IsPg9Detected())
                {
                    if (this.dispatcherTimer != null)
                    {
                        this.dispatcherTimer.IsEnabled = true;
                    }

                    result = this.postgresUpgradeStatus == null ||
                        (this.postgresUpgradeStatus.IsMigrationNeeded && !this.postgresUpgradeStatus.IsUpgradePostgresJobInProgress);
                }

                return result;
            }
        }

        public Visibility PgUpgradeButtonVisibility
        {
            get
            {
                var result = Visibility.Collapsed;

                if (this.IsPg9Detected())
                {
                    result = Visibility.Visible;
                }

                return result;
            }
        }

        public string SystemName => this.parent.SystemName;

        public string Title
        {
            get
            {
                string result;
                if (this.IsPg9Detected())
                {
                    result = "Je vyžadována aktualizace databázového serveru";
                }
                else
                {
                    result = string.Format("Při práci s externím systémem {0} došlo k neočekávané chybě", this.SystemName);
                }

                return result;
            }
        }

        /// <summary>
        /// Visible when the error flag is the string "true", when an exception is stored, or when
        /// an upgrade is detected; a null status with no pending upgrade collapses the panel.
        /// </summary>
        public Visibility Visibility  {
            get
            {
                var showError = "true".Equals(serverStatus?.Error) || serverStatus?.Exception != null;
                var isPg9 = this.IsPg9Detected();
                if (!showError && !isPg9)
                {
                    return Visibility.Collapsed;
                }
             
                return Visibility.Visible;
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Only the "pgupgrade" parameter starts the upgrade; any other value, null included, does
        /// nothing.
        /// </summary>
        public void Execute(object parameter)
        {
            string parameterString = parameter as string;
            if (parameterString != null && parameterString.Equals("pgupgrade"))
            {
                this.parent.UpgradePostgres();
            }
        }

        public void Init(Dispatcher dispatcher)
        {
            // ApplicationIdle priority lets each tick run only after pending higher-priority work
            // on that dispatcher.
            this.dispatcherTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.ApplicationIdle, this.TimerCallback, dispatcher);
            this.dispatcherTimer.IsEnabled = false;
        }

        /// <summary>
        /// A null document or a missing root element reads both flags as false, so it counts as
        /// finished.
        /// </summary>
        internal static bool IsUpgradeFinised(XmlDocument doc)
        {
            var pgUpgradeStatus = new PostgresUpgradeStatus(doc);

            return !pgUpgradeStatus.IsMigrationNeeded && !pgUpgradeStatus.IsUpgradePostgresJobInProgress;
        }

        /// <summary>
        /// Wraps the exception message in a status object with an error flag, so it goes through
        /// the same display path as a server reply.
        /// </summary>
        internal void ReportException(Exception ex)
        {
            var status = new BaseWrapper(new JObject {
                ["error"] = true,
                ["message"] = ex.Message,
            });
            this.UpdateServerStatus(status);
        }

        internal void UpdateServerStatus(BaseWrapper serverStatus)
        {
            this.serverStatus = serverStatus;
            this.FirePropertyChanged();
        }

        private void FirePropertyChanged()
        {
            var propertyNames = new[] {
                nameof(this.Visibility),
                nameof(this.Message),
                nameof(this.PgUpgradeButtonEnabled),
                nameof(this.PgUpgradeButtonVisibility),
                nameof(this.PgUpgradeButtonContent),
                nameof(this.Title)
            };
            
            foreach (var propertyName in propertyNames)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// True when the stored message carries the upgrade error prefix or the last poll reports
        /// migration needed or an upgrade job in progress.
        /// </summary>
        private bool IsPg9Detected()
        {
            var errorMsgContains = this.serverStatus != null && this.serverStatus.Message != null &&
                this.serverStatus.Message.StartsWith(PG9ERROR_PREFIX);

            var postgresUpgradeNeeded = this.postgresUpgradeStatus != null &&
                    (this.postgresUpgradeStatus.IsMigrationNeeded || this.postgresUpgradeStatus.IsUpgradePostgresJobInProgress);

            return errorMsgContains || postgresUpgradeNeeded;
        }

        /// <summary>
        /// Runs on the dispatcher's thread. On completion, clearing serverStatus as well as
        /// stopping the timer makes IsPg9Detected false, so the following notification collapses
        /// the panel.
        /// </summary>
        private void TimerCallback(object sender, EventArgs e)
        {
            var doc = this.parent.UpgradePostgresStatus();
            this.postgresUpgradeStatus = new PostgresUpgradeStatus(doc);

            if (IsUpgradeFinised(doc))
            {
                this.dispatcherTimer.IsEnabled = false;
                this.serverStatus = null;
            }

            FirePropertyChanged();
        }

        public interface IErrorControlModelParent : IIntegrationSystemAware
        {
            void UpgradePostgres();

            XmlDocument UpgradePostgresStatus();
        }

        /// <summary>
        /// Reads the upgrade flags from attributes of the document's root element; only the exact
        /// lowercase value "true" counts, and a missing attribute reads as false.
        /// </summary>
        public class PostgresUpgradeStatus
        {
            private XmlDocument doc;

            public PostgresUpgradeStatus(XmlDocument doc)
            {
                this.doc = doc;
            }

            public bool IsMigrationNeeded
            {
                get
                {
                    var val = doc?.DocumentElement?.GetAttribute("isMigrationNeeded");
                    return "true".Equals(val);
                }
            }

            public bool IsUpgradePostgresJobInProgress
            {
                get
                {
                    var val = doc?.DocumentElement?.GetAttribute("upgradePostgresJobInProgress");
                    return "true".Equals(val);
                }
            }
        }
    }
}
