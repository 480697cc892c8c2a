using System;
using System.Runtime.InteropServices;
using ECommunication.Configuration;
using VALVIVEX.Tools;

namespace ECommunication.EKontrol
{
    /// <summary>
    /// Displays notifications to the client UI.
    /// </summary>
    [ComVisible(true)]
    [Guid("FFD6E7F5-E451-48F7-B94E-FE89E78EC286")]
    public interface INotificationDisplay
    {
        /// <summary>
        /// Shows the speech bubble near the "system tray climatic area".
        /// </summary>
        /// <param name="content">Bubble content.</param>
        /// <param name="timeout">Bubble lifetime timeout.</param>
        /// <param name="objectID">Client object (client add-iIn) ID, that is requesting to display the bubble.</param>
        void ShowMessageBubble(string content, int timeout, int objectID = 1);
    }

    /// <summary>
    /// Specifies the icon displayed in the message bubble.
    /// </summary>
    public enum MessageIcon
    {
        /// <summary>
        /// Success image left of the bubble text.
        /// </summary>
        Success,
        /// <summary>
        /// Exclamation sign left of the bubble text.
        /// </summary>
        Warning,
        /// <summary>
        /// Error sign left of the bubble text.
        /// </summary>
        Error
    }
}
