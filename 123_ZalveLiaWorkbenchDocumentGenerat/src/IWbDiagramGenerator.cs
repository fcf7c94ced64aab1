/*
 * Contract for producing a sequence of System.Drawing images as diagrams.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	public interface IWbDiagramGenerator
	{
		IEnumerable<Image> GenerateDiagrams();
	}
}
