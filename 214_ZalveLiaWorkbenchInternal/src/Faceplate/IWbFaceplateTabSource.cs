/*
 * Supplies faceplate tabs for dialog options, says whether it serves them, and answers per tab its
 * name, description, priority, data context, help context and control.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace ZalveLia.Workbench.Internal.Faceplate
{
	public interface IWbFaceplateTabSource
	{
		bool CanCreateTab(IWbFaceplateDialogOptions options);

		IEnumerable<IWbFaceplateTab> CreateTabs(IWbFaceplateDialogOptions options);

		string GetName(IWbFaceplateTab tab);

		string GetDescription(IWbFaceplateTab tab);

		int GetPriority(IWbFaceplateTab tab);

		object GetDataContext(IWbFaceplateTab tab);

		string GetHelpContext(IWbFaceplateTab tab);

		UserControl CreateUserControl(IWbFaceplateTab tab);
	}
}
