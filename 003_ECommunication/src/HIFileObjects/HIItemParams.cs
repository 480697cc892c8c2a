/*
 * Describes one item of a fixed-width record: its name, type, width, start offset, allowed values
 * and text alignment. It also supplies the text used for an empty value and the character used to
 * pad unused width. Constructors chain from the fullest overload down to the name-and-type one,
 * which calls SetType. The null text and the fill character are derived from Type (and
 * DecimalPlaces) on first read, then cached.
 */
namespace ECommunication.HIFileObjects
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Security.Permissions;

    [DebuggerDisplay( "Name={Name}, Type={Type}, Length={Length}, Start={StartPosition}")]
    internal class HIItemParams
    {
        #region Constructors

        private HIItemParams()
        {
            Length = 0;
            DecimalPlaces = 0;
            StartPosition = 0;
            ValueMustBeEntered = true;
            TextAlign = TextAlignmentEnum.Left;
        }

        internal HIItemParams( string name, HIItemTypeEnum type)
        {
            Name = name;
            SetType(type);
        }

        /// <summary>
        /// SetType runs first through the chained constructor, so the given length replaces the 8
        /// that SetType sets for Date items.
        /// </summary>
        internal HIItemParams( string name, HIItemTypeEnum type, int length, int start):this(name, type)
        {
            Length = length;
            StartPosition = start;
        }

        internal HIItemParams(string name, HIItemTypeEnum type, int length, int start, List<string> allowedValues)
            : this( name, type, length, start)
        {
            AllowedValues = allowedValues;
        }

        internal HIItemParams(string name, HIItemTypeEnum type, int length, int start, List<string> allowedValues, bool valueMustBeEntered)
            : this(name, type, length, start, allowedValues)
        {
            ValueMustBeEntered = valueMustBeEntered;
        }


        #endregion

        #region Public Properties

        public string Name { get; private set; }

        internal HIItemTypeEnum Type { get; private set; }

        public int Length { get; private set; }

        public int DecimalPlaces { get; set; }

        public int StartPosition { get; private set; }

        public bool ValueMustBeEntered { get; set; }

        /// <summary>
        /// Cached on first read, so a later change to DecimalPlaces does not alter it. For Date and
        /// Character the default is null, so nothing is cached and each read recomputes it.
        /// </summary>
        public string NullValue
        {
            get
            {
                if (_nullValue == null)
                {
                    _nullValue = GetDefaultNullValue();
                }
                return _nullValue;
            }
            set
            {
                _nullValue = value;
            }
        }

        /// <summary>
        /// '\0' marks the value as unset, so assigning '\0' makes the next read return the type
        /// default instead.
        /// </summary>
        public char CharToFillEmptyPlace
        {
            get
            {
                if (_charToFillEmtyPlace == '\0')
                {
                    _charToFillEmtyPlace = GetDefaultCharToFillEmptyPlace();
                }
                return _charToFillEmtyPlace;
            }
            set
            {
                _charToFillEmtyPlace = value;
            }
        }

        public List<string> AllowedValues { get; set; }

        internal TextAlignmentEnum TextAlign { get; set; }

        public string Description { get; set; }

        #endregion

        #region Internal Methods

        public void ResetLength()
        {
            Length = 0;
        }

        /// <summary>
        /// Shifts the item left when leading positions are removed; for example, start 10 with
        /// shift 4 gives 6, while a shift of 11 throws. A negative shift moves the start right, and
        /// checked arithmetic throws on overflow.
        /// </summary>
        internal void TruncateStartPosition(int truncateShift)
        {
            if (truncateShift > StartPosition)
            {
                throw new ArgumentOutOfRangeException("truncateShift");
            }
            StartPosition = checked(StartPosition - truncateShift);
        }

        /// <summary>
        /// Date fixes the width at 8 and Numeric switches alignment to Right. Any other type
        /// throws. Alignment is not reset here, so changing a Numeric item to another type leaves
        /// it right-aligned.
        /// </summary>
        internal void SetType(HIItemTypeEnum type)
        {
            Type = type;
            switch (Type)
            {
                case HIItemTypeEnum.Date:
                    Length = 8;
                    break;
                case HIItemTypeEnum.Numeric:
                    TextAlign = TextAlignmentEnum.Right;
                    break;
                case HIItemTypeEnum.Character:
                    break;
                default:
                    throw new NotImplementedException(String.Format("HIItemTypeEnum='{0}'", type.ToString()));

            }
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Numeric yields "0", plus a point and one zero per decimal place; for example, 2 places
        /// gives "0.00". Date and Character yield null.
        /// </summary>
        internal string GetDefaultNullValue()
        {
            string result = null;
            switch (Type)
            {
                case HIItemTypeEnum.Numeric:
                    result = "0";
                    if (DecimalPlaces > 0)
                    {
                        result += ".";
                        for (int n = 0; n < DecimalPlaces; n++)
                        {
                            result += "0";
                        }
                    }
                    break;
                case HIItemTypeEnum.Date:
                case HIItemTypeEnum.Character:
                    break;
                default:
                    throw new NotImplementedException(String.Format("Type='{0}'", Type.ToString()));
            }
            return result;
        }

        /// <summary>
        /// Each supported type pads with a space, and an unknown type throws rather than returning
        /// '\0'.
        /// </summary>
        internal char GetDefaultCharToFillEmptyPlace()
        {
            char result = '\0';
            switch (Type)
            {
                case HIItemTypeEnum.Character:
                    result = ' ';
                    break;
                case HIItemTypeEnum.Numeric:
                    result = ' ';
                    break;
                case HIItemTypeEnum.Date:
                    result = ' ';
                    break;
                default:
                    throw new NotImplementedException(String.Format("Type='{0}'", Type.ToString()));
            }
            return result;
        }

        #endregion

        #region private Variables

        /// <summary>
        /// Backing store for NullValue; null means it has not been resolved yet.
        /// </summary>
        private string _nullValue;

        /// <summary>
        /// Backing store for CharToFillEmptyPlace; '\0' means it has not been resolved yet.
        /// </summary>
        private char _charToFillEmtyPlace;

        #endregion
    }
}
