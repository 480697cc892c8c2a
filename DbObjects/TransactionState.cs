/*
 * Transaction states; Commited and RolledOut are aliases equal to Committed and RolledBack.
 */
namespace DbObjects
{
	public enum TransactionState
	{
		Waiting,
		Opened,
		Committed,
		RolledBack,
		Commited = Committed,
		RolledOut = RolledBack
	}
}
