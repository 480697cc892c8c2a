using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace valvivex.eneschopenka.UI.Sklad
{
    /// <summary>Kde začíná zobrazení skladu: od první, nebo od poslední stránky.</summary>
    internal enum CacheStartPosition
    {
        top,
        bottom
    }

    /// <summary>
    /// Stránková paměť řádků skladu pro grid ve virtuálním režimu: drží načtené stránky (po rowsPerPage
    /// řádcích z DataRetriever.LoadDataPageSklad) a počet řádků podle DataRetriever.CountDataSklad.
    /// </summary>
    internal class Cache
    {
        private readonly DataRetriever dataRetriever;
        private readonly int rowsPerPage;
        private readonly Dictionary<int, BindingList<INeschopenkaGridRecord>> stranky = new Dictionary<int, BindingList<INeschopenkaGridRecord>>();
        private int rows;

        internal CacheStartPosition StartPosition { get; set; }

        /// <summary>Počet řádků se při čtení stránky ukázal jiný než při Start (data se mezitím změnila).</summary>
        internal event EventHandler PocetRadkuChanged;

        internal Cache(DataRetriever dataRetriever, int rowsPerPage)
        {
            this.dataRetriever = dataRetriever;
            this.rowsPerPage = rowsPerPage;
        }

        internal int Rows
        {
            get { return rows; }
        }

        /// <summary>Zahodí načtené stránky, zjistí počet řádků a načte úvodní stránku podle StartPosition.</summary>
        internal void Start()
        {
            TraceHelper.WriteLine(this, "+", "Start");
            stranky.Clear();
            rows = dataRetriever.CountDataSklad();
            if (rows > 0)
            {
                nactiStranku(StartPosition == CacheStartPosition.bottom ? (rows - 1) / rowsPerPage : 0);
            }
            TraceHelper.WriteLine(this, "-", "Start", rows.ToString());
        }

        /// <summary>Řádek podle indexu v gridu; null mimo rozsah.</summary>
        internal object RetrieveRow(int rowIndex)
        {
            int stranka = rowIndex / rowsPerPage;
            BindingList<INeschopenkaGridRecord> radky;
            if (!stranky.TryGetValue(stranka, out radky))
            {
                radky = nactiStranku(stranka);
            }
            int i = rowIndex % rowsPerPage;
            return i < radky.Count ? radky[i] : null;
        }

        private BindingList<INeschopenkaGridRecord> nactiStranku(int stranka)
        {
            BindingList<INeschopenkaGridRecord> radky = new BindingList<INeschopenkaGridRecord>();
            int nacteno = dataRetriever.LoadDataPageSklad(radky, stranka * rowsPerPage, rowsPerPage);
            // Drží se nejvýš dvě stránky: ta, na kterou se grid dívá, a předchozí.
            if (stranky.Count >= 2)
            {
                stranky.Clear();
            }
            stranky[stranka] = radky;
            bool posledni = nacteno <= rowsPerPage;
            int pocet = stranka * rowsPerPage + Math.Min(nacteno, rowsPerPage);
            if ((posledni && pocet != rows) || (!posledni && pocet >= rows))
            {
                if (PocetRadkuChanged != null)
                {
                    PocetRadkuChanged(this, EventArgs.Empty);
                }
            }
            return radky;
        }
    }
}
