using System;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.DocBook
{
	/// <summary>
	/// Part of the formatter Object Model. Argument for document generators
	/// </summary>
	public interface IWbDocBookGenerationSectionArgument
	{
		/// <summary>
		/// Get the document hierarchy section
		/// </summary>
	    IWbDocumentSection Section { get;}

		/// <summary>
		/// Get the detail argument 
		/// </summary>
		IWbDocBookGenerationArgument GlobalArgument { get;}

		/// <summary>
		/// Append generated content to section document.
		/// </summary>
		/// <returns>the newly created content container for the section</returns>
		IWbDocBookContent AppendDocBookContent();
	}
}
