/*
 * Extends the shared generation argument with the DocBook document being built.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.DocBook
{
	public interface IWbDocBookGenerationArgument : IWbDocumentGenerationArgument
	{
		IWbDocBookDocument Document
		{
			get;
		}
	}
}
