/*
 * Hands out one shared ServiceSequencer per web service operation, so every caller of a given
 * operation is throttled by the same request window. Each property creates its sequencer on first
 * read and publishes it with Interlocked.CompareExchange. Concurrent first readers may each build
 * an instance, but only the first one stored is kept and returned to all of them. The window
 * limits come from ServiceLimitations.Create, keyed by the configured customer category and the
 * service name string passed in.
 */
using ECommunicationServer.Services;

namespace ECommunication.VZP.B2BWSS2
{
	static class Sequencers
	{
		private static ServiceSequencer _odeslaniZprav;
		private static ServiceSequencer _avizo;
		private static ServiceSequencer _prijemZprav;
		private static ServiceSequencer _potvrzeniZprav;
		private static ServiceSequencer _prevzetiSouboruDavekZPB2B;

		public static ServiceSequencer PrevzetiSouboruDavekZPB2B
		{
			get
			{
				if (_prevzetiSouboruDavekZPB2B == null)
				{
					// This operation's key is "PrevzetiSouboruDavekZPB2B", with no "WSS" prefix,
					// unlike the other four properties.
					System.Threading.Interlocked.CompareExchange<ServiceSequencer>(ref _prevzetiSouboruDavekZPB2B, CreateServiceSequencer("PrevzetiSouboruDavekZPB2B"), null);
				}

				return _prevzetiSouboruDavekZPB2B;
			}
		}

		public static ServiceSequencer OdeslaniZprav
		{
			get
			{
				if (_odeslaniZprav == null)
				{
					System.Threading.Interlocked.CompareExchange<ServiceSequencer>(
						ref _odeslaniZprav, CreateServiceSequencer("WSSOdeslaniZprav"), null);
				}
				return _odeslaniZprav;
			}
		}

		public static ServiceSequencer Avizo
		{
			get
			{
				if (_avizo == null)
				{
					System.Threading.Interlocked.CompareExchange<ServiceSequencer>(
						ref _avizo, CreateServiceSequencer("WSSAvizo"), null);
				}
				return _avizo;
			}
		}

		public static ServiceSequencer PrijemZprav
		{
			get
			{
				if (_prijemZprav == null)
				{
					System.Threading.Interlocked.CompareExchange<ServiceSequencer>(
						ref _prijemZprav, CreateServiceSequencer("WSSPrijemZprav"), null);
				}
				return _prijemZprav;
			}
		}

		public static ServiceSequencer PotvrzeniZprav
		{
			get
			{
				if (_potvrzeniZprav == null)
				{
					System.Threading.Interlocked.CompareExchange<ServiceSequencer>(
						ref _potvrzeniZprav, CreateServiceSequencer("WSSPotvrzeniZprav"), null);
				}
				return _potvrzeniZprav;
			}
		}

		/// <summary>
		/// Vytvori instanci objektu ServiceSequencer zkonfigurovanou pro danou sluzbu, viz 
		/// metoda ServiceLimitations.Create()
		/// </summary>
		private static ServiceSequencer CreateServiceSequencer(string serviceName)
		{
			// With no B2BCustomerCategory setting, or an empty one, category 1 is used. A
			// configuration error thrown below leaves the field null, so the next read of the
			// property tries again.
			int b2bCustomerCategory = 1;
			string b2b = System.Configuration.ConfigurationManager.AppSettings["B2BCustomerCategory"];
			if (!string.IsNullOrEmpty(b2b))
			{
				if (!int.TryParse(b2b, out b2bCustomerCategory))
					throw new System.Configuration.ConfigurationErrorsException("B2BCustomerCategory must be integer number.");
				if (b2bCustomerCategory < 1 || b2bCustomerCategory > 3)
					throw new System.Configuration.ConfigurationErrorsException("B2BCustomerCategory must be between 1 and 3.");
			}

			ServiceLimitations limits = ServiceLimitations.Create(b2bCustomerCategory, serviceName);
			// Interval is passed through as milliseconds, which is what the ServiceSequencer
			// constructor expects.
			return new ServiceSequencer(limits.MaxRequestsPerInterval, limits.Interval);
		}
	}
}
