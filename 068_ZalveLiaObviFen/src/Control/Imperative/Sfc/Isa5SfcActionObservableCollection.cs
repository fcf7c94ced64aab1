/*
 * An observable list of SFC actions that will not hold the same action twice: inserting an item
 * that Contains already finds throws rather than adding it.
 */
using System.Collections.ObjectModel;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  public class Isa5SfcActionObservableCollection : ObservableCollection<IAcfAction>
  {
    protected override void InsertItem(int index, IAcfAction item)
    {
      if (Contains(item))
        throw Isa5ExceptionBuilder.DuplicateSfcActionsException();

      base.InsertItem(index, item);
    }
  }
}
