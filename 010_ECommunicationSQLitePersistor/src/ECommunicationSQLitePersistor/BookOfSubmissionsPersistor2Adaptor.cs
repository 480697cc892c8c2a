using ECommunication.eDavky;
using ECommunication.BookOfSubmissions;

namespace ECommunicationSQLitePersistor
{
   /// <summary>
   /// Adapter for the book of submissions. It forwards to EDavkyCli or its
   /// BookOfSubmissionsPersistor without tracing.
   /// </summary>
   class BookOfSubmissionsPersistor2Adaptor:IBookOfSubmissionsPersistor3
   {
      private EDavkyCli eDavkyCli;
      public BookOfSubmissionsPersistor2Adaptor(EDavkyCli eDavkyCli)
      {
         this.eDavkyCli = eDavkyCli;

      }

      /// <summary>
      /// Always true, so callers use the paged LoadInfoRecords with a ListSelector.
      /// </summary>
      public bool PagedGridSupport
      {
         get { return true; }
      }

      #region IBookOfSubmissionPersistor2 Members

      /// <summary>
      /// Vytvoří nový record Knihy odeslaných podání
      /// </summary>
      public IBookOfSubmissionsRecord CreateBookOfSubmissionsRecord()
      {
         return eDavkyCli.MsqlPersistor.BookOfSubmissionsPersistor.CreateBookOfSubmissionsRecord();
      }



      public IBookOfSubmissionsRecord Load(string uniqueId, object dbTransactionContext)
      {
         return eDavkyCli.MsqlPersistor.BookOfSubmissionsPersistor.Load(uniqueId, dbTransactionContext);
      }

      /// <summary>
      /// Načte a vrací seznam všech používaných kódů původců zpráv 
      /// Volá se, pouze pokud je v requestu filtru 
      /// parametr HcpCode nastaven na IBookOfSubmissionsFilter.KeepAllValues.
      /// Vrácené hodnoty slouží pouze pro obsah comboboxu.
      /// </summary>
      /// <returns> pole všech použitých kódů </returns>
      public string[] LoadHCPCodes()
      {
         return eDavkyCli.LoadHCPCodes();
      }


      /// <summary>
      /// Načte a vrací seznam všech používaných jmen ZPr 
      /// Volá se, pouze pokud je v requestu filtru
      ///  parametr HcpPersonName nastaven na IBookOfSubmissionsFilter.KeepAllValues.
      /// Vrácené hodnoty slouží pouze pro obsah comboboxu.
      /// </summary>
      /// <returns> pole všech použitých jmen ZPr</returns>
      public string[] LoadHCPPeople()
      {
         return eDavkyCli.LoadHCPPeople();
      }


      /// <summary>
      /// Načte a vrací seznam všech používaných kódů plátců zpráv 
      /// Volá se, pouze pokud je v requestu filtru 
      /// parametr HicCode nastaven na IBookOfSubmissionsFilter.KeepAllValues.
      /// Vrácené hodnoty slouží pouze pro obsah comboboxu.
      /// </summary>
      /// <returns> pole všech použitých kódů </returns>
      public string[] LoadHICCodes()
      {
         return eDavkyCli.LoadHICCodes();
      }

        /// <summary>
        /// Načte a vrací seznam záznamů určených parametry.
        /// </summary>
        /// <returns>IBosInfolist nebo kopii na základě režimu pagingu.</returns>
        public IBosInfoList LoadInfoRecords(BosListStatus2 status, ListSelector selector, object dbTransactionContext)
        {
         return eDavkyCli.LoadInfoRecords(status, selector, dbTransactionContext);
        }

      /// <summary>
      /// Načte a vrací seznam přehledů záznamů (jejich podmnožina - bez záznamů tabulky File) které vyhovují parametru filter
      /// Pokud je filter null, vrátí celý seznam. 
      /// </summary>
      public IBookOfSubmissionsRecordInfo[] LoadInfoRecords(IBookOfSubmissionsFilter filter, object dbTransactionContext)
      {
         return eDavkyCli.MsqlPersistor.BookOfSubmissionsPersistor.LoadInfoRecords(filter, dbTransactionContext);
      }

      public IBookOfSubmissionsRecordInfo[] LoadInfoRecords2(IBookOfSubmissionsFilter2 filter, object dbTransactionContext)
      {
          // The cast throws InvalidCastException if the underlying persistor does not implement
          // IBookOfSubmissionsPersistor3.
          return ((IBookOfSubmissionsPersistor3)eDavkyCli.MsqlPersistor.BookOfSubmissionsPersistor).LoadInfoRecords2(filter, dbTransactionContext);
      }

      /// <summary>
      /// Načte a vrací pole obsahující roky, ve kterých v knize existuje alespoňjeden záznam. 
      /// </summary>
      /// <returns> pole obsahující roky ve kterých existuje alespoň jeden záznam</returns>
      public string[] LoadYears()
      {
         return eDavkyCli.LoadYears();
      }

      /// <summary>
      /// Uloží záznam knihy do úložiště, poté zrelease i komponenty navázané na požadavek tj: soubory (a to bez ohledu na to, co se mělo uložit 
      /// ). Tyto informace nebudou více dostupné. Je tedy třeba čekat na nový record všechny informace uložit. 
      /// </summary>

      public void Save(IBookOfSubmissionsRecord record, object dbTransactionContext)
      {
         // After saving, the record's attached files are released, according to the summary above,
         // so the same record must not be reused for further saves.
         eDavkyCli.MsqlPersistor.BookOfSubmissionsPersistor.Save(record, dbTransactionContext);

      }

      #endregion
   }
}
