/*
 * COM-visible choice between certificate-based and SMS-based portal authentication; Certificate is
 * the zero value.
 */
using System.Runtime.InteropServices;

namespace ECommunication.PortalZP
{
	[Guid("426900B2-0763-41B3-966D-AAA0663AF2DC")]
	[ComVisible(true)]
	public enum PortalZPAuthenticationType
	{
		Certificate,
		SMS,
	}
}
