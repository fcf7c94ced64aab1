namespace ZalveLia.ObviFen.Control.Imperative
{
	using Acf.Core.Authoring;
	using Acf;
	using Acf.Control;
	using Acf.Control.Imperative;

	/// <summary>
	/// our base class for all statements
	/// </summary>
	/// <remarks>
	/// <para>Inheritance:</para>
	/// <para>Object</para>
	/// <para>  AcfElement</para>
	/// <para>    AcfExpression(IExpression)</para>
	/// <para>      AcfStatement(IStatement)</para>
	/// <para>        Isa5PowerFlowStatement(IPowerFlowStatement)</para>
	/// <para>          Isa5PowerFlowPouCall(IPowerFlowPouCall) : IPouCall</para>
	/// <para>          Isa5PowerFlowJump(IPowerFlowJump) : IJump</para>
	/// <para>          Isa5PowerFlowReturn(IPowerFlowReturn) : IReturn</para>
	/// </remarks>
	public abstract class Isa5PowerFlowStatement : AcfPowerFlowStatement
	{
		/// <summary>
		/// ctor
		/// </summary>
		public Isa5PowerFlowStatement()
			:	base()
		{}	// ctor

		protected override AcfPersistId CreateIdCore()
		{
			// Statements take their persistent id from the shared expression id scheme, like coils
			// and contacts.
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		} // CreateIdCore

		/// <summary>
		/// Update refereces for this item and subparts.
		/// </summary>
		/// <param name="symbolsTable">Where to look for symbols.</param>
		protected override void UpdateReferencesCore(Acf.IAcfSymbolicElementTable symbolsTable)
		{
			// The base pass runs first so ENO is resolved against the same table after the
			// statement's own references.
			base.UpdateReferencesCore(symbolsTable);

			//  Variable Access
			if (ENO	!=	null)
				ENO.UpdateReferences(symbolsTable);
		} // UpdateReferencesCore

	} // Isa5PowerFlowStatement
} // ZalveLia.ObviFen.Control.Imperative
