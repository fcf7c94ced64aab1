using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace ZalveLia.Workbench.Internal.Faceplate
{
	/// <summary>
	/// Tabbed detail dialog; Tabs is observable so the tab list can change while the dialog exists.
	/// </summary>
	public interface IWbFaceplateDialog
	{
		/// <summary>
		/// The options that created this dialog, holding its scope, title and parameters.
		/// </summary>
		IWbFaceplateDialogOptions Options { get; }

		ObservableCollection<IWbFaceplateTab> Tabs {get;}

		/// <summary>
		/// Show faceplate dialog
		/// </summary>
		/// <returns>
		/// A nullable System.Boolean, true if the user clicked OK, false if the user
		/// clicked Cancel or there is a error happen when the dialog was open, null if
		/// the dialog was close using another mean.
		/// </returns>
		Nullable<bool> ShowDialog();
	}
}
