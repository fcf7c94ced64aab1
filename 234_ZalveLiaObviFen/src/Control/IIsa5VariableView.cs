using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Represents a view into an ZalveLia variable.
	/// </summary>
	public interface IIsa5VariableView : IAcfVerifiablePart, IAcfCommentedPart, IAcfServiceProviderElement
	{
		/// <summary>
		/// The variable seen through this view; it is get-only, so a view always stays on one
		/// variable.
		/// </summary>
		IAcfVariable Variable { get; }
	}
}
