using System;
using System.IO;

namespace valvivex.eneschopenka.logger
{
    /// <summary>
    /// Právě otevřený soubor logu a den, kdy byl otevřen
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CurrentStream
    {
        private Stream _current;
        public Stream current { get { return _current; } set { _current = value; Opened = DateTime.Today; } }
        public string FileFullPath { get; set; }
        public DateTime Opened { get; private set; } = DateTime.Today;
    }
}
