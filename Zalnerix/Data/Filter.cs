using System;

namespace Zalnerix.Data
{
	/// <summary>
	/// A condition on rows: a column (or a child filter) on the left, an operator and up to two
	/// right operands; filters join with &amp;, | and !. <see cref="All"/> passes every row,
	/// <see cref="None"/> none.
	/// </summary>
	[Serializable]
	public class Filter
	{
		public static readonly Filter All = new Filter();
		public static readonly Filter None = new Filter();

		private Filter()
		{
		}

		public Filter(object lOperand, Operator oper) : this(lOperand, oper, null, null)
		{
		}

		public Filter(object lOperand, Operator oper, object rOperand) : this(lOperand, oper, rOperand, null)
		{
		}

		public Filter(object lOperand, Operator oper, object rOperand, object rOperand2)
		{
			CheckFilter(oper, lOperand, rOperand, rOperand2);
			LOperand = lOperand;
			Operator = oper;
			ROperand = rOperand;
			ROperand2 = rOperand2;
		}

		public object LOperand { get; private set; }

		public Operator Operator { get; private set; }

		public object ROperand { get; private set; }

		public object ROperand2 { get; private set; }

		public static Filter Create(object lOperand, Operator oper, object rOperand)
		{
			return new Filter(lOperand, oper, rOperand, null);
		}

		public static Filter Create(object lOperand, Operator oper, object rOperand, object rOperand2)
		{
			return new Filter(lOperand, oper, rOperand, rOperand2);
		}

		/// <summary>
		/// The row with the given GUID.
		/// </summary>
		public static Filter OnGuid(Guid guid)
		{
			return new Filter("GUID", Operator.je_rovne, guid);
		}

		/// <summary>
		/// Throws when the operands do not fit the operator.
		/// </summary>
		public static void CheckFilter(Operator oper, object lOperand, object rOperand, object rOperand2)
		{
			if (oper == null)
				throw new ArgumentNullException("oper");
			if (lOperand == null)
				throw new ArgumentNullException("lOperand");
			if (!(lOperand is string) && !(lOperand is Filter))
				throw new ArgumentException("The left operand must be a column name or a filter.", "lOperand");
			if (oper.RightOperands == 2 && (rOperand == null || rOperand2 == null))
				throw new ArgumentException("Operator " + oper + " needs two right operands.");
			if (oper.RightOperands < 2 && rOperand2 != null)
				throw new ArgumentException("Operator " + oper + " takes one right operand.");
			if ((oper == Operator.and || oper == Operator.or) && !(lOperand is Filter && rOperand is Filter))
				throw new ArgumentException("Operator " + oper + " joins two filters.");
		}

		public static Filter operator &(Filter a, Filter b)
		{
			if (a == null) return b;
			if (b == null) return a;
			return new Filter(a, Operator.and, b);
		}

		public static Filter operator |(Filter a, Filter b)
		{
			if (a == null) return b;
			if (b == null) return a;
			return new Filter(a, Operator.or, b);
		}

		public static Filter operator !(Filter a)
		{
			return new Filter(a, Operator.not);
		}
	}
}
