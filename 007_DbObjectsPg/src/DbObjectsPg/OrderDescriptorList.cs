/*
 * A list of OrderDescriptor whose fragments are joined into one ORDER BY clause text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DbObjectsPg
{
	[Serializable]
	public class OrderDescriptorList : List<OrderDescriptor>
	{
		public OrderDescriptorList() { }
		
		public OrderDescriptorList(params OrderDescriptor[] orders)
		{
			this.AddRange(orders);
		}

		/// <summary>
		/// Joins the fragments with ", " in list order; an empty list gives "".
		/// </summary>
		public string GetOrderByClause()
		{
			StringBuilder sb = new StringBuilder();

			bool first = true;

			foreach (OrderDescriptor od in this)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					sb.Append(", ");
				}

				sb.Append(od.GetOrderByClause());
			}

			return sb.ToString();
		}
	}
}
