using System;

namespace Zalnerix.Data
{
	/// <summary>
	/// Marks how a property shows in a grid; a property without it counts as <see cref="GridBrowsable.Yes"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class GridBrowsableAttribute : Attribute
	{
		public static readonly GridBrowsableAttribute Default = new GridBrowsableAttribute(GridBrowsable.Yes);

		public GridBrowsableAttribute(GridBrowsable browsable)
		{
			Browsable = browsable;
		}

		public GridBrowsable Browsable { get; private set; }
	}
}
