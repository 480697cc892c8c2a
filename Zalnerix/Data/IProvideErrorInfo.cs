namespace Zalnerix.Data
{
	/// <summary>
	/// Errors and warnings of an object and of its properties.
	/// </summary>
	public interface IProvideErrorInfo
	{
		bool HasErrors { get; }
		bool HasWarnings { get; }
		string ObjectError { get; }
		string ObjectWarning { get; }
		string Error { get; }
		string Warning { get; }

		void ClearErrors();
		void ClearWarnings();
		string GetPropertyError(string propertyName);
		string GetPropertyWarning(string propertyName);
	}
}
