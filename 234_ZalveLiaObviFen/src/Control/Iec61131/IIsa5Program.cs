using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Defines the program that contains POUs (programs, functions, function blocks).
	/// </summary>
	public interface IIsa5Program : IAcfProgram, IIsa5Pou
	{
		/// <summary>
		/// Hides the base Library with the library type of this workbench.
		/// </summary>
		new IIsa5Library Library { get; }
		/// <summary>
		/// Sets the parent collection, language, custom FBD value and name in one step.
		/// </summary>
		void Initialize(IAcfPouCollectionProvider parent, Isa5Language language, int customFbd, string name);
	}
}
