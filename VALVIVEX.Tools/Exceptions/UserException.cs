/*
 * Defines a serializable exception for errors meant to be shown to the user, with optional help
 * data: a help topic parameter and a help navigator command. HelpCommand defaults to
 * AssociateIndex. Constructors set the message and, optionally, an inner exception and HelpParam;
 * HelpCommand keeps its default unless assigned afterwards. GetObjectData writes both help values
 * after the base exception data, and the protected serialization constructor reads them back under
 * the same keys, so the two must stay in step.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

namespace VALVIVEX.Tools.Exceptions
{
    /// <summary>
    /// Hidden from COM, so COM clients cannot create or see this type directly.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public class UserException : VALVIVEXException
    {
        public UserException(string message) : base(message)
        {
        }

        public UserException(string message, string helpParam) : base(message)
        {
            HelpParam = helpParam;
        }

        public UserException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public UserException(string message, Exception innerException, string helpParam)
            : base(message, innerException)
        {
            HelpParam = helpParam;
        }

        /// <summary>
        /// Restores the help values written by GetObjectData. The keys "HelpCommand" and
        /// "HelpParam" must match the ones used there, or GetValue and GetString throw
        /// SerializationException for the missing member.
        /// </summary>
        protected UserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            HelpCommand = (HelpNavigator) info.GetValue("HelpCommand", typeof(HelpNavigator));
            HelpParam = info.GetString("HelpParam");
        }

        /// <summary>
        /// Hidden from editors and marked obsolete, so code is pushed toward passing a real
        /// message; it falls back to a fixed generic text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("You should always specify an error message.")]
        public UserException()
            : base("Unknown exception occurred")
        {
        }

        [DefaultValue(null)]
        public override string HelpLink
        {
            get { return base.HelpLink; }
            set { base.HelpLink = value; }
        }


        [DefaultValue(HelpNavigator.AssociateIndex)]
        public HelpNavigator HelpCommand
        {
            get { return helpCommand; }
            set { helpCommand = value; }
        }

        /// <summary>
        /// The field initializer runs before any constructor body, so every instance starts with
        /// AssociateIndex, matching the DefaultValue on HelpCommand. Deserialized instances then
        /// overwrite it.
        /// </summary>
        private HelpNavigator helpCommand = HelpNavigator.AssociateIndex;

        [DefaultValue(null)]
        public string HelpParam
        {
            get { return helpParam; }
            set { helpParam = value; }
        }

        private string helpParam;

        /// <summary>
        /// The LinkDemand requires code that links to this method to hold the serialization
        /// formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);
            // HelpCommand is stored as a typed enum value, which is why the serialization
            // constructor reads it with GetValue and a cast. HelpParam may be stored as null.
            info.AddValue("HelpCommand", HelpCommand, typeof(HelpNavigator));
            info.AddValue("HelpParam", HelpParam, typeof(string));
        }
    }
}
