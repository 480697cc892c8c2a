/*
 * Builds parameterised SQL text against the neschopenky table and turns the result rows into
 * NeschopenkaGridRecord objects for the Fronta, Sklad and Prubeh grids, plus a distinct list of
 * users for the Sklad filter. Every query goes through the shared EpnSqlClient. The Fronta and
 * Sklad queries take their WHERE text and parameter arrays from selectWhereFrontaSklad, which
 * reads the shared UserProperties. LoadDataPageSklad adds a sort chosen from the grid column name
 * and a limit/offset page, and CountDataSklad counts under the same WHERE, so the total agrees
 * with the rows that paging walks through. EpnSqlClient and UserPropertiesFrontaSklad must be
 * assigned before any method that uses them is called.
 */
using System;
using System.Linq;
using System.Reflection;
using valvivex.eneschopenka.Persistor;
using System.ComponentModel;
using System.Text;
using valvivex.eneschopenka.Tools;
using valvivex.eNeschopenka.UI.Components;

namespace valvivex.eneschopenka.UI
{
    /// <summary>
    /// Opens no connection of its own and keeps only the two references set through its properties,
    /// so one instance can be pointed at another client or settings object between loads.
    /// </summary>
    internal class DataRetriever
    {
        /// <summary>
        /// Connection
        /// </summary>
        private EpnSqlClient epnSqlClient;
        /// <summary>
        /// Plain getter and setter over epnSqlClient with no null check; every load method
        /// dereferences the field directly, so it has to be set before the first call.
        /// </summary>
        internal EpnSqlClient EpnSqlClient
        {
            get 
            {
                return this.epnSqlClient;
            }

            set
            {
                this.epnSqlClient = value;
            }
        }

        /// <summary>
        /// Vlastnosti usera - z predka, sdilene pro fornu a sklad
        /// </summary>
        private UserProperties userPropertiesFrontaSklad;
        /// <summary>
        /// UserProperties is a class, so the getter hands out the same instance that
        /// selectWhereFrontaSklad and the Sklad sort read; a caller changing a filter or sort
        /// column on it affects the next load without reassigning the property.
        /// </summary>
        internal UserProperties UserPropertiesFrontaSklad
        {
            get
            {
                return this.userPropertiesFrontaSklad;
            }

            set
            {
                this.userPropertiesFrontaSklad = value;
            }
        }

        #region frontaSklad


        /// <summary>
        /// Naplni list daty z DB
        /// </summary>
        /// <param name="lstRecord"></param>
        internal void LoadDataFronta(BindingList<INeschopenkaGridRecord> lstRecord)
        {
            TraceHelper.WriteLine(this, "+", MethodInfo.GetCurrentMethod().Name);
            // The list is cleared first, so on return it holds only the rows of this query, and it
            // is left empty when the query returns none.
            lstRecord.Clear();
            // The same column array builds the select list and is handed to every record
            // constructor, so column names and row values line up by position.
            string[] colNames = NeschopenkaGridRecord.ColnamesForConstructor();

            string[] parametersNameWhere = null;
            object[] parametersValuesWhere = null;
            // Fronta variant of the WHERE: aktivni equal to @paktivni, plus the optional
            // RdbFilterFronta condition; the out arrays carry the values for the placeholders used
            // in that text.
            string whereColmNameValue = this.selectWhereFrontaSklad(AktivniZalozka.Fronta, out parametersNameWhere, out parametersValuesWhere);

            StringBuilder command = new StringBuilder();
            command.Append("select ");
            // Joins the columns with commas and no trailing comma, so columns a, b and c give
            // "select a,b,c".
            for (int i = 0; i < colNames.Length; i++)
            {
                command.Append(colNames[i]);
                if (i < colNames.Length - 1)
                {
                    command.Append(',');
                }
            }

            command.Append(" from ");
            command.Append(DataTables.neschopenky.ToString());
            // The WHERE text already begins with "where", so it is wrapped in spaces and appended
            // as it is.
            command.Append(" " + whereColmNameValue + " ");
            // Fronta is not paged: every matching row is loaded, in ascending order of vznik.
            command.Append(" order by vznik");

            TraceHelper.WriteLine(this, "", MethodInfo.GetCurrentMethod().Name, command.ToString());
            // The name and value arrays are passed together and must stay aligned index by index
            // for each placeholder to get its value.
            var results = epnSqlClient.Select(DataTables.neschopenky.ToString(),
                    command.ToString(), parametersNameWhere, parametersValuesWhere);

            foreach (var row in results)
            {
                // constructor vyzaduje poradi sloupcu v DB dle enumu DataTableNeschopenky, viz ColnamesForConstructor()
                NeschopenkaGridRecord neschopenka = new NeschopenkaGridRecord(colNames, row);
                lstRecord.Add(neschopenka);
            }

            TraceHelper.WriteLine(this, "-", MethodInfo.GetCurrentMethod().Name);
        }


        /// <summary>
        /// Resetne list a naplni ho daty z DB
        /// </summary>
        /// <param name="lstRecord"></param>
        /// <param name="lowerPageBoundary">pokud je 0, tak je to prvni stranka</param>
        /// <param name="rowsPerPage">pocet zaznamu stranky</param>
        /// <returns>
        /// Vraci pocet radku. Kdyz je pocet vetsi nez rowsPerPage, tak existuje dalsi stranka
        /// </returns>
        internal int LoadDataPageSklad(BindingList<INeschopenkaGridRecord> lstRecord, int lowerPageBoundary, int rowsPerPage)
        {
            // lowerPageBoundary is the number of rows to skip, not a page number, and rowsPerPage
            // is the page size; the return value can reach rowsPerPage + 1.
            TraceHelper.WriteLine(this, "+", MethodInfo.GetCurrentMethod().Name, lowerPageBoundary.ToString() + " " + rowsPerPage.ToString());
            int resultRowCount = 0;


            // Clearing first means a page that returns no rows leaves the grid empty rather than
            // showing the previous page.
            lstRecord.Clear();
            string[] colNames = NeschopenkaGridRecord.ColnamesForConstructor();

            string[] parametersNameWhere = null;
            object[] parametersValuesWhere = null;
            // Sklad variant of the WHERE: rows whose aktivni is not the @paktivni value, plus the
            // RdbFilterSklad condition and, when UserFilterSklad is set, its extra conditions.
            string whereColmNameValue = this.selectWhereFrontaSklad(AktivniZalozka.Sklad, out parametersNameWhere, 
                out parametersValuesWhere);

            StringBuilder command = new StringBuilder();
            command.Append("select ");
            for (int i1 = 0; i1 < colNames.Length; i1++)
            {
                command.Append(colNames[i1]);
                if (i1 < colNames.Length - 1)
                {
                    command.Append(',');
                }
            }

            command.Append(" from ");
            command.Append(DataTables.neschopenky.ToString());
            command.Append(" " + whereColmNameValue + " ");

            // The sort keys depend on SortColumnNameSklad, which holds a grid column Name. Each
            // case puts that column first and then adds vznik and id ascending as tie-breakers.
            // With the tie-breakers, rows with equal leading keys keep a fixed order, so
            // limit/offset pages neither repeat nor skip rows between requests.
            command.Append(" order by ");

            string[] sortColnameOrder = null;
            // An empty or unrecognised column name falls through to the default, which sorts by
            // vznik in the chosen direction.
            switch (this.userPropertiesFrontaSklad.SortColumnNameSklad)
            {
                // Sorts by surname and then by first name, both following the chosen direction.
                case "pacientPrijmeniJmenoDataGridViewTextBoxColumn":
                    sortColnameOrder = new string[]
                    {
                        DataTableNeschopenky.pacientprijmeni.ToString() + " asc/desc",
                        DataTableNeschopenky.pacientjmeno.ToString() + " asc/desc",
                        DataTableNeschopenky.vznik.ToString() + " asc",
                        DataTableNeschopenky.id.ToString() + " asc"
                    };

                    break;
                case "pacientRCDataGridViewTextBoxColumn":
                    sortColnameOrder = new string[]
                    {
                        DataTableNeschopenky.pacientrc.ToString() + " asc/desc",
                        DataTableNeschopenky.vznik.ToString() + " asc",
                        DataTableNeschopenky.id.ToString() + " asc"
                    };
                    break;
                // The issuer column sorts through vystavilcpn, vystavilicpe and the three
                // vystavilporcislo parts in turn, all in the chosen direction.
                case "vystavilCpnDataGridViewTextBoxColumn":
                    sortColnameOrder = new string[]
                    {
                        DataTableNeschopenky.vystavilcpn.ToString() + " asc/desc",
                        DataTableNeschopenky.vystavilicpe.ToString() + " asc/desc",
                        DataTableNeschopenky.vystavilporcislo1.ToString() + " asc/desc",
                        DataTableNeschopenky.vystavilporcislo2.ToString() + " asc/desc",
                        DataTableNeschopenky.vystavilporcislo3.ToString() + " asc/desc",
                        DataTableNeschopenky.vznik.ToString() + " asc",
                        DataTableNeschopenky.id.ToString() + " asc"
                    };
                    break;
                // The odesilaicpe, userjmeno and odeslani cases each sort by their single column
                // before the shared tie-breakers.
                case "odesilaIcpeDataGridViewTextBoxColumn":
                    sortColnameOrder = new string[]
                    {
                        DataTableNeschopenky.odesilaicpe.ToString() + " asc/desc",
                        DataTableNeschopenky.vznik.ToString() + " asc",
                        DataTableNeschopenky.id.ToString() + " asc"
                    };
                    break;
                case "userJmenoDataGridViewTextBoxColumn":
                    sortColnameOrder = new string[]
                    {
                        DataTableNeschopenky.userjmeno.ToString() + " asc/desc",
                        DataTableNeschopenky.vznik.ToString() + " asc",
                        DataTableNeschopenky.id.ToString() + " asc"
                    };
                    break;
                case "odeslaniDataGridViewTextBoxColumn":
                    sortColnameOrder = new string[]
                    {
                        DataTableNeschopenky.odeslani.ToString() + " asc/desc",
                        DataTableNeschopenky.vznik.ToString() + " asc",
                        DataTableNeschopenky.id.ToString() + " asc"
                    };
                    break;
                default:
                    sortColnameOrder = new string[]
                    {
                        DataTableNeschopenky.vznik.ToString() + " asc/desc",
                        DataTableNeschopenky.id.ToString() + " asc"
                    };
                    break;
            }
            // podle nastaveni jestli vzestupne nebo sestupne
            for (int i2 = 0; i2 < sortColnameOrder.Length; i2++)
            {
                // "asc/desc" marks the keys that follow the user's direction; the tie-breakers
                // already say asc and are left unchanged.
                if (sortColnameOrder[i2].Contains("asc/desc"))
                {
                    // Only Descending produces desc, and both Ascending and None produce asc. For
                    // example, "pacientRCDataGridViewTextBoxColumn" with Descending gives
                    // "pacientrc desc, vznik asc, id asc".
                    if (this.userPropertiesFrontaSklad.SortColumnOrderSklad == System.Windows.Forms.SortOrder.Descending)
                    {
                        sortColnameOrder[i2] = sortColnameOrder[i2].Replace("asc/desc", "desc");
                    }
                    else
                    {
                        sortColnameOrder[i2] = sortColnameOrder[i2].Replace("asc/desc", "asc");
                    }
                }
                // A comma goes before every key except the first, so the list has no leading
                // separator.
                if (i2 >= 1)
                {
                    command.Append(", ");
                }
                command.Append(sortColnameOrder[i2]);
            }

            command.Append(", " + DataTableNeschopenky.id.ToString() + " asc");


            // One row more than a page is requested. That extra row is never shown; it only tells
            // whether another page exists.
            command.Append(" limit ");
            command.Append(rowsPerPage + 1);

            // The offset is used exactly as passed, so rowsPerPage 50 with lowerPageBoundary 100
            // yields "limit 51 offset 100", which is the third page.
            command.Append(" offset ");
            command.Append(lowerPageBoundary);

            TraceHelper.WriteLine(this, "", MethodInfo.GetCurrentMethod().Name, command.ToString());
            var results = epnSqlClient.Select(DataTables.neschopenky.ToString(),
                    command.ToString(), parametersNameWhere, parametersValuesWhere);

            // Every returned row is counted, including the extra one, but only the first
            // rowsPerPage rows go into the list. With rowsPerPage 50, 51 returned rows give a list
            // of 50 and a return of 51, so a next page exists; 30 returned rows give 30, the last
            // page.
            resultRowCount = 0;
            foreach (var row in results)
            {
                resultRowCount++;
                if (resultRowCount <= rowsPerPage) // limit je rowsPerPage+1 a abych zjistil, jestli existuje dalsi stranka, kdyz je tam +1 => existuje
                {
                    // constructor vyzaduje poradi sloupcu v DB dle enumu DataTableNeschopenky, viz ColnamesForConstructor()
                    NeschopenkaGridRecord neschopenka = new NeschopenkaGridRecord(colNames, row);
                    lstRecord.Add(neschopenka);
                }
            }
            TraceHelper.WriteLine(this, "-", MethodInfo.GetCurrentMethod().Name, resultRowCount.ToString());
            return resultRowCount;
        }

        /// <summary>
        /// Vraci pocet radku
        /// </summary>
        /// <returns></returns>
        internal int CountDataSklad()
        {
            // Uses the same Sklad WHERE and parameters as LoadDataPageSklad, so the total matches
            // the rows the pages cover.
            TraceHelper.WriteLine(this, "+", MethodInfo.GetCurrentMethod().Name);
            int count = 0;
            string[] parametersNameWhere = null;
            object[] parametersValuesWhere = null;
            string whereColmNameValue = this.selectWhereFrontaSklad(AktivniZalozka.Sklad, out parametersNameWhere, out parametersValuesWhere);

            StringBuilder command = new StringBuilder();
            // A count over the same table and WHERE with no order, limit or offset, so it gives
            // the whole Sklad total rather than one page.
            command.Append("select count(*)");
            command.Append(" from ");
            command.Append(DataTables.neschopenky.ToString());
            command.Append(" " + whereColmNameValue + " ");

            TraceHelper.WriteLine(this, "", MethodInfo.GetCurrentMethod().Name, command.ToString());
            var results = epnSqlClient.Select(DataTables.neschopenky.ToString(),
                    command.ToString(), parametersNameWhere, parametersValuesWhere);

            // Only the first column of the first row is read. If no row comes back, count stays 0,
            // and int.Parse throws when the value is not an integer string.
            foreach (var row in results)
            {
                count = int.Parse(row[0].ToString());
                break;
            }
            TraceHelper.WriteLine(this, "-", MethodInfo.GetCurrentMethod().Name, count.ToString());
            return count;
        }

        /// <summary>
        /// Nastavena WHERE
        /// </summary>
        /// <returns></returns>
        private string selectWhereFrontaSklad(AktivniZalozka zalozkaId, out string[] parametersNameWhere, out object[] parametersValuesWhere)
        {
            // Builds the WHERE text and, through the out arrays, the placeholder names and their
            // values. The two arrays always grow together, so the name at index i belongs to the
            // value at index i.
            TraceHelper.WriteLine(this, "+", "selectWhere");
            StringBuilder whereColmNameValue = new StringBuilder();
            whereColmNameValue.Append("where ");
            // Fronta keeps rows whose aktivni equals @paktivni, and Sklad negates the same
            // comparison, so the two tabs split the table on that single value.
            if(zalozkaId == AktivniZalozka.Fronta)
            {
                whereColmNameValue.Append(DataTableNeschopenky.aktivni.ToString());
                whereColmNameValue.Append("=@paktivni");
            }
            else // sklad
            {
                whereColmNameValue.Append(" not ");
                whereColmNameValue.Append(DataTableNeschopenky.aktivni.ToString());
                whereColmNameValue.Append("=@paktivni");
            }
            // Each tab has its own radio filter setting in UserProperties.
            RdbFilter vybraryRdb;
            if (zalozkaId == AktivniZalozka.Fronta)
            {
                vybraryRdb = this.userPropertiesFrontaSklad.RdbFilterFronta;
            }
            else //sklad
            {
                vybraryRdb = this.userPropertiesFrontaSklad.RdbFilterSklad;
            }
            // Icpe, Uzivatel and Pacient each add one equality between a column and the matching
            // UserProperties value; any other value, such as the default Vse, adds nothing.
            switch (vybraryRdb)
            {
                case RdbFilter.Icpe:
                    whereColmNameValue.Append(" and ");
                    whereColmNameValue.Append(DataTableNeschopenky.odesilaicpe.ToString());
                    whereColmNameValue.Append("=@picpe");
                    break;
                case RdbFilter.Uzivatel:
                    whereColmNameValue.Append(" and ");
                    whereColmNameValue.Append(DataTableNeschopenky.userid.ToString());
                    whereColmNameValue.Append("=@puserid");
                    break;
                case RdbFilter.Pacient:
                    whereColmNameValue.Append(" and ");
                    whereColmNameValue.Append(DataTableNeschopenky.pacientid.ToString());
                    whereColmNameValue.Append("=@ppacientid");
                    break;
            }

            // The four base placeholders and their values are always passed, whether or not the
            // text uses @picpe, @puserid or @ppacientid, and @paktivni is always bound to 0. Each
            // name carries a type suffix after the colon.
            parametersNameWhere = new string[] { "@picpe:int32", "@paktivni:int32", "@puserid:int32", "@ppacientid:int32" };
            parametersValuesWhere = new object[]{this.userPropertiesFrontaSklad.Icpe, 0,
                this.userPropertiesFrontaSklad.UserId, this.userPropertiesFrontaSklad.PacientId };


            // The user filter applies only to Sklad and only when UserFilterSklad is not null.
            // Each checked and filled field appends one "and" condition and adds its name and
            // value at the ends of both arrays.
            if (zalozkaId == AktivniZalozka.Sklad)
            {
                // uzivatelsky filtr
                if (this.userPropertiesFrontaSklad.UserFilterSklad != null)
                {

                    // Unless DeletedChecked is set, rows whose aktivni equals either of the two
                    // values bound below are excluded too; LoadDataPrubeh applies the same pair
                    // when smazaneTaky is false.
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.DeletedChecked == false)
                    {
                        whereColmNameValue.Append(" and not ");
                        whereColmNameValue.Append("(");
                        whereColmNameValue.Append(DataTableNeschopenky.aktivni.ToString());
                        whereColmNameValue.Append("=@ovymazalmodul");
                        whereColmNameValue.Append(" or ");
                        whereColmNameValue.Append(DataTableNeschopenky.aktivni.ToString());
                        whereColmNameValue.Append("=@ovymazaluser");
                        whereColmNameValue.Append(")");

                        // Both arrays grow by two and the new slots are filled from the end, so
                        // names and values stay at matching indexes.
                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 2);
                        parametersNameWhere[parametersNameWhere.Length - 2] = "@ovymazalmodul:int32";
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@ovymazaluser:int32";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 2);
                        parametersValuesWhere[parametersValuesWhere.Length -2] = 2;
                        parametersValuesWhere[parametersValuesWhere.Length -1] = 3;
                    }
                    // The period is inclusive at both ends.
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.PeriodChecked)
                    {
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vznik.ToString());
                        whereColmNameValue.Append(">=@ovznikod");
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vznik.ToString());
                        whereColmNameValue.Append("<=@ovznikdo");

                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 2);
                        parametersNameWhere[parametersNameWhere.Length - 2] = "@ovznikod:datetime";
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@ovznikdo:datetime";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 2);
                        // ToString("s") gives the sortable date-time form, and its first ten
                        // characters are the date. The fixed time suffixes stretch the range from
                        // the start of the first day to the last second of the last day, whatever
                        // time PeriodFrom and PeriodTo carry.
                        parametersValuesWhere[parametersValuesWhere.Length -2] = 
                            this.userPropertiesFrontaSklad.UserFilterSklad.PeriodFrom.ToString("s").Substring(0,10) + "T00:00:00";
                        parametersValuesWhere[parametersValuesWhere.Length - 1] =
                            this.userPropertiesFrontaSklad.UserFilterSklad.PeriodTo.ToString("s").Substring(0, 10) + "T23:59:59";
                    }
                    // The birth number is a prefix match using like with the entered text plus
                    // "%"; text that is only whitespace adds no condition.
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.PacientRCChecked &&
                        string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.PacientRC) == false)
                    {
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.pacientrc.ToString());
                        whereColmNameValue.Append(" like ");
                        whereColmNameValue.Append("@opacientrc");

                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 1);
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@opacientrc:string";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 1);
                        parametersValuesWhere[parametersValuesWhere.Length - 1] = 
                            this.userPropertiesFrontaSklad.UserFilterSklad.PacientRC + "%";
                    }
                    // Surname and first name use ilike with a trailing "%", so they match from the
                    // start of the value without regard to case.
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.PacientPrijmeniChecked &&
                        string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.PacientPrijmeni) == false)
                    {
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.pacientprijmeni.ToString());
                        whereColmNameValue.Append(" ilike ");
                        whereColmNameValue.Append("@opacientpri");

                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 1);
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@opacientpri:string";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 1);
                        parametersValuesWhere[parametersValuesWhere.Length - 1] = 
                            this.userPropertiesFrontaSklad.UserFilterSklad.PacientPrijmeni + "%";
                    }
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.PacientJmenoChecked &&
                        string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.PacientJmeno) == false)
                    {
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.pacientjmeno.ToString());
                        whereColmNameValue.Append(" ilike ");
                        whereColmNameValue.Append("@opacientjme");

                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 1);
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@opacientjme:string";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 1);
                        parametersValuesWhere[parametersValuesWhere.Length - 1] =
                            this.userPropertiesFrontaSklad.UserFilterSklad.PacientJmeno + "%";
                    }
                    // int.MinValue is the UserId of the "Nenastaven" entry that
                    // LoadSeznamUzivateluFilter puts first, so choosing that entry adds no user
                    // condition even when UzivatelChecked is set.
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.UzivatelChecked &&
                        this.userPropertiesFrontaSklad.UserFilterSklad.UzivatelId != int.MinValue)
                    {
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.userid.ToString());
                        whereColmNameValue.Append("=@opuserid");

                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 1);
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@opuserid:int32";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 1);
                        parametersValuesWhere[parametersValuesWhere.Length - 1] = 
                            this.userPropertiesFrontaSklad.UserFilterSklad.UzivatelId;
                    }
                    // Elektronicka has two forms. When both number fields are blank, it only
                    // requires vystavilicpe above 0; when either field is filled, the block below
                    // adds bounded ranges instead.
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNChecked &&
                        this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNTyp == UI.Sklad.FiltrTypCislaPN.Elektronicka)
                    { 
                        if(string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn1) &&
                            string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn2))
                        {
                            whereColmNameValue.Append(" and ");
                            whereColmNameValue.Append(DataTableNeschopenky.vystavilicpe.ToString());
                            whereColmNameValue.Append(">@ovysticpe");

                            Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 1);
                            parametersNameWhere[parametersNameWhere.Length - 1] = "@ovysticpe:int32";
                            Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 1);
                            parametersValuesWhere[parametersValuesWhere.Length - 1] =
                                0;
                        }


                    }
                    // This is the complement of the blank-fields test above, so exactly one of the
                    // two Elektronicka blocks runs when that type is chosen.
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNChecked &&
                        this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNTyp == UI.Sklad.FiltrTypCislaPN.Elektronicka &&
                        (string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn1) == false ||
                        string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn2) == false))
                    {
                        // CisloPNepn1 is padded to 8 characters with '0' for the lower bound and
                        // '9' for the upper bound of vystavilicpe, so the prefix "123" gives
                        // 12300000 to 12399999. A failed TryParse leaves the bound at 0.
                        int od_ICPE_cislo = 0;
                        int.TryParse(this.mezeFiltruStringToInt(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn1, 8, '0'), out od_ICPE_cislo); 
                        int do_ICPE_cislo = 0;
                        int.TryParse(this.mezeFiltruStringToInt(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn1, 8, '9'), out do_ICPE_cislo);
                        int od_PC1_cislo = 0;
                        // CisloPNepn2 is padded to 10 characters; its first six characters bound
                        // vystavilporcislo1 and the rest bound vystavilporcislo2. The input "1234"
                        // gives 123400 to 123499 and 0 to 9999, and a blank field gives 0 to
                        // 999999 and 0 to 9999.
                        int.TryParse(this.mezeFiltruStringToInt(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn2, 10, '0').Substring(0, 6), out od_PC1_cislo);
                        int do_PC1_cislo = 0;
                        int.TryParse(this.mezeFiltruStringToInt(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn2, 10, '9').Substring(0, 6), out do_PC1_cislo);
                        int od_PC2_cislo = 0;
                        int.TryParse(this.mezeFiltruStringToInt(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn2, 10, '0').Substring(6), out od_PC2_cislo);
                        int do_PC2_cislo = 0;
                        int.TryParse(this.mezeFiltruStringToInt(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNepn2, 10, '9').Substring(6), out do_PC2_cislo);

                        // A lower bound of 0 or less is raised to 1, so a blank first field still
                        // excludes rows with vystavilicpe 0, as the ">0" form does.
                        if(od_ICPE_cislo <= 0) { od_ICPE_cislo = 1; }


                        // All six bounds are inclusive and joined with "and", so a row must fall
                        // inside every range at once.
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilicpe.ToString());
                        whereColmNameValue.Append(">=@ovysticped");
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilicpe.ToString());
                        whereColmNameValue.Append("<=@ovysticpeh");
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilporcislo1.ToString());
                        whereColmNameValue.Append(">=@ovystpc1d");
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilporcislo1.ToString());
                        whereColmNameValue.Append("<=@ovystpc1h");
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilporcislo2.ToString());
                        whereColmNameValue.Append(">=@ovystpc2d");
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilporcislo2.ToString());
                        whereColmNameValue.Append("<=@ovystpc2h");

                        // The six names and the six values are written in the same order as their
                        // placeholders appear in the text.
                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 6);
                        parametersNameWhere[parametersNameWhere.Length - 6] = "@ovysticped:int32";
                        parametersNameWhere[parametersNameWhere.Length - 5] = "@ovysticpeh:int32";
                        parametersNameWhere[parametersNameWhere.Length - 4] = "@ovystpc1d:int32";
                        parametersNameWhere[parametersNameWhere.Length - 3] = "@ovystpc1h:int32";
                        parametersNameWhere[parametersNameWhere.Length - 2] = "@ovystpc2d:int32";
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@ovystpc2h:int32";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 6);
                        parametersValuesWhere[parametersValuesWhere.Length - 6] = od_ICPE_cislo;
                        parametersValuesWhere[parametersValuesWhere.Length - 5] = do_ICPE_cislo;
                        parametersValuesWhere[parametersValuesWhere.Length - 4] = od_PC1_cislo;
                        parametersValuesWhere[parametersValuesWhere.Length - 3] = do_PC1_cislo;
                        parametersValuesWhere[parametersValuesWhere.Length - 2] = od_PC2_cislo;
                        parametersValuesWhere[parametersValuesWhere.Length - 1] = do_PC2_cislo;
                    }

                    // For Vystavujicipracovnika with a blank worker number, vystavilcpn is
                    // compared with ">" against a fixed parameter instead of being prefix-matched.
                    // Only one of this block and the next runs, so @ovystcpn is added once.
                    if(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNChecked &&
                        this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNTyp == UI.Sklad.FiltrTypCislaPN.Vystavujicipracovnika &&
                        string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNcpn))
                    {
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilcpn.ToString());
                        whereColmNameValue.Append(">@ovystcpn");

                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 1);
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@ovystcpn:string";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 1);
                        parametersValuesWhere[parametersValuesWhere.Length - 1] =
                            "";
                    }
                    // When a worker number is given, vystavilcpn must start with it, using like
                    // with a trailing "%".
                    if (this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNChecked &&
                        this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNTyp == UI.Sklad.FiltrTypCislaPN.Vystavujicipracovnika &&
                        string.IsNullOrWhiteSpace(this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNcpn) == false)
                    {
                        whereColmNameValue.Append(" and ");
                        whereColmNameValue.Append(DataTableNeschopenky.vystavilcpn.ToString());
                        whereColmNameValue.Append(" like @ovystcpn");

                        Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 1);
                        parametersNameWhere[parametersNameWhere.Length - 1] = "@ovystcpn:string";
                        Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 1);
                        parametersValuesWhere[parametersValuesWhere.Length - 1] =
                            this.userPropertiesFrontaSklad.UserFilterSklad.CisloPNcpn + "%";
                    }
                } // if user filter
            }
            

            TraceHelper.WriteLine(this, "-", "selectWhere");
            // The returned text always begins with "where " followed by the aktivni condition, so
            // callers append it directly after the table name.
            return whereColmNameValue.ToString();
        }


        /// <summary>
        /// Zapolni vsemi zaznamy na prubehu jednu neschopenku
        /// </summary>
        /// <param name="lstRecord"></param>
        /// <param name="neschopenkaProPrubeh">Podle ní se to naplni a VZNIK</param>
        internal void LoadDataPrubeh(BindingList<INeschopenkaGridRecord> lstRecord, Neschopenka neschopenkaProPrubeh
            , bool smazaneTaky)
        {
            // Loads every row whose vystavil columns match those of neschopenkaProPrubeh. It
            // builds its own WHERE and does not read UserPropertiesFrontaSklad.
            TraceHelper.WriteLine(this, "+", MethodInfo.GetCurrentMethod().Name);
            lstRecord.Clear();
            string[] colNames = NeschopenkaGridRecord.ColnamesForConstructor();

            string[] parametersNameWhere = null;
            object[] parametersValuesWhere = null;

            StringBuilder command = new StringBuilder();
            command.Append("select ");
            for (int i = 0; i < colNames.Length; i++)
            {
                command.Append(colNames[i]);
                if (i < colNames.Length - 1)
                {
                    command.Append(',');
                }
            }

            command.Append(" from ");
            command.Append(DataTables.neschopenky.ToString());

            command.Append(" where ");
            // A VystavilIcpe of 0 means matching on the trimmed vystavilcpn alone. Any other value
            // requires vystavilicpe and both vystavilporcislo parts to match.
            if (neschopenkaProPrubeh.VystavilIcpe == 0)
            {
                command.Append(DataTableNeschopenky.vystavilcpn.ToString());
                command.Append("=@pcpn");


                // The arrays are created here in both branches, so the Array.Resize calls below
                // always have an array to extend.
                parametersNameWhere = new string[] { "@pcpn:string"};
                parametersValuesWhere = new object[] { neschopenkaProPrubeh.VystavilCpn.Trim() };
            }
            else
            {
                command.Append(DataTableNeschopenky.vystavilicpe.ToString());
                command.Append("=@picpe");
                command.Append(" and ");
                command.Append(DataTableNeschopenky.vystavilporcislo1.ToString());
                command.Append("=@pvysporc1");
                command.Append(" and ");
                command.Append(DataTableNeschopenky.vystavilporcislo2.ToString());
                command.Append("=@pvysporc2");

                parametersNameWhere = new string[]
                {
                    "@picpe:int32",
                    "@pvysporc1:int32",
                    "@pvysporc2:int32"
                };
                // VystavilPorCislo is split with / 10000 and % 10000 into the two stored parts, so
                // 1234567890 gives 123456 and 7890.
                parametersValuesWhere = new object[]{neschopenkaProPrubeh.VystavilIcpe,
                neschopenkaProPrubeh.VystavilPorCislo/10000,  neschopenkaProPrubeh.VystavilPorCislo%10000};
            }

            // When smazaneTaky is false, rows whose aktivni equals either value bound below are
            // left out, as with DeletedChecked in the Sklad filter; both arrays grow by two in
            // step.
            if (smazaneTaky == false)
            {
                command.Append(" and not ");
                command.Append("(");
                command.Append(DataTableNeschopenky.aktivni.ToString());
                command.Append("=@vymazalmodul");
                command.Append(" or ");
                command.Append(DataTableNeschopenky.aktivni.ToString());
                command.Append("=@vymazaluser");
                command.Append(")");

                Array.Resize(ref parametersNameWhere, parametersNameWhere.Length + 2);
                parametersNameWhere[parametersNameWhere.Length - 2] = "@vymazalmodul:int32";
                parametersNameWhere[parametersNameWhere.Length - 1] = "@vymazaluser:int32";
                Array.Resize(ref parametersValuesWhere, parametersValuesWhere.Length + 2);
                parametersValuesWhere[parametersValuesWhere.Length - 2] = 2;
                parametersValuesWhere[parametersValuesWhere.Length - 1] = 3;
            }

            // Rows come back in ascending order of vznik, so the list runs from the oldest row to
            // the newest.
            command.Append(" order by vznik");

            TraceHelper.WriteLine(this, "", MethodInfo.GetCurrentMethod().Name, command.ToString());


            var results = epnSqlClient.Select(DataTables.neschopenky.ToString(),
                    command.ToString(), parametersNameWhere, parametersValuesWhere);
            foreach (var row in results)
            {
                // constructor vyzaduje poradi sloupcu v DB dle enumu DataTableNeschopenky, viz ColnamesForConstructor()
                NeschopenkaGridRecord neschopenka = new NeschopenkaGridRecord(colNames, row);
                lstRecord.Add(neschopenka);
            }



            TraceHelper.WriteLine(this, "-", MethodInfo.GetCurrentMethod().Name);
        }


        /// <summary>
        /// Builds the user choices for the Sklad filter from the distinct userid and userjmeno
        /// pairs already stored in neschopenky. Only users with at least one row appear, and a
        /// userid stored under two different names appears twice.
        /// </summary>
        internal SortedCollection<UI.Sklad.FiltrUserRowList> LoadSeznamUzivateluFilter()
        {
            TraceHelper.WriteLine(this, "+", MethodInfo.GetCurrentMethod().Name);
            SortedCollection<UI.Sklad.FiltrUserRowList> uzivatelNamesIds = 
                new SortedCollection<UI.Sklad.FiltrUserRowList>();

            StringBuilder command = new StringBuilder();
            command.Append("select distinct ");
            command.Append(DataTableNeschopenky.userid.ToString());
            command.Append(", ");
            command.Append(DataTableNeschopenky.userjmeno.ToString());
            command.Append(" from ");
            command.Append(DataTables.neschopenky.ToString());



            TraceHelper.WriteLine(this, "", MethodInfo.GetCurrentMethod().Name, command.ToString());


            // The query has no placeholders, so empty name and value arrays are passed.
            var results = epnSqlClient.Select(DataTables.neschopenky.ToString(),
                    command.ToString(), new string[0], new object[0]);
            foreach (var row in results)
            {
                UI.Sklad.FiltrUserRowList frw = new UI.Sklad.FiltrUserRowList();
                // Columns are read by position in select order: userid first, then userjmeno.
                frw.UserId = int.Parse(row[0].ToString());
                frw.UserJmeno = row[1].ToString();
                uzivatelNamesIds.Add(frw);
            }
            // Sort is set before the placeholder is inserted at index 0. The "Nenastaven" entry
            // carries int.MinValue, which selectWhereFrontaSklad treats as meaning no user was
            // chosen.
            uzivatelNamesIds.Sort = "UserJmeno";
            // insert odkazu na uzivatele "nenastaven"
            UI.Sklad.FiltrUserRowList frw1 = new UI.Sklad.FiltrUserRowList();
            frw1.UserId = int.MinValue;
            frw1.UserJmeno = "Nenastaven";
            uzivatelNamesIds.Insert(0, frw1);
     


            TraceHelper.WriteLine(this, "-", MethodInfo.GetCurrentMethod().Name, uzivatelNamesIds.ToString());
            return uzivatelNamesIds;
        }

        
        /// <summary>
        /// Meze znaku filtru chce na delku, pokud kratsi doplni na delku spravnym typem inf.
        /// </summary>
        /// <param name="vstup"></param>
        /// <param name="delka"></param>
        /// <param name="kterej"></param>
        /// <returns></returns>
        private string mezeFiltruStringToInt(string vstup, int delka, char kterej)
        {
            // Trims the input and pads it on the right to delka characters with kterej; input that
            // is already as long or longer comes back only trimmed. Called with '0' and '9' to
            // turn a typed prefix into the lowest and highest number sharing it, so "45" with
            // length 8 gives 45000000 and 45999999. Trim is called on vstup, so it must not be
            // null.
            string result = vstup.Trim();
            if(vstup.Trim().Length < delka)
            {
                result= result.PadRight(delka, kterej);
            }
            return result;
        }

        #endregion
    }
}
