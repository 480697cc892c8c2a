namespace Zalnerix.Text
{
	/// <summary>
	/// Turns texts between their database and application forms; with no translation loaded a
	/// text stays as written.
	/// </summary>
	public static class Translator
	{
		public static string Db2App(string text)
		{
			return (string)(ToApp)text;
		}
	}
}
