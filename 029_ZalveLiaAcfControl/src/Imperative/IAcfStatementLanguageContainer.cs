/*
 * A language container that holds statements. It can look up expressions at a line and column and
 * offers a GetExecutionOrder call. Its manual execution order flag sits beside a read-only query
 * for whether manual ordering is supported.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using System.Collections.Generic;

	public interface IAcfStatementLanguageContainer : IAcfLanguageContainer, IAcfExpressionCollectionProvider
	{
		/// <summary>
		/// The result is an enumerable, so one position may match no expression or several.
		/// </summary>
		System.Collections.Generic.IEnumerable<IAcfExpression> LocateLineColumn(int line, int column);

		void GetExecutionOrder();

		bool IsManualExecutionOrderSupported
		{
			get;
		}

		bool IsManualExecutionOrder
		{
			get;
			set;
		}
	}
}
