/*
 * An exception for invalid user input that carries help data, a HelpNavigator command and a
 * parameter string, alongside its message. Overloads that take helpParam set it after the base
 * constructor runs. GetObjectData writes both values and the protected serialization constructor
 * reads them back under the same keys, so those keys must stay matched.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;


using EDokument.Tools.Exceptions;

namespace EDokument.Tools.UI.Exceptions
{
    /// <summary>
    /// Represents an exception caused by an invalid user input.
    /// <remarks>If this exception is caught in the <see cref="Application.ThreadException"/> event
    /// handler, a user friendly message box will be displayed instead of showing the
    /// classic exception dialog.</remarks>
    /// </summary>
    [Serializable]
    public class UserException : VALVIVEXException
    {
        private string helpParam = null;
        /// <summary>
        /// Defaults to AssociateIndex, matching the DefaultValue attribute on HelpCommand; only the
        /// serialization constructor replaces it.
        /// </summary>
        private HelpNavigator helpCommand = HelpNavigator.AssociateIndex;

        /// <summary>
        /// Hidden from the editor and obsolete only as a warning, so it still compiles, with a
        /// generic message.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("You should always specify an error message.", false)]
        public UserException() : base("Unknown exception occurred") { }

        public UserException(string message) : base(message) { }
        public UserException(string message, string helpParam) : base(message) { HelpParam = helpParam; }

        public UserException(string message, Exception innerException) : base(message, innerException) { }
        public UserException(string message, Exception innerException, string helpParam) : base(message, innerException) { HelpParam = helpParam; }

        protected UserException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // GetValue and GetString throw if a key is missing, so data written without these
            // entries cannot be restored here.
            this.HelpCommand = (HelpNavigator)info.GetValue("HelpCommand", typeof(HelpNavigator));
            this.HelpParam = info.GetString("HelpParam");
        }

        [DefaultValue(null)]
        public override string HelpLink { get { return base.HelpLink; } set { base.HelpLink = value; } }

        [DefaultValue(HelpNavigator.AssociateIndex)]
        public HelpNavigator HelpCommand { get { return helpCommand; } set { helpCommand = value; } }

        [DefaultValue(null)]
        public string HelpParam { get { return helpParam; } set { helpParam = value; } }

        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // Base data goes first so the standard exception fields are kept, then the two help
            // values.
            base.GetObjectData(info, context);
            info.AddValue("HelpCommand", this.HelpCommand, typeof(HelpNavigator));
            info.AddValue("HelpParam", this.HelpParam, typeof(string));
        }
    }
}
