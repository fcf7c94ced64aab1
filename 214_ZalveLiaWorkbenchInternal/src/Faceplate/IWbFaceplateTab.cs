/*
 * One faceplate tab: display text, priority, element and data context, linked to its dialog
 * options and tab source.
 */
using System.Windows.Controls;

namespace ZalveLia.Workbench.Internal.Faceplate
{
	public interface IWbFaceplateTab
	{
		string Name {get;}
		string Description {get;}
		int Priority {get;}
		object Element {get;}
		object DataContext {get;}
		IWbFaceplateDialogOptions Options {get;}
		IWbFaceplateTabSource Source {get;}
	}
}
