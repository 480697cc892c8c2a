using System;

namespace ECommunicationServer.Services
{
	/// <summary>
	/// Limity volani B2B sluzeb VZP: kolik pozadavku na jednu sluzbu smi odejit v intervalu
	/// (milisekundy); zakaznik vyssi kategorie B2B (1 az 3) smi volat casteji.
	/// </summary>
	public class ServiceLimitations
	{
		public int MaxRequestsPerInterval { get; private set; }

		public int Interval { get; private set; }

		public static ServiceLimitations Create(int b2bCustomerCategory, string serviceName)
		{
			if (b2bCustomerCategory < 1 || b2bCustomerCategory > 3)
				throw new ArgumentOutOfRangeException("b2bCustomerCategory");
			if (string.IsNullOrEmpty(serviceName))
				throw new ArgumentNullException("serviceName");
			// kategorie 1: 30 pozadavku za minutu, 2: 60, 3: 120
			return new ServiceLimitations { MaxRequestsPerInterval = 30 << (b2bCustomerCategory - 1), Interval = 60000 };
		}
	}
}
