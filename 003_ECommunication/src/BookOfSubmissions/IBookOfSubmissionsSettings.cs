/*
 * Book of submissions view settings: grid layout plus a switch for using the paged grid.
 */
using System;
using System.Runtime.InteropServices;
using ECommunication.BookOfSubmissions;

namespace ECommunication.BookOfSubmissions
{
    [ComVisible(true)]
    [Guid("F768B341-63EB-4706-9540-3964B9465F93")]
    public interface IBookOfSubmissionsSettings
    {
        IGridSettings GridSettings { get; }
        bool UsePagedGrid { get; set; }
    }
}
