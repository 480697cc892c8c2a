/*
 * Wraps a new CConnectionStringBuilder as a COneItemArray item, optionally adds itself to a
 * container, and exposes the builder through _Builder.
 */
namespace DbObjectsPg
{
	using Zalnerix.Framework.Exceptions;
    using Zalnerix.Valvivex.Framework.Common;
    using DbObjects;
    using System.ComponentModel;

    public class ConnectionStringBuilder : COneItemArray
{
    public ConnectionStringBuilder()
            : base(new CConnectionStringBuilder())
    {
    }

    public ConnectionStringBuilder(IContainer container) : this()
    {
        container.Add(this);
    }

    [Browsable(false)]
	public CConnectionStringBuilder _Builder { get { return (CConnectionStringBuilder)item; } }
}
}
