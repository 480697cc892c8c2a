/*
 * Bit flags marking which mailbox request kinds are attached. Each value is a distinct power of
 * two, so kinds combine with OR, and None is no bits.
 */
using System;

namespace ECommunication.PortalZP
{
	[Flags]
	internal enum MailboxRequestAttachmentTypeEnum
	{
		None = 0x00,
		MailboxListRequest = 0x01,
		MessageListRequest = 0x02,
		MessageDownloadRequest = 0x04,
		MessageMarkAsReadRequest = 0x08,
		MessageDeleteRequest = 0x10
	}
}
