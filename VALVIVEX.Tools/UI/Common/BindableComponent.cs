using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Zdroj vazeb nad jednim objektem; ovladace se vazou na jmena jeho vlastnosti.
	/// </summary>
	public class BindableComponent<T> : BindingSource where T : class, new()
	{
		public BindableComponent()
		{
			DataSource = new T();
		}

		public T InternalObject
		{
			get { return DataSource as T; }
			set { DataSource = value ?? new T(); }
		}
	}
}
