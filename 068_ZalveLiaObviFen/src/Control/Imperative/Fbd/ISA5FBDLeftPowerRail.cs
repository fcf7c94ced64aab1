/*
 * Wraps the shared left power rail with a box number for function block diagrams. The number is
 * kept in an owned holder, written as an extra child of the element's XML, and turned into the
 * expression id text. Geometry uses the permission-checked rectangle, and the persistent id comes
 * from the element's text position.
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
	public sealed class Isa5FBDLeftPowerRail : Isa5LeftPowerRail, IIsa5BoxNumber, IAcfRectangleProvider, IAcfExpressionIdProvider
	{
		public Isa5FBDLeftPowerRail()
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
			// Clearing the holder makes ExpressionId return null after disposal. BoxNumber itself
			// must not be read or set afterwards, because the holder is gone.
			_boxNumber = null;
			base.Dispose(disposing);
		}
		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5FBDRectangle();
		}
		protected override AcfPersistId CreateIdCore()
		{
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		}
		public override XElement GetXmlElement()
		{
			XElement xmlElement = base.GetXmlElement();
			xmlElement.Add(this._boxNumber.GetXmlElement());
			return xmlElement;
		}
		private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();
		public IAcfId ExpressionId
		{
			get
			{
				if (this._boxNumber == null)
				{
					return null;
				}
				return new Isa5FBDExpressionId(this._boxNumber.BoxNumber.ToString());
			}
		}
	}
}
