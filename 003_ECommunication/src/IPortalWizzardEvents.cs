using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Udalosti tridy Starter pro COM (zdrojove rozhrani).
    /// </summary>
    [ComVisible(true)]
    [Guid("8E4A2C6F-1B3D-4F5A-9C7E-0D2B4F6A8C19")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPortalWizzardEvents
    {
        [DispId(1)]
        void SubmissionRequestHeaderChanged(object sender, SubmissionRequestHeaderChangedEventArgs e);
    }
}
