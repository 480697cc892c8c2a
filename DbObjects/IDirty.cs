using System;

namespace DbObjects
{
	/// <summary>
	/// An object that knows whether its data changed since it was last accepted.
	/// </summary>
	public interface IDirty
	{
		bool Dirty { get; }

		event EventHandler DirtyChanged;
	}
}
