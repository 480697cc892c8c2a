namespace ECommunication.UI.Html
{
	/// <summary>
	/// Command ids of IOleCommandTarget.Exec (values of the COM OLECMDID enumeration).
	/// </summary>
	internal enum OLECMDID
	{
		OLECMDID_PRINT = 6,
		OLECMDID_PRINTPREVIEW = 7,
		OLECMDID_COPY = 12,
		OLECMDID_SELECTALL = 17,
		OLECMDID_FIND = 32
	}
}
