using System;
using System.Collections.Generic;
using ZalveLia.Acf;

namespace ZalveLia.Acf
{
  /// <summary>
  /// A foreign collection is a collection which content is owned by 
  /// an ACF object located in another collection. This ACF object 
  /// is the aggregator.
  /// The purpose is to control CRUD operations in the containing collection
  /// and prohibit them in its aggregator.
  /// </summary>
  /// <typeparam name="T">Type of collection's element.</typeparam>
  [Serializable]
  public class AcfForeignCollection<T> : AcfCollection<T> where T : class, IAcfElement
  {
    public AcfForeignCollection() : base()
    { 
    }

    public AcfForeignCollection(Guid addFeature, Guid removeFeature) : base(addFeature, removeFeature)
    {
    }

    public AcfForeignCollection(IEnumerable<T> collection) : base(collection)
    {
    }

    public AcfForeignCollection(Guid addFeature, Guid removeFeature, IEnumerable<T> collection) : base(addFeature, removeFeature, collection)
    {
    }

    /// <summary>
    /// The collection argument must also implement IList&lt;T&gt;; otherwise the cast throws.
    /// </summary>
    public AcfForeignCollection(IAcfCollection<T> list) : base((IList<T>)list)
    {
    }

    public AcfForeignCollection(IList<T> list) : base(list)
    {
    }
    
    /// <summary>
    /// Returning false marks every item as owned elsewhere, so this collection never acts as the
    /// aggregator of its items.
    /// </summary>
    protected override bool IsAggregatorOwnsItem(T item)
    {
      return false;
    }

  }
}
