/*
 * An element access bound to a settable IAcfVariable. It holds settable logical and physical
 * values and a Locked flag, plus a read-only literal value.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfVariableAccess : IAcfElementAccess, IAcfExpressionCollectionProvider
	{
		IAcfValue LogicalValue
		{
			get;
			set;
		}

		IAcfValue PhysicalValue
		{
			get;
			set;
		}

		bool Locked
		{
			get;
			set;
		}

		IAcfVariable Variable
		{
			get;
			set;
		}

		IAcfValue LiteralValue
		{
			get;
		}

		/// <summary>
		/// Checks whether a given right-hand expression can be assigned to this access before any
		/// assignment is made.
		/// </summary>
		bool CanAssignFrom(IAcfExpression right);
	}
}
