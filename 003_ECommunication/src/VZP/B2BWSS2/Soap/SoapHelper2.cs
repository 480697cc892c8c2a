using ECommunication.VZP.B2BWSS2.XSD;
using ECommunication.Properties;

namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal static class SoapHelper2
	{
		#region Properties

		/// <summary>
		/// Maps a status code to readable text; returns null for codes with no case, and callers
		/// then show only the number.
		/// </summary>
		public static string GetErrorMessage(StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku)
		{
			string serverMessage = null;
			switch (stavVyrizeniPozadavku)
			{
				// 0 – Data nenalezena
				case StavVyrizeniPozadavkuTyp.Item0:
					serverMessage = Resources.DATA_NOT_FOUND;
					break;

				// 1 – Nalezen jeden záznam, co znamená obecná návratová hodnota OK.
				case StavVyrizeniPozadavkuTyp.Item1:
					// Code 1 also has text, but the responses only call this for codes they treat
					// as errors, except for code 2 in submissions.
					serverMessage = Resources.FOUND_ONE_RECORD_OR_GENERAL_RETURN_VALUE_OK;
					break;

				// 2 – Přijata zpráva o požadavku, zpracování bude pokračovat. Čekejte na následující odpověď.
				case StavVyrizeniPozadavkuTyp.Item2:
					serverMessage = Resources.REQUEST_SUCCESSFULY_RECEIVED_PROCESSING_WILL_CONTINUE_EXPECT_FURTHER_RESPONSE;
					break;

				// 9 – Nalezeno více záznamů.
				case StavVyrizeniPozadavkuTyp.Item9:
					serverMessage = Resources.MORE_RECORDS_FOUND;
					break;

				// M1 – Technická chyba.
				case StavVyrizeniPozadavkuTyp.ItemM1:
					serverMessage = Resources.TECHNICAL_ERROR;
					break;

				// M2 – Chyba zadaných dat.
				case StavVyrizeniPozadavkuTyp.ItemM2:
					serverMessage = Resources.DATA_ENTRY_ERROR;
					break;

				// M3 – Role nemá oprávnění odeslat data.
				case StavVyrizeniPozadavkuTyp.ItemM3:
					serverMessage = Resources.ROLE_HAS_NO_PERMISSION_TO_SEND_DATA;
					break;

				// M4 – Identifikována stejná žádost.
				case StavVyrizeniPozadavkuTyp.ItemM4:
					serverMessage = Resources.DUPLICATE_REQUEST_IDENTIFIED;
					break;

				// M8 – Překročen limit nestažených zpráv.
				case StavVyrizeniPozadavkuTyp.ItemM8:
					serverMessage = Resources.NON_DOWNLOADED_MESSAGES_LIMIT_EXCEEDED;
					break;

				// M9 – Služba přijala požadavek, který bude později zpracován.
				case StavVyrizeniPozadavkuTyp.ItemM9:
					serverMessage = Resources.SERVICE_RECEIVED_REQUEST_THAT_WILL_BE_PROCESSED_LATER;
					break;

				// M10 – Zpráva je určená pro jiné prostředí.
				case StavVyrizeniPozadavkuTyp.ItemM10:
					serverMessage = Resources.MESSAGE_IS_INTENDED_FOR_ANOTHER_ENVIRONMENT;
					break;
			}
			return serverMessage;
		}

		#endregion
	}
}
