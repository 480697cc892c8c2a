/*
 * Holds certificates as a bindable list that a data grid can sort by clicking a column header.
 * ApplySortCore orders a copy of the items with CompareCertificates, writes them back through the
 * inner list and raises one Reset notification. It keeps the sort property and direction so the
 * grid can show the sort state. The IComponent and IDisposable members let the designer host the
 * list as a component. Lookups use Certificate.Equals, so they match by issuer and serial number.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.Certificates
{
	public class CertificateCollection : System.ComponentModel.BindingList<Certificate>, ICertificateCollection, IComponent, IDisposable
	{
		private PropertyDescriptor _sortProperty;

		private ListSortDirection _sortDirection;

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return _sortProperty; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return _sortDirection; }
		}

		protected override bool IsSortedCore
		{
			get { return _sortProperty != null; }
		}

		protected override void RemoveSortCore()
		{
			_sortProperty = null;
		}

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			if (prop == null)
			{
				this.RemoveSortCore();
				return;
			}
			
			// Get list to sort
			Certificate[] items = new Certificate[this.Items.Count];
			this.Items.CopyTo(items, 0);

			int sortResult;

			// Apply and set the sort, asc or desc.
			Array.Sort(items, delegate(Certificate x, Certificate y)
			{
				sortResult = this.CompareCertificates(x, y, prop);
				// Descending order negates the comparison result, so 3 becomes -3.
				return direction == ListSortDirection.Ascending ? sortResult : -sortResult;
			});

			// Clear the bounded list
			this.Items.Clear();

			// Add the sorted items to the bounded list
			for (int i = 0; i < items.Length; i++)
			{
				this.Items.Insert(i, items[i]);
			}

			_sortProperty = prop;
			_sortDirection = direction;
			// Items is the inner list, so the clear and reinsert above raised no per-item change
			// events; this single Reset makes bound controls reread the whole list.
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}

		// Compares two certificates by the given property.
		private int CompareCertificates(Certificate x, Certificate y, PropertyDescriptor prop)
		{
			// Null certificates and null property values sort before non-null ones. Comparable
			// values such as NotAfter dates use their own CompareTo, and any other value falls
			// back to its ToString text.
			if (ReferenceEquals(x, null))
			{
				return ReferenceEquals(y, null) ? 0 : -1;
			}
			if (ReferenceEquals(y, null))
			{
				return 1;
			}

			// Get property values
			object valueX = prop.GetValue(x);
			object valueY = prop.GetValue(y);

			// Determine sort order
			if (valueX == null)
			{
				return valueY == null ? 0 : -1;
			}
			if (valueY == null)
			{
				return 1;
			}

			IComparable asComparableX = valueX as IComparable;
			if (asComparableX != null)
			{
				return asComparableX.CompareTo(valueY);
			}

			return valueX.ToString().CompareTo(valueY.ToString());
		}

		#region IComponent Members

		private event EventHandler _disposed;

		event EventHandler IComponent.Disposed
		{
			add { this._disposed += value; }
			remove { this._disposed -= value; }
		}

		private ISite _site;

		ISite IComponent.Site
		{
			get { return _site; }
			set { _site = value; }
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Only raises Disposed to its subscribers; the items stay in the list.
		/// </summary>
		void IDisposable.Dispose()
		{
			this.OnDisposed(EventArgs.Empty);
		}

		private void OnDisposed(EventArgs e)
		{
			if (this._disposed != null)
			{
				this._disposed(this, e);
			}
		}

		#endregion


		#region ICollection Members

		public bool Contains(ICertificateInfo certificate)
		{
			return IndexOf(certificate) >= 0;
		}

		internal bool Contains(X509Certificate certificate)
		{
			return IndexOf(certificate) >= 0;
		}

		/// <summary>
		/// Linear scan that returns the first index whose certificate equals the argument, or -1
		/// when there is none.
		/// </summary>
		public int IndexOf(ICertificateInfo certificate)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if(this[i].Equals(certificate))
				{
					return i;
				}
			}

			return -1;
		}

		internal int IndexOf(X509Certificate certificate)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Equals(certificate))
				{
					return i;
				}
			}

			return -1;
		}

		#endregion
	}
}
