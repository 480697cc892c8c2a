using System;
using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Source interface of Starter's events for COM sinks.
    /// </summary>
    [ComVisible(true)]
    [Guid("8B1E5C73-2D4A-4F96-B7E3-9C0A6D2F1E58")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPortalWizzardEvents
    {
        [DispId(1)]
        void SubmissionRequestHeaderChanged([MarshalAs(UnmanagedType.Interface)] object sender, SubmissionRequestHeaderChangedEventArgs e);
    }
}
