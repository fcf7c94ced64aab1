/*
 * Stands in for an array dimension whose concrete kind depends on where it is attached. It starts
 * out wrapping a volatile dimension. When first given a parent, it swaps that for an array,
 * parameter or symbol dimension made by the parent's factory, copying parent and bounds across.
 * The IAcfArrayDimension members forward to whichever dimension is currently wrapped. The proxy
 * listens to that dimension's change events and relays them with itself as sender. Swaps and
 * parent changes run under the wrapped dimension's SyncRoot.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
  /// <summary>
  /// Wrapper of an <see cref="IAcfArrayDimension"/>.
  /// </summary>
  public sealed class Isa5ArrayDimensionProxy : AcfPart, IAcfArrayDimension, IIsa5Proxy
  {
    /// <summary>
    /// The dimension currently wrapped; it begins as a volatile dimension and is replaced only
    /// through SetArrayDimension.
    /// </summary>
    private IAcfArrayDimension _arrayDimension;
    public Isa5ArrayDimensionProxy()
    {
      _arrayDimension = new Isa5VolatileArrayDimension();
      SubscribeToRealArrayDimension();
    }

    public IAcfArrayDimension GetArrayDimension()
    {
      return _arrayDimension;
    }

    public void SetArrayDimension(IAcfArrayDimension arrayDimension)
    {
      // Handlers come off the old dimension before the swap and go onto the new one, so relayed
      // events come from the wrapped dimension only.
      UnsubscribeFromRealArrayDimension();

      _arrayDimension = arrayDimension;

      SubscribeToRealArrayDimension();
    }

    public IAcfArrayDimension ChangeForArrayDimension(IAcfArrayDimensionCollectonProvider factory)
    {
      // Locks the SyncRoot of the dimension being replaced. The factory creates the concrete part,
      // Transpose copies parent and bounds, and SetProxy links the part back to this proxy before
      // it becomes the wrapped one.
      lock(_arrayDimension.SyncRoot)
      {
        var newDimension = (Isa5ArrayDimension)factory.CreatePart(typeof (IIsa5ArrayDimension));
        Transpose(_arrayDimension, newDimension);
        newDimension.SetProxy(this);
        SetArrayDimension(newDimension);
        return _arrayDimension;
      }
    }

    public IAcfArrayDimension ChangeForSymbolDimension(IAcfArrayDimensionCollectonProvider factory)
    {
      lock (_arrayDimension.SyncRoot)
      {
        // Same sequence as ChangeForArrayDimension, producing a symbol dimension.
        var newDimension = (Isa5SymbolDimension)factory.CreatePart(typeof(IIsa5SymbolDimension));
        Transpose(_arrayDimension, newDimension);
        newDimension.SetProxy(this);
        SetArrayDimension(newDimension);
        return _arrayDimension;
      }
    }

    public IAcfArrayDimension ChangeForParameterDimension(IAcfArrayDimensionCollectonProvider factory)
    {
      lock (_arrayDimension.SyncRoot)
      {
        // Same sequence again, producing a parameter dimension.
        var newDimension = (Isa5ParameterDimension)factory.CreatePart(typeof(IIsa5ParameterDimension));
        Transpose(_arrayDimension, newDimension);
        newDimension.SetProxy(this);
        SetArrayDimension(newDimension);
        return _arrayDimension;
      }
    }

    private IAcfArrayDimension Change(IAcfElement parent)
    {
      // The parent doubles as the factory for the new part, so anything that is not a dimension
      // collection provider gets an ArgumentException.
      var factory = parent as IAcfArrayDimensionCollectonProvider;

      if (factory == null)
        throw new ArgumentException("Specified parent must be a relevant array dimension collection provider.");

      // The parent's concrete type picks the kind: a definition type gives an array dimension, an
      // anonymous parameter array type gives a parameter dimension, and an anonymous symbol array
      // type gives a symbol dimension. Any other provider keeps the current dimension.
      if (parent is Isa5DefinitionType) 
        return ChangeForArrayDimension(factory);

      if (parent is Isa5AnonymousParameterArrayType)
        return ChangeForParameterDimension(factory);

      if (parent is Isa5AnonymousSymbolArrayType)
        return ChangeForSymbolDimension(factory);

      return _arrayDimension;
    }

    private void SetParent(IAcfElement parent)
    {
      if (parent == Parent)
        return;

      // The parent is set on the current dimension first, so Transpose then copies it into the
      // replacement.
      var oldParent = Parent;
      _arrayDimension.Parent = parent;

      // Only the first attachment, from no parent to a parent, swaps in a concrete dimension;
      // moving between parents keeps the existing one.
      if (oldParent == null)
        Change(parent);
    }

    private void Transpose(IAcfArrayDimension source, IAcfArrayDimension destination)
    {
      // Change notifications on the destination are held back by the token while parent and bounds
      // are filled in.
      using (((AcfNotifyChange)destination).CreateNotificationSuspendToken())
      {
        destination.Parent = source.Parent;
        destination.Lower = source.Lower;
        destination.Upper = source.Upper;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Releases the wrapped dimension and removes the relay handlers.
        Isa5Element.DisposePart(_arrayDimension);
        UnsubscribeFromRealArrayDimension();
      }

      base.Dispose(disposing);
    }

    #region IAcfArrayDimension implementation

    public AcfElementStatus Status
    {
      get { return _arrayDimension.Status; }
    }

    public IAcfId Id
    {
      get { return _arrayDimension.Id; }
    }

    public ZalveLia.Acf.Core.Authoring.IAcfDocument Document
    {
      get { return _arrayDimension.Document; }
    }

    public IAcfElement Root
    {
      get { return _arrayDimension.Root; }
    }

    public IAcfElement Parent
    {
      get { return _arrayDimension.Parent; }
      set
      {
        // Locks the dimension wrapped on entry. Monitor locks are reentrant, so the nested lock on
        // that same object in the ChangeFor methods does not block.
        lock (_arrayDimension.SyncRoot)
          SetParent(value);
      }
    }

    public string Description
    {
      get { return _arrayDimension.Description; }
    }

    public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
    {
      return _arrayDimension.GetThreadElements<T>();
    }

    public IEnumerable<IAcfCollection> GetCollections()
    {
      return _arrayDimension.GetCollections();
    }

    public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
    {
      return _arrayDimension.GetCollectionsItems<T>();
    }

    public IAcfSymbolicElement ParentSymbolicElement
    {
      get { return _arrayDimension.ParentSymbolicElement; }
    }

    public IAcfSymbolicElementTable CreateSymbolicElementTable()
    {
      return _arrayDimension.CreateSymbolicElementTable();
    }

    public ZalveLia.Acf.Core.Authoring.IAcfValidator Validator
    {
      get { return _arrayDimension.Validator; }
    }

    public string Comment
    {
      get { return _arrayDimension.Comment; }
      set { _arrayDimension.Comment = value; }
    }

    public event System.ComponentModel.ListChangedEventHandler ListChanged
    {
      // ListChanged, PropertyChanging and PropertyChanged subscriptions go straight to the
      // dimension wrapped at that moment, so a later swap does not carry them over.
      add { _arrayDimension.ListChanged += value; }
      remove { _arrayDimension.ListChanged -= value; }
    }

    public void PostInitialize(IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler onPropertyChanging, System.ComponentModel.PropertyChangedEventHandler onPropertyChanged, System.ComponentModel.ListChangedEventHandler onListChanged)
    {
      _arrayDimension.PostInitialize(owner, onPropertyChanging, onPropertyChanged, onListChanged);
    }

    // ReSharper disable EventNeverSubscribedTo.Local
    private event System.ComponentModel.PropertyChangingEventHandler _propertyChanging;
    private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    private event System.ComponentModel.ListChangedEventHandler _listChanged;
    // ReSharper restore EventNeverSubscribedTo.Local

    public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging
    {
      add { _arrayDimension.PropertyChanging += value; }
      remove { _arrayDimension.PropertyChanging -= value; }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
      add { _arrayDimension.PropertyChanged += value; }
      remove { _arrayDimension.PropertyChanged -= value; }
    }

    public object GetViewpoint(Guid viewpoint)
    {
      return _arrayDimension.GetViewpoint(viewpoint);
    }

    public bool HasViewpoint(Guid viewpoint)
    {
      return _arrayDimension.HasViewpoint(viewpoint);
    }

    public long Lower
    {
      get { return _arrayDimension.Lower; }
      set { _arrayDimension.Lower = value; }
    }

    public long Upper
    {
      get { return _arrayDimension.Upper; }
      set { _arrayDimension.Upper = value; }
    }

    public object Remote
    {
      // Exposes the wrapped dimension itself rather than the proxy.
      get { return GetArrayDimension(); }
    }

    #endregion

    #region ArrayDimension internal eevents relay

    private void SubscribeToRealArrayDimension()
    {
      // Removing first keeps repeated calls from attaching each handler twice.
      UnsubscribeFromRealArrayDimension();

      _arrayDimension.PropertyChanged += OnRealArrayDimensionPropertyChanged;
      _arrayDimension.PropertyChanging += OnRealArrayDimensionPropertyChanging;
      _arrayDimension.ListChanged += OnRealArrayDimensionListChanged;
    }

    private void UnsubscribeFromRealArrayDimension()
    {
      if (_arrayDimension == null) 
        return;

      _arrayDimension.PropertyChanged -= OnRealArrayDimensionPropertyChanged;
      _arrayDimension.PropertyChanging -= OnRealArrayDimensionPropertyChanging;
      _arrayDimension.ListChanged -= OnRealArrayDimensionListChanged;
    }

    private void OnRealArrayDimensionPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
    {
      RelayPropertyChangingEvent(sender, e);
    }

    private void OnRealArrayDimensionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      RelayPropertyChangedEvent(sender, e);
    }

    private void OnRealArrayDimensionListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
    {
      RelayListChangedEvent(sender, e);
    }

    private void RelayPropertyChangingEvent(object sender, System.ComponentModel.PropertyChangingEventArgs e)
    {
      if (_propertyChanging == null)
        return;

      // Events raised by the wrapped dimension are passed on with the proxy as sender; nothing is
      // raised when no handler is attached.
      if (sender == _arrayDimension)
        sender = this;

      _propertyChanging(sender, e);
    }

    private void RelayPropertyChangedEvent(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (_propertyChanged == null)
        return;

      if (sender == _arrayDimension)
        sender = this;

      _propertyChanged(sender, e);
    }

    private void RelayListChangedEvent(object sender, System.ComponentModel.ListChangedEventArgs e)
    {
      if (_listChanged == null)
        return;

      if (sender == _arrayDimension)
        sender = this;

      _listChanged(sender, e);
    }

    #endregion

  }
}
