using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Represents a collection provider for variable network parameters.
	/// </summary>
	public interface IIsa5VarNetParaCollectionProvider : IAcfVerifiablePart, IAcfCommentedPart, IAcfServiceProviderElement
	{
		/// <summary>
		/// The network parameters this provider owns, exposed as a read-only property.
		/// </summary>
		IAcfCollection<IIsa5VarNetPara> VarNetParaCollection { get; }
	}
}
