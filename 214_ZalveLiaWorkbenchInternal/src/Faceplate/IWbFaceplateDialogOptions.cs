using System.Collections.Generic;
using System.Windows.Controls;

namespace ZalveLia.Workbench.Internal.Faceplate
{
	/// <summary>
	/// Scope is fixed, while Title and Parameters may be filled before tabs are created.
	/// </summary>
	public interface IWbFaceplateDialogOptions
	{
		/// <summary>
		/// Scope for the faceplate dialog box
		/// </summary>
		string Scope {get;}

		/// <summary>
		/// Title for the faceplate dialog box
		/// </summary>
		string Title {get;set;}

		/// <summary>
		/// Lunching parameters for tab instanciation
		/// </summary>
		IDictionary<string,object> Parameters {get;}

		/// <summary>
		/// Builds a tab bound to this options object, its source and the element shown.
		/// </summary>
		IWbFaceplateTab CreateFaceplateTab(IWbFaceplateTabSource source, object element);
	}
}
