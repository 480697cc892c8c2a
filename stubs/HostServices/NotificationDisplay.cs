// Stand-in for the AIS host's notification bubbles near the system tray (ECommunication.EKontrol.INotificationDisplay),
// which the practice program shows as small HTML windows. Here each bubble is written to the console (or another
// writer) as its object id, timeout and HTML, and kept in Shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ECommunication.EKontrol;

namespace HostServices
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NotificationDisplay : INotificationDisplay
    {
        private readonly TextWriter output;

        public NotificationDisplay() : this(Console.Out) { }

        public NotificationDisplay(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>The bubbles shown, in order.</summary>
        public List<string> Shown { get; } = new List<string>();

        public void ShowMessageBubble(string content, int timeout, int objectID = 1)
        {
            Shown.Add(content);
            output?.WriteLine("bubble {0} ({1} s): {2}", objectID, timeout, content);
        }
    }
}
