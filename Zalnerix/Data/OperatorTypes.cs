/*
 * Names the filter operator kinds. Members take the implicit values 0 upward in declared order, so
 * inserting or reordering one renumbers those after it.
 */
namespace Zalnerix.Data
{
	/// <summary>
	/// Kinds of filter operators.
	/// </summary>
	public enum OperatorTypes
	{
		rovne,
		nie_je_rovne,
		mensie,
		mensie_rovne,
		vacsie,
		vacsie_rovne,
		medzi,
		nemedzi,
		je_definovane,
		nie_je_definovane,
		like,
		not_like,
		obsahuje,
		neobsahuje,
		zacina,
		datum_je_rovne,
		datum_je_rozne,
		datum_je_mensie,
		datum_je_mensie_rovne,
		datum_je_vacsie,
		datum_je_vacsie_rovne,
		datum_je_medzi,
		datum_nieje_medzi,
		and,
		or,
		not
	}
}
