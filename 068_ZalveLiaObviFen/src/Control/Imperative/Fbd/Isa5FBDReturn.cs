/*
 * Adds a box number to the shared return statement so it can appear in function block diagrams.
 * The number is written as an extra XML child and gives the expression id text.
 */
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using System.Xml.Linq;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	/// <summary>
	/// Represents a return statement for the FBD language.
	/// </summary>
	public sealed class Isa5FBDReturn : Isa5Return, IIsa5BoxNumber, IAcfRectangleProvider, IAcfExpressionIdProvider
	{
		public Isa5FBDReturn()
		{
		}
		public int BoxNumber
		{
			get
			{
				return _boxNumber.BoxNumber;
			}
			set
			{
				_boxNumber.BoxNumber = value;
			}
		}
		protected override void Dispose(bool disposing)
		{
			// After disposal ExpressionId returns null, and BoxNumber would fail because the
			// holder is gone.
			_boxNumber = null;
			base.Dispose(disposing);
		}
		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5FBDRectangle();
		}
		public override XElement GetXmlElement()
		{
			XElement xmlElement = base.GetXmlElement();
			xmlElement.Add(_boxNumber.GetXmlElement());
			return xmlElement;
		}
		/// <summary>
		/// Field initializers run before the constructor body, so the holder exists from
		/// construction on, even though it is declared below.
		/// </summary>
		private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();
		public IAcfId ExpressionId
		{
			get
			{
				if (_boxNumber == null)
				{
					return null;
				}
				return new Isa5FBDExpressionId(_boxNumber.BoxNumber.ToString());
			}
		}
	}
}
