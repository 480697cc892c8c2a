/*
 * Bridges two models. Adaptor classes wrap eDavky DTOs behind the ECommunication interfaces, and
 * the builder classes turn interface-side filters, sort orders and list selectors back into DTOs.
 * Adaptors keep a reference to their DTO instead of copying it, so getters read current DTO values
 * and setters write straight into the DTO. Nested collections are wrapped anew on every property
 * access, and the resulting wrappers are never cached. CreateListSelectorDto closes the loop: when
 * it meets a BookOfSubmissionMessagesAdaptor among reference values, it reads that adaptor's DTO
 * back out instead of building a new one.
 */
using System;
using System.Linq;

namespace ECommunicationSQLitePersistor.eDavky
{
	/// <summary>
	/// Read-through view of a mailbox message info DTO. Only the three status flags are writable,
	/// and writing them changes the wrapped DTO.
	/// </summary>
	class MailboxMessageInfoRecordAdaptor:ECommunication.Mailboxes.IMailboxMessageInfoRecord
	{
		ECommunication.eDavky.Mailboxes.MailboxMessageInfoRecordDto inner;
		public MailboxMessageInfoRecordAdaptor(ECommunication.eDavky.Mailboxes.MailboxMessageInfoRecordDto inner)
		{
			this.inner = inner;
		}
		public DateTime Created
		{
			get{ return inner.Created;}
		}
		
		public string Creator
		{
			get{ return inner.Creator;}
		}
		
		public DateTime Delivered
		{
			get{ return inner.Delivered;}
		}
		
		public bool HasAttachments
		{
			get{ return inner.HasAttachments;}
		}
		
		public string HICCode
		{
			get{ return inner.HICCode;}
		}
		
		public bool IsDeleted
		{
			get 
			{
				return inner.IsDeleted;
			}
			set 
			{
				inner.IsDeleted = value;
			}
		}
		
		public bool IsNew
		{
			get 
			{
				return inner.IsNew;
			}
			set 
			{
				inner.IsNew = value;
			}
		}
		
		public bool IsRead
		{
			get 
			{
				return inner.IsRead;
			}
			set 
			{
				inner.IsRead = value;
			}
		}
		
		public string MailboxID
		{
			get{ return inner.MailboxID;}
		}
		
		public string MailboxName
		{
			get{ return inner.MailboxName;}
		}
		
		public string MessageID
		{
			get{ return inner.MessageID;}
		}
		
		public string Notice
		{
			get{ return inner.Notice;}
		}
		
		public string SubmissionID
		{
			get{ return inner.SubmissionID;}
		}
		
		public string Text
		{
			get{ return inner.Text;}
		}
		
		/// <summary>
		/// Normalizes GUID text to the "N" form: 32 lowercase hex digits, no hyphens or braces. For
		/// example "6F9619FF-8B86-D011-B42D-00C04FC964FF" becomes
		/// "6f9619ff8b86d011b42d00c04fc964ff". Text that does not parse, including null, is
		/// returned unchanged.
		/// </summary>
		public string UniqueID
		{
			get
			{
				Guid uid;
				string result;
				if(Guid.TryParse(inner.UniqueID, out uid))
				{
			 		result = uid.ToString("N");
				}
				else
				{
			 		result = inner.UniqueID;
				}
				return result;
			}
		}
	}

	/// <summary>
	/// Messages is public so CreateListSelectorDto can recover the original DTO from an adaptor
	/// instead of rebuilding it.
	/// </summary>
	class BookOfSubmissionMessagesAdaptor:ECommunication.BookOfSubmissions.IBookOfSubmissionMessages
	{
		public readonly ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionMessagesDto Messages;

		public BookOfSubmissionMessagesAdaptor(ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionMessagesDto inner)
		{
			if (inner == null)
				throw new ArgumentNullException("inner");

			Messages = inner;
		}

		public int Count
		{
			get
			{
				return Messages.Count;
			}
		}

		/// <summary>
		/// Each call builds a new MessageInfoAdaptor; a null entry stays null. Bounds come from the
		/// MessageInfos array, not from Count.
		/// </summary>
		public ECommunication.BookOfSubmissions.IMessageInfo this[int index]
		{
			get
			{
				return Messages.MessageInfos[index] == null
				? null
				:new MessageInfoAdaptor(Messages.MessageInfos[index]) as  ECommunication.BookOfSubmissions.IMessageInfo ;
			}
		}
	}

	/// <summary>
	/// Read-only view of a submission record DTO. AttachmentsCount does not read the DTO, and
	/// nothing in this class assigns it, so it stays 0.
	/// </summary>
	class BookOfSubmissionsRecordInfoAdaptor:ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo
	{
		private ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionsRecordInfoDto inner;
		public BookOfSubmissionsRecordInfoAdaptor(ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionsRecordInfoDto inner)
		{
			this.inner = inner;
		}
		public int AttachmentsCount
		{
			get;
			private set;
		}

		public DateTime Created
		{
			get{ return inner.Created;}
		}
		
		public string Creator
		{
			get{ return inner.Creator;}
		}
		
		public string HCPCode
		{
			get{ return inner.HCPCode;}
		}
		
		public string HCPPersonName
		{
			get{ return inner.HCPPersonName;}
		}
		
		public string HICCode
		{
			get{ return inner.HICCode;}
		}
		
		public string InvoiceNumber
		{
			get{ return inner.InvoiceNumber;}
		}
		
		/// <summary>
		/// Each access wraps the DTO's messages anew; the result is null when the DTO has none.
		/// </summary>
		public ECommunication.BookOfSubmissions.IBookOfSubmissionMessages Messages
		{
			get
			{
				return inner.Messages != null 
				? new BookOfSubmissionMessagesAdaptor(inner.Messages) as ECommunication.BookOfSubmissions.IBookOfSubmissionMessages
				: null;
			}
		}
		
		public DateTime PeriodFrom
		{
			get{ return inner.PeriodFrom;}
		}
		
		public DateTime PeriodTo
		{
			get{ return inner.PeriodTo;}
		}
		
		/// <summary>
		/// Numeric cast, so both sides must share numbering. A value with no named member passes
		/// through without error; the same holds for State.
		/// </summary>
		public ECommunication.SubmissionTypeEnum RequestType
		{
			get{ return (ECommunication.SubmissionTypeEnum)inner.RequestType;}
		}
		
		public DateTime SentDate
		{
			get{ return inner.SentDate;}
		}
		
		public ECommunication.BookOfSubmissions.SubmissionStateEnum State
		{
			get{ return (ECommunication.BookOfSubmissions.SubmissionStateEnum) inner.State;}
		}
		
		public string SubmissionID
		{
			get{ return inner.SubmissionID;}
		}
		
		public decimal TotalSum
		{
			get{ return inner.TotalSum;}
		}
		
		public string UniqueID
		{
			get{ return inner.UniqueID;}
		}
		
		public string UserDescription
		{
			get{ return inner.UserDescription;}
		}
	}

	/// <summary>
	/// Null arrays in the DTO come back as empty arrays. Each access builds a fresh array of fresh
	/// record wrappers, so changes to the returned array are not kept.
	/// </summary>
	class BosInfoListAdaptor : ECommunication.BookOfSubmissions.IBosInfoList
	{
		ECommunication.eDavky.BookOfSubmissions.BosInfoListDto inner;
		public BosInfoListAdaptor(ECommunication.eDavky.BookOfSubmissions.BosInfoListDto inner)
		{
			this.inner = inner;
		}
		public ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] AdditionalItems
		{
			get
			{
				return inner.AdditionalItems != null 
				? inner.AdditionalItems.Select(it=> new BookOfSubmissionsRecordInfoAdaptor(it)).ToArray()
				: new ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[0];
			}
		}
		
		public ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] Items
		{
			get
			{
				return inner.Items != null 
				? inner.Items.Select(it=> new BookOfSubmissionsRecordInfoAdaptor(it)).ToArray()
				: new ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[0];
			}
		}
	}


	/// <summary>
	/// Converts interface-side book-of-submissions query objects into the DTOs of the eDavky side.
	/// </summary>
	public class DtoBuilder
	{
		/// <summary>
		/// Copies the filter field by field, with SubmissionType sent as its integer value. status
		/// is dereferenced directly, so callers must not pass null.
		/// </summary>
		public static ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionsFilterDto CreateBookOfSubmissionsFilterDto(ECommunication.BookOfSubmissions.IBookOfSubmissionsFilter2 status)
		{
			return new ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionsFilterDto
			{
				Creator = status.Creator,
				HCPCode = status.HCPCode,
				HCPPersonName = status.HCPPersonName,
				HICCode = status.HICCode,
				StateCancelledByUser = status.StateCancelledByUser,
				StateDeleted = status.StateDeleted,
				StateManuallyMarkedAsSent = status.StateManuallyMarkedAsSent,
				StatePartiallySentOK = status.StatePartiallySentOK,
				StateReadyToSend = status.StateReadyToSend,
				StateSavedToDisk = status.StateSavedToDisk,
				StateSendingFailed = status.StateSendingFailed,
				StateSentOK = status.StateSentOK,
				StateServerReturnedError = status.StateServerReturnedError,
				SubmissionID = status.SubmissionID,
				UniqueID = status.UniqueID,
				Year = status.Year,
				SubmissionType = (int)status.SubmissionType
			};
		}

		/// <summary>
		/// Null status gives null. A null Filter or Order stays null, and each sort item is
		/// converted in order.
		/// </summary>
		public static ECommunication.eDavky.BookOfSubmissions.BosListStatusDto CreateBosListStatusDto(ECommunication.BookOfSubmissions.BosListStatus2 status)
		{
			return status == null 
			? null
			: new ECommunication.eDavky.BookOfSubmissions.BosListStatusDto {
				Filter = status.Filter == null ? null : CreateBookOfSubmissionsFilterDto(status.Filter),
				Order = status.Order == null ? null : status.Order.Select(oderItem => CreateListSortDescriptorDto(oderItem)).ToArray()
			};
		}

		/// <summary>
		/// Direction is mapped by member name through Enum.Parse, not by number, so both enums need
		/// matching names or Enum.Parse throws. ReferenceItemValues goes through a lambda that is
		/// invoked immediately. State and type enums become DTO wrappers holding their integer
		/// value. A messages adaptor yields its own DTO, and BookOfSubmissionMessages is converted
		/// field by field. Any other value is copied as is.
		/// </summary>
		public static ECommunication.eDavky.ListSelectorDto CreateListSelectorDto(ECommunication.BookOfSubmissions.ListSelector selector)
		{
			return selector == null 
			? null
			: new ECommunication.eDavky.ListSelectorDto {
				Direction = (ECommunication.eDavky.RecordsetDirection)Enum.Parse(typeof(ECommunication.eDavky.RecordsetDirection),selector.Direction.ToString()),
				ExtendToLength = selector.ExtendToLength,
				ReferenceItemValues = selector.ReferenceItemValues == null ? null : new Func<object[]>(() => {
					var result = new object[selector.ReferenceItemValues.Length];
					for (int i = 0; i < result.Length; i++)
					{
						var item = selector.ReferenceItemValues[i];
						// Works on boxed values: (int)item unboxes the enum to its integer value.
						if(item is ECommunication.BookOfSubmissions.SubmissionStateEnum)
						{
							result[i] = new ECommunication.eDavky.SubmissionStateEnumDto { Value = (int)item };
						}
						else if(item is ECommunication.SubmissionTypeEnum)
						{
							result[i] = new ECommunication.eDavky.SubmissionTypeEnumDto { Value = (int)item };
						}
						else if(item is BookOfSubmissionMessagesAdaptor)
						{
							result[i] = (item as BookOfSubmissionMessagesAdaptor).Messages;
						}
						else if(item is BookOfSubmissionMessages)
						{
							ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionMessagesDto messages = CreateBookOfSubmissionMessagesDto((BookOfSubmissionMessages)item);
							result[i] = messages;
						}
						else
						{
							result[i] = item;
						}
					}
					return result;
				})(),
				RequestedLength = selector.RequestedLength
			};
		}
		public static ECommunication.eDavky.ListSortDescriptorDto CreateListSortDescriptorDto(ECommunication.BookOfSubmissions.ListSortDescriptor listSortDescriptor)
		{
			return new ECommunication.eDavky.ListSortDescriptorDto {
				PropertyName = listSortDescriptor.PropertyName,
				SortDirection = listSortDescriptor.SortDirection				
			};
		}

		/// <summary>
		/// Sizes MessageInfos to Count and copies only IsRead, MessageID and SubmissionID for each
		/// message.
		/// </summary>
		static ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionMessagesDto CreateBookOfSubmissionMessagesDto(BookOfSubmissionMessages bookOfSubmissionMessages)
		{
			var result = new ECommunication.eDavky.BookOfSubmissions.BookOfSubmissionMessagesDto();
				result.MessageInfos = new ECommunication.eDavky.BookOfSubmissions.MessageInfoDto[bookOfSubmissionMessages.Count];
				for (int i = 0; i < bookOfSubmissionMessages.Count; i++)
				{
					var mi = bookOfSubmissionMessages[i];
					result.MessageInfos[i] = new ECommunication.eDavky.BookOfSubmissions.MessageInfoDto() {
						IsRead = mi.IsRead, 
						MessageID = mi.MessageID, 
						SubmissionID = mi.SubmissionID
					};
				}
			return result;
		}
	}
	
	class DtoBuilderMailboxes
	{
		static bool IncludeDeleted = false;
		/// <summary>
		/// Despite its name, this builds a mailbox message filter DTO. The Attachments, New and
		/// Read selections are stored as their integer values. Null MailboxFilters stays null;
		/// otherwise each filter goes through CreateMailboxFilterDto. CreateMnListStatusDto uses
		/// this method.
		/// </summary>
		public static ECommunication.eDavky.Mailboxes.MailboxMessageFilterDto CreateBookOfSubmissionsMessagesFilterDto(ECommunication.Mailboxes.IMailboxMessageFilter status)
		{
			var filterDto = new ECommunication.eDavky.Mailboxes.MailboxMessageFilterDto();
				filterDto.Attachments = (int)status.Attachments;
				filterDto.IncludeDeleted = status.IncludeDeleted;
				filterDto.MailboxFilters = status.MailboxFilters == null 
				? null 
				: status.MailboxFilters.Select(f => CreateMailboxFilterDto(f)).ToArray();
				filterDto.MessageID = status.MessageID;
				filterDto.New = (int)status.New;
				filterDto.Read = (int)status.Read;
				filterDto.SubmissionID = status.SubmissionID;
				filterDto.UniqueID = status.UniqueID;
				filterDto.Year = status.Year;
			return filterDto;
		}

		public static ECommunication.eDavky.Mailboxes.MailboxFilterDto CreateMailboxFilterDto(ECommunication.Mailboxes.IMailboxFilter f)
		{
			return new ECommunication.eDavky.Mailboxes.MailboxFilterDto
			{
				HICCode = f.HICCode,
				IncludeEmptyMailboxes = f.IncludeEmptyMailboxes,
				MailboxID = f.MailboxID
			};
		}

		/// <summary>
		/// Produces the same DTO as CreateBookOfSubmissionsMessagesFilterDto, but copies the
		/// mailbox filters in an explicit loop. Null MailboxFilters stays null.
		/// </summary>
		public static ECommunication.eDavky.Mailboxes.MailboxMessageFilterDto CreateMailboxMessageFilterDto(ECommunication.Mailboxes.IMailboxMessageFilter f)
		{
			ECommunication.eDavky.Mailboxes.MailboxFilterDto[] mailboxFilters = null;
			if(f.MailboxFilters != null)
			{
				mailboxFilters = new ECommunication.eDavky.Mailboxes.MailboxFilterDto[f.MailboxFilters.Length];
				for (int i = 0; i < f.MailboxFilters.Length; i++)
				{
					var mf = f.MailboxFilters[i];
					mailboxFilters[i] = new ECommunication.eDavky.Mailboxes.MailboxFilterDto
					{
						HICCode = mf.HICCode,
						IncludeEmptyMailboxes = mf.IncludeEmptyMailboxes,
						MailboxID = mf.MailboxID
					};
				}
			}
			return new ECommunication.eDavky.Mailboxes.MailboxMessageFilterDto
			{
				Attachments = (int)f.Attachments,
				IncludeDeleted = f.IncludeDeleted,
				MailboxFilters = mailboxFilters,
				MessageID = f.MessageID,
				New = (int)f.New,
				Read = (int)f.Read,
				SubmissionID = f.SubmissionID,
				UniqueID = f.UniqueID,
				Year = f.Year
			};
		}

		/// <summary>
		/// Null status gives null. Sort items reuse DtoBuilder.CreateListSortDescriptorDto, so
		/// mailbox lists and submission lists share one sort format.
		/// </summary>
		public static ECommunication.eDavky.Mailboxes.MnListStatusDto CreateMnListStatusDto(ECommunication.Mailboxes.MmListStatus status)
		{
			return status == null 
			? null
			: new ECommunication.eDavky.Mailboxes.MnListStatusDto {
				Filter = status.Filter == null ? null : CreateBookOfSubmissionsMessagesFilterDto(status.Filter),
				Order = status.Order == null ? null : status.Order.Select(oderItem => DtoBuilder.CreateListSortDescriptorDto(oderItem)).ToArray()
			};
		}


	}
	
	class IBosListStatus
	{
	}
	
	/// <summary>
	/// Read-write pass-through to a mailbox message DTO. Created, MailboxName and UniqueID are
	/// read-only, and UniqueID is returned raw, without the GUID normalization the info adaptor
	/// applies.
	/// </summary>
	class MailboxMessageRecordAdaptor : ECommunication.Mailboxes.IMailboxMessageRecord
	{
		ECommunication.eDavky.Mailboxes.MailboxMessageRecordDto inner;
		public MailboxMessageRecordAdaptor(ECommunication.eDavky.Mailboxes.MailboxMessageRecordDto inner)
		{
			this.inner = inner;
		}
		public DateTime Created
		{
			get{ return inner.Created;}
		}
		
		public string Creator
		{
			get 
			{
				return inner.Creator;
			}
			set 
			{
				inner.Creator = value;
			}
		}
		
		public DateTime Delivered
		{
			get 
			{
				return inner.Delivered;
			}
			set 
			{
				inner.Delivered = value;
			}
		}
		
		public bool HasAttachments
		{
			get 
			{
				return inner.HasAttachments;
			}
			set 
			{
				inner.HasAttachments = value;
			}
		}
		
		public string HICCode
		{
			get 
			{
				return inner.HICCode;
			}
			set 
			{
				inner.HICCode = value;
			}
		}
		
		public bool IsDeleted
		{
			get 
			{
				return inner.IsDeleted;
			}
			set 
			{
				inner.IsDeleted = value;
			}
		}
		
		public bool IsNew
		{
			get 
			{
				return inner.IsNew;
			}
			set 
			{
				inner.IsNew = value;
			}
		}
		
		public bool IsRead
		{
			get 
			{
				return inner.IsRead;
			}
			set 
			{
				inner.IsRead = value;
			}
		}
		
		public string MailboxID
		{
			get 
			{
				return inner.MailboxID;
			}
			set 
			{
				inner.MailboxID = value;
			}
		}
		
		public string MailboxName
		{
			get{ return inner.MailboxName;}
		}
		
		public string MessageID
		{
			get 
			{
				return inner.MessageID;
			}
			set 
			{
				inner.MessageID = value;
			}
		}
		
		public string Notice
		{
			get 
			{
				return inner.Notice;
			}
			set 
			{
				inner.Notice = value;
			}
		}
		
		/// <summary>
		/// Returns and stores the array reference itself, so changing its bytes changes the DTO's
		/// content.
		/// </summary>
		public byte[] RawBytes
		{
			get 
			{
				return inner.RawBytes;
			}
			set 
			{
				inner.RawBytes = value;
			}
		}
		
		public string SubmissionID
		{
			get 
			{
				return inner.SubmissionID;
			}
			set 
			{
				inner.SubmissionID = value;
			}
		}
		
		public string Text
		{
			get 
			{
				return inner.Text;
			}
			set 
			{
				inner.Text = value;
			}
		}
		
		public string UniqueID
		{
			get{ return inner.UniqueID;}
		}
		
		/// <summary>
		/// Copies ID, name and HICCode from the mailbox into the DTO; this is the only way
		/// MailboxName gets set through the adaptor. A null mailbox leaves the record unchanged.
		/// </summary>
		public void SetMailbox(ECommunication.Mailboxes.IMailboxRecord mailbox)
		{
			if(mailbox != null)
			{
				inner.MailboxID = mailbox.MailboxID;
				inner.MailboxName = mailbox.Name;
				inner.HICCode = mailbox.HICCode;
			}
		}
	}
	
	
	/// <summary>
	/// Pass-through view of a mailbox DTO; every property except UniqueID is writable.
	/// </summary>
	class MailboxRecordAdaptor : ECommunication.Mailboxes.IMailboxRecord
	{
		ECommunication.eDavky.Mailboxes.MailboxRecordDto dto;
		public MailboxRecordAdaptor(ECommunication.eDavky.Mailboxes.MailboxRecordDto dto)
		{
			this.dto = dto;
		}
		public string Description
		{
			get 
			{
				return dto.Description;
			}
			set 
			{
				dto.Description = value;
			}
		}
		
		public string HICCode
		{
			get 
			{
				return dto.HICCode;
			}
			set 
			{
				dto.HICCode = value;
			}
		}
		
		public string MailboxID
		{
			get 
			{
				return dto.MailboxID;
			}
			set 
			{
				dto.MailboxID = value;
			}
		}
		
		public string Name
		{
			get 
			{
				return dto.Name;
			}
			set 
			{
				dto.Name = value;
			}
		}
		
		/// <summary>
		/// Uses the same GUID-to-"N" normalization as MailboxMessageInfoRecordAdaptor.UniqueID, so
		/// the two types give matching IDs for the same GUID.
		/// </summary>
		public string UniqueID
		{
			get
			{
				Guid uid;
				string result;
				if(Guid.TryParse(dto.UniqueID, out uid))
				{
			 		result = uid.ToString("N");
				}
				else
				{
			 		result = dto.UniqueID;
				}
				return result;
			}
		}
	}


	/// <summary>
	/// Read-only view of a message info DTO that exposes only IsRead and MessageID.
	/// </summary>
	class MessageInfoAdaptor : ECommunication.BookOfSubmissions.IMessageInfo
	{
		ECommunication.eDavky.BookOfSubmissions.MessageInfoDto inner;
		public MessageInfoAdaptor(ECommunication.eDavky.BookOfSubmissions.MessageInfoDto inner)
		{
			this.inner = inner;
		}
		
		public bool IsRead
		{
			get{ return inner.IsRead;}
		}
		
		public string MessageID
		{
			get{ return inner.MessageID;}
		}
	}
}
