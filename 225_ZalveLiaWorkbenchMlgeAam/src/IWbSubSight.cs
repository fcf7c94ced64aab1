/*
 * One view inside a master sight, showing a single sub-document; it has a settable Active flag
 * with change notification, which pairs with the master sight's read-only Active member.
 */
using ZalveLia.Acf.VsxBase.PropertyPage;

namespace ZalveLia.Workbench.Mlge.Aam
{
	public interface IWbSubSight : ZalveLia.Acf.VsxBase.PropertyPage.IPropertyPageProvider, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
	{
		/// <summary>
		/// Gets the master Sight.
		/// </summary>
		IWbMasterSight	MasterSight { get; }

		/// <summary>
		/// Gets the document.
		/// </summary>
		IWbSubDocument	Document { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is active.
		/// </summary>
		bool			Active { get; set; }
	}
}
