using System.ComponentModel;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Komponenta pro návrhář, přes kterou se ovládací prvky vážou na jeden objekt (InternalObject).
	/// </summary>
	public class BindableComponent<T> : Component where T : class
	{
		private T _internalObject;

		public T InternalObject
		{
			get { return _internalObject; }
			set
			{
				_internalObject = value;
				InternalObjectChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		public event System.EventHandler InternalObjectChanged;
	}
}
