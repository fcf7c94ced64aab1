/*
 * Builds faceplate dialogs: options created for a scope are passed to both tab-provider lookup and
 * dialog creation.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.Faceplate
{
	public interface IWbFaceplateService
	{
		IWbFaceplateDialogOptions CreateFaceplateDialogOptions(string scope);

		IEnumerable<IWbFaceplateTabSource> GetTabProviders(IWbFaceplateDialogOptions options);

		IWbFaceplateDialog CreateDialog(IWbFaceplateDialogOptions options);
	}
}
