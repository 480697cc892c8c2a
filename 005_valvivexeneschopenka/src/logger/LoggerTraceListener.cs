/*
 * Writes log files limited by size and by day. LoggerStream keeps the open file in stream.current,
 * names it from the configured folder, the log base name and today's date, and counts the bytes
 * written. SwitchFiles closes that file, can copy it to a numbered archive name, reopens the
 * current day's file and then hands off to LoggerCleaner. LoggerTraceListener owns one shared
 * static LoggerStream; it turns text into bytes, appends them, and after each write switches files
 * when the quota is reached or the day has changed. Errors go to Trace or are swallowed, not
 * thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
namespace valvivex.eneschopenka.logger
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class LoggerStream : Stream
    {
        /// <summary>
        /// Example: FileLogName "App.log" in folder D gives D\App_&lt;yyyyMMdd&gt;.log. FileLogPath
        /// falls back to the application base folder, so this is empty only if that folder is
        /// empty.
        /// </summary>
        private string CurrentLogPath { get { string resultFile = string.Empty; if (!string.IsNullOrEmpty(this.FileLogPath)) { resultFile = Path.Combine(this.FileLogPath, this.FileLogMask.Replace("*", "")) + ".log"; } return resultFile; } }
        private long DataWritten { get; set; }
        /// <summary>
        /// SizeMbOneLog is in megabytes; e.g. 5 gives 5 × 1048576 = 5242880 bytes.
        /// </summary>
        private long FileQuota { get { return LoggerSettings.Settings.SizeMbOneLog * 1048576; } }
        private string _filePath { get; set; }
        /// <summary>
        /// The PathLog setting is read as a file path and only its directory part is used, so a
        /// folder given without a trailing separator resolves to its parent.
        /// </summary>
        public string FileLogPath { get { if (string.IsNullOrEmpty(this._filePath)) { return System.AppDomain.CurrentDomain.BaseDirectory; } return Path.GetDirectoryName(this._filePath); } private set { this._filePath = value; } }
        /// <summary>
        /// CurrentLogPath drops the trailing *, while SwitchFiles builds its archive mask the same
        /// way from the closed file name.
        /// </summary>
        public string FileLogMask { get { return $"{this.FileLogBase}_{DateTime.Today.ToString("yyyyMMdd")}*"; } }
        public string FileLogBase { get { return System.IO.Path.GetFileNameWithoutExtension(this.FileLogName); } }
        private bool CanOpen { get; set; }
        public CurrentStream stream { get; private set; } = new CurrentStream();
        public string FileLogName { get; private set; } = string.Empty;
        public long MaxQuotaSize { get { return FileQuota; } }
        /// <summary>
        /// DataWritten starts from the file's length whenever the file is opened, so bytes from
        /// earlier runs count toward the quota.
        /// </summary>
        public bool IsOverQuota { get { return this.DataWritten >= this.FileQuota; } }
        /// <summary>
        /// When accessing the inner stream throws (e.g. current is null), the exception is
        /// swallowed and a fixed fallback is returned: true for readable and writable, false for
        /// seekable, -1 for length and position.
        /// </summary>
        public override bool CanRead { get { try { return this.stream.current.CanRead; } catch (Exception) { return true; } } }
        public override bool CanSeek { get { try { return this.stream.current.CanSeek; } catch (Exception) { return false; } } }
        public override long Length { get { try { return this.stream.current.Length; } catch (Exception) { return -1; } } }
        public override long Position { get { try { return this.stream.current.Position; } catch (Exception) { return -1; } } set { try { this.stream.current.Position = value; } catch (Exception) { } } }
        public override bool CanWrite { get { try { return this.stream.current.CanWrite; } catch (Exception) { return true; } } }

        public LoggerStream(string FileName)
        {
            // LoadSettings must run first so that FileLogPath is set before CurrentLogPath is
            // computed.
            LoadSettings();

            this.FileLogName = FileName;

            if (string.IsNullOrEmpty(this.CurrentLogPath))
            { return; }
            try
            {
                // An existing day file is reopened without truncation and DataWritten takes its
                // length; otherwise the file is created. CanOpen is set only if this succeeds; a
                // failure is traced and leaves current null.
                if (System.IO.File.Exists(this.CurrentLogPath))
                { this.stream.current = new System.IO.FileStream(this.CurrentLogPath, FileMode.Open); this.DataWritten = stream.current.Length; }
                else { this.stream.current = new System.IO.FileStream(this.CurrentLogPath, FileMode.Create); }
                this.stream.FileFullPath = this.CurrentLogPath;
                this.CanOpen = true;
            }
            catch (Exception ex)
            { Trace.WriteLine("LoggerStream.ErrorOpenFile. Exception.Messages: " + ex.Message); }
        }

        /// <summary>
        /// Closes the file only if the constructor or a switch opened it successfully.
        /// </summary>
        public void Dispose()
        { if (this.CanOpen) this.stream.current.Close(); this.stream.current = null; base.Dispose(); }

        private void LoadSettings()
        {
            FileLogPath = LoggerSettings.Settings.PathLog;
        }

        /// <summary>
        /// SwitchFiles(false) only closes the current day's file and reopens it in shared
        /// read/write mode. SwitchFiles(true) also copies the closed file to an archive name and
        /// starts the day file empty.
        /// </summary>
        public void SwitchFiles(bool compressCurrentFile = true)
        {
            try
            {
                string newFilenameExtensionCompress = string.Empty;

                if (this.stream.current != null)
                {
                    this.stream.current.Flush();
                    this.stream.current.Close();
                    this.DataWritten = 0;
                    this.CanOpen = false;
                    System.Windows.Forms.Application.DoEvents();
                    if (compressCurrentFile)
                    {
                        // closedMask is the closed file's name without extension plus *, e.g.
                        // App_<yyyyMMdd>*. CurrentFile's result replaces the * after an
                        // underscore, giving App_<yyyyMMdd>_<value>.log in the log folder in both
                        // branches; only the extension passed to CurrentFile differs.
                        string closedMask = Path.GetFileNameWithoutExtension(this.stream.FileFullPath) + "*";
                        if (LoggerSettings.Settings.CompressLog)
                        {
                            newFilenameExtensionCompress =
                             Path.Combine(this.FileLogPath, closedMask.Replace("*", "_" + LoggerSettings.Settings.CurrentFile(this.FileLogPath + "\\" + closedMask, closedMask, ".zip").ToString()))
                            + ".log";
                        }
                        else
                        {
                            newFilenameExtensionCompress =
                           Path.Combine(this.FileLogPath, closedMask.Replace("*", "_" + LoggerSettings.Settings.CurrentFile(this.FileLogPath + "\\" + closedMask, closedMask, ".log").ToString()))
                           + ".log";
                        }

                        // If an archive with that name already exists, it is kept and the copy is
                        // skipped.
                        if (!System.IO.File.Exists(newFilenameExtensionCompress))
                        {
                            System.IO.File.Copy(this.stream.FileFullPath, newFilenameExtensionCompress);
                        }
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                // With archiving, Create truncates the day file. Without it, Open needs the file
                // to exist; if it does not, the exception goes to the catch below and the stream
                // is left without an open file.
                this.stream.current = new System.IO.FileStream(this.CurrentLogPath, compressCurrentFile ? FileMode.Create : FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                this.DataWritten = this.stream.current.Length;

                this.stream.FileFullPath = this.CurrentLogPath;
                this.CanOpen = true;

                using (LoggerCleaner logClatter = new LoggerCleaner())
                {
                    logClatter.CompressAndCleanLog(this, newFilenameExtensionCompress, compressCurrentFile);
                    // Only FileFullPath and CanOpen are restored here; the new file's byte count
                    // is taken from its length when it was opened above.
                    logClatter.ReceiveResult(1);
                }
            }
            catch (Exception ex)
            { Trace.WriteLine("LoggerStream.Error. Exception.Hint " + ex.Message); }
        }

        private System.Collections.Generic.Dictionary<DateTime, string> SortFilesDescMany(string fileMask, params string[] extension)
        {
            System.Collections.Generic.Dictionary<DateTime, string> result = new System.Collections.Generic.Dictionary<DateTime, string>();
            if (!string.IsNullOrEmpty(FileLogPath))
            {
                string[] _files = new string[] { };
                foreach (var item in extension)
                {
                    if (Path.GetExtension(fileMask) == item)
                    { _files = System.IO.Directory.GetFiles(this.FileLogPath, fileMask); }
                    else
                    { _files = System.IO.Directory.GetFiles(this.FileLogPath, fileMask + item); }
                }
                if (_files.Count() == 0)
                { return null; }

                foreach (var _fileItem in _files)
                {
                    DateTime fdate = System.IO.File.GetLastWriteTime(_fileItem);
                    result.Add(fdate, _fileItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Flush does nothing when no file is open and swallows I/O errors.
        /// </summary>
        public override void Flush() { try { this.stream.current?.Flush(); } catch (IOException) { } }
        /// <summary>
        /// Any failure, including a missing inner stream, returns -1 instead of throwing.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin) { try { return stream.current.Seek(offset, origin); } catch (Exception) { return -1; } }
        public override void SetLength(long value) { try { stream.current.SetLength(value); } catch (IOException) { } }

        /// <summary>
        /// Each write is counted and flushed at once, and data is dropped silently when no writable
        /// file is open. On any exception the buffer goes to Trace as UTF-8 text instead.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                if (this.stream.current != null && this.stream.current.CanWrite)
                {
                    this.stream.current.Write(buffer, offset, count);
                    DataWritten += count;
                    this.stream.current.Flush();
                }
            }
            catch (ObjectDisposedException ex)
            {
                Trace.WriteLine("Exception:" + Encoding.UTF8.GetString(buffer)); Trace.WriteLine("Exception:" + ex.ObjectName.ToString()); } catch { Trace.WriteLine("Exception:" + Encoding.UTF8.GetString(buffer)); }
        }

        public override int Read(byte[] buffer, int offset, int count) { try { return this.stream.current.Read(buffer, offset, count); } catch (IOException) { return -1; } }
        public override void Close() { try { this.stream.current?.Flush(); this.stream.current?.Close(); } catch (IOException) { } }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    internal class LoggerTraceListener : IDisposable
    {
        /// <summary>
        /// Because this field is static, every listener shares one stream; each constructor
        /// replaces the stream already in use without disposing it.
        /// </summary>
        public static LoggerStream circularStream = null;
        private static string modulename { get; } = "TraceListner_" + Assembly.GetExecutingAssembly().GetName().Name.ToString().Replace(".", "_");
        public string DefaultTraceFile { get; private set; } = "{0}.log";

        /// <summary>Определение переполнения +1 дата</summary>
        /// <returns></returns>
        private bool DetermineOverQuota()
        {
            bool ret = false;
            if (circularStream.IsOverQuota)
            {
                circularStream.Flush();
                circularStream.SwitchFiles();
                ret = true;
            }
            if (circularStream.stream.Opened != DateTime.Today)
            {
                circularStream.Flush();
                circularStream.SwitchFiles();
                ret = true;
            }
            return ret;
        }

        public LoggerTraceListener(string file)
        {
            // The LoggerStream constructor has just created or opened the day file, so
            // SwitchFiles(false) can reopen it with FileShare.ReadWrite without archiving.
            circularStream = new LoggerStream(file);
            circularStream.SwitchFiles(false);
        }

        public LoggerTraceListener()
        {
            // The default name is the assembly name with dots replaced by underscores plus .log;
            // e.g. assembly a.b writes a_b_<yyyyMMdd>.log.
            circularStream = new LoggerStream(string.Format(DefaultTraceFile, Assembly.GetExecutingAssembly().GetName().Name.ToString().Replace(".", "_")));
            circularStream.SwitchFiles(false);
        }

        private void WriteToStream(string message, bool newLine = true)
        {
            byte[] data;
            // Text is encoded with the system default code page.
            if (newLine)
            { data = Encoding.Default.GetBytes(message + Environment.NewLine); }
            else
            { data = Encoding.Default.GetBytes(message); }

            try
            {
                // Seeking to the end first makes every write an append, whatever the current
                // position.
                circularStream.Seek(0, SeekOrigin.End);
                circularStream.Write(data, 0, data.Length);
            }

            catch (ObjectDisposedException ex) { Trace.WriteLine("Exception.isin.Message: " + ex.Message); Trace.WriteLine("Exception.isin.ObjectName: " + ex.ObjectName.ToString()); }

            // The quota is checked after the write, so a file can grow past the quota by up to one
            // message before the switch.
            DetermineOverQuota();
        }

        public void WriteLine(object o)
        {
            // Logs "TypeName,value"; a null o throws NullReferenceException.
            WriteFormat("{0},{1}", o.GetType().Name, o.ToString());
        }

        public void WriteFormat(string message, params object[] args)
        {
            string formattedMessage = string.Format(message, args);
            // formattedMessage is a string, so this calls WriteLine(string) rather than the object
            // overload.
            WriteLine(formattedMessage);
        }

        public void Write(string message)
        {
            WriteToStream(message, false);
        }

        public void WriteLine(string message)
        {
            WriteToStream(message);
        }

        public void Dispose()
        {
            // Disposes the shared static stream, which every listener instance writes to.
            if (circularStream != null)
            { circularStream.Dispose(); }
        }
    }
}
