namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	using System;
	using System.Drawing;
	using System.Linq;

	using Acf;
	using Acf.Control;
	using Acf.Control.Imperative;
	using Acf.Control.Imperative.Ld;

	using Acf.Core.Authoring;
	using Acf.Core.Graphical;

	/// <summary>
	/// QLD branch.
	/// </summary>
	/// <remarks>
	/// <para>Inheritance:</para>
	/// <para>Object</para>
	/// <para>	AcfElement		MarshalByRefObject, IDisposable, IAcfPersistable, IAcfNotifyChange, IAcfNotifyPropertyChanged, IAcfPropertyChanging, IAcfFactory, IAcfOwner,</para>
	/// <para>					IAcfPartFactory, IAcfXmlElementProvider, IAcfVerifiablePart, IAcfCommentedPart, IAcfHelpLinkedPart, IAcfViewpointProvider, IAcfPart</para>
	/// <para>		AcfPart	INamedPart, ICollectionProvider, ISubpartProvider, ITextBufferLocationPartProvider, ISymbolicElementTableLoader</para>
	/// <para>			AcfRectangularPart	IRectangleProvider</para>
	/// <para>				AcfBranch		IBranch</para>
	/// <para>					Isa5QLDBranch	IHelpLinkedPart, IPointProvider</para>
	/// </remarks>
	public sealed class Isa5QLDBranch :	AcfBranch
										,IAcfHelpLinkedPart, IAcfPointProvider
	{
		public IAcfElement Context			{get; private set;}
		internal readonly Isa5QLDBranchCore	BranchCore = new Isa5QLDBranchCore();

		public Isa5QLDBranch(IAcfElement context)
		{
			Context = context;
		} // Isa5QLDBranch

		/// <summary>
		/// do this object fire event to other concerns?
		/// </summary>
		public override bool RaiseRelayedEvents
		{
			// Neither the branch nor its sub-branch collection relays events to other listeners.
			get {return false;}
		} // RaiseRelayedEvents

		#region	IAcfPart Implementation

		protected override IAcfCollection<IAcfSubBranch> CreateSubBranchesCore()
		{
			AcfCollection<IAcfSubBranch>	col =	(AcfCollection<IAcfSubBranch>)
															base.CreateSubBranchesCore();
			// Turned off on the collection created by the base, so adding or removing sub-branches
			// relays no events either.
			col.RaiseRelayedEvents = false;

			return	col;
		} // CreateAsSubBranchesCore

		#endregion	IAcfPart Implementation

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
			// Uses the first language container of this thread; with none, the id is built with a
			// null container id.
			IAcfLanguageContainer			container =	GetThreadElements<IAcfLanguageContainer>().FirstOrDefault();
			IAcfLanguageContainerPersistId	persistId =	container	==	null
															?	null
															:	(IAcfLanguageContainerPersistId)container.Id;

			// Create the id of branch object
			return new Isa5QLDBranchPersistId(persistId, BranchCore);

		} // CreateIdCore

		#endregion	AcfPart Implementation

		#region	Isa5QLDBranch Implementation

		/// <summary>
		/// store the line of the owning rung and the given position in the branch core
		/// </summary>
		/// <param name="pt">the position of the branch</param>
		internal void FillStatementCore(Point pt)
		{
			// RungY keeps its old value when no owning rung is found; X and Y are always updated.
			Isa5QLDRung rung = AcfPart.FindSubpart<Isa5QLDRung>(this);
			if (rung != null)
				this.BranchCore.RungY = rung.TextBufferLocation.TextBufferLine;

			this.BranchCore.X = pt.X;
			this.BranchCore.Y = pt.Y;
		} //  FillStatementCore

		#endregion	Isa5QLDBranch Implementation

		#region	IAcfHelpLinkedPart Implementation

		public string HelpLink
		{
			get
			{
				// Returns an empty string when no help link provider is available or it gives no
				// link.
				IAcfHelpLinkProvider helpLinkProvider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
				if (helpLinkProvider == null)
					return string.Empty;

				// Always Rebuild help link.
				string link = helpLinkProvider.GetHelpLink(GetType(), null).HelpLink;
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

	} // Isa5QLDBranch
} // ZalveLia.ObviFen.Control.Imperative.Ld
