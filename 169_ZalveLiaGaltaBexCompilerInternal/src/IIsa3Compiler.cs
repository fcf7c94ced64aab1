using ZalveLia.GaltaBex.Internal.Core.Authoring;
using ZalveLia.GaltaBex.Internal.Control.Iec61131;

namespace ZalveLia.GaltaBex.Compiler.Internal
{
    /// <summary>
    /// Interface for Isa3Compiler.
    /// </summary>
	[System.CLSCompliant(false)]
	public interface IIsa3Compiler
	{
        /// <summary>
        /// Get application identification given configuration and target-type-name.
        /// </summary>
        /// <param name="configuration">ZalveLia 3 configuration.</param>
        /// <param name="targetTypeName">Target type name.</param>
        /// <returns>Application identification.</returns>
		IIsa3ApplicationIdentification GetApplicationIdentification(IIsa3Configuration configuration, string targetTypeName);
	}

    /// <summary>
    /// Contracts for Isa3Compiler.
    /// </summary>
	internal abstract class IIsa3CompilerContract : IIsa3Compiler
	{
		#region Methods and constructors

		/// <summary>
		/// Re-declared abstract here with no preconditions of its own, so this class checks neither
		/// a null configuration nor a null or empty target type name; any such rule has to be
		/// enforced by each implementation.
		/// </summary>
		public abstract IIsa3ApplicationIdentification GetApplicationIdentification(IIsa3Configuration configuration, string targetTypeName);

		#endregion
	}
}
