using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.Core.Authoring
{
  [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
  public class Isa5Tag : AcfSymbolicElement, IIsa5Tag, IIsa5DatabaseWrapper
  {
    private ProjectStructure.GroupRow _row = null;
    private string _name = string.Empty;
    private int _tempOrder = -1;

    public Isa5Tag()
      : base(AcfAuthoringFeatures.EditTag)
    {
    }

    internal ProjectStructure.GroupRow GetRow()
    {
      return _row;
    }

    void DetachFromResource()
    {
      if (_row != null)
      {
        // A row already deleted is released from _row and not touched again, which avoids an exception
        // from the deleted row.
        if (_row.RowState == DataRowState.Deleted)
        {
          _row = null;
          return;
        }
        // The resource reference is cleared before Delete so the deleted row no longer points at
        // the old resource.
        _row.SetRefResourceNull();
        _row.Delete();
        _row = null;
      }
    }

    void AttachToResource(Isa5Resource resource)
    {
      // A row already in a table is attached and is left where it is. _row must be non-null here,
      // or this throws.
      if (_row.RowState != DataRowState.Detached)
      {
        return;
      }
      _row.RefResource = resource.RefResource;
      // Use the database instead of _row.Table.DataSet, because we need to take
      // TBN_GROUP, not some other table that could inherit AcfSymbolicDataTable.
      ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)resource).GetDatabase();
      database.Group.AddGroupRow(_row);
    }

    #region AcfChilElement

    protected override void SetParentCore( IAcfElement newParent )
    {
      if( newParent != this.Parent )
      {
        if( newParent == null )
        {
          DetachFromResource();
        }
        else
        {
          Isa5Resource resource = newParent as Isa5Resource;
          if( resource != null )
          {
            AttachToResource( resource );
          }
          else
          {
            throw new ArgumentException( Globalization.Authoring.InvalidParentType );
          }
        }
      }
      // The base call runs even when the parent is unchanged, and only after the row has been
      // attached or detached.
      base.SetParentCore( newParent );
    }

    #endregion

    #region ZalveLia.ObviFen.IIsa5OrderedElement Members

    public virtual int Order
    {
      get
      {
        if( _row != null && !_row.IsOrderNull() )
        {
          return _row.Order;
        }
        else
        {
          return -1;
        }
      }
      set
      {
        // Same value returns before the feature demand, so no rights check and no notifications
        // happen.
        if( Order == value )
        {
          return;
        }
        AcfElementAndPropertyFeatureArgs features = new AcfElementAndPropertyFeatureArgs( this, "Order" );
        // When the feature is denied, the setter returns silently without throwing and nothing
        // changes.
        if( !DemandFeature( "SetOrder", AcfAuthoringFeatures.EditTag, features ) )
        {
          return;
        }
        IAcfTagCollectionProvider complexToolMgt = Parent as IAcfTagCollectionProvider;
        if( complexToolMgt != null )
        {
          Isa5Tag[] tags = complexToolMgt.Tags.OfType<Isa5Tag>().ToArray();
          // If we are the only tag in the collection, we dont need to sort.
          // There is only one tag
          if( tags.Count() == 1 )
          {
            if( object.ReferenceEquals( tags[0], this ) )
            {
              SetOrder( value );
              return;
            }
            else
            {
              throw new InvalidOperationException( "Cannot re-order this element because it is not part of it's parent's collection" );
            }
          }
          // The moved tag is compared by its requested order, not the stored one, so Array.Sort
          // can place it before setting any row.
          _tempOrder = value;
          // Sort the tags by the new Order.
          Array.Sort( tags, CompareByOrder );
          // Now that the tags are sorted we can re-arrange their Orders.
          for( int i = 0; i < tags.Length; i++ )
          {
            Isa5Tag tag = tags[i];
            // Array.Sort can make some significant changes in the array positions, but we only need to
            // shift the Orders if the element at its current index has the wrong Order. Since we only moved one
            // tag at a time, this will only happen on a single tag.
            if( tag.Order != ( i + 1 ) )
            {
              // SetOrder skips unchanged values, and each change raises its own
              // PropertyChanging/PropertyChanged pair per tag.
              tag.SetOrder( i + 1 );
            }
          }
          return;
        }
        // We have no parent, so this would be odd...
        SetOrder( value );
      }
    }

    #endregion

    #region IIsa5DatabaseWrapper Members

    ZalveLia.ObviFen.ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
    {
      lock( SyncRoot )
      {
        return ( _row != null ) ? (ZalveLia.ObviFen.ProjectStructure)_row.Table.DataSet : null;
      }
    }

    #endregion

    #region Row handling
    internal void SetRow( ProjectStructure.GroupRow row )
    {
      _row = row;
    }

    #endregion

    #region ZalveLia.Acf implementations

    protected override string GetNameCore()
    {
      if( _row != null )
      {
        // The name is cached so it can still be returned after the row is detached and _row
        // cleared.
        _name = _row.IsNameNull() ? string.Empty : _row.Name;
      }
      return _name;
    }

    protected override void SetNameCore( string newName )
    {
      // Without a row the new name is dropped and the cached name stays as it was.
      if( _row != null )
      {
        _row.Name = newName;
        _name = newName;
      }
    }

    protected override IAcfValidator CreateValidatorCore()
    {
      return new Isa5TagValidator();
    }

    #endregion

    protected override bool DemandFeature( Guid featureId, IAcfFeatureArgs args )
    {
      // A null or empty argument is replaced by one naming this tag, so the handler always
      // receives an element.
      return Isa5Element.ProcessDemandFeature( featureId, AcfFeatureArgs.IsNullOrEmpty( args ) ? new AcfElementFeatureArg( this ) : args );
    }

    #region AcfCommentedPart

    protected override string GetCommentCore()
    {
      if( _row != null && !_row.IsSingleTextLineNull() )
      {
        return _row.SingleTextLine;
      }
      return string.Empty;
    }

    protected override void SetCommentCore( string comment )
    {
      if( comment == null )
      {
        throw new ArgumentNullException( "comment" );
      }
      // The comment is limited to the MaxLength of the SingleTextLine column. _row must be set, or
      // this throws.
      Isa5LengthValidator.Validate( this, Globalization.Viewpoints.Comment, comment, 0, _row.Table.Columns["SingleTextLine"].MaxLength );
      _row.SingleTextLine = comment;
    }

    #endregion

    #region IAcfViewpointProvider Members

    protected override bool HasViewpointCore( Guid viewpoint )
    {
      return ( viewpoint == AcfViewpoint.Aam ||
               viewpoint == AcfViewpoint.DictionaryEditor ||
               viewpoint == AcfViewpoint.PropertyEditor ||
               base.HasViewpointCore( viewpoint ) );
    }

    protected override object GetViewpointCore( Guid viewpoint )
    {
      if( viewpoint == AcfViewpoint.Aam )
      {
        return this;
      }
      else if( viewpoint == AcfViewpoint.DictionaryEditor )
      {
        return Isa5Utility.GetViewpointFromFactory( this, viewpoint );
      }
      else if( viewpoint == AcfViewpoint.PropertyEditor )
      {
        return Isa5Utility.GetViewpointFromFactory( this, viewpoint );
      }
      return base.GetViewpointCore( viewpoint );
    }

    #endregion

    #region Support Functions

    /// <summary>
    /// Compares an element to this element (we must support comparison with another element) since tags
    /// can be moved around in TBN_Group within a group. There may be temporary conditions where we do not
    /// have a proper order to sort tags by because we are trying to shift other tags around. It is important
    /// to do a comparison with "this._tempOrder" if we are one of the tags in the comparison. When we are complete sorting the tags will have
    /// a unique order and the standard comparison function will be used.
    /// </summary>
    private int CompareByOrder( IIsa5OrderedElement x, IIsa5OrderedElement y )
    {
      if( object.ReferenceEquals( x, y ) )
      {
        return 0;
      }

      int xOrder = x.Order;
      int yOrder = y.Order;

      if( object.ReferenceEquals( this, x ) )
      {
        // Only the tag being moved swaps in _tempOrder; every other tag keeps its stored Order, so
        // at most one value in the sort is provisional.
        xOrder = _tempOrder;
      }
      else if( object.ReferenceEquals( this, y ) )
      {
        yOrder = _tempOrder;
      }

      int compareVal = xOrder.CompareTo( yOrder );
      if( compareVal != 0 )
      {
        return compareVal;
      }
      else
      {
        // Since orders are equal, we make an adjustment to list the lower order first.
        if( object.ReferenceEquals( this, x ) )
        {
          // On a tie the moved tag goes before the tag already holding that order when moving up
          // (stored order greater than the request), and after it when moving down. Example:
          // orders 1,2,3, moving tag 3 to 1 ties with tag 1 and sorts first, giving 3,1,2.
          if( this.Order > _tempOrder )
            return -1;
          else
            return 1;
        }
        else if( object.ReferenceEquals( this, y ) )
        {
          if( this.Order > _tempOrder )
            return 1;
          else
            return -1;
        }
        else
        {
          return compareVal;
        }
      }
    }

    /// <summary>
    /// Without a row the change notifications are still raised, but Order keeps returning -1.
    /// </summary>
    void SetOrder( int order )
    {
      if( order == Order )
      {
        return;
      }
      NotifyPropertyChanging( "Order" );
      if( _row != null )
      {
        _row.Order = order;
      }
      NotifyPropertyChanged( "Order" );
    }
    #endregion

  }
}
