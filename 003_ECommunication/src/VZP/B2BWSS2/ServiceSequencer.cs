/*
 * Throttles calls with a sliding window: at most MaxRequestsPerInterval calls may complete within
 * any Interval milliseconds. The queue holds completion times of recent calls, and Process runs
 * each call under a lock, so calls are serialized and waiting callers block. Initialize fills the
 * window so the next call waits a full interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ECommunication.VZP.B2BWSS2
{
	public class ServiceSequencer
	{
		private int _interval;
		private int _maxRequestsPerInterval;

		private object _syncRoot = new object();
		private Queue<DateTime> _sentRequests = new Queue<DateTime>();

		// Interval zadavany v milisekundeach.
		public ServiceSequencer(int maxRequestsPerInterval, int interval)
		{
			if (maxRequestsPerInterval <= 0)
				throw new ArgumentOutOfRangeException("maxRequestsPerInterval", "Value of maxRequestsPerInterval must be greater than zero.");
			if (interval < 0)
				throw new ArgumentOutOfRangeException("interval", "Value of interval must be greater than or equal to zero.");

			_maxRequestsPerInterval = maxRequestsPerInterval;
			_interval = interval;
			_sentRequests = new Queue<DateTime>(maxRequestsPerInterval);
		}

		public int Interval
		{
			get { return _interval; }
		}

		public int MaxRequestsPerInterval
		{
			get { return _maxRequestsPerInterval; }
		}

		public void Initialize()
		{
			lock (_syncRoot)
			{
				// vymazat frontu 
				DateTime fake = DateTime.UtcNow;
				_sentRequests.Clear();
				// Filling the queue to the limit with the current time makes the next Process wait
				// until now plus Interval.
				for (int i = 0; i < MaxRequestsPerInterval; i++)
				{
					_sentRequests.Enqueue(fake);
				}
			}
		}

		public void Process(Action method)
		{
			lock (_syncRoot)
			{
				ProcessInner(method);
			}
		}

		private void ProcessInner(Action method)
		{
			DateTime now = DateTime.UtcNow;
			TimeSpan intervalSpan = TimeSpan.FromMilliseconds(Interval);
			int maxRequests = MaxRequestsPerInterval;

			// vyhazeni starych zaznamu u preteceni sekvenceru
			while (_sentRequests.Count > 0
				 && _sentRequests.Peek() + intervalSpan < now)
			{
				_sentRequests.Dequeue();
			}

			// vypocet mozneho rozmezi zacatku zpracovani requestu
			DateTime begin = (_sentRequests.Count < maxRequests) ? now : _sentRequests.Peek() + intervalSpan;

			// krajni chvili cekame na odeslani aktualniho requestu
			while (begin > (now = DateTime.UtcNow))
			{
				// The loop re-reads the clock in case Sleep wakes early.
				System.Threading.Thread.Sleep(begin - now);
			}

			// cekani dobehlo, zpracujeme request
			method();
			// po zpracovani request zaradime do queue
			_sentRequests.Enqueue(DateTime.UtcNow);
		}
	}
}
