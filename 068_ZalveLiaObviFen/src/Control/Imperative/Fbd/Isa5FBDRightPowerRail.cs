/*
 * Gives the shared right power rail a box number for function block diagrams. The number is kept
 * in its own holder, appended to the XML and used as the expression id text, and the rail draws
 * with the permission-checked rectangle.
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
	/// Represents a right power rail of a FBD network, which contain a number identifier.
	/// </summary>
	public sealed class Isa5FBDRightPowerRail : Isa5RightPowerRail, IIsa5BoxNumber, IAcfRectangleProvider, IAcfExpressionIdProvider
	{
		public Isa5FBDRightPowerRail()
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
			// Dropping the holder makes ExpressionId report null; BoxNumber must not be touched
			// once the rail is disposed.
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
			// The box number is added after whatever children the base element wrote.
			xmlElement.Add(_boxNumber.GetXmlElement());
			return xmlElement;
		}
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
