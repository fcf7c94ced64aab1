using System.Xml.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf;
using System;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	/// <summary>
	/// Represents the Isa5 Jump for the Fbd language.
	/// </summary>
	public sealed class Isa5FBDJump : Isa5Jump, IAcfHelpLinkedPart, IAcfRectangleProvider, IAcfExpressionIdProvider, IIsa5BoxNumber
	{
		#region Fields...
		/// <summary>
		/// Every jump gets its own box number holder, which also supplies the expression id and the
		/// XML element.
		/// </summary>
		private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();
		#endregion Fields...

		#region Constructors...
		/// <summary>
		/// Constructs an instance with default settings.
		/// </summary>
		public Isa5FBDJump()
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
			// After disposal the holder is null, so BoxNumber and GetXmlElement would throw;
			// ExpressionId alone checks for null.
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
			// Supplies the Fbd rectangle, so jumps take part in the diagram layout instead of
			// reaching the base method that throws.
			return new Isa5FBDRectangle();
		}

		public override XElement GetXmlElement()
		{
			XElement element = base.GetXmlElement();
			// The box number element is appended after the base content, so it is always the last
			// child.
			element.Add(_boxNumber.GetXmlElement());
			return element;
		}
		#endregion Methods...

		#region Implemented Interface: IAcfHelpLinkedPart...
		public string HelpLink
		{
			get
			{
				// The help link provider is optional; without it the link is an empty string
				// rather than null.
				IAcfHelpLinkProvider provider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
				if (provider == null) return string.Empty;
				string helpLink = provider.GetHelpLink(GetType(), null).HelpLink;
				// A provider that returns a null link is also turned into an empty string, so
				// callers never get null.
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
			// The id is the box number as decimal text, for example box 12 gives the id "12";
			// after disposal it is null.
			get { return _boxNumber == null ? null : new Isa5FBDExpressionId(_boxNumber.BoxNumber.ToString()); }
		}
		#endregion Implemented Interface: IAcfExpressionIdProvider...
	}
}
