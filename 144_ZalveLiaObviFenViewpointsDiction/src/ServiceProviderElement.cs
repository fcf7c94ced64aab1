namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
  using ZalveLia.Acf;
  using ZalveLia.Acf.Control;
  using ZalveLia.Acf.Core.Rights;
  using ZalveLia.ObviFen;
  using ZalveLia.Workbench.Aam.Dictionary;
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;

  /// <summary>
  /// Represents a service provider element.
  /// </summary>
  public class ServiceProviderElement : AcfServiceProviderElement, IWeakEventListener
  {
    protected override IAcfPartFactory CreateFactoryCore()
    {
      IAcfPartFactory business = GetBusinessPartFactory();

      // Without a business factory from the Aam viewpoint, the base factory is used instead of the
      // gateway.
      if (business == null)
      {
        return base.CreateFactoryCore();
      }

      // Parts are created through the business factory and bound to the DictionaryEditor
      // viewpoint.
      return new GatewayElementFactory(business, AcfViewpoint.DictionaryEditor);
    }

    /// <summary>
    /// Gets the business part factory from the Aam viewpoint.
    /// </summary>
    protected IAcfPartFactory GetBusinessPartFactory()
    {
      object viewpoint = GetViewpoint(AcfViewpoint.Aam);
      // The Aam viewpoint may be wrapped in an IIsa5Proxy. The factory is taken from the wrapped
      // Remote object, not from the proxy itself.
      if (viewpoint is IIsa5Proxy)
      {
        viewpoint = ((IIsa5Proxy)viewpoint).Remote;
      }

      return viewpoint as IAcfPartFactory;
    }

    /// <summary>
    /// Simulates the <c>PropertyChanging</c> event of the corresponding business symbol.
    /// </summary>
    /// <param name="popertyName">The name of the property that is changing.</param>
    /// <returns>True if the simulation is successful.</returns>
    protected bool SimulatePropertyChangingOnSourceSymbol(string popertyName)
    {
      AcfNotifyChange source = GetSourceNotifier();
      // Returns false when the Aam viewpoint is missing or is not an AcfNotifyChange, either
      // directly or behind its proxy. In that case no event is raised.
      if (source != null)
      {
        source.SimulateNotifyPropertyChanging(popertyName);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Simulates the <c>PropertyChanged</c> event of the corresponding business symbol.
    /// </summary>
    /// <param name="popertyName">The name of the property that has changed.</param>
    /// <returns>True if the simulation is successful.</returns>
    protected bool SimulatePropertyChangedOnSourceSymbol(string popertyName)
    {
      AcfNotifyChange source = GetSourceNotifier();
      // Uses the same source lookup as SimulatePropertyChangingOnSourceSymbol, so both events go
      // to the same symbol.
      if (source != null)
      {
        source.SimulateNotifyPropertyChanged(popertyName);
        return true;
      }

      return false;
    }

    private AcfNotifyChange GetSourceNotifier()
    {
      object viewpoint = GetViewpoint(AcfViewpoint.Aam);

      if (viewpoint == null)
      {
        return null;
      }

      // Unwraps the proxy in the same way as GetBusinessPartFactory, so both methods reach the
      // same business object.
      if (viewpoint is IIsa5Proxy)
      {
        return ((IIsa5Proxy)viewpoint).Remote as AcfNotifyChange;
      }

      return viewpoint as AcfNotifyChange;
    }

    /// <summary>
    /// Raises the <c>PropertyChanging</c> event.
    /// </summary>
    protected override void NotifyPropertyChangingCore(object sender, string propertyName)
    {
      // Notifications are dropped once the Disposing flag is set, so no handler runs against an
      // element being torn down. Status comes from GetStatusCore, so a disposing Aam viewpoint
      // also silences this element.
      if ((Status & AcfElementStatus.Disposing) == AcfElementStatus.Disposing)
      {
        return;
      }

      base.NotifyPropertyChangingCore(sender, propertyName);
    }

    /// <summary>
    /// Raises the <c>PropertyChanged</c> event.
    /// </summary>
    protected override void NotifyPropertyChangedCore(object sender, string propertyName)
    {
      // Uses the same Disposing check as NotifyPropertyChangingCore, so changing and changed
      // notifications are suppressed together and never arrive unpaired.
      if ((Status & AcfElementStatus.Disposing) == AcfElementStatus.Disposing)
      {
        return;
      }

      base.NotifyPropertyChangedCore(sender, propertyName);
    }

    protected override AcfElementStatus GetStatusCore()
    {
      // The status mirrors the Aam viewpoint element. The fallback for "parent == this" keeps an
      // element that is its own Aam viewpoint from reading its own Status in an endless loop.
      IAcfElement parent = GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
      if (parent == null || parent == this)
      {
        return base.GetStatusCore();
      }

      return parent.Status;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Listeners are removed only on an explicit Dispose. A finalizer call skips this step,
        // because managed objects may already be gone.
        UnSubscribeFromListeners();
      }
      base.Dispose(disposing);
    }

    protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }

    protected virtual void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
    }
    
    #region Listeners are handled at the service provider level ******************************************

    protected void SubscribeToListenerPropertyChanged(INotifyPropertyChanged listener, string propertyName = null)
    {
      if (listener != null)
      {
        // With PropertyChangedEventManager, an empty property name subscribes to changes of every
        // property. Removal must pass the same name, which is why both methods map null to
        // string.Empty.
        PropertyChangedEventManager.AddListener(listener, this, (propertyName ?? string.Empty));
      }
    }

    protected void SubscribeToListenerCollectionChanged(INotifyCollectionChanged listener)
    {
      if (listener != null)
      {
        System.Collections.Specialized.CollectionChangedEventManager.AddListener(listener, this);
      }
    }

    /// <summary>
    /// Derived classes override this to subscribe, and they should remove the same subscriptions in
    /// UnSubscribeFromListeners.
    /// </summary>
    protected virtual void SubscribeToListeners()
    {
    }

    #endregion

    #region UnSubscribing to listener ********************************************************************

    protected void UnSubscribeFromListenerPropertyChanged(INotifyPropertyChanged listener, string propertyName = null)
    {
      // Once the runtime is shutting down, removal is skipped. The listeners are being collected
      // anyway, and the weak event manager may already be unusable.
      if (Environment.HasShutdownStarted)
      {
        // Do not worry about any event unsubscribing.
        // Garbage collector will do the job
        return;
      }

      if (listener != null)
      {
        PropertyChangedEventManager.RemoveListener(listener, this, (propertyName ?? string.Empty));
      }
    }

    protected void UnSubscribeFromListenerCollectionChanged(System.Collections.Specialized.INotifyCollectionChanged listener)
    {
      if (Environment.HasShutdownStarted)
      {
        // Do not worry about any event unsubscribing.
        // Garbage collector will do the job
        return;
      }

      if (listener != null)
      {
        System.Collections.Specialized.CollectionChangedEventManager.RemoveListener(listener, this);
      }
    }

    protected virtual void UnSubscribeFromListeners()
    {
    }

    #endregion

    #region IWeakEventListener Members

    /// <summary>
    /// Implements the WeakEventListener.ReceiveWeakEvent(Type, object, EventArgs) method
    /// in order to receive OnPropertyChanged events from the listener manager
    /// and dispatch the call to the virtual OnPropertyChanged method.
    /// </summary>
    /// <param name="managerType">
    /// The type of the <see cref="PropertyChangedEventManager"/> calling this method.
    /// </param>
    /// <param name="sender">Object that originated the event</param>
    /// <param name="e">PropertyChangedEventArgs, data about the property that changed</param>
    public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      // Events are routed by the manager type that delivered them. Returning false tells the weak
      // event manager that this listener did not handle the event.
      if (managerType == typeof(PropertyChangedEventManager))
      {
        OnPropertyChanged(sender, (PropertyChangedEventArgs)e);
        return true;
      }

      if (managerType == typeof(System.Collections.Specialized.CollectionChangedEventManager))
      {
        OnCollectionChanged(sender, (System.Collections.Specialized.NotifyCollectionChangedEventArgs)e);
        return true;
      }

      return false;
    }

    #endregion


    #region Grid options

    public virtual IEnumerable<string> GetDefaultHiddenListOfColumns()
    {
      // With DisplayRetainFlags set, the list is empty and every column is shown. Otherwise the
      // list holds only "TextRetainFlags", and that column starts hidden.
      var hiddenList = Singleton<Isa5ViewpointDictionarySettings>.Instance.DisplayRetainFlags
                            ? new List<string>()
                            : new List<string> { "TextRetainFlags" };

      return hiddenList;
    }

    public bool IsGridOptionsProvider
    {
      get { return this as IWbGridOptionsProvider != null; }
    }

    // The remaining grid options of IWbGridOptionsProvider: no file gives them values, so the
    // dictionary elements ask for nothing beyond the grid's own defaults.
    public virtual System.Drawing.Color GetGridCellBackgroundColor(WbGridCell gridCell, string columnName, WbGridType gridType)
    {
      return System.Drawing.Color.Empty;
    }

    public virtual object GetGridCellFillerObject(WbGridCell gridCell, string columnName, WbGridType gridType)
    {
      return null;
    }

    public virtual IEnumerable<string> GetGridTypeGroupingFilter(WbGridType gridType)
    {
      return Enumerable.Empty<string>();
    }

    public virtual WbGridSortDirection GetSortDirection(string columnName)
    {
      return WbGridSortDirection.None;
    }

    public virtual WbGridSelectionType GetGridSelectionType()
    {
      return WbGridSelectionType.Default;
    }

    public virtual object GetOptimizationValue(WbGridOptimization optimizationOption)
    {
      return null;
    }

    public IEnumerable<IWbGridFilterTree> GetGridTypeFilters(WbGridType gridType)
    {
      ClearGridFilters();
      // A filter is returned only when its grid-type flags contain every bit of the requested
      // gridType. A filter registered for a combination of flags is returned for each single flag
      // in it.
      return GridFilters.Where(kvp => (kvp.Value & gridType) == gridType).Select(kvp => kvp.Key);
    }

    /// <summary>
    /// Gets a <see cref="Dictionary{TKey, TValue}"/> which specifies filters for
    /// <see cref="IWbGridFilterManager"/> and supported grid tables corresponding to each filter
    /// (by <see cref="WbGridType"/>).
    /// </summary>
    protected virtual Dictionary<IWbGridFilterTree, WbGridType> GridFilters
    {
      get { return _gridFilters; }
    }

    /// <summary>
    /// Adds a filter to grid filters and specifies on which grid it could be applicable,
    /// in the form of an "AND" operation used with another filters of the same
    /// <see cref="WbGridType"/>.
    /// </summary>
    /// <param name="filter">A <see cref="IWbGridFilterTree" />to add to grid filters.</param>
    /// <param name="gridType">A <see cref="WbGridType"/> filter is specific to.</param>
    protected void AddGridFilter(IWbGridFilterTree filter, WbGridType gridType)
    {
      // Do not add empty filter and exit
      if (!filter.IsValid)
      {
        return;
      }

      // Avoid duplicates
      if (_gridFilters.ContainsKey(filter))
      {
        return;
      }

      // Make sure there is no existing filter with the same Reference and GridType
      if (_gridFilters.FirstOrDefault(keyValue => keyValue.Key.Reference == filter.Reference && keyValue.Value == gridType).Key != null)
      {
        return;
      }

      _gridFilters.Add(filter, gridType);
    }

    private void ClearGridFilters()
    {
      _gridFilters.Clear();
    }

    /// <summary>
    /// Returns variable <see cref="string"/> names which were selected to be retained as hidden.
    /// </summary>
    protected virtual IEnumerable<string> GetHiddenVariables()
    {
      return Enumerable.Empty<string>();
    }

    protected void SetCommonVariableGridFilters()
    {
      // Filter on Input variables
      var variableFilter = new ZalveLia.Workbench.GridUtilities.GridOptions.WbGridFilterTree();
      variableFilter.AddNewExpression(ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.And, "Direction", ZalveLia.Workbench.Aam.Dictionary.WbGridFilterOperator.Is, AcfVariableKind.Input, null);
      // Registered for WbGridType.All, so this filter is returned for every grid type.
      AddGridFilter(variableFilter, WbGridType.All);

      // Filter on variables that are not of kind Message
      variableFilter = new ZalveLia.Workbench.GridUtilities.GridOptions.WbGridFilterTree();
      variableFilter.AddNewExpression(ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.And, "Direction", ZalveLia.Workbench.Aam.Dictionary.WbGridFilterOperator.IsNot, AcfVariableKind.Message, null);
      AddGridFilter(variableFilter, WbGridType.TextMessage);

      // Filter on variables with following conditions:
      // a/ Variables of the type Constant
      // b/ Variables of the type Message
      // -------------------------------------
      variableFilter = new ZalveLia.Workbench.GridUtilities.GridOptions.WbGridFilterTree();
      // Constant and Message are placed in one group, so their Or stays inside the group and does
      // not combine with other expressions of the tree.
      ZalveLia.Workbench.Aam.Dictionary.IWbGridFilterGroup filterGroup = variableFilter.AddNewGroup(null, ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.And);
      variableFilter.AddNewExpression(ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.And, "Direction", ZalveLia.Workbench.Aam.Dictionary.WbGridFilterOperator.Is, AcfVariableKind.Constant, filterGroup);
      variableFilter.AddNewExpression(ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.Or, "Direction", ZalveLia.Workbench.Aam.Dictionary.WbGridFilterOperator.Is, AcfVariableKind.Message, filterGroup);
      AddGridFilter(variableFilter, WbGridType.LocalVariables);

      // Filter on variables that are not Constant
      var constantVariableFilter = new ZalveLia.Workbench.GridUtilities.GridOptions.WbGridFilterTree();
      constantVariableFilter.AddNewExpression(ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.And, "Direction", ZalveLia.Workbench.Aam.Dictionary.WbGridFilterOperator.IsNot, AcfVariableKind.Constant, null);
      AddGridFilter(constantVariableFilter, WbGridType.Constants);

      // Filter to hide certain variables from all grids.
      var hiddenVariableFilter = new ZalveLia.Workbench.GridUtilities.GridOptions.WbGridFilterTree();

      // Prepare the group of the filter that will gather the grid filter to hide variables
      filterGroup = hiddenVariableFilter.AddNewGroup(null, ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.And);

      // Create the filter expression for each hidden variable
      foreach (var hiddenVariable in GetHiddenVariables())
      {
        // The first name in the group is joined with And and every later one with Or. The group
        // therefore reads "Name is A or Name is B or ...".
        ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier unifier = (filterGroup.Children.Any())
                                                                          ? ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.Or
                                                                          : ZalveLia.Workbench.Aam.Dictionary.WbGridFilterUnifier.And;

        hiddenVariableFilter.AddNewExpression(unifier, "Name", ZalveLia.Workbench.Aam.Dictionary.WbGridFilterOperator.Is, hiddenVariable, filterGroup);
      }

      // When GetHiddenVariables yields nothing, the group has no children. Whether the filter is
      // then stored depends on IsValid in AddGridFilter.
      AddGridFilter(hiddenVariableFilter, WbGridType.All);
    }

    protected Dictionary<IWbGridFilterTree, WbGridType> _gridFilters = new Dictionary<IWbGridFilterTree, WbGridType>();

    #endregion

  }
}
