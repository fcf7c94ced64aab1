/*
 * Models a unary NOT expression whose operator is bound by name: reference updating looks up "NOT"
 * in the symbol table and stores the result for GetOperatorCore. Its value comes from the right
 * operand, or a false elementary value when there is none.
 */
namespace ZalveLia.ObviFen.Control.Imperative
{
	/// <summary>
	/// Logical NOT.
	/// </summary>
	/// <remarks>
	/// <para>Inputs: BOOL</para>
	/// <para>Outputs: BOOL</para>
	/// </remarks>
	public sealed class Isa5Not : ZalveLia.Acf.Control.Imperative.AcfUnary
	{
		// Members
		private ZalveLia.Acf.Control.IAcfOperator _operator =  null;
		// Methods
		// AcfExpression implementation
		protected override ZalveLia.Acf.Control.IAcfOperator GetOperatorCore()
		{
			// Stays null until UpdateReferencesCore has run and the symbol table held "NOT".
			return _operator;

		} // GetOperatorCore

		protected override ZalveLia.Acf.Control.IAcfValue GetValueCore()
		{
			ZalveLia.Acf.Control.Imperative.IAcfExpression right =  Right;

			return	right != null
					?	right.Value
					:	new ZalveLia.ObviFen.Control.Isa5ElementaryValue(/* value */ false)
					;

		} // GetValueCore

		protected override void UpdateReferencesCore(ZalveLia.Acf.IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);
			_operator = symbolsTable.Find<ZalveLia.Acf.Control.IAcfOperator>("NOT");
			// Subscribing happens only on a successful lookup; if "NOT" is missing, the operator
			// stays null.
			if (_operator != null)
				SubscribeToComponent(_operator);
		} // UpdateReferencesCore

	} // Isa5Not

} // ZalveLia.ObviFen.Control.Imperative
