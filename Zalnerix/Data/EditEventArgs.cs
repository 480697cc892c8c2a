using System;

namespace Zalnerix.Data
{
	public delegate void EditEventHandler(object sender, EditEventArgs e);

	/// <summary>
	/// Which editable object began, ended or cancelled editing.
	/// </summary>
	public class EditEventArgs : EventArgs
	{
		public EditEventArgs(IEditable editable, EditEventType type)
		{
			Editable = editable;
			Type = type;
		}

		public IEditable Editable { get; private set; }

		public EditEventType Type { get; private set; }
	}
}
