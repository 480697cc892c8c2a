namespace Zalnerix.Text
{
	/// <summary>
	/// A text shown to the user, passed through the application's translation: with no translation
	/// loaded it stays as written.
	/// </summary>
	public struct ToApp
	{
		private readonly string text;

		public ToApp(string text)
		{
			this.text = text;
		}

		public static implicit operator ToApp(string text)
		{
			return new ToApp(text);
		}

		public static implicit operator string(ToApp value)
		{
			return value.text;
		}

		public override string ToString()
		{
			return text;
		}
	}
}
