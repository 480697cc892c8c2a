namespace Zalnerix.Data
{
	/// <summary>
	/// Editing that several senders can begin, end or cancel each for itself.
	/// </summary>
	public interface IEditable
	{
		event EditEventHandler Edit;

		bool InEdit { get; }

		void BeginEdit();
		void BeginEdit(object sender);
		void CancelEdit();
		void CancelEdit(object sender);
		void EndEdit();
		void EndEdit(object sender);
	}
}
