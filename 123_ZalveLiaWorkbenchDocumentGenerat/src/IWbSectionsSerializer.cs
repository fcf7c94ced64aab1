using System.Xml.Linq;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	public interface IWbSectionsSerializer
	{
		/// <summary>
		/// Returns whether a saved selection for the project was read.
		/// </summary>
		bool LoadDocumentHierarchy(string projectPath);

		/// <summary>
		/// Writes back the selections gathered through AddUnselectedChild and AddAttribute.
		/// </summary>
		void SaveDocumentHierarchy();

		/// <summary>
		/// preserve list of unselected children
		/// </summary>
		/// <param name="rootId"></param>
		/// <param name="childId"></param>
		/// <param name="childType"></param>
		void AddUnselectedChild(string rootId, string childId, string childType);
		/// <summary>
		/// check whether child has been unselected before
		/// </summary>
		/// <param name="rootId"></param>
		/// <param name="childId"></param>
		/// <param name="childType"></param>
		/// <returns></returns>
		bool IsUnselected(string rootId, string childId, string childType);

		/// <summary>
		/// get preserved attribute
		/// </summary>
		/// <param name="rootId"></param>
		/// <param name="attributeName"></param>
		XElement GetAttribute(string rootId, string attributeName);
		/// <summary>
		/// preserve attribute for preserved unselected children
		/// </summary>
		/// <param name="rootId"></param>
		/// <param name="attributeName"></param>
		/// <param name="attributeValue"></param>
		void AddAttribute(string rootId, string attributeName, XElement attributeValue);
	}
}
