using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// A parsed file section: one header record plus typed rows.
    /// </summary>
    interface IHIPart<T>
    {
        /// <summary>
        /// Gets the error code of the record.
        /// </summary>
        int ErrorCode { get; }

        /// <summary>
        /// Gets the warning code of the record.
        /// </summary>
        int WarningCode { get; }

        HIRecord Header { get; }
        List<T> Rows { get; }

        void Clear();
        /// <summary>
        /// Parse fills Header and Rows; Validate sets ErrorCode and WarningCode afterwards.
        /// </summary>
        void Parse(string content);
        /// <summary>
        /// previousRecordType is null for the first record; it lets the sequence of record types be
        /// checked.
        /// </summary>
        void Validate(HIRecordTypeEnum? previousRecordType);

        /// <summary>
        /// Gets the version of the insurance agency that is capable to process this file.
        /// </summary>
        Version DrVersion { get; }
    }
}
