/*
 * Provides asynchronous patient inspection over WCF: a request method starts lookups against the
 * inner host and returns a random cookie, and a response method is then polled with that cookie to
 * get a status code and, once ready, the combined result. The newer pair runs two started tasks
 * and keeps them in the ASP.NET HttpRuntime cache with a ten-minute sliding expiry. The "Old" pair
 * runs every lookup synchronously on the calling thread and stores the finished results in a
 * static dictionary that is locked on each access. Both request variants check the static
 * CancellationSource between the capitation lookup and the contract lookup.
 */
using ECommunicationServer.Portal.Hosts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Threading.Tasks;
using System.Globalization;
using cgmserverlib;
using System.ServiceModel;
using System.Threading;

namespace ECommunicationServerService
{
	/// <summary>
	/// A single instance with ConcurrencyMode.Multiple means one object serves all calls at the
	/// same time, so inner, dbidResolver, the static cache entries and the jobs dictionary are
	/// reached from many threads at once.
	/// </summary>
	[ServiceBehavior( ConcurrencyMode = ConcurrencyMode.Multiple,
                      InstanceContextMode = InstanceContextMode.Single,
					  MaxItemsInObjectGraph = int.MaxValue - 1,
					  IncludeExceptionDetailInFaults = true )]
	public class EKontrolAsyncService : IEKontrolAsyncService
	{
		/// <summary>
		/// Throws ArgumentNullException when inner is null; the traced "+" and "-" lines bracket
		/// construction.
		/// </summary>
		public EKontrolAsyncService( IWcfHost inner)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+EKontrolAsyncService|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
			if (inner == null)
			{
				throw new ArgumentNullException("inner");
			}
			this.inner = inner;
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-EKontrolAsyncService|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		/// <summary>
		/// The switch is named after the lower-cased class name, and its default value "1" leaves
		/// tracing on unless configuration sets it otherwise.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(EKontrolAsyncService).Name.ToLowerInvariant(), "Protokoluje rozhrani " + typeof(EKontrolAsyncService).ToString(), "1");


		private IWcfHost inner;
		internal const string NAMESPACE = @"http://cz.vendor.example/";
		/// <summary>
		/// Consulted only when the incoming context carries no AisDbId.
		/// </summary>
		private ECommunicationServerNpgsqlPersistor.IDbidResolver dbidResolver = new WcfDbidResolver();

		//=================================================================================================

		public string EkrInspectPatientRequest(CallContextWrapper context, string internalPatientId, string cisloPojistence, string prijmeni,
												string kDatu)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+EkrInspectPatientRequest|{1}|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"),
				internalPatientId, cisloPojistence, prijmeni, kDatu));

			// The "n" format gives 32 hex digits without hyphens, and this cookie is the only
			// handle the caller gets for polling.
			string returnCookie = Guid.NewGuid().ToString("n");

			DateTime kDatuD;
			// An empty or whitespace kDatu means today; otherwise it is parsed as an XML dateTime
			// in local time, and a malformed value throws here, before any task is created.
			if (String.IsNullOrWhiteSpace(kDatu))
			{
				kDatuD = DateTime.Today;
			}
			else
			{
				kDatuD = XmlConvert.ToDateTime(kDatu, XmlDateTimeSerializationMode.Local);
			}

			// zde se kuci, protoze rozhrani GetPatientInfo nema v hlavicce AiSDbId
			if (string.IsNullOrEmpty(context.AisDbId))
			{
				// The resolved id is written back into the context only when it is not Guid.Empty,
				// formatted as 32 hex digits.
				var aisDbid = this.dbidResolver.extractDBID();
				if (aisDbid != Guid.Empty)
				{
					context.AisDbId = aisDbid.ToString("N");
				}
			}

			var task1 = new Task<stavPojisteniB2BOutputWrapper>((x) =>
			{
				Console.WriteLine("Attached child starting.");
				// Stores the id in a named data slot of the worker thread, so code reached from
				// the inner call on this thread can read it.
				Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), context.AisDbId);
				// Exceptions here are not caught, so a failure faults task1 and the whole job is
				// reported as faulted.
				var response = this.inner.Process_stavPojisteniB2B(context, cisloPojistence, prijmeni, new WcfDate(kDatuD), null, false);
				Console.WriteLine("Attached child completing.");
				return response;

			}, CancellationSource.Token);

			var task2 = new Task<Tuple<kapitacniRegistraceOutputWrapper, stavSmlouvyICPICPPB2BOutputWrapper, System.Xml.XmlElement>>((x) =>
			{
				Console.WriteLine("Attached child starting.");
				Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), context.AisDbId);

				kapitacniRegistraceOutputWrapper rInfoRegPojKeKapitaciB2B = null;
				// A failed capitation lookup is traced and turned into null, so this task still
				// completes, with all three results null.
				try
				{
					rInfoRegPojKeKapitaciB2B = this.inner.Process_InfoRegPojKeKapitaciB2B(context, cisloPojistence, new WcfDate(kDatuD), null, false);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Format("Process_InfoRegPojKeKapitaciB2B SELHALO {0}", ex));
					rInfoRegPojKeKapitaciB2B = null;
				}

				var t = CancellationSource.Token;
				// Throwing with the same token that was given to the task ends it as canceled,
				// which the poll reports as JobCanceled.
				t.ThrowIfCancellationRequested();

				stavSmlouvyICPICPPB2BOutputWrapper rStavSmlouvyICPICPPB2B = null;
				System.Xml.XmlElement participantElement = null;
				int icp;
				// The contract lookup runs only when ICP parses as Int32: for example "12345"
				// becomes 12345, is passed on, and is formatted back as "12345" for the
				// participant lookup. A missing or non-numeric ICP leaves both later results null.
				if (rInfoRegPojKeKapitaciB2B != null && rInfoRegPojKeKapitaciB2B.Inner != null && rInfoRegPojKeKapitaciB2B.Inner.kapitace != null && Int32.TryParse(rInfoRegPojKeKapitaciB2B.Inner.kapitace.ICP, out icp))
				{
					rStavSmlouvyICPICPPB2B = this.inner.Process_stavSmlouvyICPICPPB2B(context, icp, new WcfDate(kDatuD), null, false);
					string uzicp = icp.ToString(CultureInfo.InvariantCulture);
					// The participant database is opened on each call from the server root
					// directory; when Create returns null, participantElement stays null.
					MedicalNetParticipantDatabase participantDb = MedicalNetParticipantDatabase.Create(new ValvivexServerConfig().ResolveValvivexServerRootDir());
					if (participantDb != null)
					{
						participantElement = participantDb.LookupMedicalNetParticipant(uzicp);
					}
				}
				else
				{
					rStavSmlouvyICPICPPB2B = null;
					participantElement = null;
				}

				Console.WriteLine("Attached child completing.");
				return new Tuple<kapitacniRegistraceOutputWrapper, stavSmlouvyICPICPPB2BOutputWrapper, System.Xml.XmlElement>( rInfoRegPojKeKapitaciB2B, rStavSmlouvyICPICPPB2B, participantElement);

			}, CancellationSource.Token);

			// The MultiTask constructor starts both tasks, so the work is already running when the
			// cookie is returned.
			AddJob(returnCookie, new MultiTask(task1, task2, internalPatientId));

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-EkrInspectPatientRequest|{1}|{2}|{3}|{4}|{5}|{6}", ssIntf.DisplayName, DateTime.Now.ToString("o"),
				internalPatientId, cisloPojistence, prijmeni, kDatu, returnCookie));
			return returnCookie;
		}


		/// <summary>
		/// Static, so it is shared by every call and both request variants; cancelling it affects
		/// every task and check that uses its token.
		/// </summary>
		public static readonly CancellationTokenSource CancellationSource = new CancellationTokenSource();


		/// <summary>
		/// Item1 is the insurance-status task, Item2 yields the capitation, contract and
		/// participant results, and Item3 is the caller's internalPatientId.
		/// </summary>
		class MultiTask : Tuple<Task<stavPojisteniB2BOutputWrapper>, Task<Tuple<kapitacniRegistraceOutputWrapper, stavSmlouvyICPICPPB2BOutputWrapper, System.Xml.XmlElement>>, string>
		{
			public MultiTask(Task<stavPojisteniB2BOutputWrapper> task1, Task<Tuple<kapitacniRegistraceOutputWrapper, stavSmlouvyICPICPPB2BOutputWrapper, System.Xml.XmlElement>> task2, string internalPatientId)
				: base(task1, task2, internalPatientId)
			{
				// The continuations only trace the exception of a faulted task.
				task1.ContinueWith(T => {
					Trace.WriteLineIf(T.IsFaulted, T.Exception);
				});

				task2.ContinueWith(T =>
				{
					Trace.WriteLineIf(T.IsFaulted, T.Exception);
				});

				// Both tasks are started after their continuations have been attached.
				task1.Start();
				task2.Start();
			}
		}

		private static void AddJob(string cookie, MultiTask job)
		{
			// The expiry is sliding, so each GetJob read resets the ten-minute window; a job not
			// polled for ten minutes is evicted, and a later poll gets UnknownJobId.
			var timeToExpire = TimeSpan.FromMinutes(10);

			System.Web.HttpRuntime.Cache.Add(
				key: cookie,
				value: job,
				dependencies: null,
				absoluteExpiration: System.Web.Caching.Cache.NoAbsoluteExpiration,
				slidingExpiration: timeToExpire,
				priority: System.Web.Caching.CacheItemPriority.Normal,
				onRemoveCallback: null);
		}

		private static MultiTask GetJob(string cookie)
		{
			// The cast yields null when the key is missing or has expired.
			return (MultiTask)System.Web.HttpRuntime.Cache[cookie];
		}

		private static void RemoveJob(string cookie)
		{
			System.Web.HttpRuntime.Cache.Remove(cookie);
		}

		/// <summary>
		/// Returned as int by EkrInspectPatientResponse; EkrInspectPatientResponseOld uses 1, 0 and
		/// -1 for the same meanings.
		/// </summary>
		enum EkrInspectPatientResponseResult
		{
			JobNotFinished = 0,
			UnknownJobId = -1,
			JobFaulted = -2,
			JobCanceled = -3,
			ResultReceived = 1,
		}

		/// <summary>
		/// Never blocks. A fault is checked before a cancellation, and a cancellation before
		/// completion. The result is set only for ResultReceived, and a finished, faulted or
		/// canceled job is removed, so polling the same cookie again returns -1.
		/// </summary>
		public int EkrInspectPatientResponse(string cookie, out InspectPatientResult result)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+EkrInspectPatientResponse|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cookie));

			var done = EkrInspectPatientResponseResult.JobNotFinished;
			result = null;

			var resultCombine = new InspectPatientResult();
			var job = GetJob(cookie);
			if (job != null)
			{
				// A fault in either task ends the job at once, even while the other task is still
				// running.
				if (job.Item1.IsFaulted || job.Item2.IsFaulted)
				{
					if (job.Item1.IsFaulted)
					{
						Trace.WriteLine(job.Item1.Exception);
					}
					if (job.Item2.IsFaulted)
					{
						Trace.WriteLine(job.Item2.Exception);
					}

					RemoveJob(cookie);
					done = EkrInspectPatientResponseResult.JobFaulted;
				}
				else if (job.Item1.IsCanceled || job.Item2.IsCanceled)
				{
					RemoveJob(cookie);
					done = EkrInspectPatientResponseResult.JobCanceled;
				}
				else if (job.Item1.IsCompleted && job.Item2.IsCompleted)
				{
					// Reading Result does not block here, because both tasks have completed.
					resultCombine.stavSmlouvyICPICPPB2BOutput = job.Item2.Result.Item2;
					resultCombine.kapitacniRegistraceOutput = job.Item2.Result.Item1;
					resultCombine.stavPojisteniB2BOutput = job.Item1.Result;
					resultCombine.internalPatientId = job.Item3;
					resultCombine.MedicalNetParticipant = job.Item2.Result.Item3;
					result = resultCombine;

					RemoveJob(cookie);
					done = EkrInspectPatientResponseResult.ResultReceived;
				}
				else
				{
					done = EkrInspectPatientResponseResult.JobNotFinished;
				}
			}
			else
			{
				done = EkrInspectPatientResponseResult.UnknownJobId;
			}

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-EkrInspectPatientResponse|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cookie, result, done));
			return (int)done;
		}

		/// <summary>
		/// Holds the finished results for the Old variant; while a job runs, its dictionary entry
		/// is null.
		/// </summary>
		class JobInfo
		{
			public readonly string internalPatientId;
			public readonly stavPojisteniB2BOutputWrapper rStavPojisteniB2B;
			public readonly kapitacniRegistraceOutputWrapper rInfoRegPojKeKapitaciB2B;
			public readonly stavSmlouvyICPICPPB2BOutputWrapper rStavSmlouvyICPICPPB2B;
			public readonly System.Xml.XmlElement participantElement;

			public JobInfo(string internalPatientId, stavPojisteniB2BOutputWrapper rStavPojisteniB2B, kapitacniRegistraceOutputWrapper rInfoRegPojKeKapitaciB2B, stavSmlouvyICPICPPB2BOutputWrapper rStavSmlouvyICPICPPB2B, System.Xml.XmlElement participantElement)
			{
				this.internalPatientId = internalPatientId;
				this.rStavPojisteniB2B = rStavPojisteniB2B;
				this.rInfoRegPojKeKapitaciB2B = rInfoRegPojKeKapitaciB2B;
				this.rStavSmlouvyICPICPPB2B = rStavSmlouvyICPICPPB2B;
				this.participantElement = participantElement;
			}
		}

		/// <summary>
		/// Plain dictionary shared by all concurrent calls of the singleton; every access locks it.
		/// </summary>
		static IDictionary<string, JobInfo> jobs = new Dictionary<string, JobInfo>();


		/// <summary>
		/// Runs every lookup synchronously on the calling thread and returns the cookie only after
		/// the results are stored, so only a concurrent poll can see the unfinished state.
		/// </summary>
		public string EkrInspectPatientRequestOld(CallContextWrapper context, string internalPatientId, string cisloPojistence, string prijmeni,
			string kDatu)
		{
			var cookie = Guid.NewGuid().ToString("n");
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+EkrInspectPatientRequest|{1}|{2}|{3}|{4}|{5}|{6}", ssIntf.DisplayName, DateTime.Now.ToString("o"),
				cookie, internalPatientId, cisloPojistence, prijmeni, kDatu));

			try
			{
				// The null placeholder marks the cookie as known but unfinished, so a concurrent
				// poll gets 0 instead of -1.
				lock (jobs) { jobs.Add(cookie, null); }
				Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|generated|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cookie));

				DateTime wcfDate;
				if (String.IsNullOrWhiteSpace(kDatu))
				{
					wcfDate = DateTime.Today;
				}
				else
				{
					wcfDate = XmlConvert.ToDateTime(kDatu, XmlDateTimeSerializationMode.Local);
				}
				
				var rStavPojisteniB2B = this.inner.Process_stavPojisteniB2B(context, cisloPojistence, prijmeni, new WcfDate(wcfDate), null, false);

				var rInfoRegPojKeKapitaciB2B = this.inner.Process_InfoRegPojKeKapitaciB2B(context, cisloPojistence, new WcfDate(wcfDate), null, false);

				CancellationSource.Token.ThrowIfCancellationRequested();

				stavSmlouvyICPICPPB2BOutputWrapper rStavSmlouvyICPICPPB2B;
				System.Xml.XmlElement participantElement = null;
				if (rInfoRegPojKeKapitaciB2B != null && rInfoRegPojKeKapitaciB2B.Inner != null && rInfoRegPojKeKapitaciB2B.Inner.kapitace != null && !String.IsNullOrWhiteSpace(rInfoRegPojKeKapitaciB2B.Inner.kapitace.ICP))
				{
					// Unlike the task version, Int32.Parse throws on a non-numeric ICP, and the
					// exception reaches the catch below.
					var icp = Int32.Parse(rInfoRegPojKeKapitaciB2B.Inner.kapitace.ICP);
					rStavSmlouvyICPICPPB2B = this.inner.Process_stavSmlouvyICPICPPB2B(context, icp, new WcfDate(wcfDate), null, false);

					MedicalNetParticipantDatabase participantDb = MedicalNetParticipantDatabase.Create(new ValvivexServerConfig().ResolveValvivexServerRootDir());
					if (participantDb != null)
					{
						var uzicp = icp.ToString(CultureInfo.InvariantCulture);
						participantElement = participantDb.LookupMedicalNetParticipant(uzicp);
					}
				}
				else
				{
					rStavSmlouvyICPICPPB2B = null;
				}

				var job = new JobInfo(internalPatientId, rStavPojisteniB2B, rInfoRegPojKeKapitaciB2B, rStavSmlouvyICPICPPB2B, participantElement);
				lock (jobs) { jobs[cookie] = job; }

				Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-EkrInspectPatientRequest|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cookie));
				return cookie;
			}
			catch (Exception e)
			{
				// The exception is traced and rethrown unchanged to the WCF caller.
				Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|Ex|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), e));
				throw;
			}
		}

		public int EkrInspectPatientResponseOld(string cookie, out InspectPatientResult patientInfo)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+EkrInspectPatientResponse|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cookie));

			patientInfo = null;
			int callResult;
			JobInfo job;
			bool found;
			// The lock is held only for the lookup; the removal below takes it again.
			lock (jobs) { found = jobs.TryGetValue(cookie, out job); }
			if (found)
			{
				if (job != null)
				{
					// Once delivered, the entry is removed, so a repeat poll returns -1.
					callResult = 1; // result available
					patientInfo = new InspectPatientResult();
					patientInfo.stavSmlouvyICPICPPB2BOutput = job.rStavSmlouvyICPICPPB2B;
					patientInfo.kapitacniRegistraceOutput = job.rInfoRegPojKeKapitaciB2B;
					patientInfo.stavPojisteniB2BOutput = job.rStavPojisteniB2B;
					patientInfo.internalPatientId = job.internalPatientId;
					patientInfo.MedicalNetParticipant = job.participantElement;
					lock (jobs) { jobs.Remove(cookie); }
				}
				else
				{
					callResult = 0; // still working
				}
			}
			else
			{
				callResult = -1;
			}

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-EkrInspectPatientResponse|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cookie, callResult, patientInfo));
			return callResult;
		}

	}
}
