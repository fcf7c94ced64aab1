using System;


namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Contain the generation argument common to all generation document
	/// </summary>
	public interface IWbDocumentGenerationArgument
	{
		/// <summary>
		/// Raised with a ProgressEventArgument whose Cancel a handler may set; handlers run on
		/// whatever thread raises it.
		/// </summary>
		event EventHandler<ProgressEventArgument> ProgressChanged;

		/// <summary>
		/// Get the document hierarchy to used for document generation
		/// </summary>
		IWbDocumentHierarchy Hierarchy { get;}

		/// <summary>
		/// Get the generation document format
		/// </summary>
		IWbDocumentFormat Format {get;}
	}
}
