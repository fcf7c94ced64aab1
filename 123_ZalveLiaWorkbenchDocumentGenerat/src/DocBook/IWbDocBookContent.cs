/*
 * Contract for one piece of DocBook XML content tied to a generation section and a reference
 * element.
 */
using System.Xml.Linq;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.DocBook
{
	public interface IWbDocBookContent
	{
		IWbDocBookGenerationSectionArgument SectionArgument
		{
			get;
		}

		XElement Content { get; set; }

		object ReferenceElement { get; }
	}
}
