/*
 * Holds the criteria for listing entries in the book of submissions: free-text fields, a year, one
 * flag per submission state, and a submission type. A new instance starts from Reset's defaults,
 * which turn most state flags on but leave user-cancelled and deleted entries off. The two factory
 * methods instead pin a single identifier and turn every state flag on, so a lookup by that
 * identifier matches an entry whatever its state. Validate checks only the Year text, and Clone
 * hands copying to a shared helper.
 */
using ECommunication.Properties;
using System;
using System.ComponentModel;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Marks the type for runtime serialization; the Hidden designer attributes on the properties
    /// keep them out of designer-generated code.
    /// </summary>
    [Serializable]
    class BookOfSubmissionsFilter : IBookOfSubmissionsFilter, IBookOfSubmissionsFilter2
    {
        public BookOfSubmissionsFilter()
        {
            // Reset sets defaults for the state flags, SubmissionID and SubmissionType; the
            // remaining text properties stay at their null field defaults.
            Reset();
        }

        /// <summary>
        /// The object initializer runs after the constructor's Reset, so these values replace the
        /// defaults. In particular, cancelled and deleted entries are included too.
        /// </summary>
        internal static BookOfSubmissionsFilter GetFilterOnUniqueID(string uniqueID)
        {
            return new BookOfSubmissionsFilter
            {
                UniqueID = uniqueID,
                SubmissionID = null,
                StateCancelledByUser = true,
                StateReadyToSend = true,
                StateDeleted = true,
                StateServerReturnedError = true,
                StateSentOK = true,
                StatePartiallySentOK = true,
                StateSendingFailed = true,
                StateSavedToDisk = true,
                StateManuallyMarkedAsSent = true,
                SubmissionType = SubmissionTypeFilterEnum.NONE
            };
        }
        /// <summary>
        /// Mirrors GetFilterOnUniqueID with the roles swapped: SubmissionID is set, UniqueID is
        /// cleared, and every state is again enabled.
        /// </summary>
        internal static BookOfSubmissionsFilter GetFilterOnSubmissionID(string submissionID)
        {
            return new BookOfSubmissionsFilter
            {
                UniqueID = null,
                SubmissionID = submissionID,
                StateCancelledByUser = true,
                StateReadyToSend = true,
                StateDeleted = true,
                StateServerReturnedError = true,
                StateSentOK = true,
                StatePartiallySentOK = true,
                StateSendingFailed = true,
                StateSavedToDisk = true,
                StateManuallyMarkedAsSent = true,
                SubmissionType = SubmissionTypeFilterEnum.NONE
            };
        }

        #region Implementation of IBookOfSubmissionsFilter
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public string UniqueID { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public string SubmissionID { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public string Creator { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public string HCPPersonName { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public string HCPCode { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public string HICCode { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public string Year { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(true)]
        public bool StateSentOK { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(true)]
        public bool StatePartiallySentOK { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(true)]
        public bool StateServerReturnedError { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(true)]
        public bool StateReadyToSend { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
        public bool StateCancelledByUser { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
        public bool StateDeleted { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
        public bool StateSendingFailed { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
        public bool StateSavedToDisk { get; set; }
		/// <exclude>Excluded</exclude>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(true)]
        public bool StateManuallyMarkedAsSent { get; set; }
		/// <exclude>Excluded</exclude>
        public SubmissionTypeFilterEnum SubmissionType { get; set; }
        #endregion

        /// <summary>
        /// Leaves UniqueID, Creator, HCPPersonName, HCPCode, HICCode and Year untouched, so those
        /// criteria survive a reset on an existing filter.
        /// </summary>
        internal void Reset()
        {
            StateReadyToSend = true;
            StateSentOK = true;
            StatePartiallySentOK = true;
            StateServerReturnedError = true;
            StateCancelledByUser = false;
            StateDeleted = false;
            StateSendingFailed = true;
            StateSavedToDisk = true;
            StateManuallyMarkedAsSent = true;
            // Clearing SubmissionID drops a pinned submission, but a UniqueID set by
            // GetFilterOnUniqueID is not cleared here.
            SubmissionID = null;
            SubmissionType = SubmissionTypeFilterEnum.NONE;
        }

        /// <summary>
        /// Throws a user-facing exception rather than returning a result; a filter that returns
        /// normally has either no year or a usable one.
        /// </summary>
        internal void Validate()
        {
            // A null or empty Year means no year condition and always passes.
            if (!string.IsNullOrEmpty(Year))
            {
                int value = 0;
                // Both non-numeric text and numbers below 1900 are rejected, so "abc" and "1899"
                // throw and "1900" passes.
                if (!int.TryParse(Year, out value) || value < 1900)
                {
                    throw new VALVIVEX.Tools.Exceptions.UserException(Resources.FILTER_CONDITION_INVALID_YEAR);
                }
            }
        }

        /// <summary>
        /// Delegates copying to the shared cloning helper and returns the result typed as this
        /// class.
        /// </summary>
        internal BookOfSubmissionsFilter Clone()
        {
            return VALVIVEX.Tools.Helpers.ObjectCloner.Clone(this);
        }
    }
}
