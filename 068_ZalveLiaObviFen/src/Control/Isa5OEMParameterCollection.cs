using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
  /// <summary>
  /// Represents of a collection of Oem parameters
  /// </summary>
  public class Isa5OEMParameterCollection : Isa5Collection<IIsa5OemParameter>
  {
    /// <summary>
    ///  Initializes a new instance of the <see cref="Isa5OEMParameterCollection"/> class.
    /// </summary>
    public Isa5OEMParameterCollection()
      : base(Isa5ControlFeatures.AddOemParameter, Isa5ControlFeatures.RemoveOemParameter)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="Isa5OEMParameterCollection"/> class.
    /// </summary>
    /// <param name="parameters">An Array of Oem parameter.</param>
    public Isa5OEMParameterCollection(IEnumerable<IIsa5OemParameter> parameters)
      : base(Isa5ControlFeatures.AddOemParameter, Isa5ControlFeatures.RemoveOemParameter, parameters)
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
      return typeof(Isa5OemParameter);
    }

    /// <summary>
    /// Removes the item of type <see cref="IIsa5OemParameter"/> at the specified <paramref name="index"/> and
    /// removes it from the contained binding list.
    /// </summary>
    /// <param name="index">
    /// The index of the element to remove from the IList.
    /// </param>
    protected override void RemoveItemCore(Int32 index)
    {
      // Must run before the base removal, which would otherwise shift the item that this[index]
      // returns.
      RemoveDependencies(this[index]);
      base.RemoveItemCore(index);
    }

    /// <summary>
    /// Removes all elements from this collection.
    /// </summary>
    protected override void ClearItemsCore()
    {
      // Dependencies have to be cleared while the items can still be enumerated, which is before
      // the base clear.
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
