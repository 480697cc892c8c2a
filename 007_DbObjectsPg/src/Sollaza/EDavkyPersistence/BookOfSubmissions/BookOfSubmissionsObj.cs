/*
 * Maps a writable BookOfSubmissions row: each property reads and writes its column through the
 * base indexer. The explicit IBookOfSubmissionsRecord members convert between the interface's
 * non-null values and the nullable columns, treating DateTime default or FromOADate(0) as no date
 * and a negative sum as no sum. Fill copies another record into this one, setting the GUID first
 * and ending with SetServerResponse. Validate runs base validation, then checks that HCPCode and
 * HICCode are set and exist in their lookup views.
 */
using Zalnerix.Data;
using Zalnerix.Text;
using DbObjects;
using DbObjectsPg;
using ECommunication.BookOfSubmissions;
using System;
using System.ComponentModel;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
	/// <summary>
	/// A class of BookOfSubmissions records.
	/// </summary>
	[Serializable]
	[DbTable("BookOfSubmissions")]
	class BookOfSubmissionsObj : GUIDDbObjectObj, IBookOfSubmissionsRecord
	{
		[PropertyOrder(10)]
		[DbColumn("BookOfSubmissions.Created")]
		public DateTime Created
		{
			get
			{
				// A missing Created value is set to the current time on first read and kept, so
				// repeated reads agree.
				if (!(this["Created"] is DateTime time))
				{
					time = DateTime.Now;
					this["Created"] = time;
				}
				return time;
			}
		}

		[PropertyOrder(11)]
		public string Creator
		{
			get { return this["Creator"].ToString(); }
			set { this["Creator"] = value; }
		}

		[Browsable(false)]
		[Filterable(false)]
		[GridBrowsable(GridBrowsable.Never)]
		public string FDavkaContent
		{
			get { return this["FDavkaContent"].ToString(); }
			set { this["FDavkaContent"] = value; }
		}

		/// <summary>
		/// Maps to column ICZ_TZZ, while the read-only info class maps the same property to
		/// hcpcode.
		/// </summary>
		[PropertyOrder(30)]
		[DbColumn("ICZ_TZZ")]
		public string HCPCode
		{
			get { return this["HCPCode"].ToString(); }
			set { this["HCPCode"] = value; }
		}

		[PropertyOrder(60)]
		[DbColumn("UserName")]
		public string HCPPersonName
		{
			get { return this["HCPPersonName"].ToString(); }
			set { this["HCPPersonName"] = value; }
		}

		[PropertyOrder(35)]
		[DbColumn("Kod_CZP")]
		public string HICCode
		{
			get { return this["HICCode"].ToString(); }
			set { this["HICCode"] = value; }
		}

		[PropertyOrder(55)]
		public string InvoiceNumber
		{
			get { return this["InvoiceNumber"].ToString(); }
			set { this["InvoiceNumber"] = value; }
		}

		[Browsable(false)]
		[Filterable(false)]
		[GridBrowsable(GridBrowsable.Never)]
		public string KDavkaContent
		{
			get { return this["KDavkaContent"].ToString(); }
			set { this["KDavkaContent"] = value; }
		}

		public DateTime? PeriodFrom
		{
			get { return GetNullable<DateTime>(this["PeriodFrom"]); }
			set { this["PeriodFrom"] = value; }
		}

		public DateTime? PeriodTo
		{
			get { return GetNullable<DateTime>(this["PeriodTo"]); }
			set { this["PeriodTo"] = value; }
		}

		[Browsable(false)]
		[Filterable(false)]
		[GridBrowsable(GridBrowsable.Never)]
		public string Protocol
		{
			get { return this["Protocol"].ToString(); }
			set { this["Protocol"] = value; }
		}

		[Browsable(false)]
		[Filterable(false)]
		[GridBrowsable(GridBrowsable.Never)]
		public string Request
		{
			get { return this["Request"].ToString(); }
			set { this["Request"] = value; }
		}

		[PropertyOrder(40)]
		[GridBrowsable(GridBrowsable.Always)]
		[DefaultValue(SubmissionTypeEnum.HealthCareBilling)]
		[Filterable(true)]
		public SubmissionTypeEnum RequestType
		{
			get { return (SubmissionTypeEnum)this["RequestType"]; }
			set { this["RequestType"] = value; }
		}

		[PropertyOrder(70)]
		public DateTime? SentDate
		{
			get { return GetNullable<DateTime>(this["SentDate"]); }
			set { this["SentDate"] = value; }
		}

		[Browsable(false)]
		[Filterable(false)]
		[GridBrowsable(GridBrowsable.Never)]
		public byte[] ServerResponse
		{
			// The as-cast yields null when the column holds no byte array, rather than throwing.
			get { return this["ServerResponse"] as byte[]; }
			set { this["ServerResponse"] = value; }
		}

		[PropertyOrder(80)]
		[DefaultValue(SubmissionStateEnum.ReadyToSend)]
		[Filterable(true)]
		[GridBrowsable(GridBrowsable.Always)]
		public SubmissionStateEnum State
		{
			get { return (SubmissionStateEnum)this["State"]; }
			set { this["State"] = value; }
		}

		[PropertyOrder(20)]
		public string SubmissionID
		{
			get { return this["SubmissionID"].ToString(); }
			set { this["SubmissionID"] = value; }
		}

		public decimal? TotalSum
		{
			get { return GetNullable<decimal>(this["TotalSum"]); }
			set { this["TotalSum"] = value; }
		}

		[DbColumn(false)]
		public string UniqueID
		{
			get
			{
				if (!(GUID is Guid))
				{
					return string.Empty;
				}
				return ((Guid)GUID).ToString();
			}
		}

		[Filterable(false)]
		public string UserDescription
		{
			get { return this["UserDescription"].ToString(); }
			set { this["UserDescription"] = value; }
		}

		[DbColumn(false)]
		DateTime IBookOfSubmissionsRecord.PeriodFrom
		{
			get { return this.PeriodFrom ?? DateTime.FromOADate(0); }
			set
			{
				// Both DateTime default (year 1) and FromOADate(0) are stored as null; reading
				// back through the interface then returns FromOADate(0), so either input
				// round-trips to the same value.
				if (value == default || value == DateTime.FromOADate(0))
				{
					this.PeriodFrom = default;
				}
				else
				{
					this.PeriodFrom = value;
				}
			}
		}

		[DbColumn(false)]
		DateTime IBookOfSubmissionsRecord.PeriodTo
		{
			get { return this.PeriodTo ?? DateTime.FromOADate(0); }
			set
			{
				if (value == default || value == DateTime.FromOADate(0))
				{
					this.PeriodTo = default;
				}
				else
				{
					this.PeriodTo = value;
				}
			}
		}

		[DbColumn(false)]
		DateTime IBookOfSubmissionsRecord.SentDate
		{
			get { return this.SentDate ?? DateTime.FromOADate(0); }
		}

		[DbColumn(false)]
		decimal IBookOfSubmissionsRecord.TotalSum
		{
			get { return this.TotalSum ?? -1; }
			// Any negative value is stored as null: setting -5 stores null and reads back as -1,
			// while 0 is stored as 0.
			set { this.TotalSum = value < 0 ? null : (decimal?)value; }
		}

		public void SetServerResponse(DateTime sentDate, string submissionID, byte[] serverResponse, SubmissionStateEnum state)
		{
			// The sent date follows the same no-date rule as the period setters. The explicit
			// interface SentDate is read-only, so an interface value reaches the column through
			// this method.
			this.SentDate = sentDate == default || sentDate == DateTime.FromOADate(0) ? null : new DateTime?(sentDate);
			SubmissionID = submissionID;
			ServerResponse = serverResponse;
			State = state;
		}

		public override void Validate(ATransaction t)
		{
			// Each HasErrors check stops the steps that follow, so the HICCode lookup does not run
			// once base validation or HCPCode has recorded an error.
			base.Validate(t);
			ValidateHCPCode(t);
			if (HasErrors) { return; }
			ValidateHICCode(t);
			if (HasErrors) { return; }
		}

		internal void Fill(IBookOfSubmissionsRecord record)
		{
			// UniqueID must parse as a Guid or the constructor throws; the copy then keeps the
			// source's identity.
			this.SetGUID(new Guid(record.UniqueID));
			this.FDavkaContent = record.FDavkaContent;
			this.HCPCode = record.HCPCode;
			this.HICCode = record.HICCode;
			this.InvoiceNumber = record.InvoiceNumber;
			this.KDavkaContent = record.KDavkaContent;
			this.Protocol = record.Protocol;
			this.Request = record.Request;
			this.RequestType = record.RequestType;
			this.HCPPersonName = record.HCPPersonName;
			(this as IBookOfSubmissionsRecord).PeriodFrom = record.PeriodFrom;
			(this as IBookOfSubmissionsRecord).PeriodTo = record.PeriodTo;
			(this as IBookOfSubmissionsRecord).TotalSum = record.TotalSum;
			this.Creator = record.Creator;
			this.UserDescription = record.UserDescription;
			// SentDate, SubmissionID, ServerResponse and State are set together through the same
			// method callers use after sending.
			this.SetServerResponse(record.SentDate, record.SubmissionID, record.ServerResponse, record.State);
		}

		private void ValidateHCPCode(ATransaction t)
		{
			// The old message is cleared first, so a corrected code drops its stale error; an
			// empty code returns before the database lookup.
			this.SetPropertyError(nameof(HCPCode), null);

			if (string.IsNullOrEmpty(HCPCode))
			{
				this.SetPropertyError(nameof(HCPCode), (string)(ToApp)"HCPCode must be set.");
				return;
			}

			// The existence check runs inside the caller's transaction t.
			if (!ZdravotnickeZariadenieView.Exists(HCPCode, t))
			{
				this.SetPropertyError(nameof(HCPCode), Translator.Format("Unknown HCPCode '{0}'.", HCPCode));
			}
		}

		private void ValidateHICCode(ATransaction t)
		{
			// Same pattern as ValidateHCPCode: clear, require a value, then look it up in the
			// insurer view within t.
			this.SetPropertyError(nameof(HICCode), null);

			if (string.IsNullOrEmpty(HICCode))
			{
				this.SetPropertyError(nameof(HICCode), (string)(ToApp)"HICCode must be set.");
				return;
			}

			if (!ZdravotnaPoistovnaView.Exists(HICCode, t))
			{
				this.SetPropertyError(nameof(HICCode), Translator.Format("Unknown HICCode '{0}'.", HICCode));
			}
		}
	}
}
