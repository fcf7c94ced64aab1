using System;


namespace ZalveLia.Workbench.Internal.DocumentGenerator.DocBook
{
	/// <summary>
	/// Part of the formatter Object Model.    Hold the generation argument for a global document and section documents
	/// </summary>
	public interface IWbDocBookGenerationArgument : IWbDocumentGenerationArgument
	{
		/// <summary>
		/// Get the temporary document book structure for DocBook Generation
		/// </summary>
		IWbDocBookDocument Document {get;}
	}
}
