namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// A generator that writes the documentation in one output format (HTML, Word, XPS...).
	/// </summary>
	public interface IWbDocumentFormatGenerator
	{
	}
}
