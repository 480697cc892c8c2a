/*
 * Declares a COM-visible interface holding one read-write boolean permission flag for COM clients.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("7B5D3E29-8A16-4C4F-9E72-1D3F5A7C9B40")]
    public interface IPermissions
    {
        bool ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser { get; set; }
    }
}
