using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace valvivex.eneschopenka.logger
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public static class Logger
    {
        private static LoggerSettings logger = null;

        //proměnná naposledy zjištěná velikost paměti apliakce
        private static Int64 lastUsingMemoryValue = 0;

        private static LoggerTraceListener Listener { get; set; } = new LoggerTraceListener();
             
        #region Private methods   
        /// <summary>
        /// Inicializace instance
        /// </summary>
        private static void Init()
        {
            // Load must run before `logger` is assigned, so that later null checks skip Init only
            // once settings exist.
            LoggerSettings.Settings.Load();
            logger = LoggerSettings.Settings;
            //Zjištění, zda mají být starší záznamy komprimovány
            if (LoggerSettings.Settings.CompressLog)
            {
                // Old logs are compressed only once per initialisation, and only when CompressLog
                // is set.
                using (LoggerCleaner inst = new LoggerCleaner())
                {
                    inst.FindAndCompressOldLog();
                }
            }

        }

        private static void LogWrite(Boolean writeToLog, String methodType, Exception exc, MethodBase methodBase = null, params LoggerParams[] param)
        {
            // Every entry point starts initialisation lazily on first use. After Release sets
            // `logger` to null, the next call initialises again.
            if (logger == null)
            {
                Init();
            }
            // The prefix is built per call, so each line carries the moment it was written, in
            // 24-hour time to ten-thousandths of a second, plus the executing assembly's name and
            // version.
            String prefix = String.Format("[{0} {1}]|{2}|{3}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString(), System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), DateTime.Now.ToString("yyyyMMdd HH:mm:ss.ffff"), methodType);
            String methodName = "MethodLogger";

            if (methodBase != null)
            {
                // Dots are removed from the method name, so a constructor ".ctor" appears as
                // "ctor".
                methodName = methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");
            }
            // Zjištění vstupních parametrů
            String inPar = "";
            if (methodBase != null)
            {
                foreach (ParameterInfo item in methodBase.GetParameters())
                {
                    if (item.IsOut)
                    {
                        inPar += "out ";
                    }
                    // The ref marker is added only when IsRetval is set, so ordinary by-reference
                    // parameters show no marker.
                    if (item.IsRetval)
                    {
                        inPar += "ref ";
                    }
                    inPar += String.Format("{0} {1}", item.ParameterType?.ToString(), item.Name);
                    // GetParameters is called again on every pass, and the comma is added after
                    // every parameter except the last.
                    if (item.Position != methodBase.GetParameters().Count() - 1)
                    {
                        inPar += ", ";
                    }
                }
            }

            // A separator line is forced whenever that category is logged. It also appears for
            // exceptions and web traffic when their own settings are on, even if LoggedSeparator
            // is off.
            Boolean writeSeparator = logger.LoggedSeparator == true || logger.LoggedException == true && exc != null || logger.LoggedHttpRequest == true && methodType == "WebRequest" || logger.LoggedHttpResponse == true && methodType == "WebResponse";
            // The separator is written to the console always, and to the file only when
            // writeSeparator is true.
            Write(writeSeparator, String.Format("{0}|-----------: --------------------------------------------------------------------------------------------------------", prefix));
            String inputMethodRow = GetNumberLine();
            String usedMemory = "";

            // This reads the shared Settings instance directly. After Init, `logger` refers to the
            // same instance, so both reflect reloads.
            if (LoggerSettings.Settings.LoggedMemory == true)
            {
                usedMemory = String.Format(", {0}: {1}", "memory", UsedMemory());
            }

            if (String.IsNullOrEmpty(inputMethodRow))
            {

                Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}", prefix, methodName, inPar, usedMemory);
            }
            else
            {
                Write(writeToLog, "{0}|Method name:\t{1}({2}) {3}, line: {4}", prefix, methodName, inPar, usedMemory, inputMethodRow);
            }
            if (param != null)
            {
                foreach (LoggerParams itemIn in param)
                {
                    // Null entries are skipped. This lets the web methods pass partly filled
                    // arrays.
                    if (itemIn != null)
                    {
                        if (itemIn.value != null)
                        {
                            // Line breaks in the value are removed so each variable stays on one
                            // log line.
                            Write(writeToLog, String.Format("{0}|Variable:\t\t{1}: >>{2}<<", prefix, itemIn.name, itemIn.value.ToString().Replace(Environment.NewLine, "")));
                        }
                        else
                        {
                            Write(writeToLog, String.Format("{0}|Variable:\t\t{1}: >>null<<", prefix, itemIn.name));
                        }
                    }
                }
            }
            if (exc != null)
            {
                // The "{0}" placeholder is kept in the template so StackTraceReduce can put each
                // frame into it.
                String lineDef = String.Format("{0}|Source :\t\t{1}", prefix, "{0}");
                // The trace is captured here, inside the logger, not where the exception was
                // thrown. Logger frames are filtered out by StackTraceReduce.
                Write(LoggerSettings.Settings.LoggedException, StackTraceReduce(new StackTrace(true), lineDef));
                if (exc.TargetSite != null)
                {
                    Write(LoggerSettings.Settings.LoggedException, "{0}|Method:\t\t{1}", prefix, exc.TargetSite.Name.ToString());
                }
                Write(LoggerSettings.Settings.LoggedException, "{0}|Errors:\t\t{1}", prefix, exc.Message);
                Write(LoggerSettings.Settings.LoggedException, "{0}|Data: \t\t{1}", prefix, exc.Data.ToString());
                if (exc.StackTrace != null)
                {
                    // Each line of the exception's own stack trace gets the prefix, so multi-line
                    // traces stay grouped in the file.
                    Write(LoggerSettings.Settings.LoggedException, "{0}|Trace:\t\t{1}", prefix, exc.StackTrace.ToString().Replace((Environment.NewLine), (Environment.NewLine + ((String.Format("{0}|Trace\t\t\t\t: ", prefix))))));
                }

                StringBuilder sb = new StringBuilder();
                sb.Append(prefix);
                sb.Append("|");
                sb.Append("*");
                sb.Append("|");
                sb.Append(DateTime.Now.ToString("s"));
                sb.Append("|");
                sb.Append(exc.Message);
                // The short exception line also goes to any Trace listeners, regardless of the
                // LoggedException setting.
                Trace.WriteLine(sb.ToString());
            }
        }

        /// <summary>
        /// Zjištění řádků, ve kterých došlo k zalogování příslušné metody. Metoda řeší, jak je daná metoda označena
        /// </summary>
        /// <param name="stack">Aktuální stack</param>
        /// <param name="lineDef">Šablona hodnoty řádku</param>
        /// <returns>Vrací jako datový string jednotlivé části. V rámci šablony lze předat vstupní string</returns>
        static private String StackTraceReduce(StackTrace stack, String lineDef)
        {
            String stackInfo = "";
            for (int i = 0; i < stack.FrameCount; i++)
            {
                String frameText = stack.GetFrame(i).ToString();
                //Vynechání zobrazení logovacích řádků 
                if (frameText.Contains("Logger.cs") == false && 
                    frameText.Contains("CsszException.cs") == false)
                {
                    // The placeholder file text used when no symbols are available is removed from
                    // each frame.
                    stackInfo += String.Format(lineDef, frameText.Replace(" in file:line:column <filename unknown>:0:0", "").Replace(Environment.NewLine, ""));
                    // The newline check uses the unfiltered index. If trailing frames are filtered
                    // out, the result can end with a newline.
                    if (i < stack.FrameCount - 1)
                    {
                        stackInfo += Environment.NewLine;
                    }

                }
            }
            return stackInfo;
        }

        /// <summary>
        /// Metoda získá číslo řádku, ve kterém je zadáno logování. Protože <see cref="StackTrace"/> vrací pole, pokusí se metoda vyhledat předpis řádku .cs, resp .vb. Skutečná implementace se ukázala být spíše vysloveně na prasákovině, protože hledá řádky *.c*: k, resp *.v*: k - kde * je libovolné a k je nějaké číslo. Při prohlednutí pole je lze označit jako hodnty 1 a 2. Hodnotu 3 obsahuje vždy název třídy a metody, což je to kvůli čemu vůbec někomu se chce tímhle zabývat. První polovina pole obsahuje vždy metody vázané na logování a druhá zpravidla reálnou metodu.
        /// </summary>
        static private String GetNumberLine()
        {
            var stack = new StackTrace(true);
            bool fl = false;
            String res = string.Empty;
            try
            {
                for (int i = 0; i < stack.FrameCount; i++)
                {
                    // Stops at the first frame not from Logger.cs or CsszException.cs, so the
                    // reported line belongs to the nearest caller outside the logging code.
                    if (fl) break;
                    //Zjištění, zda řádek neobsahuje zdroj z logovací utility
                    res = stack.GetFrame(i).ToString();
                    if (res.Contains("Logger.cs") == false &&
                        res.Contains("CsszException.cs") == false)
                    {
                        fl = true;
                        // Takes the fifth colon-separated field of the first frame outside the
                        // logging files. If the frame text has fewer fields, the
                        // IndexOutOfRangeException is caught below and the line number is left
                        // out.
                        res = res.Split(':')[4];
                    }
                }
            }
            catch
            {
                // Any failure here only drops the line number. The caller then writes the shorter
                // "Method name" form without ", line:".
                res = null;
            }
            return res?.Trim();
        }

        /// <summary>
        /// Obejití pro výpis stringu za spolupráce dvou TextWriterTraceListner - metoda pro command line a GUI
        /// </summary>
        /// <param name="writeToLog">Nastavení pro zákaz logování do textového souboru. Viz LogWrite</param>
        /// <param name="messageToLog"></param>
        static private void Write(Boolean writeToLog, String messageToLog)
        {
            // Console output is unconditional. writeToLog controls only the file listener.
            Console.WriteLine(messageToLog);
            if (writeToLog)
            {
                Listener.WriteLine(messageToLog);
            }
        }

        /// <summary>
        /// Obejití pro výpis stringu za spolupráce dvou TextWriterTraceListner - metoda přetížená pro volání s parametry včetně fromatovacího stringu
        /// </summary>
        /// <param name="writeToLog">Nastavení pro zákaz logování do textového souboru. Viz LogWrite</param>
        /// <param name="messageToLog"></param>
        static private void Write(Boolean writeToLog, String messageToLog, params Object[] args)
        {
            // The same format string and arguments are used for both outputs. A message containing
            // literal braces with no arguments would fail to format.
            Console.WriteLine(messageToLog, args);
            if (writeToLog)
            {
                Listener.WriteLine(String.Format(messageToLog, args));
            }
        }

        /// <summary>
        /// Obecný vstupní bod pro logování informativního řádku
        /// </summary>
        /// <param name="methodBase"></param>
        /// <param name="message"></param>
        static private void WriteInfo(MethodBase methodBase, String message, LoggerParams[] inParams = null)
        {
            if (logger == null)
            {
                Init();
            }
            String prefix = String.Format("[{0} {1}]|{2}|{3}|", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString(), System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), System.DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff"), "Info");

            if (methodBase != null)
            {
                prefix = prefix + methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");
            }
            if (inParams != null && inParams.Count() > 0)
            {
                // The message is placed first so it appears before the other parameters.
                if (!String.IsNullOrEmpty(message)) inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();
                if (methodBase != null)
                    LogWrite(logger.LoggedInfo, "Info", null, methodBase, inParams);
                else
                    LogWrite(logger.LoggedInfo, "Info", null, null, inParams);
            }
            else
            {
                if (!String.IsNullOrEmpty(message))
                {
                    LogWrite(logger.LoggedInfo, "Info", null, methodBase, new LoggerParams("Message", message));
                }
                else
                    LogWrite(logger.LoggedInfo, "Info", null, methodBase);
            }
        }

        #endregion Private methods
        /// <summary>
        /// Metoda pro uvolnění všech hlídaných watcherů. 
        /// </summary>
        public static void ReleaseWatchers()
        {
            // Watchers are released only after initialisation. Before that, this method does
            // nothing and writes no log line.
            if (logger != null)
            {
                Method(MethodBase.GetCurrentMethod());
                LoggerSettings.Settings.ReleaseWatches();
            }
        }

        /// <summary>
        /// Metoda pro komplexní uvolnění logeru. Hlídané watchery je možné uvolnit také vyvoláním metody ReleaseWatchers
        /// </summary>
        public static void Release()
        {
            // The entry is logged before release, because logging after `logger` is cleared would
            // initialise again.
            Method(MethodBase.GetCurrentMethod());
            ReleaseWatchers();
            // Clearing the reference makes the next logging call reload settings and run
            // compression again.
            logger = null;
        }

        /// <summary>
        /// Metoda pro otevření + logovacího adresáře, kam se zapisují soubory s logy
        /// </summary>
        public static void OpenFolderLogs()
        {
            // An empty path leaves this method doing nothing. A path that does not exist is also
            // ignored.
            if (String.IsNullOrEmpty(LoggerSettings.Settings.PathLog))
            {
                return;
            }
            if (Directory.Exists(LoggerSettings.Settings.PathLog))
            {
                Process.Start("explorer.exe", LoggerSettings.Settings.PathLog);
            }
        }

        /// <summary>
        /// Uložení nastavení udělaných v GUI nastavení pro logger hlavnímu procesu.
        /// </summary>
        public static void SaveConfig()
        {
            if (logger == null)
            {
                Init();
            }
            LoggerSettings.Settings.Save();
        }

        public static void ConfigChanged(Object sender, FileSystemEventArgs e)
        {
            // Only content changes reload settings. Create, delete and rename events are ignored.
            if (e.ChangeType == WatcherChangeTypes.Changed)
            {
                LoggerSettings.Settings.Load();
            }
        }

        #region Public methods   
        /// <summary>
        /// Varován - hint, tedy varovná hláška. Pokud existuje problém, bude o tom hláška. Pro logování hintů je nutné v configu mít nastavenu možnost LoggedHint
        /// </summary>
        /// <param name="message">Hlaska pro zprávu</param>
        public static void Hint(string message)
        {
            Hint(null, message);
        }

        /// <summary>
        /// Varován - hint, tedy varovná hláška. Pokud existuje problém, bude o tom hláška. Pro logování hintů je nutné v configu mít nastavenu možnost LoggedHint
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="message">Hlaska pro zprávu</param>
        public static void Hint(MethodBase methodBase, string message)
        {
            if (logger == null)
            {
                Init();
            }
            String prefix = String.Format("[{0} {1}]|{2}|{3}|", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString(), System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), System.DateTime.Now.ToString("yyyyMMdd hh:mm:ss.ffff"), "Hint");

            if (methodBase != null)
            {
                prefix = prefix + methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", "");
            }
            String inputMethodRow = GetNumberLine();

            if (String.IsNullOrEmpty(inputMethodRow))
            {
                Write(LoggerSettings.Settings.LoggedHint, String.Format("{0}|Hint\t: {1}", prefix, message));
            }
            else
            {
                Write(LoggerSettings.Settings.LoggedHint, String.Format("{0}|Hint({2})\t: {1}", prefix, message, inputMethodRow));
            }
        }

        /// <summary>
        /// Logování konkrétního intervalu - ještě v tuto chvíli dost na výstřel na slepo..
        /// </summary>
        /// <param name="startTime">Časový start k comparaci. Typicky může být na začátku napsáno DateTime time = DateTime.Now(), kde je proměnné time nasazeno na vstupu</param>
        /// <param name="hint">Nepovinný rámcový popis výstupního stringu</param>
        public static void Interval(DateTime startTime, String hint = "Interval")
        {
            // Elapsed time uses local DateTime.Now, so a clock adjustment between the two readings
            // skews the result.
            TimeSpan overTime = DateTime.Now - startTime;
            if (!String.IsNullOrEmpty(hint))
            {
                // The interval is written as a Hint, so it appears in the file only when
                // LoggedHint is on.
                Hint(String.Format("{0} = {1} ms", hint, overTime.TotalMilliseconds.ToString()));
            }
            else
            {
                Hint(String.Format("{0} ms", overTime.TotalMilliseconds.ToString()));
            }
        }

        /// <summary>
        /// Logování do textového souboru informačních vstupů. Neexistuje žádné explicitní omezení, je ovšem vhodné omezit logování na vybrané místo programu, kde je to rozhodující. Je-li nastaveno v <see cref="LoggerSettings.LoggedInfo"/> ne vyloguje se nic, což je možné použít k laděcím účelům nebo k regulaci potřebných informací pro LOG.
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="inParams">Pole dalších informativních parametrů v poli <see cref="LoggerParams"/></param>
        public static void Info(MethodBase methodBase, params LoggerParams[] inParams)
        {
            if (inParams != null)
                WriteInfo(methodBase, null, inParams);
            else
                WriteInfo(null, null, inParams);
        }

        /// <summary>
        /// Logování do textového souboru informačních vstupů. Neexistuje žádné explicitní omezení, je ovšem vhodné omezit logování na vybrané místo programu, kde je to rozhodující. Je-li nastaveno v <see cref="LoggerSettings.LoggedInfo"/> ne vyloguje se nic, což je možné použít k laděcím účelům nebo k regulaci potřebných informací pro LOG.
        /// </summary>
        /// <param name="message">Vstupní zpráva pro Log</param>
        /// <param name="inParams">Pole dalších informativních parametrů v poli <see cref="LoggerParams"/></param>
        public static void Info(String message, params LoggerParams[] inParams)
        {
            if (inParams != null)
                WriteInfo(null, message, inParams);
            else
                WriteInfo(null, message);
        }

        /// <summary>
        /// Logování do textového souboru informačních vstupů. Neexistuje žádné explicitní omezení, je ovšem vhodné omezit logování na vybrané místo programu, kde je to rozhodující. Je-li nastaveno v <see cref="LoggerSettings.LoggedInfo"/> ne vyloguje se nic, což je možné použít k laděcím účelům nebo k regulaci potřebných informací pro LOG.
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="message">Vstupní zpráva pro Log</param>
        /// <param name="inParams">Pole dalších informativních parametrů v poli <see cref="LoggerParams"/></param>
        public static void Info(MethodBase methodBase, String message, params LoggerParams[] inParams)
        {
            if (inParams != null)
                WriteInfo(methodBase, message, inParams);
            else
                WriteInfo(methodBase, message, null);
        }

        /// <summary>
        /// Varování před stavem v programu. Zde logováno přímo přes logger
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="inParams">Pole dalších informativních parametrů v poli <see cref="LoggerParams"/></param> 
        public static void Warning(MethodBase methodBase, params LoggerParams[] inParams)
        {
            if (inParams != null)
                LogWrite(LoggerSettings.Settings.LoggedWarning, "Warning", null, methodBase, inParams);
            else
                LogWrite(LoggerSettings.Settings.LoggedWarning, "Warning", null, methodBase, null);
        }

        /// <summary>
        /// Varování před stavem v programu. Zde logováno 
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="message">Vstupní zpráva pro Log</param>
        /// <param name="inParams">Pole dalších informativních parametrů v poli <see cref="LoggerParams"/></param>
        public static void Warning(MethodBase methodBase, String message, params LoggerParams[] inParams)
        {
            // The message is placed first. Concat throws if inParams is passed explicitly as null.
            inParams = new LoggerParams[] { new LoggerParams("Message", message) }.Concat(inParams).ToArray();
            LogWrite(LoggerSettings.Settings.LoggedWarning, "Warning", null, methodBase, inParams);
        }

        /// <summary>
        /// Logování vstupu do metody
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        public static DateTime Method(MethodBase methodBase)
        {
            // The returned time is meant to be passed to Result(methodBase, startTime) to record
            // the duration.
            DateTime dt = System.DateTime.Now;
            LogWrite(LoggerSettings.Settings.LoggedInputMethod, "Method", null, methodBase, null);
            return dt;
        }

        /// <summary>
        /// Logování vstupu do metody
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="inParams">Pole vstupních parametrů</param>
        public static DateTime Method(MethodBase methodBase, params LoggerParams[] inParams)
        {
            DateTime dt = System.DateTime.Now;
            LogWrite(LoggerSettings.Settings.LoggedInputMethod, "Method", null, methodBase, inParams);
            return dt;
        }

        /// <summary>
        /// Logování pouze vstupních parametrů
        /// </summary>
        /// <param name="methodName">Jméno metody, odkud je logování prováděno</param>
        /// <param name="inParams">Pole vstupních parametrů</param>
        public static void Params(string methodName, params LoggerParams[] inParams)
        {
            // The name is used as the method type column in the prefix, not as a method name
            // field.
            if (String.IsNullOrEmpty(methodName))
            {
                methodName = "SenderParams";
            }
            LogWrite(LoggerSettings.Settings.LoggedParams, methodName, null, null, inParams);
        }

        /// <summary>
        /// Logování pouze vstupních parametrů
        /// </summary>
        /// <param name="inParams">Pole vstupních parametrů</param>
        public static void Params(params LoggerParams[] inParams)
        {
            Params("SenderParams", inParams);
        }

        /// <summary>
        /// Logování výsledku z metody
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        public static void Result(MethodBase methodBase)
        {
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, methodBase, null);
        }

        /// <summary>
        /// Logování výsledku z metody
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="startTime"></param>
        public static void Result(MethodBase methodBase, DateTime startTime)
        {
            TimeSpan overTime = DateTime.Now - startTime;
            // Duration is logged in milliseconds as text. For example, 1.5 seconds appears as
            // "1500".
            LoggerParams[] inParams = new LoggerParams[] { new LoggerParams("Duration (ms)", overTime.TotalMilliseconds.ToString()) };
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, methodBase, inParams);
        }
        
        /// <summary>
        /// Logování výsledků z metody
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="inParams">Pole vstupních parametrů</param>
        public static void Result(MethodBase methodBase, params LoggerParams[] inParams)
        {
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, methodBase, inParams);
        }

        /// <summary>
        /// Logování výsledků z metody
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="startTime"></param>
        /// <param name="inParams">Pole vstupních parametrů</param>
        public static void Result(MethodBase methodBase, DateTime startTime, params LoggerParams[] inParams)
        {
            TimeSpan overTime = DateTime.Now - startTime;
            LoggerParams sw = new LoggerParams("Duration (ms)", overTime.TotalMilliseconds.ToString());
            inParams = new LoggerParams[] { sw }.Concat(inParams ?? Enumerable.Empty<LoggerParams>()).ToArray();
            LogWrite(LoggerSettings.Settings.LoggedResultMethod, "Result", null, methodBase, inParams);
        }

        /// <summary>
        /// Logování výjimek. V případě nastavení valvivex.eneschopenka.Globals.ShowError logujeme chybový stav - jinak ne
        /// </summary>
        /// <param name="exc">Výjimka</param>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="showError">Zda má být chyba zobrazena</param>
        public static void Exception(Exception exc, MethodBase methodBase, Boolean showError)
        {
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase, null);
            // The error is shown only when both the global request and showError are true. Logging
            // happens either way.
            if (valvivex.eNeschopenka.Globals.ShowErrorRequested && showError)
            {//Pokud má být zobrazen error
                // methodBase must not be null here, because its declaring type is read.
                valvivex.lib.ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true), null, null);
            }
        }

        /// <summary>
        /// Logování výjimek. V případě nastavení valvivex.eneschopenka.Globals.ShowError logujeme chybový stav - jinak ne
        /// </summary>
        /// <param name="exc">Výjimka</param>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="inParams">Volitelné pole vstupních parametrů</param>
        public static void Exception(Exception exc, MethodBase methodBase, params LoggerParams[] inParams)
        {
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase, inParams);
            // This overload has no showError flag, so the global setting alone decides whether the
            // error is shown.
            if (valvivex.eNeschopenka.Globals.ShowErrorRequested)
            {//Pokud má být zobrazen error
                valvivex.lib.ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true), null, null);
            }
        }

        /// <summary>
        /// Logování výjimek. V případě nastavení valvivex.eneschopenka.Globals.ShowError logujeme chybový stav - jinak ne
        /// </summary>
        /// <param name="exc">Výjimka</param>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="showError">Zda má být chyba zobrazena</param>
        /// <param name="inParams">Volitelné pole vstupních parametrů</param>
        public static void Exception(Exception exc, MethodBase methodBase, Boolean showError, params LoggerParams[] inParams)
        {
            LogWrite(LoggerSettings.Settings.LoggedException, "Exception", exc, methodBase, inParams);
            if (valvivex.eNeschopenka.Globals.ShowErrorRequested && showError)
            {//Pokud má být zobrazen error
                valvivex.lib.ValvivexContainer.FailException(exc, methodBase.DeclaringType.Name + "." + methodBase.Name.Replace(".", ""), new StackTrace(true), null, null);
            }
        }

        /// <summary>
        /// Logování web requestu
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="request">Požadavek přes webrequest</param>
        /// <param name="data">Pole bajtů, které leží pod requestem - typicky POST metoda</param>
        public static void HttpRequest(MethodBase methodBase, WebRequest request, byte[] data)
        {
            int cnt = 0;
            // The array holds at most 100 entries, and headers count toward that limit. Slots
            // never filled stay null, and LogWrite skips null entries.
            LoggerParams[] par = new LoggerParams[100];
            #region localmethod
            void AddParams(string key, string value)
            {
                par[cnt] = new LoggerParams(key, value);
                cnt++;
            }
            #endregion localmethod

            AddParams("Request.Timeout", request.Timeout.ToString());
            AddParams("Request.Method", request.Method.ToString());
            AddParams("Request.AuthenticationLevel", request.AuthenticationLevel.ToString());
            if (request.ContentType != null)
            {
                AddParams("Request.ContentType", request.ContentType.ToString());
            }
            if (request.ContentType != null)
            {
                AddParams("Reqeust.ContentLength", request.ContentLength.ToString());
            }
            AddParams("Request.Uri", request.RequestUri.ToString());

            foreach (string item in request.Headers.AllKeys)
            {
                // Credential headers are masked so their values never reach the console or the log
                // file.
                if (String.Equals(item, "Authorization", StringComparison.OrdinalIgnoreCase) || String.Equals(item, "Proxy-Authorization", StringComparison.OrdinalIgnoreCase))
                {
                    AddParams("Request.Headers." + item, "***");
                    continue;
                }
                AddParams("Request.Headers." + item, request.Headers[item].ToString());
            }
            // A null body is logged as null. The bytes are decoded as UTF-8 whatever the request's
            // content type.
            AddParams("Reqeust.Data", data != null ? Encoding.UTF8.GetString(data) : null);

            LogWrite(LoggerSettings.Settings.LoggedHttpRequest, "WebRequest", null, methodBase, par);
        }

        /// <summary>
        /// Logování web respons
        /// </summary>
        /// <param name="methodBase">Aktualni metoda</param>
        /// <param name="response">Odpověď přes webresponse</param>
        /// <returns>Vrací dekladovaný stream (string) z Response streamu</returns>
        public static string HttpResponse(MethodBase methodBase, WebResponse response)
        {
            if (response == null)
            {
                return "";
            }
            string res = null;
            int cnt = 0;
            LoggerParams[] par = new LoggerParams[100];
            #region localmethod
            void AddParams(string key, string value)
            {
                par[cnt] = new LoggerParams(key, value);
                cnt++;
            }
            #endregion localmethod

            // ContentType, ResponseUri and headers are read without null checks, so the response
            // must provide them.
            AddParams("Response.ContentLength", response.ContentLength.ToString());
            AddParams("Response.ContentType", response.ContentType.ToString());
            AddParams("Response.ResponseUri", response.ResponseUri.ToString());
            AddParams("Response.IsFromCache", response.IsFromCache.ToString());

            foreach (string item in response.Headers.AllKeys)
            {
                AddParams("Response.Headers." + item, response.Headers[item].ToString());
            }

            // The finally block logs the response even when reading the stream throws. In that
            // case res is still null, so only the header entries are written and the exception
            // still propagates.
            try
            {
                // Disposing the reader also closes the response stream, so the caller gets the
                // body only as the returned string.
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    res = sr.ReadToEnd();
                }
                return res;
            }
            finally
            {
                if (res != null)
                {
                    AddParams("Response.Data", res);
                }
                LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", null, methodBase, par);
            }

        }

        /// <summary>
        /// Logování web response - stream do paměti, ale nedeklaruje... nechávám na volajícím
        /// </summary>
        /// <param name="methodBase">Metoda, kterou volá logger</param>
        /// <param name="response">Odpověď přes webresponse</param>
        /// <returns>Vrací stream uživateli</returns>
        public static MemoryStream HttpResponseBinary(MethodBase methodBase, WebResponse response)
        {
            // This is created before the null check, so a null response returns null and the
            // unused MemoryStream is dropped.
            MemoryStream ms = new MemoryStream();
            if (response == null)
            {
                return null;
            }
            int cnt = 0;
            LoggerParams[] par = new LoggerParams[100];
            #region localmethod
            void AddParams(string key, string value)
            {
                par[cnt] = new LoggerParams(key, value);
                cnt++;
            }
            #endregion localmethod

            AddParams("Response.ContentLength", response.ContentLength.ToString());
            AddParams("Response.ContentType", response.ContentType.ToString());
            AddParams("Response.ResponseUri", response.ResponseUri.ToString());
            AddParams("Response.IsFromCache", response.IsFromCache.ToString());

            foreach (string item in response.Headers.AllKeys)
            {
                AddParams("Response.Headers." + item, response.Headers[item].ToString());
            }

            try
            {
                // The body is copied in full into memory. The finally block still logs the size
                // reached if copying fails.
                response.GetResponseStream().CopyTo(ms);
            }
            finally
            {
                AddParams("Response.Stream.Size", ms.Length.ToString());
                LogWrite(LoggerSettings.Settings.LoggedHttpResponse, "WebResponse", null, methodBase, par);
            }
            // The stream position is left at the end after CopyTo, so the caller must rewind it
            // before reading.
            return ms;
        }

        #endregion Public methods

        /// <summary>
        /// Pomocná metoda pro zjištění využité paměti aplikací a změny od posledního zjišťování
        /// </summary>
        /// <returns></returns>
        private static String UsedMemory()
        {
            Process cur = Process.GetCurrentProcess();
            // The trailing comma in "#,0," divides by 1000 before formatting. For example,
            // 12,345,678 bytes prints as "12,346 K". The change is measured from the previous
            // call, so the first call reports the whole size as the change.
            string memorySize = String.Format("Current: {0}, Change: {1}", string.Format("{0:#,0, K}", cur.PrivateMemorySize64), string.Format("{0:#,0, K}", cur.PrivateMemorySize64 - lastUsingMemoryValue));

            // Updated after formatting, so the next call's Change is relative to this reading.
            lastUsingMemoryValue = cur.PrivateMemorySize64;

            cur = null;
            return memorySize;
        }
    }
}
