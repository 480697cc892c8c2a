/*
 * Sets up file tracing. init first sweeps the log directory, deleting name-dated log files once
 * they are seven days past their date. It then loads the Visual Basic runtime assembly by name and
 * configures its FileLogTraceListener through reflection to write daily, auto-flushed, appended
 * logs into the given directory. The listener is only returned, not registered, so the caller must
 * add it to a trace listener collection. If the assembly load returns null, init returns null.
 */
using System;
using System.Diagnostics;


namespace valvivex.tools {
    class Tracer
    {
		/// <summary>
		/// Any exception, such as a missing directory or a locked file, is written to Trace and
		/// ends the sweep instead of propagating to init.
		/// </summary>
		private static void DeleteOldLogs(TimeSpan timeToBeDeleted, string logdirectory, string logbasename)
		{
		    try {
                // The search pattern uses the fixed text cgmserver rather than logbasename, so
                // only file names containing cgmserver are examined.
                var files = System.IO.Directory.GetFiles(logdirectory, string.Format("*{0}*" ,"cgmserver") );
                var now = DateTime.Now;
                foreach(var path in files)
                {
                    var file = System.IO.Path.GetFileName( path  );
    				// Matches logbasename, a hyphen, a year-month-day stamp, one further non-dot
    				// character and .log, ignoring case. logbasename is inserted without escaping,
    				// so any regex metacharacters in it act as pattern syntax.
    				var regex = new System.Text.RegularExpressions.Regex( "^" + logbasename + "-(?<logdate>[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}[^\\.])(?<p>\\.log)$" ,
    				                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    
    				var match = regex.Match( file );
    				if( match.Success )
    				{
    					DateTime logday;
                        // If TryParseExact fails, logday is set to DateTime.MinValue. Adding the
                        // span then still lies in the past, so such a matched file is deleted.
                        DateTime.TryParseExact(match.Groups["logdate"].Value, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None,out logday);
                        // The parsed date has no time part, so with the seven days passed by init,
                        // a log named for day D becomes deletable from midnight at the start of
                        // D+7.
                        logday = logday.Add(timeToBeDeleted);
    					if( now.CompareTo( logday ) > 0){
                            // Setting the attributes to Normal first clears read-only, which
                            // File.Delete would otherwise refuse with an exception.
                            System.IO.File.SetAttributes(path, System.IO.FileAttributes.Normal);
    					    System.IO.File.Delete(path);
                        }
    
    				}
                }
            }
            catch(Exception ex){
                Trace.WriteLine( ex.ToString() );
            }
		}

        /// <summary>
        /// init converts Daily through its integer value 1 into the listener's own schedule enum,
        /// so the order of these members decides which schedule is chosen.
        /// </summary>
        public enum LogFileCreationScheduleOption
        {
            None,
            Daily,
            Weekly,
        }

        public static TraceListener init(string logdirectory, string logbasename )
        {

			DeleteOldLogs(new TimeSpan( 7, 0, 0, 0), logdirectory ,logbasename );// remove all logs older than this time span

			//reflexive call
        	System.Reflection.Assembly loadedAssembly = System.Reflection.Assembly.Load ("Microsoft.VisualBasic, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            TraceListener listener = null;
        	if (loadedAssembly != null)
        	{
                listener = (TraceListener)loadedAssembly.CreateInstance("Microsoft.VisualBasic.Logging.FileLogTraceListener", false);
        		listener.GetType().GetProperty("BaseFileName").SetValue(listener, logbasename, null);
        		var location = listener.GetType().GetProperty("Location");
        		// Location is parsed from the name Custom into the listener's own enum type, which
        		// makes the listener write to the CustomLocation directory set next.
        		location.SetValue(listener, Enum.Parse(location.PropertyType, "Custom"), null);
        		listener.GetType().GetProperty("CustomLocation").SetValue(listener, logdirectory, null);
        		listener.GetType().GetProperty("AutoFlush").SetValue(listener, true, null);
        		var schedule = listener.GetType().GetProperty("LogFileCreationSchedule");
        		// Enum.ToObject turns the integer into the listener's schedule enum type, which
        		// PropertyInfo.SetValue needs because it does not convert between enum types.
        		schedule.SetValue(listener, Enum.ToObject(schedule.PropertyType, (int)LogFileCreationScheduleOption.Daily), null);
                listener.GetType().GetProperty("ReserveDiskSpace").SetValue(listener, 1000 * 1000 * 1000, null);
                listener.GetType().GetProperty("MaxFileSize").SetValue(listener, 900 * 1000 * 1000, null);
        		listener.GetType().GetProperty("Append").SetValue(listener, true, null);




            }

            return listener;
        }
    }
}
