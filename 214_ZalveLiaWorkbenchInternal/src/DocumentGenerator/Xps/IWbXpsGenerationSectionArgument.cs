using System;


namespace ZalveLia.Workbench.Internal.DocumentGenerator.Xps
{
	/// <summary>
	/// Part of the formatter Object Model. Argument for document generators
	/// </summary>
	public interface IWbXpsGenerationSectionArgument
	{
		/// <summary>
		/// Get the document hierarchy section
		/// </summary>
	    IWbDocumentSection Section { get;}

		/// <summary>
		/// Get the document generation object
		/// </summary>
		IWbXpsGenerationArgument GlobalArgument { get;}
	}
}
