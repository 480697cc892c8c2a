/*
 * Defines a fixed set of filter operators as shared static instances, each pairing an
 * OperatorTypes value with how many right operands it takes. The constructor is private, so these
 * fields are the only instances, and Filter compares them by reference (such as oper ==
 * Operator.and).
 */
using System;

namespace Zalnerix.Data
{
	/// <summary>
	/// A filter operator: one instance per kind, compared by reference.
	/// </summary>
	[Serializable]
	public sealed class Operator
	{
		public static readonly Operator je_rovne = new Operator(OperatorTypes.rovne, 1);
		public static readonly Operator je_rozne = new Operator(OperatorTypes.nie_je_rovne, 1);
		public static readonly Operator je_mensie = new Operator(OperatorTypes.mensie, 1);
		public static readonly Operator je_mensie_rovne = new Operator(OperatorTypes.mensie_rovne, 1);
		public static readonly Operator je_vacsie = new Operator(OperatorTypes.vacsie, 1);
		public static readonly Operator je_vacsie_rovne = new Operator(OperatorTypes.vacsie_rovne, 1);
		/// <summary>
		/// Operators with two right operands need both rOperand and rOperand2 in
		/// Filter.CheckFilter; one with fewer may not have rOperand2.
		/// </summary>
		public static readonly Operator je_medzi = new Operator(OperatorTypes.medzi, 2);
		public static readonly Operator nie_je_medzi = new Operator(OperatorTypes.nemedzi, 2);
		/// <summary>
		/// Zero right operands: Filter's two-argument constructor suits these, leaving both right
		/// operands null.
		/// </summary>
		public static readonly Operator je_zadane = new Operator(OperatorTypes.je_definovane, 0);
		public static readonly Operator je_nezadane = new Operator(OperatorTypes.nie_je_definovane, 0);
		public static readonly Operator like = new Operator(OperatorTypes.like, 1);
		public static readonly Operator not_like = new Operator(OperatorTypes.not_like, 1);
		public static readonly Operator obsahuje = new Operator(OperatorTypes.obsahuje, 1);
		public static readonly Operator neobsahuje = new Operator(OperatorTypes.neobsahuje, 1);
		public static readonly Operator zacina = new Operator(OperatorTypes.zacina, 1);
		public static readonly Operator datum_je_rovne = new Operator(OperatorTypes.datum_je_rovne, 1);
		public static readonly Operator datum_je_rozne = new Operator(OperatorTypes.datum_je_rozne, 1);
		public static readonly Operator datum_je_mensie = new Operator(OperatorTypes.datum_je_mensie, 1);
		public static readonly Operator datum_je_mensie_rovne = new Operator(OperatorTypes.datum_je_mensie_rovne, 1);
		public static readonly Operator datum_je_vacsie = new Operator(OperatorTypes.datum_je_vacsie, 1);
		public static readonly Operator datum_je_vacsie_rovne = new Operator(OperatorTypes.datum_je_vacsie_rovne, 1);
		public static readonly Operator datum_je_medzi = new Operator(OperatorTypes.datum_je_medzi, 2);
		public static readonly Operator datum_nieje_medzi = new Operator(OperatorTypes.datum_nieje_medzi, 2);
		/// <summary>
		/// "and" and "or" count one right operand: the second filter goes in rOperand, and
		/// CheckFilter requires both operands to be filters.
		/// </summary>
		public static readonly Operator and = new Operator(OperatorTypes.and, 1);
		public static readonly Operator or = new Operator(OperatorTypes.or, 1);
		/// <summary>
		/// "not" takes only its left operand, the filter to invert, as the ! operator on Filter
		/// builds it.
		/// </summary>
		public static readonly Operator not = new Operator(OperatorTypes.not, 0);

		private Operator(OperatorTypes type, int rightOperands)
		{
			OperatorType = type;
			RightOperands = rightOperands;
		}

		public OperatorTypes OperatorType { get; private set; }

		/// <summary>
		/// How many right operands the operator takes (0, 1 or 2).
		/// </summary>
		public int RightOperands { get; private set; }

		/// <summary>
		/// The text is the OperatorTypes name, which Filter.CheckFilter puts into its error
		/// messages.
		/// </summary>
		public override string ToString()
		{
			return OperatorType.ToString();
		}
	}
}
