/*
 * Exposes rows of the BookOfSubmissions table as read-only record info. Each property reads its
 * column value through the base indexer, and Save and Delete throw NotSupportedException, so an
 * instance cannot be written back. The public dates and sum are nullable, while the explicit
 * IBookOfSubmissionsRecordInfo members give non-null values: DateTime.FromOADate(0) for a missing
 * date and -1 for a missing sum.
 */
using Zalnerix.Data;
using DbObjects;
using DbObjectsPg;
using ECommunication;
using ECommunication.BookOfSubmissions;
using System;
using System.ComponentModel;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
	/// <summary>
	/// A read-only view of the BookOfSubmissions records.
	/// </summary>
	[Serializable]
	[DbTable("BookOfSubmissions")]
	class BookOfSubmissionsInfoObj : GUIDDbObjectObj, IBookOfSubmissionsRecordInfo
	{
		[PropertyOrder(10)]
		[DbColumn("BookOfSubmissions.Created")]
		public DateTime Created
		{
			get
			{
				// When the stored value is not a DateTime (for instance an empty column), the
				// current time is stored in the object, so every later read returns that same
				// moment instead of a fresh Now.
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
		}

		[PropertyOrder(30)]
		[DbColumn("hcpcode")]
		public string HCPCode
		{
			get { return this["HCPCode"].ToString(); }
		}

		[PropertyOrder(60)]
		[DbColumn("UserName")]
		public string HCPPersonName
		{
			get { return this["HCPPersonName"].ToString(); }
		}

		[PropertyOrder(35)]
		[DbColumn("hiccode")]
		public string HICCode
		{
			get { return this["HICCode"].ToString(); }
		}

		[PropertyOrder(55)]
		public string InvoiceNumber
		{
			get { return this["InvoiceNumber"].ToString(); }
		}

		/// <summary>
		/// Not mapped to a column; code in the same assembly assigns it after the row is loaded.
		/// </summary>
		[DbColumn(false)]
		public IBookOfSubmissionMessages Messages { get; internal set; }

		public DateTime? PeriodFrom
		{
			get { return GetNullable<DateTime>(this["PeriodFrom"]); }
		}

		public DateTime? PeriodTo
		{
			get { return GetNullable<DateTime>(this["PeriodTo"]); }
		}

		[PropertyOrder(40)]
		[GridBrowsable(GridBrowsable.Always)]
		[DefaultValue(SubmissionTypeEnum.HealthCareBilling)]
		[Filterable(true)]
		public SubmissionTypeEnum RequestType
		{
			get { return (SubmissionTypeEnum)this["RequestType"]; }
		}

		[PropertyOrder(70)]
		public DateTime? SentDate
		{
			get { return GetNullable<DateTime>(this["SentDate"]); }
		}

		[PropertyOrder(80)]
		[DefaultValue(SubmissionStateEnum.ReadyToSend)]
		[Filterable(true)]
		[GridBrowsable(GridBrowsable.Always)]
		public SubmissionStateEnum State
		{
			get { return (SubmissionStateEnum)this["State"]; }
		}

		[PropertyOrder(20)]
		public string SubmissionID
		{
			get { return this["SubmissionID"].ToString(); }
		}

		public decimal? TotalSum
		{
			get { return GetNullable<decimal>(this["TotalSum"]); }
		}

		[DbColumn(false)]
		public string UniqueID
		{
			get
			{
				// An object without a Guid identity yields an empty string; otherwise the Guid's
				// default text form, lowercase hex digits with hyphens.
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
		}

		/// <summary>
		/// The book here keeps no attachments: none unless a loader sets them.
		/// </summary>
		[DbColumn(false)]
		public int AttachmentsCount { get; set; }

		[DbColumn(false)]
		DateTime IBookOfSubmissionsRecordInfo.PeriodFrom
		{
			// A null date becomes DateTime.FromOADate(0), which is 30 December 1899 at midnight,
			// because the interface property cannot be null.
			get { return this.PeriodFrom ?? DateTime.FromOADate(0); }
		}

		[DbColumn(false)]
		DateTime IBookOfSubmissionsRecordInfo.PeriodTo
		{
			get { return this.PeriodTo ?? DateTime.FromOADate(0); }
		}

		[DbColumn(false)]
		DateTime IBookOfSubmissionsRecordInfo.SentDate
		{
			get { return this.SentDate ?? DateTime.FromOADate(0); }
		}

		[DbColumn(false)]
		decimal IBookOfSubmissionsRecordInfo.TotalSum
		{
			// The interface sum is non-nullable, so -1 stands in for a missing total; a stored 0
			// is still returned as 0.
			get { return this.TotalSum ?? -1; }
		}

		public override void Delete(ATransaction t)
		{
			// The view is read-only, so deleting a row through it is refused.
			throw new NotSupportedException();
		}

		public override void Save(ATransaction t)
		{
			throw new NotSupportedException();
		}
	}
}
