/*
 * Marks sights for graphical languages; it adds no members, only restating Document typed as the
 * language container document.
 */
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbGraphicalLanguageContainerSight : IWbLanguageContainerSight, IWbContainerSight, IWbSubSight, ZalveLia.Acf.VsxBase.PropertyPage.IPropertyPageProvider, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
  {
    /// <summary>
    /// Gets the language container document.
    /// </summary>
    IWbLanguageContainerDocument Document { get; }
  }
}
