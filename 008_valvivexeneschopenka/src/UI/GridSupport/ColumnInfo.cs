/*
 * Holds the grid column layout that is kept between sessions. Each ColumnInfoObj carries one
 * column's name, header text, width, visibility and display position. ColumnInfoCol gathers these
 * objects in a SortedCollection and can look a column up by name. Every setter raises
 * PropertyChanged only when the value really changes, so listeners get one notice per change.
 * Name, Width, Visible and DisplayIndex are written as XML attributes, and HeaderName is skipped
 * by the XmlSerializer.
 */
using System;
using System.ComponentModel;
using valvivex.eNeschopenka.UI.Components;
using System.Xml.Serialization;

namespace valvivex.eneschopenka.UI.GridSupport
{
    [Serializable()]
    public class ColumnInfoCol : SortedCollection<ColumnInfoObj>
    {
        /// <summary>
        /// Scans linearly and compares Name by ordinal string equality. It returns true at the
        /// first match and false for an empty collection, so duplicate names are not detected.
        /// </summary>
        internal bool Exists(string name)
        {
            foreach (ColumnInfoObj columnInfo in this)
            {
                if (columnInfo.Name == name) return true;
            }
            return false;
        }

    }

    [Serializable()]
    public class ColumnInfoObj : INotifyPropertyChanged
    {
        /// <summary>
        /// A new column starts visible, with width and display index -1. These match the field
        /// initializers and the DefaultValue attributes, so an unset width or position is left out
        /// of the serialized XML.
        /// </summary>
        public ColumnInfoObj() { _visible = true; _width = -1; _displayIndex = -1; }
        private string _name;
        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Name"));
                }
            }
        }

        private string _headerName;
        /// <summary>
        /// This value is not serialized, so the header text must be set again after the layout is
        /// deserialized.
        /// </summary>
        [XmlIgnore()]
        public string HeaderName
        {
            get { return _headerName; }
            set
            {
                if (_headerName != value)
                {
                    _headerName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("HeaderName"));
                }
            }
        }

        private int _width = -1;
        [XmlAttribute]
        [DefaultValue(-1)]
        public int Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Width"));
                }
            }
        }

        private bool _visible = true;
        [XmlAttribute]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Visible"));
                }
            }
        }

        private int _displayIndex = -1;
        [XmlAttribute]
        [DefaultValue(-1)]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (_displayIndex != value)
                {
                    _displayIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("DisplayIndex"));
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event to the current subscribers and does nothing when none are attached.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, e);
        }
        #endregion

    }
}
