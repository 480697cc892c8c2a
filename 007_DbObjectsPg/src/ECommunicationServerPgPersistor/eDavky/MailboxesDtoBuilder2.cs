/*
 * Converts incoming mailbox DTOs into domain filters and listing statuses, and converts domain
 * mailbox, message and message-info records back into DTOs. CreateBosListStatus reuses
 * DtoBuilder2.CreateListSortDescriptor for the sort order and CreateIMailboxMessageFilter for the
 * filter. CreateMailboxMessageFilter builds the same filter fields separately, through
 * CreateMailboxFilter. The array converters return null for a null array and keep element order
 * and length. Every record converter reads its source's members directly, so the elements passed
 * in must not be null.
 */
using ECommunication.BookOfSubmissions;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunication.Mailboxes;
using System.Linq;
using ECommunication.eDavky.Mailboxes;
using BoS = ECommunication.BookOfSubmissions;
using ECommunicationSQLitePersistor.eDavky;

namespace ECommunicationServerPgPersistor.eDavky
{
    internal class MailboxesDtoBuilder2
    {
        /// <summary>
        /// Copies each mailbox record's description, HIC code, mailbox ID, name and unique ID. A
        /// null array gives null, and each element must be non-null because the lambda reads it
        /// directly.
        /// </summary>
        public static MailboxRecordDto[] CreateMailboxRecordDtos(IMailboxRecord[] resultList)
        {
            return (resultList != null) ? resultList.Select(r => new MailboxRecordDto() { Description = r.Description, HICCode = r.HICCode, MailboxID = r.MailboxID, Name = r.Name,  UniqueID = r.UniqueID }).ToArray() : null;
        }

        /// <summary>
        /// Converts both the main Items and the AdditionalItems with
        /// CreateMailboxMessageInfoRecordDto. A null list on the source becomes an explicit null on
        /// the DTO, and a null source gives null.
        /// </summary>
        internal static MnInfoListDto CreateBosInfoListDto(IMmInfoList resultList)
        {
            if (resultList != null)
            {
                var dto = new MnInfoListDto();
                if (resultList.AdditionalItems != null)
                {
                    dto.AdditionalItems = resultList.AdditionalItems.Select(i => CreateMailboxMessageInfoRecordDto(i)).ToArray();
                }
                else
                {
                    dto.AdditionalItems = null;
                }
                if (resultList.Items != null)
                {
                    dto.Items = resultList.Items.Select(i => CreateMailboxMessageInfoRecordDto(i)).ToArray();
                }
                else
                {
                    dto.Items = null;
                }
                return dto;
            }
            return null;
        }

        /// <summary>
        /// Builds the domain listing status. Filter goes through CreateIMailboxMessageFilter and is
        /// null when the DTO has none. Order is left unassigned when absent; otherwise it holds one
        /// sort descriptor per entry, and null entries stay null.
        /// </summary>
        internal static MmListStatus CreateBosListStatus(MnListStatusDto statusDto)
        {   
            MmListStatus status = null;
            if (statusDto != null)
            {
                status = new MmListStatus();
                status.Filter = CreateIMailboxMessageFilter(statusDto.Filter);
                if (statusDto.Order != null)
                {
                    status.Order = statusDto.Order.Select(o => DtoBuilder2.CreateListSortDescriptor(o)).ToArray();
                }
            }
            return status;
        }

        /// <summary>
        /// Copies the three mailbox criteria. A null DTO gives null, which lets
        /// CreateMailboxMessageFilter keep a null entry at its original index.
        /// </summary>
        internal static IMailboxFilter CreateMailboxFilter(MailboxFilterDto filterDto)
        {
            if (filterDto != null)
            {
                return new MailboxFilterObj()
                {
                    HICCode = filterDto.HICCode,
                    IncludeEmptyMailboxes = filterDto.IncludeEmptyMailboxes,
                    MailboxID = filterDto.MailboxID
                };
            }
            return null;
        }

        internal static IMailboxMessageFilter CreateMailboxMessageFilter(MailboxMessageFilterDto filterDto)
        {
            if (filterDto != null)
            {
                // Enum-typed criteria are converted by their underlying numeric value. The
                // incoming numbers must therefore line up with the members of
                // AttachmentFilteringEnum, NewFilteringEnum and ReadFilteringEnum.
                var filter = new MailboxMessageFilterObj()
                {
                    Attachments = (AttachmentFilteringEnum)filterDto.Attachments,
                    IncludeDeleted = filterDto.IncludeDeleted,
                    MessageID = filterDto.MessageID,
                    New = (NewFilteringEnum)filterDto.New,
                    Read = (ReadFilteringEnum)filterDto.Read,
                    SubmissionID = filterDto.SubmissionID,
                    UniqueID = filterDto.UniqueID,
                    Year = filterDto.Year
                };
                // When the DTO has no mailbox filters, the property keeps whatever the new object
                // started with. Otherwise each entry is converted into the same index, and a null
                // entry stays null.
                if (filterDto.MailboxFilters != null)
                {
                    filter.MailboxFilters = new IMailboxFilter[filterDto.MailboxFilters.Length];
                    for (int i = 0; i < filterDto.MailboxFilters.Length; i++)
                    {
                        var f = CreateMailboxFilter(filterDto.MailboxFilters[i]);
                        filter.MailboxFilters[i] = f;
                    }

                }
                return filter;
            }
            return null;
        }

        /// <summary>
        /// Each concrete persistence record is read through IMailboxMessageInfoRecord, so the
        /// values copied are the ones that interface exposes. The fields copied are the same
        /// fifteen as in CreateMailboxMessageInfoRecordDto.
        /// </summary>
        internal static MailboxMessageInfoRecordDto[] CreateMailboxMessageInfoRecordDtos(Sollaza.EDavkyPersistence.Mailboxes.MailboxMessageRecordInfoObj[] items)
        {
            return (items != null) ? items.Select(item =>
            {
                IMailboxMessageInfoRecord it = item;
                return new MailboxMessageInfoRecordDto()
                {
                    Created = it.Created,
                    Creator = it.Creator,
                    Delivered = it.Delivered,
                    HasAttachments = it.HasAttachments,
                    HICCode = it.HICCode,
                    IsDeleted = it.IsDeleted,
                    IsNew = it.IsNew,
                    IsRead = it.IsRead,
                    MailboxID = it.MailboxID,
                    MailboxName = it.MailboxName,
                    MessageID = it.MessageID,
                    Notice = it.Notice,
                    SubmissionID = it.SubmissionID,
                    Text = it.Text,
                    UniqueID = it.UniqueID
                };
            }).ToArray() : null;
        }

        /// <summary>
        /// Uses the same field mapping as the info records, plus RawBytes. The result array has the
        /// input's length and order, and a null array gives null.
        /// </summary>
        internal static MailboxMessageRecordDto[] CreateMailboxMessageRecordDtos(IMailboxMessageRecord[] resultList)
        {
            if (resultList != null)
            {
                var ret = new MailboxMessageRecordDto[resultList.Length];
                for (int i = 0; i < resultList.Length; i++)
                {
                    var it = resultList[i];
                    ret[i] = new MailboxMessageRecordDto()
                    {
                        Created = it.Created,
                        Creator = it.Creator,
                        Delivered = it.Delivered,
                        HasAttachments = it.HasAttachments,
                        HICCode = it.HICCode,
                        IsDeleted = it.IsDeleted,
                        IsNew = it.IsNew,
                        IsRead = it.IsRead,
                        MailboxID = it.MailboxID,
                        MailboxName = it.MailboxName,
                        MessageID = it.MessageID,
                        Notice = it.Notice,
                        RawBytes = it.RawBytes,
                        SubmissionID = it.SubmissionID,
                        Text = it.Text,
                        UniqueID = it.UniqueID
                    };
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Called by CreateBosListStatus. It builds mailbox filters inline instead of through
        /// CreateMailboxFilter, so every entry in MailboxFilters must be non-null. A missing list
        /// is set to null explicitly.
        /// </summary>
        private static IMailboxMessageFilter CreateIMailboxMessageFilter(MailboxMessageFilterDto mailboxMessageFilterDto)
        {
            if (mailboxMessageFilterDto != null)
            {
                var ret = new MailboxMessageFilterObj();
                ret.Attachments = (AttachmentFilteringEnum)mailboxMessageFilterDto.Attachments;
                ret.IncludeDeleted = mailboxMessageFilterDto.IncludeDeleted;
                if (mailboxMessageFilterDto.MailboxFilters != null)
                {
                    ret.MailboxFilters = mailboxMessageFilterDto.MailboxFilters.Select(f => new MailboxFilterObj()
                    {
                        HICCode = f.HICCode,
                        IncludeEmptyMailboxes = f.IncludeEmptyMailboxes,
                        MailboxID = f.MailboxID
                    }).ToArray();
                }
                else
                {
                    ret.MailboxFilters = null;
                }
                ret.MessageID = mailboxMessageFilterDto.MessageID;
                ret.New = (NewFilteringEnum)mailboxMessageFilterDto.New;
                ret.Read = (ReadFilteringEnum)mailboxMessageFilterDto.Read;
                ret.SubmissionID = mailboxMessageFilterDto.SubmissionID;
                ret.UniqueID = mailboxMessageFilterDto.UniqueID;
                ret.Year = mailboxMessageFilterDto.Year;
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Copies the fifteen fields shared by message-info records. rec must not be null because
        /// its members are read directly.
        /// </summary>
        private static MailboxMessageInfoRecordDto CreateMailboxMessageInfoRecordDto(IMailboxMessageInfoRecord rec)
        {
            var ret = new MailboxMessageInfoRecordDto()
            {
                Created = rec.Created,
                Creator = rec.Creator,
                Delivered = rec.Delivered,
                HasAttachments = rec.HasAttachments,
                HICCode = rec.HICCode,
                IsDeleted = rec.IsDeleted,
                IsNew = rec.IsNew,
                IsRead = rec.IsRead,
                MailboxID = rec.MailboxID,
                MailboxName = rec.MailboxName,
                MessageID = rec.MessageID,
                Notice = rec.Notice,
                SubmissionID = rec.SubmissionID,
                Text = rec.Text,
                UniqueID = rec.UniqueID
            };
            return ret;
        }
    }
}
