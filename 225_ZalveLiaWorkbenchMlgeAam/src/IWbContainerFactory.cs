/*
 * Extends the plain part factory with a creation overload keyed by a Guid that selects the kind of
 * document or sight to build, so callers can create a default instance or one chosen by type.
 */
using System;
using ZalveLia.Acf;

namespace ZalveLia.Workbench.Mlge.Aam
{
	public interface IWbContainerFactory<T> : IWbFactory<T>, IWbAcfPart, Workbench.Aam.IWbPart, IAcfFactory, IAcfPart
	{
		/// <summary>
		/// Create a new document or sight.
		/// The guid is used to select the entry in the dictionary.
		/// </summary>
		/// <param name="guid">Guid identifier that defines the type of the document.</param>
		/// <param name="args">Additional arguments.</param>
		/// <returns>Instance created.</returns>
		T Create(System.Guid guid, params object[] args);
	}
}
