/*
 * Kinds of table join; InnerJoin shares Inner's value, so they compare equal.
 */
namespace DbObjects
{
	public enum DbJoinType
	{
		Inner,
		Left,
		Right,
		FullOuter,
		InnerJoin = Inner
	}
}
