/*
 * Pairs a property name with a sort direction, both fixed at construction; arrays of these give
 * the list ordering in the status holders.
 */
using System;
using System.ComponentModel;

namespace ECommunication.BookOfSubmissions
{
    [System.Diagnostics.DebuggerDisplay("{PropertyName} {SortDirection}")]
    public class ListSortDescriptor
    {
        public ListSortDescriptor(string propertyName, ListSortDirection sortDirection)
        {
            // Rejects whitespace-only names as well as null and empty ones, all with
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            this.PropertyName = propertyName;
            this.SortDirection = sortDirection;
        }

        public string PropertyName
        {
            get;
            // The private setter makes the pair immutable after construction.
            private set;
        }
        public ListSortDirection SortDirection
        {
            get;
            private set;
        }
    }
}
