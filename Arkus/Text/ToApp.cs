namespace Arkus.Text
{
	/// <summary>
	/// The older name of <see cref="Zalnerix.Text.ToApp"/>: a text shown to the user, through the
	/// same translation.
	/// </summary>
	public struct ToApp
	{
		private readonly string text;

		public ToApp(string text)
		{
			this.text = (string)(Zalnerix.Text.ToApp)text;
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
