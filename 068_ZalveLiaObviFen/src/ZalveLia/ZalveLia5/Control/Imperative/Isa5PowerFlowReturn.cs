namespace ZalveLia.ObviFen.Control.Imperative
{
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
	/// <para>		  AcfStatement		IAcfStatement</para>
	/// <para>		    Isa5PowerFlowStatement	IAcfPowerFlowStatement</para>
	/// <para>		      Isa5PowerFlowReturn		IAcfReturn</para>
	/// </remarks>
	public abstract class Isa5PowerFlowReturn :	Isa5PowerFlowStatement
													,IAcfReturn
													,IAcfHelpLinkedPart
	{
		// Members
		private Isa5Return _nestedReturn;
		// Methods
		public Isa5PowerFlowReturn(Isa5Return nestedReturn)
		{
			// The nested return carries the position and validation data, so it is required.
			if (nestedReturn == null) throw new System.ArgumentNullException("nestedReturn");
			_nestedReturn = nestedReturn;
			// Registers the nested return as a child part of this statement.
			PostInitializeChild(_nestedReturn);
		} // Isa5PowerFlowReturn

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Isa5Element.DisposePart(_nestedReturn);
			base.Dispose(disposing);
		}	// Dispose

		protected override IAcfExpression CreateENO()
		{
			// Returns have no ENO output, so the base ENO stays null.
			return null;
		}	// CreateENO

		#region	IAcfElement Implementation

		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			// The base errors are collected before the nested return's errors are appended.
			base.FillWithErrorsCore(results);

			if (_nestedReturn != null)
				((AcfElement)_nestedReturn).Validator.Validate( _nestedReturn, results);
		} // FillWithErrors

		/// <summary>
		/// Update refereces for this item and subparts.
		/// </summary>
		/// <param name="symbolsTable">Where to look for symbols.</param>
		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			//  Return
			if (_nestedReturn != null)
				((AcfExpression)_nestedReturn).UpdateReferences(symbolsTable);
		} // UpdateReferencesCore

		protected override IAcfTextBufferLocationPart GetSurrogateTextBufferLocationCore()
		{
			// Text location and bounds come from the nested return.
			return ((AcfExpression)_nestedReturn).TextBufferLocation;
		} // GetSurrogateTextBufferLocationCore

		protected override IAcfRectangle GetSurrogateRectangleCore()
		{
			return ((AcfExpression)_nestedReturn).Bounds;
		} // GetSurrogateRectangleCore

		#endregion	IAcfElement Implementation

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

	} // Isa5PowerFlowReturn
} // ZalveLia.ObviFen.Control.Imperative
