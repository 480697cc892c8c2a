using System.Runtime.InteropServices;

namespace valvivex.lib.ValvivexAssist
{
	/// <summary>
	/// Spojení s asistentem hostitele (oznámení na ploše): stav objektu se mění v dávce Begin - Set* - Commit;
	/// záporný návratový kód je chyba, Begin vrací handle dávky.
	/// </summary>
	[ComVisible(true)]
	public interface IDpAsyncConnector
	{
		int StateBeginObjectState(string objectType, string objectId, string operation, int timeout);
		int StateSetObjectProperty(int handle, string name, string value);
		int StateCommitObjectState(int handle);
	}
}
