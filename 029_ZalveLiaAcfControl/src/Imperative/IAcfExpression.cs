/*
 * Base contract for every expression node in this namespace. It exposes a read-only data type,
 * value and owning language container, plus a settable execution order.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.Core.Authoring;

	public interface IAcfExpression : IAcfExpressionPart
	{
		IAcfDataType DataType
		{
			get;
		}

		IAcfValue Value
		{
			get;
		}

		IAcfLanguageContainer LanguageContainer
		{
			get;
		}

		int ExecutionOrder
		{
			get;
			set;
		}

		/// <summary>
		/// The symbol table is passed in by the caller, so the same expression can be re-bound
		/// against a different table.
		/// </summary>
		void UpdateReferences(IAcfSymbolicElementTable symbolsTable);
	}
}
