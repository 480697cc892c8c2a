/*
 * Wraps an IFileSource as an attachment after checking that it is non-null and has a non-empty
 * name. The collection can be filled with attachments or directly from file sources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ECommunication.SOLBEDEX
{
    internal class Attachment
    {
        private IFileSource _fileSource;

        public Attachment(IFileSource fileSource)
        {
            if (fileSource == null)
                throw new ArgumentNullException("fileSource");
            if (string.IsNullOrEmpty(fileSource.Name))
                throw new ArgumentException("File source must define a name");

            _fileSource = fileSource;
        }

        internal IFileSource FileSource
        {
            get { return _fileSource; }
        }
    }

    internal class AttachmentCollection : Collection<Attachment>
    {
        public AttachmentCollection()
        {
        }

        public AttachmentCollection(IList<Attachment> list) : base(list)
        {
        }

        /// <summary>
        /// Goes through the Attachment constructor, so a null or unnamed source throws before
        /// anything is added.
        /// </summary>
        public void Add(IFileSource fileSource)
        {
            base.Add(new Attachment(fileSource));
        }
    }
}
