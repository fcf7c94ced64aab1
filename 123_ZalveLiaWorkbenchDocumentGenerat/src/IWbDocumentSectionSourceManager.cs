/*
 * COM-visible contract, with a fixed interface GUID, for enumerating the available document
 * section sources.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// aggregate document section generators
	/// </summary>
	[ComVisible(true)]
	[Guid("8afd5d1d-fde1-4904-a020-bac52a370465")]
	public interface IWbDocumentSectionSourceManager
	{
		IEnumerable<IWbDocumentSectionSource> GetSources();
	}
}
