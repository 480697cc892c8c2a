using System;
using System.Collections;
using System.ComponentModel;
using Zalnerix.Data;
using Zalnerix.Text;

namespace DbObjectsPg
{
	/// <summary>
	/// Summary description for TypedListHelper.
	/// </summary>
	public class TypedListHelper
	{
		
		/// <summary>
		/// Resolves the property descriptors a bound list exposes, following the accessor chain.
		/// With doPostProcessing the result is also sorted and filtered by PostProcessProperties.
		/// </summary>
		public static PropertyDescriptorCollection GetItemProperties(
			object list, 
			PropertyDescriptor[] listAccessors, 
			bool ignoreTopLevelTypedList,
			bool doPostProcessing)
		{
			// get the item properties
			PropertyDescriptorCollection pdc = GetItemProperties(
				list, 
				listAccessors, 
				ignoreTopLevelTypedList);
			// apply post processing if required
			if ( doPostProcessing )
			{
				return PostProcessProperties(pdc);			
			}
			else 
			{
				return pdc;
			}
		}

		/// <summary>
		/// Walks the same chain as GetItemProperties but returns the list name. With no accessors
		/// and no top-level typed list it returns an empty string.
		/// </summary>
		public static string GetListName(
			object list, 
			PropertyDescriptor[] listAccessors, 
			bool ignoreTopLevelTypedList)
		{
			// top level typed list
			if ( list is ITypedList && !ignoreTopLevelTypedList )
			{
				return ((ITypedList)list).GetListName(listAccessors);
			}

			// listAccessors is null or empty
			if ( listAccessors == null || listAccessors.Length < 1 )
			{
				return String.Empty;
			}

			// iterate down the property chain
			for ( int i=0; i<listAccessors.Length; i++ )
			{
				// A null value partway down the chain stops the descent, and the name then comes
				// from the last accessor.
				if ( list == null )
				{
					break;
				}
				else 
				{
					list = GetItemPropertyValue(list, listAccessors[i]);
				}
				// at sublevel
				if ( list is ITypedList )
				{
					PropertyDescriptor[] listAccessors2 = null;
					// When the typed list is reached on the last accessor, it receives null
					// accessors.
					if ( i < listAccessors.Length-1 )
					{
						listAccessors2 = new PropertyDescriptor[listAccessors.Length-i-1];
						for ( int j=0; j<listAccessors2.Length; j++ )
						{
							listAccessors2[j] = listAccessors[j+i+1];
						}
					}
					return ((ITypedList)list).GetListName(listAccessors2);
				}
			}
			// did not find sublevel
			return (string)(ToApp)listAccessors[listAccessors.Length-1].Name;
		}		

		public static PropertyDescriptorCollection PostProcessProperties(PropertyDescriptorCollection pdc)
		{
			// Sorting comes first, so the filtered collection keeps PropertyOrderComparer order.
			pdc = pdc.Sort(new PropertyOrderComparer());
			ArrayList browsable = new ArrayList();
			// filter from the list properties tagged not to browse
			foreach ( PropertyDescriptor pd in pdc )
			{
				// A property is kept only if it passes both the standard Browsable check and the
				// GridBrowsable check. The cast expects a GridBrowsableAttribute in every
				// descriptor's attributes.
				if ( 
					pd.IsBrowsable &&
					((GridBrowsableAttribute)pd.Attributes[typeof(GridBrowsableAttribute)])
						.Browsable != GridBrowsable.No)
				{
					browsable.Add(pd);
				}
			}
			pdc = new PropertyDescriptorCollection(
				(PropertyDescriptor[])browsable.ToArray(typeof(PropertyDescriptor)));
			return pdc;
		}

		/// <summary>
		/// Returns the first non-null element of an enumerable, or null when it is empty or holds
		/// only nulls. A non-enumerable object is returned as is. The enumerator is not disposed.
		/// </summary>
		private static object GetItem(object list)
		{
			if ( list is IEnumerable )
			{
				IEnumerator enumerator = ((IEnumerable)list).GetEnumerator();
				while ( enumerator.MoveNext() )
				{
					object item = enumerator.Current;
					if ( item != null )
					{
						return item;
					}
				}
				// empty list
				return null;
			}

			// not a list
			return list;
		}

		private static PropertyDescriptorCollection GetItemProperties(
			object list,
			bool ignoreTopLevelTypedList)
		{
			// list equals null
			if ( list == null )
			{
				return PropertyDescriptorCollection.Empty;
			}
			// top level typed list
			if ( list is ITypedList && !ignoreTopLevelTypedList )
			{
				return ((ITypedList)list).GetItemProperties(null);
			}

			// A sample item is preferred over the declared type because its runtime type can
			// expose more properties.
			object item = GetItem(list);
			
			// item is not null
			if ( item != null )
			{
				return TypeDescriptor.GetProperties(item, false);
			}
			
			// list is empty, try to get properties out
			// from the type
			PropertyDescriptorCollection pdc = GetItemPropertiesOfType(list.GetType());
			if ( pdc != null )
			{
				return pdc;
			}
			
			// fallback, just try to get basic properties out
			return TypeDescriptor.GetProperties(list, false);
		}

		private static PropertyDescriptorCollection GetItemProperties(
			object list,
			PropertyDescriptor[] listAccessors,
			bool ignoreTopLevelTypedList)
		{
			// top level typed list
			if ( list is ITypedList && !ignoreTopLevelTypedList )
			{
				return ((ITypedList)list).GetItemProperties(listAccessors);
			}

			// listAccessors is null or empty
			if ( listAccessors == null || listAccessors.Length < 1 )
			{
				return GetItemProperties(list, ignoreTopLevelTypedList);
			}

			// iterate down the property chain
			for ( int i=0; i<listAccessors.Length; i++ )
			{
				if ( list == null )
				{
					break;
				}
				else 
				{
					list = GetItemPropertyValue(list, listAccessors[i]);
				}
				// at sublevel
				if ( list is ITypedList )
				{
					PropertyDescriptor[] listAccessors2 = null;
					if ( i < listAccessors.Length-1 )
					{
						listAccessors2 = new PropertyDescriptor[listAccessors.Length-i-1];
						for ( int j=0; j<listAccessors2.Length; j++ )
						{
							listAccessors2[j] = listAccessors[j+i+1];
						}
					}
					return ((ITypedList)list).GetItemProperties(listAccessors2);
				}
			}
			// did not find sublevel
			return GetItemProperties(list, false);
		}

		/// <summary>
		/// Only array types yield an element type here. Other collections get an empty collection,
		/// never null.
		/// </summary>
		private static PropertyDescriptorCollection GetItemPropertiesOfType(Type type)
		{
			// try the array element type
			Type itemType = type.GetElementType();
			if ( itemType != null )
			{
				return TypeDescriptor.GetProperties(itemType);
			}
			// return empty collection
			return PropertyDescriptorCollection.Empty;
		}

		/// <summary>
		/// Reads the property from the first non-null item only, so the chain is followed through
		/// one representative item.
		/// </summary>
		private static object GetItemPropertyValue(object list, PropertyDescriptor pd)
		{
			object item = GetItem(list);
			if ( item == null )
			{
				return null;
			}

			return pd.GetValue(item);
		}
	}
}
