/*
 * Declares the settable fields of one variable network parameter, most of them integers or
 * strings, plus two flags for local and distributed networks.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Represents an ZalveLia variable network parameter.
	/// </summary>
	public interface IIsa5VarNetPara : IAcfElement, IAcfVerifiablePart, IAcfCommentedPart
	{
		/// <summary>
		/// The Ref-prefixed members hold integer numbers rather than object links.
		/// </summary>
		int RefVarNetPara { get; set; }
		string Name { get; set; }
		int RefNet { get; set; }
		int Number { get; set; }
		int RefFormat { get; set; }
		string Default { get; set; }
		int RefAccess { get; set; }
		bool LocalNet { get; set; }
		bool DistributedNet { get; set; }
	}
}
