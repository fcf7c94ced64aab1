namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	using System;

	using Acf;
	using Acf.Control;
	using Acf.Control.Imperative;
	using Acf.Control.Imperative.Ld;
	using Acf.Core.Authoring;
	using Acf.Core.Graphical;

	/// <summary>
	/// QLD contact.
	/// </summary>
	/// <remarks>
	/// <para>Inheritance:</para>
	/// <para>Object</para>
	/// <para>	AcfElement		MarshalByRefObject, IDisposable, IAcfPersistable, IAcfCommentedPart, IAcfHelpLinkedPart, IAcfNotifyChange, IAcfNotifyPropertyChanged,</para>
	/// <para>					IAcfPropertyChanging, IAcfFactory, IAcfOwner, IAcfPartFactory, IAcfViewpointProvider, IAcfXmlElementProvider, IAcfVerifiablePart, IAcfPart</para>
	/// <para>		AcfPart	INamedPart, ICollectionProvider, ISubpartProvider,  ISymbolicElementTableLoader, ITextBufferLocationPartProvider</para>
	/// <para>			AcfRectangularPart	IAcfRectangleProvider, IAcfPointProvider</para>
	/// <para>				AcfExpression	IExpression, IExpressionPart, IOwnedExpressionPart, IExpressionIdProvider</para>
	/// <para>					AcfPowerFlowStatement	IPowerFlowStatement, IPowerFlowStatementPart, IPowerFlowStatementDataTypeProvider</para>
	/// <para>						AcfContact				IContact</para>
	/// <para>							Isa5QLDContact	</para>
	/// </remarks>
	public sealed class Isa5QLDContact : AcfContact
										,IAcfHelpLinkedPart, IAcfPointProvider, IAcfRectangleProvider, IAcfExpressionIdProvider
	{
		public IAcfElement Context	{get; private set;}

		public Isa5QLDContact(IAcfElement context, AcfContactModifier modifier)
			:	base(modifier)
		{
			Context = context;
		} // Isa5QLDContact

		#region	AcfPart Implementation

		protected override IAcfPartFactory CreateFactoryCore()
		{
			// Child parts are created by the rung factory using the same context.
			return new Isa5QLDRungFactory(Context);
		} // CreateFactoryCore

		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5QLDRectangle();
		} // CreateRectangleCore

		protected override AcfPersistId CreateIdCore()
		{
			// Contacts share the expression persistent id scheme with coils and statements.
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		} // CreateIdCore

		#endregion	AcfPart Implementation

		#region	IAcfHelpLinkedPart Implementation

		public string HelpLink
		{
			get
			{
				// Returns an empty string when no provider is available or it gives no link.
				IAcfHelpLinkProvider helpLinkProvider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
				if (helpLinkProvider == null)
					return string.Empty;

				// Always Rebuild help link.
				string link = helpLinkProvider.GetHelpLink(GetType(), Modifier).HelpLink;
				return link ?? string.Empty;
			}
		} // HelpLink

		public AcfHelpLinkFormat HelpLinkFormat
		{
			get
			{
				return AcfHelpLinkFormat.Topic;
			}
		} // HelpLinkFormat

		#endregion	IAcfHelpLinkedPart Implementation

		#region	IAcfExpressionIdProvider Implementation

		public IAcfId ExpressionId
		{
			get
			{
				// A new id object is built on every read, so references should not be compared by
				// identity.
				return new Isa5QLDExpressionId(this);
			} // get
		} // ExpressionId

		#endregion	IAcfExpressionIdProvider Implementation

		#region	IAcfPointProvider Implementation

		IAcfPoint IAcfPointProvider.Point
		{
			get
			{
				// Exposes the base point through the explicit IAcfPointProvider implementation.
				return base.Point;
			}
		} // Point

		#endregion	IAcfPointProvider Implementation

	} // Isa5QLDContact
} // ZalveLia.ObviFen.Control.Imperative.Ld
