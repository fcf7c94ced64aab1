namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// A part that manages entries of TValue by TKey (container types, stencils, settings). No caller uses a member of its own.
  /// </summary>
  public interface IWbPartManager<TKey, TValue>
  {
  }
}
