/*
 * Represents one serializable invoice line: batch number, type, year and month, price and total
 * price, and two integer fields, one of which (DUHR) is limited to 1–4. GetPersistor wraps the
 * item for XML saving and loading.
 */
using System;
using System.IO.IsolatedStorage;
using System.Security.Principal;
using System.Xml;
using System.Xml.Serialization;
using VALVIVEX.Tools.XML;
using VALVIVEX.Tools.Helpers;

namespace ECommunication
{
    [XmlRoot("InvoiceItem", Namespace = "", IsNullable = false)]
    public class InvoiceItem
    {
        public InvoiceItem()
        {
            this.DBODY = 0;
        }
        public InvoiceItem(int batchNum, string type, int month, int year, decimal? price)
        {
            this.BatchNumber = batchNum;
            this.Type = type;
            this.Month = month;
            this.Year = year;
            this.Price = price;
        }

        /// <summary>
        /// Delegates the shared fields to the five-argument constructor, then sets DBODY and DUHR;
        /// the five-argument form leaves DUHR at its initial 1.
        /// </summary>
        public InvoiceItem(int batchNum, string type, int month, int year, decimal? price, int body, int duhr) : this(batchNum, type, month, year, price)
        {
            this.DBODY = body;
            this.DUHR = duhr;
        }

        [XmlElement("BatchNumber")]
        public int BatchNumber { get; set; }

        [XmlElement("Type")]
        public string Type { get; set; }
        /// <summary>
        /// Built from Year and Month, with the month padded to two digits: Year 2023 and Month 3
        /// give "2023/03". XmlIgnore keeps it out of the XML.
        /// </summary>
        [XmlIgnore]
        public string TimePeriod {
            get
            {
                return Year.ToString() + '/' + Month.ToString().PadLeft(2,'0');
            }
        }
        [XmlElement("Price")]
        public decimal? Price { get; set;}
        [XmlElement("Year")]
        public int Year { get; set; }
        [XmlElement("Month")]
        public int Month { get; set; }
        [XmlElement("DBODY")]
        public int DBODY { get; set; }
        private int _duhr = 1;
        [XmlElement("DUHR")]
        public int DUHR {
            get { return _duhr; }
            set
            {
                // Any value outside 1–4 throws ArgumentException and leaves the previous value in
                // place.
                if (value < 1 || value > 4)
                    throw new ArgumentException("Allowed values are 1,2,3 or 4.");
                _duhr = value;
            }
        }
        [XmlElement("TotalPrice")]
        public decimal? TotalPrice { get; set; }
     

        public IXmlPersist GetPersistor() {
		    return new XmlPersistor<InvoiceItem>(this);
	    }
    }
}
