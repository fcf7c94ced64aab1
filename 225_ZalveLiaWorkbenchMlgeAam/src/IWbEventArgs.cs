using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Provides data for a element's events.
  /// </summary>
  public interface IWbEventArgs : IWbPart
  {    
    /// <summary>
    /// Gets an object responding to the event.
    /// </summary>
    object Target { get; }
  }
}
