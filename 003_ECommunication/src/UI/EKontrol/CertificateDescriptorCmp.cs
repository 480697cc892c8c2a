/*
 * Component wrapper that binds a single CertificateDescriptor through BindableComponent.
 */
using VALVIVEX.Tools.UI.Common;
using ECommunicationServer.Certificates;

namespace ECommunication.UI.EKontrol
{
    internal class CertificateDescriptorCmp : BindableComponent<CertificateDescriptor>
    {
    }
}
