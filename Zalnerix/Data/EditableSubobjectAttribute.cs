using System;

namespace Zalnerix.Data
{
	/// <summary>
	/// A field holding an object that begins, ends and cancels editing together with its owner.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EditableSubobjectAttribute : Attribute
	{
		public EditableSubobjectAttribute() : this(true)
		{
		}

		public EditableSubobjectAttribute(bool isEditableSubobject)
		{
			IsEditableSubobject = isEditableSubobject;
		}

		public bool IsEditableSubobject { get; private set; }
	}
}
