using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
namespace ZalveLia.ObviFen.Control.Imperative
{
	/// <summary>
	/// Provides a method or function call.
	/// </summary>
	public class Isa5CornerCall : Isa5PouCall, IAcfCornerCall
	{

		#region Constructors
		public Isa5CornerCall(IAcfElement context) 
			: base(context) 
		{
			// A corner call always starts with its output ports joined together.
			IsUnionOutputPorts = true;
		}
		#endregion // Constructors
	}
}
