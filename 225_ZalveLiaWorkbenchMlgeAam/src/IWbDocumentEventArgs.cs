using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Provides data for a IWbDocument.
  /// </summary>
  public interface IWbDocumentEventArgs : IWbEventArgs, IWbPart
  {
    /// <summary>
    /// Gets the document.
    /// </summary>
    IWbDocument Document { get; }
  }
}
