using System;


namespace ZalveLia.Workbench.Internal.DocumentGenerator.Xps
{
	/// <summary>
	/// Part of the formatter Object Model.    Hold the generation argument for a global document and section documents
	/// </summary>
	public interface IWbXpsGenerationArgument : IWbDocumentGenerationArgument
	{
		/// <summary>
		/// Get the intermediate document for document generation
		/// </summary>
		IWbXpsDocument Document {get;}
	}
}
