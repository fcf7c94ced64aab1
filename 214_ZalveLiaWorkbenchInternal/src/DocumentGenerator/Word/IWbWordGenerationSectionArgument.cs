using System;


namespace ZalveLia.Workbench.Internal.DocumentGenerator.Word
{
	/// <summary>
	/// Part of the formatter Object Model. Argument for document generators
	/// </summary>
	public interface IWbWordGenerationSectionArgument
	{
		/// <summary>
		/// Get the document hierarchy section
		/// </summary>
	    IWbDocumentSection Section { get;}

		/// <summary>
		/// Get the detail argument 
		/// </summary>
		IWbWordGenerationArgument GlobalArgument { get;}

		/// <summary>
		/// Append a title to document
		/// </summary>
		/// <param name="text">the title</param>
		void AppendHeader(string text);

		/// <summary>
		/// Get the word heading stype from the sub-level.   Since um has 9 heading, the return value is akways limited by 9.
		/// </summary>
		/// <param name="subLevel">the 'depth' level of the section. 0-5 is recomanded.</param>
		/// <returns>the flavor for the sub level</returns>
		string GetHeadingStyle(int subLevel);
	}
}
