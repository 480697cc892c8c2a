/*
 * Shows a message bubble through the connector in four steps. It opens a "MessageBubble"
 * object-state change for the given object id, sets the content and timeout properties on the
 * returned handle, and then commits the change. Each connector call signals failure with a
 * negative code, which becomes an InvalidOperationException naming the failing call, and the later
 * steps are then skipped.
 */
namespace ECommunication.EKontrol.ComHelpers
{
    using System;
    using System.Globalization;
    using valvivex.lib.ValvivexAssist;

    public class DpWrapper : INotificationDisplay
    {
        public DpWrapper(IDpAsyncConnector dpConnector)
        {
            if (dpConnector == null)
            {
                throw new ArgumentNullException("dpConnector");
            }

            this.Connector = dpConnector;
        }

        public IDpAsyncConnector Connector { get; private set; }

        public void ShowMessageBubble(string content, int timeout, int objectID = 1)
        {
            // The handle returned here is needed by every later call, and any negative value means
            // the change could not be opened.
            int dpHandle = this.Connector.StateBeginObjectState("MessageBubble", objectID.ToString(CultureInfo.InvariantCulture), "Change", -1);
            if (dpHandle < 0)
            {
                throw new InvalidOperationException(string.Format("ValvivexAssist error {0}. Method='{1}', param='{2}'.", dpHandle, "StateBeginObjectState", "MessageBubble"));
            }

            int errorCode = this.Connector.StateSetObjectProperty(dpHandle, "content", content);
            if (errorCode < 0)
            {
                throw new InvalidOperationException(string.Format("ValvivexAssist error {0}. Method='{1}', param='{2}'.", errorCode, "StateSetObjectProperty", "content"));
            }

            // The timeout is sent as invariant text, so 5000 is sent as "5000".
            errorCode = this.Connector.StateSetObjectProperty(dpHandle, "timeout", timeout.ToString(CultureInfo.InvariantCulture));
            if (errorCode < 0)
            {
                throw new InvalidOperationException(string.Format("ValvivexAssist error {0}. Method='{1}', param='{2}'.", errorCode, "StateSetObjectProperty", "timeout"));
            }

            // The commit comes last, after both properties are set on the handle.
            errorCode = this.Connector.StateCommitObjectState(dpHandle);
            if (errorCode < 0)
            {
                throw new InvalidOperationException(string.Format("ValvivexAssist error {0}. Method='{1}'.", errorCode, "StateCommitObjectState"));
            }
        }
    }
}
