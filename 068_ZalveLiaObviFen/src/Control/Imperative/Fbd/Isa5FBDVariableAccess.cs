/*
 * Extends variable access with a box number so a variable can stand as its own box in a function
 * block diagram. The number lives in a private holder, is written into the XML and forms the
 * expression id. The element refuses to be parented to a unary operator.
 */
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using System.Xml.Linq;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	/// <summary>
	/// Represents a variable access expression for the FBD viewpoint.
	/// </summary>
	public class Isa5FBDVariableAccess : Isa5VariableAccess, IIsa5BoxNumber, IAcfRectangleProvider, IAcfExpressionIdProvider
	{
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
		private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();
		public Isa5FBDVariableAccess(string expression) : base(expression)
		{
		}
		public Isa5FBDVariableAccess()
		{
		}
		protected override void Dispose(bool disposing)
		{
			// Once the holder is cleared, ExpressionId returns null and BoxNumber can no longer be
			// used.
			_boxNumber = null;
			base.Dispose(disposing);
		}
		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5FBDRectangle();
		}
		protected override void SetParentCore(IAcfElement newParent)
		{
			// A unary parent is ignored entirely, so the element keeps whatever parent it had
			// before instead of being attached beneath the operator.
			if (!(newParent is IAcfUnary))
			{
				base.SetParentCore(newParent);
			}
		}
		public override XElement GetXmlElement()
		{
			XElement xmlElement = base.GetXmlElement();
			xmlElement.Add(_boxNumber.GetXmlElement());
			return xmlElement;
		}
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
