/*
 * COM-visible settings for a batch export: a main target folder, plus switches for clearing a
 * non-empty folder, creating a missing folder and exporting a cover letter.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.BatchExport
{
    [ComVisible(true)]
    [Guid("495054F4-3528-4257-8D7D-3F26058166CD")]
    public interface IBatchExportSettings
    {
        string MainExportFolder { get; set; }
        bool ClearNotEmptyExportFolder { get; set; }
        bool CreateNewExportFolderIfNotExists { get; set; }
        bool ExportCoverLetter { get; set; }
    }
}
