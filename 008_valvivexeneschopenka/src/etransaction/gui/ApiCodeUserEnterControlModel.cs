/*
 * Holds the API code the user types and passes it to a parent on send. Server status updates open
 * or close the view's expander through a callback the view installs; before that callback is set,
 * updates only store the status.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class ApiCodeUserEnterControlModel : valvivex.lib.IModel, INotifyPropertyChanged
    {
        internal Action<bool> ExpanderChanged;
        private readonly IApiCodeUserEnterControlModelParent parent;
        private Wrapper.EnrollUserAndWorkspaceOutputWrapper serverStatus;

        public ApiCodeUserEnterControlModel(IApiCodeUserEnterControlModelParent parent)
        {
            this.parent = parent;
        }

        public string ApiCode { get; set; }
        public Visibility Visibility { get { return Visibility.Visible;  } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Init(Dispatcher dispatcher)
        {
        }

        public void SendButtonClick()
        {
            // ApiCode is still null if nothing was entered, and the parent receives it unchanged.
            parent.SetUserApicode(ApiCode);
        }

        internal void UpdateServerStatus(Wrapper.EnrollUserAndWorkspaceOutputWrapper serverStatus)
        {
            this.serverStatus = serverStatus;
            // The expander opens unless the user status is exactly tokenknown: a null status gives
            // true, and tokenknown gives false.
            if (ExpanderChanged != null)
                ExpanderChanged(serverStatus == null || !"tokenknown".Equals(serverStatus.UserStatus));
            foreach (var property in new string[0])
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(property));
                }
        }

        public interface IApiCodeUserEnterControlModelParent
        {
            void SetUserApicode(string apiCode);
        }
   }
}
