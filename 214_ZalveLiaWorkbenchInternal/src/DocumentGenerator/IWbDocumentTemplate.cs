using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Represent a documentation description
	/// </summary>
	public interface IWbDocumentTemplate
	{
		/// <summary>
		/// Get the unique identifier for the template
		/// </summary>
		string Id { get;}

		/// <summary>
		/// Get the document template name
		/// </summary>
		string TemplateName { get;}

		/// <summary>
		/// Get the list of relation ship for the section type
		/// </summary>
		ICollection<IWbDocumentSectionTypeRelation> Relations {get;}
	}
}
