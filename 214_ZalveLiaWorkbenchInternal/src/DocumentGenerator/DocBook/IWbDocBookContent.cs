using System.Xml.Linq;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.DocBook
{
	/// <summary>
	/// Represent DocBook content for a section
	/// </summary>
	public interface IWbDocBookContent
	{
		/// <summary>
		/// Get the Document Book section argument linked to this content
		/// </summary>
		IWbDocBookGenerationSectionArgument SectionArgument{get;}

		/// <summary>
		/// Get or set the content the generator section source implemented
		/// </summary>
		XElement Content {get; set;}

		/// <summary>
		/// Get the reference document element for the content
		/// </summary>
		object ReferenceElement {get;}
	}
}
