/*
 * View model for the attachment selection dialog built from a case detail. The constructor turns
 * each medical record into an AttachementItem; all items start unselected and the window binds to
 * them. After the dialog, BuildResultDoc deep-copies the case JSON and removes the attachment
 * entries whose items were not selected, returning a new wrapper. Items and JSON entries are
 * matched by index. This relies on MedicalRecords and the "attachment" array having the same order
 * and length.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class SelectAttachmentsWindowModel : IModel, INotifyPropertyChanged
    {
        #region Fields

        private readonly DetailCaseOutputWrapper detailCase;
        private readonly AttachementItem[] items;

        #endregion Fields

        #region Constructors

        public SelectAttachmentsWindowModel(DetailCaseOutputWrapper detailCase)
        {
            this.detailCase = detailCase;
            items = detailCase.MedicalRecords.Select(r => new AttachementItem(r)).ToArray();
        }

        #endregion Constructors

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        public bool DialogResult { get; private set; }

        public AttachementItem[] Items => items;

        public string SummaryPlain => detailCase.SummaryPlain;

        #endregion Properties

        #region Methods

        public DetailCaseOutputWrapper BuildResultDoc()
        {
            DetailCaseOutputWrapper re = null;

            // Returns null when the case has no JSON or the JSON has no "attachment" array.
            if (detailCase?.Json != null)
            {
                // Working on a deep clone leaves the original detailCase unchanged, so the method
                // can be called again with different selections.
                JObject ra = (JObject)detailCase.Json.DeepClone();
                JArray m = ra["attachment"] as JArray;
                if (m != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        // Walking from the last index down means RemoveAt never shifts entries not
                        // yet visited. For example, with 3 items and only index 1 selected,
                        // indexes 2 and then 0 are removed, leaving one entry.
                        int jr = items.Length - i - 1;
                        if (!items[jr].IsSelected)
                        {
                            m.RemoveAt(jr);
                        }
                    }

                    re = new DetailCaseOutputWrapper(ra);
                }
            }

            return re;
        }


        public void Init(Dispatcher dispatcher)
        {
        }

        #endregion Methods

        #region Classes

        public class AttachementItem : INotifyPropertyChanged
        {
            #region Fields

            /// <summary>
            /// Backing field for IsSelected; starts false, so nothing is attached unless the user
            /// ticks it.
            /// </summary>
            private bool isSelected;

            #endregion Fields

            #region Constructors

            public AttachementItem(DetailCaseOutputWrapper.MedicalRecordWrapper record)
            {
                this.ContentType = record.ContentType;
                this.Description = record.Description;
                this.DownloadUrl = record.DownloadUrl;

                this.isSelected = false;
            }

            #endregion Constructors

            #region Events

            public event PropertyChangedEventHandler PropertyChanged;

            #endregion Events

            #region Properties

            public string ContentType { get; private set; }
            public string Description { get; private set; }
            public string DownloadUrl { get; private set; }

            public bool IsSelected
            {
                get => isSelected;

                set
                {
                    // The event is raised only on a real change, so setting the same value twice
                    // notifies once.
                    if (this.isSelected != value)
                    {
                        this.isSelected = value;

                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
                    }
                }
            }

            /// <summary>
            /// Three lines for the tooltip: description, content type and download URL.
            /// </summary>
            public string ToolTipText => string.Format("Popis: {0}\nTyp: {1}\nURL: {2}", Description, ContentType, DownloadUrl);

            #endregion Properties
        }
        #endregion Classes
    }
}
