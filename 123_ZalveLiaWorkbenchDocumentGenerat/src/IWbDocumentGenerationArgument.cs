/*
 * Base argument for one generation run: hierarchy, output format, and a ProgressChanged event
 * carrying ProgressEventArgument.
 */
using System;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	public interface IWbDocumentGenerationArgument
	{
		IWbDocumentHierarchy Hierarchy
		{
			get;
		}

		event EventHandler<ProgressEventArgument> ProgressChanged;

		IWbDocumentFormat Format
		{
			get;
		}
	}
}
