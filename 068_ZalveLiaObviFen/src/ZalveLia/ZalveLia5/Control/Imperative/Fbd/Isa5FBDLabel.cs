using System.Xml.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf;
using System;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	/// <summary>
	/// Represents the Isa5 label expression for the Fbd language.
	/// </summary>
	public sealed class Isa5FBDLabel : AcfLabel, IAcfHelpLinkedPart, IAcfRectangleProvider, IAcfExpressionIdProvider, IIsa5BoxNumber
	{
		#region Fields...
		/// <summary>
		/// Each label owns a separate box number holder, as the jump does.
		/// </summary>
		private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();
		#endregion Fields...

		#region Constructors...
		/// <summary>
		/// Constructs an instance with default settings.
		/// </summary>
		public Isa5FBDLabel()
		{
		}
		#endregion Constructors...

		#region Methods...
		/// <summary>
		/// Gets a value indicating the box number associated with this expression.
		/// </summary>
		public int BoxNumber
		{
			get { return _boxNumber.BoxNumber; }
			set { _boxNumber.BoxNumber = value; }
		}

		/// <summary>
		/// Releases any resource held by this instance when the disposing parameter is <see langword="false"/>
		/// otherwise only managed objects are disposed when the disposing parameter is <see langword="true"/>.
		/// </summary>
		/// <param name="disposing">Whether or not to dispose managed objects.</param>
		/// <remarks>A part is a participant in a chain of responsibility which contains a strong reference to other
		/// parts please refer to <see cref="ZalveLia.Acf.IAcfPart.Link(ZalveLia.Acf.IAcfElement)"/> for more details.</remarks>
		protected override void Dispose(bool disposing)
		{
			// Clearing the holder means that after disposal only ExpressionId still answers
			// safely, with null.
			_boxNumber = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// When overriden in a derived class, creates a newly constructed rectangle instance core for this part.
		/// </summary>
		/// <returns>A newly constructed Fbd rectangle.</returns>
		/// <remarks><para>This method is called by the <see cref="Rectangle"/> property when initializing this part.</para>
		/// <para>The base implementation throws an exception. Controls that want to participate in the visual layout must
		/// override this method.</para>
		/// </remarks>
		/// <exception cref="NotImplementedException">The base implementation always throws if the control doesn't implement
		/// this method.</exception>
		protected override IAcfRectangle CreateRectangleCore()
		{
			// Without this override the base rectangle factory throws, and the label could not
			// take part in the layout.
			return new Isa5FBDRectangle();
		}

		/// <summary>
		/// Returns a newly constructed persist id for this instance.
		/// </summary>
		/// <returns>An instance of <see cref="Isa5ExpressionPersistId"/>.</returns>
		protected override AcfPersistId CreateIdCore()
		{
			// Labels and jumps both get expression persist ids, so both are saved in the same way.
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		}

		/// <summary>
		/// Provides an overrider hook to verify whether the specified name satisfy the label name criteria.
		/// </summary>
		/// <param name="name">To be verified.</param>
		/// <remarks>Labels do not perform any verification when its names are assigned.</remarks>
		protected override void ValidateNameFormat(string name)
		{
			// Labels' names do not need to verified.
		}

		public override XElement GetXmlElement()
		{
			XElement element = base.GetXmlElement();
			// The box number is written after the base element content, so it is saved together
			// with the label.
			element.Add(_boxNumber.GetXmlElement());
			return element;
		}
		#endregion Methods...

		#region Implemented Interface: IAcfHelpLinkedPart...
		public string HelpLink
		{
			get
			{
				// Returns an empty string when no help link provider is registered with the
				// context.
				IAcfHelpLinkProvider provider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
				if (provider == null) return string.Empty;
				string helpLink = provider.GetHelpLink(GetType(), null).HelpLink;
				// A null link from the provider also becomes an empty string.
				return helpLink ?? string.Empty;
			}
		}

		public AcfHelpLinkFormat HelpLinkFormat
		{
			get { return AcfHelpLinkFormat.Plain; }
		}
		#endregion Implemented Interface: IAcfHelpLinkedPart...

		#region Implemented Interface: IAcfExpressionIdProvider...
		public IAcfId ExpressionId
		{
			// The id is the box number text, for example 7 gives "7", so a label and a jump with
			// the same box number get equal id strings.
			get { return _boxNumber == null ? null : new Isa5FBDExpressionId(_boxNumber.BoxNumber.ToString()); }
		}
		#endregion Implemented Interface: IAcfExpressionIdProvider...

		protected override IAcfValidator CreateValidatorCore()
		{
			// All labels share one validator instance, so it must not keep state for any single
			// label.
			return Isa5FBDLabelValidator.Singleton;
		}
	}
}
