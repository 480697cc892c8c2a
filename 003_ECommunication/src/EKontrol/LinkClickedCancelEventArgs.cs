namespace ECommunication.EKontrol
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Cancelable event data for a clicked link; the URL is always stored trimmed and is never null
    /// or blank.
    /// </summary>
    public class LinkClickedCancelEventArgs : CancelEventArgs
    {
        private string _url;

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkClickedCancelEventArgs"/> class.
        /// </summary>
        /// <param name="url">URL of the clicked link.</param>
        public LinkClickedCancelEventArgs(string url)
            : base()
        {
            URL = url;
        }

        public string URL
        {
            get { return _url; }
            set
            {
                // Trims before the emptiness check, so whitespace-only input is rejected and "  a
                // " is stored as "a".
                if (value == null || String.IsNullOrEmpty(value = value.Trim()))
                    throw new ArgumentNullException("value");

                _url = value;
            }
        }
    }
}
