/*
 * Corner call for FBD diagrams: it supplies an FBD rectangle and an FBD language-container part
 * factory built from its context, and keeps the union-output-ports flag in a private field behind
 * the overridden get and set core methods.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	/// <summary>
	/// Represents a multi output connection point of an FBD diagram.
	/// </summary>
	public sealed class Isa5FBDCornerCall : Isa5CornerCall, IAcfRectangleProvider
	{
		#region Fields
		/// <summary>
		/// Holds the union-output-ports flag; it is read and written only through the two Core
		/// overrides below.
		/// </summary>
		private bool _isUnionOutputPorts;
		#endregion // Fields




		#region Constructors
		public Isa5FBDCornerCall(IAcfElement context) 
			: base(context) 
		{
		}
		#endregion // Constructors




		#region Methods
		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5FBDRectangle();
		}

		protected override IAcfPartFactory CreateFactoryCore()
		{
			return new Isa5FBDLanguageContainerFactory(Context);
		}

		protected override bool GetIsUnionOutputPortsCore()
		{
			return _isUnionOutputPorts;
		}

		protected override void SetIsUnionOutputPortsCore(bool union)
		{
			_isUnionOutputPorts = union;
		}
		#endregion // Methods
	}
}
