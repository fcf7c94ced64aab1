using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
  /// <summary>
  /// Represents of a collection of Value of Oem parameters
  /// </summary>
  public class Isa5OemParameterValueCollection : Isa5Collection<IIsa5OemParameterValue>
  {
    /// <summary>
    ///  Initializes a new instance of the <see cref="Isa5OemParameterValueCollection"/> class.
    /// </summary>
    public Isa5OemParameterValueCollection()
      : base(Isa5ControlFeatures.AddOemParameterValue, Isa5ControlFeatures.RemoveOemParameterValue)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="Isa5OemParameterValueCollection"/> class.
    /// </summary>
    /// <param name="parameters">An Array of Oem Parameter values.</param>
    public Isa5OemParameterValueCollection(IEnumerable<IIsa5OemParameterValue> parameters)
      : base(Isa5ControlFeatures.AddOemParameterValue, Isa5ControlFeatures.RemoveOemParameterValue, parameters)
    {
    }

    /// <summary>
    /// Gets the type of items in this instance of <see cref="T:Collection{T}"/> class.
    /// </summary>
    /// <returns>
    /// Returns values of type <see cref="Type"/>.
    /// </returns>
    protected override Type GetItemsTypeCore()
    {
      return typeof(Isa5OemParameterValue);
    }

    /// <summary>
    /// Inserts the specified <paramref name="item"/> of type <see cref="IIsa5OemParameterValue"/> 
    /// at a given <paramref name="index"/>.
    /// </summary>
    /// <param name="index">
    /// Position of the item to insert at.
    /// </param>
    /// <param name="item">
    /// Item of type <see cref="IIsa5OemParameterValue"/> to insert at position <paramref name="index"/>.
    /// </param>
    protected override void InsertItemCore(Int32 index, IIsa5OemParameterValue item)
    {
      //Only insert the item when it is not yet present in the collection
      if (Contains(item))
        return;

      // Adding a value that the collection already contains, as judged by Equals, is silently
      // ignored.
      base.InsertItemCore(index, item);
    }

    /// <summary>
    /// Removes the item of type <see cref="IIsa5OemParameterValue"/> at the specified <paramref name="index"/> and
    /// removes it from the contained binding list.
    /// </summary>
    /// <param name="index">
    /// The index of the element to remove from the IList.
    /// </param>
    protected override void RemoveItemCore(Int32 index)
    {
      // Dependencies are cleared while the item is still at this index. Removing first would shift
      // this[index] to a different item.
      RemoveDependencies(this[index]);
      base.RemoveItemCore(index);
    }

    /// <summary>
    /// Removes all elements from this collection.
    /// </summary>
    protected override void ClearItemsCore()
    {
      // Each item's own collections are emptied before the list itself is cleared, because
      // afterwards the items can no longer be reached.
      foreach (var item in this)
      {
        RemoveDependencies(item);
      }

      base.ClearItemsCore();
    }

    private static void RemoveDependencies(IAcfElement element)
    {
      foreach (var collection in element.GetCollections())
      {
        collection.BindingList.Clear();
      }
    }
  }
}
