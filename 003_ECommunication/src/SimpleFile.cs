using System;

using VALVIVEX.Tools.Exceptions;

namespace ECommunication
{
    /// <summary>
    /// Simple implementation of IFileSource interface.
    /// </summary>
    internal class SimpleFile: IFileSource
    {
        private string _name;
        private byte[] _content;

        /// <summary>
        /// Creates a new simple file object.
        /// </summary>
        /// <param name="name">Name of the file.</param>
        /// <param name="content">Content of the file.</param>
        /// <param name="type">Type of the file.</param>
        public SimpleFile(string name, byte[] content, FileType type)
        {
            // The name is trimmed before it is stored. Null or whitespace-only names are rejected
            // with ArgumentNullException, even when the value is just blank.
            if(name==null || (name=name.Trim())==string.Empty)
                throw new ArgumentNullException("name");

            Name=name;
            Content=content;
            Type=type;
        }

        public SimpleFile(string name, byte[] content)
            : this(name, content, FileType.CUSTOM)
        { }

        #region IFileSource methods

        public string Name
        {
            get { return _name; }
            set
            {
                if(value==null || (value=value.Trim())==string.Empty)
                    throw new ArgumentNullException("value");

                _name=value;
            }
        }

        public byte[] Content
        {
            get { return _content; }
            set{
                // Content is never null; null is replaced by an empty array.
                _content=value ?? new byte[0];
            }
        }

        public FileType Type
        {get; set;}

        public DateTime? Date
        {get; set;}
        #endregion
    }
}
