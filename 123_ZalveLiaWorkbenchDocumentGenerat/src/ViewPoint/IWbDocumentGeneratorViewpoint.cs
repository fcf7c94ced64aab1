/*
 * Contract for exposing properties as a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.ViewPoint
{
	public interface IWbDocumentGeneratorViewpoint
	{
		Dictionary<string, object> GetProperties();
	}
}
