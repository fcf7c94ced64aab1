/*
 * Specializes the general program unit call for function block diagrams. It draws with the
 * permission-checked rectangle, creates parts through the diagram's language container factory
 * bound to its context, and stores in a plain flag whether output ports are merged. Its box number
 * is used as the expression id text.
 */
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	public sealed class Isa5FBDPouCall : Isa5PouCall, IAcfRectangleProvider, IAcfExpressionIdProvider
	{
		private bool _isUnionOutputPorts;
		public Isa5FBDPouCall(IAcfElement context) : base(context)
		{
		}
		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5FBDRectangle();
		}
		protected override IAcfPartFactory CreateFactoryCore()
		{
			return new Isa5FBDLanguageContainerFactory(base.Context);
		}
		protected override bool GetIsUnionOutputPortsCore()
		{
			return this._isUnionOutputPorts;
		}
		protected override void SetIsUnionOutputPortsCore(bool union)
		{
			this._isUnionOutputPorts = union;
		}
		public IAcfId ExpressionId
		{
			get
			{
				return new Isa5FBDExpressionId(this.BoxNumber.ToString());
			}
		}
	}
}
