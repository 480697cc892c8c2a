/*
 * Converts between book-of-submissions domain objects and their transport DTOs in both directions.
 * Incoming status, selector and sort DTOs become domain query objects, and outgoing record lists
 * become DTOs, with nested records and message lists converted by private helpers. Each
 * non-private entry point returns null for a null argument. A null nested collection is left
 * unassigned rather than turned into an empty array, except for message lists, which always come
 * back as an array. CreateListSortDescriptor is also called by MailboxesDtoBuilder2, so its null
 * handling affects mailbox listings too.
 */
using BoS = ECommunication.BookOfSubmissions;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using System;
using System.Linq;
using Sollaza.EDavkyPersistence.BookOfSubmissions;

namespace ECommunicationSQLitePersistor.eDavky
{
    internal class DtoBuilder2
    {
        /// <summary>
        /// Builds a domain sort descriptor from the DTO's property name and direction. A null DTO
        /// gives null, so a null entry in an Order array stays null at the same position in the
        /// converted array.
        /// </summary>
        public static BoS.ListSortDescriptor CreateListSortDescriptor(ListSortDescriptorDto o)
        {
            BoS.ListSortDescriptor ret = null;
            if (o != null)
            {
                ret = new ECommunication.BookOfSubmissions.ListSortDescriptor(o.PropertyName, o.SortDirection);
            }
            return ret;
        }

        /// <summary>
        /// Converts each item through CreateBookOfSubmissionsRecordInfoDto and keeps their order.
        /// When Items is null, the returned DTO's Items is never assigned.
        /// </summary>
        internal static ECommunication.eDavky.BookOfSubmissions.BosInfoListDto CreateBosInfoListDto(BoS.IBosInfoList bosInfoList)
        {
            BosInfoListDto ret = null;
            if (bosInfoList != null)
            {
                ret = new BosInfoListDto();
                if (bosInfoList.Items != null)
                {
                    ret.Items = bosInfoList.Items.Select(x => CreateBookOfSubmissionsRecordInfoDto(x)).ToArray();
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the domain status for a book-of-submissions query. Order is converted element by
        /// element and is left unassigned when absent. Filter is always assigned, and it is null
        /// when the DTO has no filter.
        /// </summary>
        internal static BoS.BosListStatus2 CreateBosListStatus(ECommunication.eDavky.BookOfSubmissions.BosListStatusDto status)
        {
            BoS.BosListStatus2 ret = null;
            if (status != null)
            {
                ret = new BoS.BosListStatus2();
                if (status.Order != null)
                {
                    ret.Order = status.Order.Select(o => CreateListSortDescriptor(o)).ToArray();
                }
                ret.Filter = CreateBookOfSubmissionsFilter(status.Filter);
            }
            return ret;
        }

        /// <summary>
        /// Translates a paging selector into its domain form. Direction is mapped by enum member
        /// name, not by number, so a name missing from RecordsetDirection makes Enum.Parse throw
        /// ArgumentException. Each reference value is converted according to its runtime type, and
        /// the array keeps its length and positions.
        /// </summary>
        internal static BoS.ListSelector CreateListSelector(ListSelectorDto selector)
        {
            BoS.ListSelector ret = null;
            if (selector != null)
            {
                ret = new BoS.ListSelector();
                ret.Direction = (BoS.RecordsetDirection)Enum.Parse(typeof(BoS.RecordsetDirection), selector.Direction.ToString());
                ret.ExtendToLength = selector.ExtendToLength;
                if (selector.ReferenceItemValues != null && ((object[])selector.ReferenceItemValues) != null)
                {
                    ret.ReferenceItemValues = new object[((object[])selector.ReferenceItemValues).Length];
                    for (int i = 0; i < ret.ReferenceItemValues.Length; i++)
                    {
                        var refVal = ((object[])selector.ReferenceItemValues)[i];
                        // State and type DTOs are unwrapped to the domain enum by numeric value.
                        // For example, a SubmissionStateEnumDto whose Value is 3 becomes the
                        // SubmissionStateEnum member with value 3.
                        if (refVal is SubmissionStateEnumDto)
                        {
                            ret.ReferenceItemValues[i] = (BoS.SubmissionStateEnum)((SubmissionStateEnumDto)refVal).Value;
                        }
                        else if (refVal is SubmissionTypeEnumDto)
                        {
                            ret.ReferenceItemValues[i] = (ECommunication.SubmissionTypeEnum)((SubmissionTypeEnumDto)refVal).Value;
                        }
                        else if (refVal is BookOfSubmissionMessagesDto)
                        {
                            ret.ReferenceItemValues[i] = CreateBookOfSubmissionMessages((BookOfSubmissionMessagesDto)refVal);
                        }
                        else 
                        {
                            // DateTime.FromOADate(0) is the OLE Automation base date. A reference
                            // value equal to it is stored as null. Any other value, whether a
                            // DateTime or not, is copied unchanged.
                            if (DateTime.FromOADate(0).Equals(refVal))
                            {
                                ret.ReferenceItemValues[i] = null;
                            }
                            else
                            {
                                ret.ReferenceItemValues[i] = ((object[])selector.ReferenceItemValues)[i];
                            }

                        }
                    }
                }
                ret.RequestedLength = selector.RequestedLength;
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds a domain message list by converting each MessageInfoDto in order. MessageInfos
        /// must not be null because it is enumerated directly.
        /// </summary>
        private static Sollaza.EDavkyPersistence.BookOfSubmissions.BookOfSubmissionMessages CreateBookOfSubmissionMessages(BookOfSubmissionMessagesDto bookOfSubmissionMessagesDto)
        {
            var ret = new Sollaza.EDavkyPersistence.BookOfSubmissions.BookOfSubmissionMessages();
            foreach (var msg in bookOfSubmissionMessagesDto.MessageInfos)
            {
                var me = CreateMessageInfo(msg);
                ret.Add(me);
            }
            return ret;
        }

        /// <summary>
        /// The resulting DTO's MessageInfos is never null. A null source gives an empty array;
        /// otherwise there is one entry per message in index order, and a null message becomes a
        /// null entry.
        /// </summary>
        private static BookOfSubmissionMessagesDto CreateBookOfSubmissionMessagesDto(BoS.IBookOfSubmissionMessages bookOfSubmissionMessages)
        {
            var dto = new BookOfSubmissionMessagesDto();
            if (bookOfSubmissionMessages != null)
            {
                dto = new BookOfSubmissionMessagesDto();
                dto.MessageInfos = new MessageInfoDto[bookOfSubmissionMessages.Count];
                for (int i = 0; i < bookOfSubmissionMessages.Count; i++)
                {
                    dto.MessageInfos[i] = CreateMessageInfoDto(bookOfSubmissionMessages[i]);
                }
            }
            else
            {
                dto.MessageInfos = new MessageInfoDto[0];
            }
            return dto;
        }

        /// <summary>
        /// Copies each criterion one to one and converts SubmissionType by numeric value to
        /// SubmissionTypeFilterEnum. A null DTO gives null, which CreateBosListStatus stores as the
        /// status filter.
        /// </summary>
        private static BoS.IBookOfSubmissionsFilter2 CreateBookOfSubmissionsFilter(BookOfSubmissionsFilterDto bookOfSubmissionsFilterDto)
        {
            if (bookOfSubmissionsFilterDto != null)
            {
                return new BoS.BookOfSubmissionsFilter()
                {
                    Creator = bookOfSubmissionsFilterDto.Creator,
                    HCPCode = bookOfSubmissionsFilterDto.HCPCode,
                    HCPPersonName = bookOfSubmissionsFilterDto.HCPPersonName,
                    HICCode = bookOfSubmissionsFilterDto.HICCode,
                    StateCancelledByUser = bookOfSubmissionsFilterDto.StateCancelledByUser,
                    StateDeleted = bookOfSubmissionsFilterDto.StateDeleted,
                    StateManuallyMarkedAsSent = bookOfSubmissionsFilterDto.StateManuallyMarkedAsSent,
                    StatePartiallySentOK = bookOfSubmissionsFilterDto.StatePartiallySentOK,
                    StateReadyToSend = bookOfSubmissionsFilterDto.StateReadyToSend,
                    StateSavedToDisk = bookOfSubmissionsFilterDto.StateSavedToDisk,
                    StateSendingFailed = bookOfSubmissionsFilterDto.StateSendingFailed,
                    StateSentOK = bookOfSubmissionsFilterDto.StateSentOK,
                    StateServerReturnedError = bookOfSubmissionsFilterDto.StateServerReturnedError,
                    SubmissionID = bookOfSubmissionsFilterDto.SubmissionID,
                    UniqueID = bookOfSubmissionsFilterDto.UniqueID,
                    Year = bookOfSubmissionsFilterDto.Year,
                    SubmissionType = (ECommunication.SubmissionTypeFilterEnum)bookOfSubmissionsFilterDto.SubmissionType
                };
            }
            return null;
        }

        /// <summary>
        /// Flattens one record for transport. info must not be null because its members are read
        /// directly. The enum-typed RequestType and State are sent as their integer values.
        /// </summary>
        private static BookOfSubmissionsRecordInfoDto CreateBookOfSubmissionsRecordInfoDto(BoS.IBookOfSubmissionsRecordInfo info)
        {
            var dto = new BookOfSubmissionsRecordInfoDto();
            dto.Created = info.Created;
            dto.Creator = info.Creator;
            dto.HCPCode = info.HCPCode;
            dto.HCPPersonName = info.HCPPersonName;
            dto.HICCode = info.HICCode;
            dto.InvoiceNumber = info.InvoiceNumber;
            dto.Messages = CreateBookOfSubmissionMessagesDto(info.Messages);
            dto.PeriodFrom = info.PeriodFrom;
            dto.PeriodTo = info.PeriodTo;
            dto.RequestType = (int)info.RequestType;
            dto.SentDate = info.SentDate;
            dto.State = (int)info.State;
            dto.SubmissionID = info.SubmissionID;
            dto.TotalSum = info.TotalSum;
            Guid parsedUid;
            // A UniqueID that parses as a GUID is normalised to 32 lowercase hex digits with no
            // hyphens or braces. For example, 12345678-9ABC-DEF0-1234-56789ABCDEF0 becomes
            // 123456789abcdef0123456789abcdef0. Any other string, including null, is passed
            // through unchanged.
            if (Guid.TryParse(info.UniqueID, out parsedUid))
            {
                dto.UniqueID = parsedUid.ToString("N");
            }
            else
            {
                dto.UniqueID = info.UniqueID;
            }

            dto.UserDescription = info.UserDescription;
            return dto;

        }

        /// <summary>
        /// Builds a domain message entry from the read flag, the message ID and the submission ID.
        /// The argument must not be null.
        /// </summary>
        private static MessageInfo CreateMessageInfo(MessageInfoDto messageInfoDto)
        {
            return new MessageInfo()
            {
                IsRead = messageInfoDto.IsRead,
                MessageID = messageInfoDto.MessageID,
                SubmissionID = messageInfoDto.SubmissionID,
            };
        }

        /// <summary>
        /// Maps only the read flag and the message ID. A null message yields a null DTO, which
        /// keeps positions aligned in the caller's array.
        /// </summary>
        private static MessageInfoDto CreateMessageInfoDto(BoS.IMessageInfo messageInfo)
        {
            MessageInfoDto dto = null;
            if (messageInfo != null)
            {
                dto = new MessageInfoDto();
                dto.IsRead = messageInfo.IsRead;
                dto.MessageID = messageInfo.MessageID;
            }
            return dto;
        }
    }
}
