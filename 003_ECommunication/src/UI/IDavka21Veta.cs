/*
 * Lets a UI component be handed one HIRecord through SetDavka21Veta.
 */
using ECommunication.HIFileObjects;

namespace ECommunication.UI
{
	internal interface IDavka21Veta
	{
		void SetDavka21Veta(HIRecord r);
	}
}
