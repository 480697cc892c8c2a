/*
 * Serves a single editable MailboxTask as a data source. The component implements IListSource and
 * returns a BindingList that holds one default task. Binding can edit that task but cannot add or
 * remove entries. Item reads or replaces that one entry directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace ECommunication.UI.PortalZP.Mailboxes
{
	internal class MailboxTaskComponent : Component, IListSource
	{
		private BindingList<MailboxTask> _list = CreateList();

		/// <summary>
		/// Hidden keeps the designer from writing Item into generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MailboxTask Item
		{
			// CreateList puts exactly one element at index 0 and turns off adding and removing
			// through binding.
			get { return _list[0]; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_list[0] = value;
			}
		}

		private static BindingList<MailboxTask> CreateList()
		{
			BindingList<MailboxTask> list = new BindingList<MailboxTask>();
			list.Add(new MailboxTask("999", "https://portal.insurer.example", "https://portal.insurer.example/Certificate", null));
			list.AllowEdit = true;
			list.AllowNew = false;
			list.AllowRemove = false;
			return list;
		}

		#region IListSource Members

		/// <summary>
		/// False tells binding that the returned list holds the items themselves, not further
		/// lists.
		/// </summary>
		bool IListSource.ContainsListCollection
		{
			get { return false; }
		}

		System.Collections.IList IListSource.GetList()
		{
			return _list;
		}

		#endregion
	}
}
