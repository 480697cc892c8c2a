/*
 * Holds a bindable list of mailbox tasks that by default rejects a second task with the same HIC
 * code, checked on both insert and replace, and adds lookup helpers plus an indexer by HIC code.
 * It also implements IComponent, so a designer container can site it, and disposing it raises
 * Disposed.
 */
using VALVIVEX.Tools;
using ECommunication.Mailboxes;
using ECommunication.PortalZP;
using ECommunication.PortalZP.Mailboxes;
using ECommunication.PortalZP.Mailboxes.XML;
using ECommunication.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace ECommunication.UI.PortalZP.Mailboxes
{
	/// <summary>
	/// Collection of <see cref="MailboxTask"/> instances.
	/// </summary>
	internal class MailboxTaskCollection : BindingList<MailboxTask>, IComponent, IDisposable
	{
		/// <summary>
		/// Defaults to false, so HIC codes must be unique; setting it back to false does not
		/// recheck items already added.
		/// </summary>
		public bool AllowMultipleTasksForHic { get; set; }

		protected override void InsertItem(int index, MailboxTask item)
		{
			if (!AllowMultipleTasksForHic)
			{
				// With unique codes required, adding a second task for the same HicCode throws
				// ArgumentException and leaves the list unchanged.
				if (Exists(r => r.HicCode == item.HicCode))
				{
					throw new ArgumentException(String.Format("This collection already contains an item with HIC code '{0}'", item.HicCode));
				}
			}
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, MailboxTask item)
		{
			if (!AllowMultipleTasksForHic)
			{
				for (int i = 0; i < Count; i++)
				{
					// The slot being replaced is skipped, so replacing a task with another of the
					// same HIC code is allowed.
					if (i == index)
						continue;
					if (this[i].HicCode == item.HicCode)
					{
						throw new ArgumentException(String.Format("This collection already contains an item with HIC code '{0}'", item.HicCode));
					}
				}
			}
			base.SetItem(index, item);
		}

		public bool Exists(Predicate<MailboxTask> match)
		{
			return this.FirstOrDefault(I => match(I)) != null;
		}

		public List<MailboxTask> FindAll(Predicate<MailboxTask> match)
		{
			return this.Where(I => match(I)).ToList<MailboxTask>();
		}

		public void ForEach(Action<MailboxTask> action)
		{
			foreach (MailboxTask task in Items)
			{
				action(task);
			}
		}

		public MailboxTask this[string hicCode]
		{
			get
			{
				// Returns the first match or null; if several tasks share a code, only the first
				// is reachable here.
				return this.FirstOrDefault(t => (t.HicCode == hicCode));
			}
		}

		ISite IComponent.Site { get; set; }

		private event EventHandler _disposed;

		event EventHandler IComponent.Disposed
		{
			add { _disposed += value; }
			remove { _disposed -= value; }
		}

		void IDisposable.Dispose()
		{
			// Disposing only notifies Disposed subscribers; the tasks stay in the list.
			EventHandler handler = _disposed;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
			GC.SuppressFinalize(this);
		}
	}
}
