namespace ZalveLia.ObviFen.Control.Imperative
{
	using System;
	using System.Collections.Generic;

	using Acf.Core.Authoring;
	using Acf.Core.Graphical;

	using Acf;
	using Acf.Control;
	using Acf.Control.Imperative;

	/// <remarks>
	/// <para>Inheritance:</para>
	/// <para>Object</para>
	/// <para>	AcfElement			MarshalByRefObject, IDisposable, IAcfPersistable, IAcfXmlElementProvider, IAcfTextBufferLocationPartProvider, IAcfVerifiablePart,</para>
	/// <para>						IAcfCommentedPart, IAcfHelpLinkedPart, IAcfNotifyChange, IAcfNotifyPropertyChanged, IAcfPropertyChanging, IAcfViewpointProvider</para>
	/// <para>		AcfExpression	IAcfExpression, IAcfExpressionPart</para>
	/// <para>		 AcfStatement		IAcfStatement</para>
	/// <para>		  Isa5PowerFlowStatement	IAcfPowerFlowStatement</para>
	/// <para>		    Isa5PowerFlowJump			IAcfJump</para>
	/// </remarks>
	public abstract class Isa5PowerFlowJump :	Isa5PowerFlowStatement
												,IAcfJump
												,IAcfHelpLinkedPart
	{
		// Members
		private Isa5Jump _nestedJump;
		// Methods
		public Isa5PowerFlowJump(Isa5Jump nestedJump)
		{
			// The nested jump holds the label data and position, so it is required.
			if (nestedJump == null) throw new ArgumentNullException("nestedJump");
			_nestedJump = nestedJump;
			// Registers the nested jump as a child part of this statement.
			PostInitializeChild(_nestedJump);
		} // Isa5PowerFlowJump

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Isa5Element.DisposePart(_nestedJump);
			base.Dispose(disposing);
		}	// Dispose

		protected override IAcfExpression CreateENO()
		{
			// Jumps have no ENO output, so the base ENO stays null.
			return null;
		}	// CreateENO

		#region	IAcfElement Implementation

		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			// Unlike the return statement, the base validation is not called here; only the nested
			// jump's errors are collected.
			if (_nestedJump != null)
				((AcfElement)_nestedJump).Validator.Validate( _nestedJump, results);
		} // FillWithErrors

		/// <summary>
		/// Update refereces for this item and subparts.
		/// </summary>
		/// <param name="symbolsTable">Where to look for symbols.</param>
		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			//  Jump
			if (_nestedJump != null)
				((AcfExpression)_nestedJump).UpdateReferences(symbolsTable);
		} // UpdateReferencesCore

		protected override IAcfTextBufferLocationPart GetSurrogateTextBufferLocationCore()
		{
			// Text location and bounds delegate to the nested jump, which the constructor
			// guarantees is non-null.
			return ((AcfExpression)_nestedJump).TextBufferLocation;

		} // GetSurrogateTextBufferLocationCore

		protected override IAcfRectangle GetSurrogateRectangleCore()
		{
			return ((AcfExpression)_nestedJump).Bounds;

		} // GetSurrogateRectangleCore

		#endregion	IAcfElement Implementation

		#region	IAcfJump Implementation

		public string LabelName
		{
			#region	get, set
			get
			{
				// Label name and label are forwarded to the nested jump without locking.
				return _nestedJump.LabelName;
			}
			set
			{
				_nestedJump.LabelName = value;
			}
			#endregion	get, set
		} // LabelName

		public Acf.Control.Imperative.IAcfLabel Label	{get {return _nestedJump.Label;}}

		#endregion	IAcfJump Implementation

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

	} // Isa5PowerFlowJump
} // ZalveLia.ObviFen.Control.Imperative
