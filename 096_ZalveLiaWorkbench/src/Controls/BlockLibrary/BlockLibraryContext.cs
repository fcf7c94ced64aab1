/*
 * Builds the list of POU blocks offered in the block library and exposes it to WPF as a filtered,
 * sorted and grouped collection view, plus a second view of the group names used as categories.
 * UpdateBlockList rebuilds the list from the selected language container. When there is no
 * container and the editor view is not a toolbox user, it rebuilds from every project in the
 * solution, and it rebuilds again whenever the solution's project collection changes. The shared
 * _blocks list feeds BlockViewSource, while ShowBlock and ShowCategory read Filter,
 * SelectedCategory, the grouping and the display mode, so each setter of those values refreshes
 * the views that depend on it. Commands switch between tiles and list, scope and category
 * grouping, and expander and tab layouts, and each group's expanded state is kept by group name.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Controls.BlockSelector;
using ZalveLia.Workbench.Internal;
using ZalveLia.Workbench.Wpf;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;
using System.Windows.Input;

namespace ZalveLia.Workbench.Controls.BlockLibrary
{
  public class BlockLibraryContext : ObservableObject, IWbBlockInfoContext
  {
    #region Data

    /// <summary>
    /// Backing list for BlockViewSource; updates clear and refill this same instance, so the
    /// default view created over it is never replaced.
    /// </summary>
    private readonly List<IBlockVisual> _blocks = new List<IBlockVisual>();
    private ICollectionView _blockViewSource;
    private ICollectionView _categoryViewSource;
    /// <summary>
    /// The last container and editor view let UpdateBlockList skip a rebuild when nothing changed,
    /// and RefreshCommand reuses them for a forced rebuild.
    /// </summary>
    private IAcfLanguageContainer _lastContainer;
    private object _lastEditorView;
    private readonly IAcfSolution _solution;
    private string _filter = string.Empty;
    private string _selectedCategory;
    private readonly List<ToolBoxItem> _toolBoxItems = new List<ToolBoxItem>();
    /// <summary>
    /// Only the initial value comes from the shared settings; changes made in this class are not
    /// written back to them.
    /// </summary>
    private BlockLibraryDisplayMode _displayMode = BlockLibrarySettings.Settings.DisplayMode;
    private DisplayBlockType _displayBlockType;
    /// <summary>
    /// Starts at None, so the first ChangeGroup(ScopeLevel) from the BlockViewSource getter is not
    /// cut short by its equality check.
    /// </summary>
    private GroupingType _groupingType;
    /// <summary>
    /// Expanded state keyed only by group name, so it survives list rebuilds and grouping switches.
    /// </summary>
    private readonly Dictionary<string, bool> _groupState = new Dictionary<string, bool>();
    private SimpleCommand _displayTilesCommand;
    private SimpleCommand _displayListCommand;
    private SimpleCommand _scopeCommand;
    private SimpleCommand _categoryCommand;
    private SimpleCommand _displayExpandersCommand;
    private SimpleCommand _displayTabsCommand;    
    #endregion Data

    #region Construction

    /// <summary>
    /// Constructor
    /// </summary>
    public BlockLibraryContext()
    {
      _solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));

      // Forced rebuild, because the view and container have not changed when projects are added or
      // removed.
      _solution.Projects.CollectionChanged += ProjectsCollectionChanged;

      // Forced first fill from the whole solution; its closing Refresh calls also create both
      // collection views on first access.
      this.UpdateBlockList(null, null, true);
    }

    #endregion Construction

    /// <summary>
    /// Reads every toolbox tab, then every item in each tab, and keeps a ToolBoxItem for each item
    /// whose data carries an IAcfStencilPart.
    /// </summary>
    private void FillToolBoxItem()
    {
      var toolbox = (IVsToolbox)AcfShell.Shell.GetService(typeof(IVsToolbox));
      if (toolbox == null) return;
      IEnumToolboxTabs enum1;

      toolbox.EnumTabs(out enum1);
      if (enum1 == null) return;
      enum1.Reset();

      var tabs = new List<string>();
      uint found;
      // Next fills a caller-supplied array, so a one-slot array is reused and cleared on each pass
      // to avoid keeping a stale name.
      var name = new string[] { null };
      do
      {
        name[0] = null;
        // found is the number of entries returned; the loop stops at the first call that returns
        // none.
        enum1.Next(1, name, out found);
        if (found == 1) tabs.Add(name[0]);
      } while (found == 1);

      foreach (string tabname in tabs)
      {
        IEnumToolboxItems enum2;
        toolbox.EnumItems(tabname, out enum2);
        enum2.Reset();

        IDataObject[] item = new IDataObject[1];
        do
        {
          item[0] = null;
          enum2.Next(1, item, out found);
          if (found == 1)
          {
            // Wraps the raw OLE data object so the stencil part can be queried by type; items
            // without one are skipped.
            var oob = new OleDataObject(item[0]);
            if (oob.GetDataPresent(typeof(IAcfStencilPart)))
            {
              var stencil = oob.GetData(typeof(IAcfStencilPart)) as IAcfStencilPart;
              if (stencil != null)
                _toolBoxItems.Add(new ToolBoxItem(this, tabname, stencil, item[0]));
            }
          }
        } while (found == 1);
      }
    }


    void ProjectsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      this.UpdateBlockList(null, null, true);
    }

    /// <summary>
    /// Return blocks list
    /// </summary>
    public List<IBlockVisual> Blocks
    {
      get { return _blocks; }
    }

    /// <summary>
    /// Return view source
    /// </summary>
    public ICollectionView BlockViewSource
    {
      get
      {
        if (_blockViewSource == null)
        {
          // The field is assigned before ChangeGroup runs because ChangeGroup reads
          // BlockViewSource again; without this the getter would recurse.
          _blockViewSource = CollectionViewSource.GetDefaultView(Blocks);
          _blockViewSource.Filter = new Predicate<Object>(this.ShowBlock);

          this.ChangeGroup(GroupingType.ScopeLevel);
        }
        return _blockViewSource;
      }
    }

    /// <summary>
    /// Return view source
    /// </summary>
    public ICollectionView CategoryViewSource
    {
      get
      {
        if (_categoryViewSource == null)
        {
          this.InitCategories();
        }
        return _categoryViewSource;
      }
    }

    /// <summary>
    /// Builds the category view over the distinct CategoryName or ScopeLevel values of the current
    /// blocks, depending on the grouping, and selects the first visible one.
    /// </summary>
    private void InitCategories()
    {
      _categoryViewSource = CollectionViewSource.GetDefaultView(
          (from b in Blocks
          select _groupingType == GroupingType.CategoryName ? b.CategoryName : b.ScopeLevel).Distinct()
        );
      _categoryViewSource.Filter = new Predicate<Object>(this.ShowCategory);
      // A SortDescription without a property name sorts the category strings themselves.
      _categoryViewSource.SortDescriptions.Add(new SortDescription());
      // Takes the first entry in sorted, filtered order, or null when no category passes
      // ShowCategory; the setter then refreshes the block view.
      SelectedCategory = _categoryViewSource.OfType<string>().FirstOrDefault();
    }

    /// <summary>
    /// Get the last active editor view registered
    /// </summary>
    public object EditorView
    {
      get { return _lastEditorView; }
    }

    /// <summary>
    /// Switch to group path
    /// </summary>
    private void ChangeGroup(GroupingType groupPath)
    {
      // Calling with the active grouping does nothing, not even a refresh.
      if (_groupingType.Equals(groupPath)) return;

      _groupingType = groupPath;
      // Categories are rebuilt first because they depend on the new grouping, and this also resets
      // SelectedCategory to the first group.
      InitCategories();

      BlockViewSource.SortDescriptions.Clear();
      // Sorts by the grouping property first and Name second; for example, with ScopeLevel
      // grouping, blocks in the same scope appear alphabetically.
      BlockViewSource.SortDescriptions.Add(new SortDescription(groupPath.ToString(), ListSortDirection.Ascending));
      BlockViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

      BlockViewSource.GroupDescriptions.Clear();
      BlockViewSource.GroupDescriptions.Add(new PropertyGroupDescription(groupPath.ToString()));

      BlockViewSource.Refresh();

      // InitCategories replaced the view instance, so bindings must pick up the new one.
      NotifyPropertyChanged(() => CategoryViewSource);
    }

    /// <summary>
    /// Indicate whether show the block in list
    /// </summary>
    bool ShowBlock(Object obj)
    {
      IBlockVisual b = obj as IBlockVisual;
      if (b == null)
        return false;

      //we don't need to care about selected category when display mode is Expanders
      if (!DisplayExpanders)
      {
        // In tab mode only blocks of the selected category or scope are shown; expander mode shows
        // every group at once.
        if (_groupingType == GroupingType.CategoryName && !string.Equals(b.CategoryName, SelectedCategory))
          return false;

        if (_groupingType == GroupingType.ScopeLevel && !b.ScopeLevel.Equals(SelectedCategory))
          return false;
      }

      // Case-insensitive substring match, so Filter "int" keeps "ADD_INT"; an empty Filter yields
      // index 0 for every name, so every block passes.
      return b.Name.IndexOf(Filter, 0, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// In tab mode a category stays listed only when at least one of its blocks matches Filter, so
    /// tabs with no matching block disappear; null categories are hidden.
    /// </summary>
    bool ShowCategory(Object obj)
    {
      //expanders don't need to filter
      if (DisplayExpanders)
        return true;

      if (obj == null)
        return false;

      foreach (IBlockVisual b in Blocks)
      {
        if (_groupingType == GroupingType.CategoryName && object.Equals(b.CategoryName, obj) && b.Name.IndexOf(Filter, 0, StringComparison.OrdinalIgnoreCase) >= 0)
          return true;

        if (_groupingType == GroupingType.ScopeLevel && b.ScopeLevel.Equals(obj.ToString()) && b.Name.IndexOf(Filter, 0, StringComparison.OrdinalIgnoreCase) >= 0)
          return true;
      }
      return false;
    }


    /// <summary>
    /// Update block list (query to project)
    /// </summary>
    public void UpdateBlockList(Object editorView, List<Object> selection)
    {
      // A null selection counts as empty; only the first language container in the selection is
      // used.
      selection = selection ?? new List<object>();
      IAcfLanguageContainer languageContainer = selection.OfType<IAcfLanguageContainer>().FirstOrDefault();
      UpdateBlockList(editorView, languageContainer, false);
    }

    /// <summary>
    /// Update block list
    /// </summary>
    private void UpdateBlockList(Object editorView, IAcfLanguageContainer languageContainer, bool forceUpdate)
    {
      // The editor view is compared by reference, and forceUpdate bypasses this check.
      if (_lastEditorView == editorView && languageContainer == _lastContainer && !forceUpdate)
        return;

      _lastContainer = languageContainer;
      _lastEditorView = editorView;

      Blocks.Clear();

      var toolboxUser = editorView as IVsToolboxUser;
      // Order of sources: a container wins; otherwise the solution is used only when the view is
      // not a toolbox user, which leaves the list empty for a toolbox user without a container.
      if (languageContainer != null)
        UpdateBlockFromLanguageContainer(languageContainer);
      else if (toolboxUser == null)
        UpdateBlockFromSolution();

      var toolUser = editorView as IWbToolUser;
      // Renamed entries are added only for stencils whose ExpressionName equals the Name of a
      // block already in the list, so they rely on the container pass having filled it; for
      // example, stencil "MyAdd" is added only if a block named "MyAdd" exists.
      if (toolboxUser != null && toolUser != null)
      {
        foreach (IWbBlockStencil stencilPart in toolUser.GetAvailableStencilParts().OfType<IWbBlockStencil>())
        {
          string currentStencilName = stencilPart.ExpressionName;
          var block = Blocks.OfType<WbBlockInfo>().FirstOrDefault(b => b.Name == currentStencilName);
          if (block != null)
          {
            Blocks.Add(new WbRenamedBlock(this, block, stencilPart));
          }
        }
      }

      // Both views are refreshed because their filters read the list that was just rebuilt.
      this.BlockViewSource.Refresh();
      this.CategoryViewSource.Refresh();
    }

    /// <summary>
    /// Gathers POUs from every project, from each device node's own table and POU collection
    /// providers, and from each node's Info table, then adds the eligible ones in name order.
    /// </summary>
    private void UpdateBlockFromSolution()
    {
      // The set drops a POU object that is reached through more than one table.
      var pous = new HashSet<IAcfPou>();
      foreach (IAcfProject project in _solution.Projects)
      {
        var elemTable = project.CamProject.CreateSymbolicElementTable();
        var list = elemTable.FindAll<IAcfSymbolicElement>().ToList();
        foreach (var pou in list.OfType<IAcfPou>())
        {
          pous.Add(pou);
        }

        foreach (var netNode in list.OfType<IAcfDeviceNode>())
        {
          //network IEC61131
          elemTable = netNode.CreateSymbolicElementTable();
          list = elemTable.FindAll<IAcfSymbolicElement>().ToList();

          foreach (var p in list.OfType<IAcfPou>())
          {
            pous.Add(p);
          }

          foreach (var containter in list.OfType<IAcfPouCollectionProvider>())
          {
            foreach (var pou in containter.Pous)
            {
              pous.Add(pou);
            }
          }


          //network IEC61499
          elemTable = netNode.Info.CreateSymbolicElementTable();
          list = elemTable.FindAll<IAcfSymbolicElement>().ToList();

          foreach (var p in list.OfType<IAcfPou>())
          {
            pous.Add(p);
          }
        }
      }

      // The sort fixes the insertion order, since the set has no defined order.
      var pouList = pous.OrderBy(b => b.Name).ToList();
      foreach (var pou in pouList)
      {
        //group by name ignoring case for user function
        if (pou.Category == AcfPouCategory.None)
        {
          var pouName = pou.Name;
          // Distinct user POUs (category None) that share a Name collapse to one entry; for
          // example, two projects each defining "Scale" give a single block.
          if (Blocks.OfType<WbBlockInfo>().Any(b => b.Pou.Category == AcfPouCategory.None && b.Pou.Name == pouName))
            continue;
        }

        //a segment cannot be inserted in any block
        if (pou.Kind == AcfPouKind.Undefined || pou.Kind == AcfPouKind.Thread ||
          pou is IAcfCorner)
          continue;

        Blocks.Add(new WbBlockInfo(pou, this));
      }
    }

    /// <summary>
    /// Update from language container
    /// </summary>
    private void UpdateBlockFromLanguageContainer(IAcfLanguageContainer languageContainer)
    {
      // The POU that owns this container is excluded so a block cannot insert itself.
      var withoutMe = (IAcfPou)languageContainer.GetService(typeof(IAcfPou));
      var elemTable = languageContainer.CreateSymbolicElementTable();
      var pouList = elemTable.FindAll<IAcfPou>().ToList();
      var pouNames = new HashSet<IAcfPou>();
      // The set holds POU objects rather than names; its order is not defined, so the following
      // sort by Name sets the list order.
      foreach (var pou in pouList.OrderBy(b => b.FullName))
      {
        pouNames.Add(pou);
      }

      foreach (var pou in pouNames.OrderBy(b => b.Name))
      {
        //current pou can not call itself and pou without Code cannot be inserted in a box
        if (withoutMe == pou || pou.Kind == AcfPouKind.Undefined || pou.Kind == AcfPouKind.Thread ||
          pou is IAcfCorner)
          continue;

        // SFC containers accept only programs and functions, while every other container kind
        // rejects exactly those two kinds.
        if (languageContainer.Kind == AcfLanguageContainerKind.Sfc)
        {
          if (pou.Kind == AcfPouKind.Program || pou.Kind == AcfPouKind.Function)
            Blocks.Add(new WbBlockInfo(pou, this));
        }
        else if (pou.Kind == AcfPouKind.Program || pou.Kind == AcfPouKind.Function)
          continue;
        else
          Blocks.Add(new WbBlockInfo(pou, this));
      }
    }
    #region IWbBlockInfoContext Members

    #region Displayed informations
    #region Filter
    public string Filter
    {
      get { return _filter; }
      set
      {
        // Both views are refreshed because ShowBlock and ShowCategory both test Filter.
        if (_filter != value)
        {
          _filter = value;
          this.NotifyPropertyChanged(() => Filter);
          this.BlockViewSource.Refresh();
          this.CategoryViewSource.Refresh();
        }
      }
    }
    #endregion Filter


    #region DisplayTiles
    /// <summary>
    /// Display block is Tile
    /// </summary>
    public bool DisplayTiles
    {
      get { return _displayBlockType == DisplayBlockType.Tile; }
    }
    #endregion Tiles

    #region DisplayList
    /// <summary>
    /// Display block is List
    /// </summary>
    public bool DisplayList
    {
      get { return _displayBlockType == DisplayBlockType.List; }
    }
    #endregion List

    #region DisplayScope
    /// <summary>
    /// Display in scope mode
    /// </summary>
    public bool DisplayScope
    {
      get { return _groupingType == GroupingType.ScopeLevel; }
    }
    #endregion Scope

    #region DisplayCategory
    /// <summary>
    /// Display in category mode
    /// </summary>
    public bool DisplayCategory
    {
      get { return _groupingType == GroupingType.CategoryName; }
    }
    #endregion Category

    /// <summary>
    /// Does nothing if the mode is unchanged; otherwise both filters are re-run because both depend
    /// on the mode, and only DisplayExpanders is notified here.
    /// </summary>
    private void ChangeDisplayMode(BlockLibraryDisplayMode displayMode)
    {
      if (_displayMode.Equals(displayMode))
        return;

      _displayMode = displayMode;
      this.BlockViewSource.Refresh();
      this.CategoryViewSource.Refresh();
      NotifyPropertyChanged(() => DisplayExpanders);
    }

    #region DisplayExpanders
    public bool DisplayExpanders
    {
      get { return _displayMode == BlockLibraryDisplayMode.Expanders; }
      set
      {
        // There is no equality check; false means Tabs, since the two modes are the only choices
        // here.
        _displayMode = value ? BlockLibraryDisplayMode.Expanders : BlockLibraryDisplayMode.Tabs;
        this.BlockViewSource.Refresh();
        this.CategoryViewSource.Refresh();
        NotifyPropertyChanged(() => DisplayExpanders);
      }
    }
    #endregion DisplayExpanders

    #region DisplayTabs
    public bool DisplayTabs
    {
      get { return _displayMode == BlockLibraryDisplayMode.Tabs; }
      set
      {
        // Mirror of DisplayExpanders: false selects Expanders, and only DisplayTabs is notified.
        _displayMode = value ? BlockLibraryDisplayMode.Tabs : BlockLibraryDisplayMode.Expanders;
        this.BlockViewSource.Refresh();
        this.CategoryViewSource.Refresh();
        NotifyPropertyChanged(() => DisplayTabs);
      }
    }
    #endregion DisplayTabs

    #region SelectedCategory
    /// <summary>
    /// Selected category Block in the combo box
    /// </summary>
    public string SelectedCategory
    {
      get { return _selectedCategory; }
      set
      {
        // Only the block view is refreshed, because ShowCategory does not read SelectedCategory.
        _selectedCategory = value;
        this.BlockViewSource.Refresh();
        NotifyPropertyChanged(() => SelectedCategory);
      }
    }
    #endregion SelectedCategory

    #region Actions

    #region DisplayTilesCommand
    /// <summary>
    /// Return command display block in titles
    /// </summary>
    public ICommand DisplayTilesCommand
    {
      get
      {
        // Created on first access and cached for later gets.
        return _displayTilesCommand ??
               (_displayTilesCommand = new SimpleCommand(p => true, p =>
                 {
                   _displayBlockType = DisplayBlockType.Tile;
                   this.NotifyPropertyChanged(() => this.DisplayList);
                   this.NotifyPropertyChanged(() => this.DisplayTiles);
                 }));
      }
    }
    #endregion DisplayTilesCommand

    #region DisplayListCommand
    /// <summary>
    /// Return command display block in List
    /// </summary>
    public ICommand DisplayListCommand
    {
      get
      {
        return _displayListCommand ??
               (_displayListCommand = new SimpleCommand(p => true, p =>
                 {
                   _displayBlockType = DisplayBlockType.List;
                   this.NotifyPropertyChanged(() => this.DisplayList);
                   this.NotifyPropertyChanged(() => this.DisplayTiles);
                 }));
      }
    }
    #endregion DisplayListCommand

    #region ScopeCommand
    /// <summary>
    /// Return command display block in scope
    /// </summary>
    public ICommand ScopeCommand
    {
      get
      {
        return _scopeCommand ??
               (_scopeCommand = new SimpleCommand(p => true, p =>
                 {
                   // ChangeGroup returns early if scope grouping is already active, but both flags
                   // are still notified.
                   this.ChangeGroup(GroupingType.ScopeLevel);
                   this.NotifyPropertyChanged(() => this.DisplayCategory);
                   this.NotifyPropertyChanged(() => this.DisplayScope);
                 }));
      }
    }
    #endregion ScopeCommand

    #region CategoryCommand
    /// <summary>
    /// Return command display block in Category
    /// </summary>
    public ICommand CategoryCommand
    {
      get
      {
        return _categoryCommand ??
               (_categoryCommand = new SimpleCommand(p => true, p =>
                 {
                   this.ChangeGroup(GroupingType.CategoryName);
                   this.NotifyPropertyChanged(() => this.DisplayCategory);
                   NotifyPropertyChanged(() => this.DisplayScope);
                 }));
      }
    }
    #endregion CategoryCommand

    #region DisplayExpandersCommand
    /// <summary>
    /// Return command display block in expanders
    /// </summary>
    public ICommand DisplayExpandersCommand
    {
      get
      {
        return _displayExpandersCommand ??
               (_displayExpandersCommand = new SimpleCommand(p => true, p =>
                 {
                   // ChangeDisplayMode notifies DisplayExpanders only when the mode changes; these
                   // calls notify both flags every time.
                   this.ChangeDisplayMode(BlockLibraryDisplayMode.Expanders);
                   NotifyPropertyChanged(() => this.DisplayExpanders);
                   NotifyPropertyChanged(() => this.DisplayTabs);

                 }));
      }
    }
    #endregion DisplayExpandersCommand

    #region DisplayTabsCommand
    /// <summary>
    /// Return command display block in tabs
    /// </summary>
    public ICommand DisplayTabsCommand
    {
      get
      {
        return _displayTabsCommand ??
               (_displayTabsCommand = new SimpleCommand(p => true, p =>
                 {
                   this.ChangeDisplayMode(BlockLibraryDisplayMode.Tabs);
                   NotifyPropertyChanged(() => this.DisplayExpanders);
                   NotifyPropertyChanged(() => this.DisplayTabs);

                 }));
      }
    }
    #endregion DisplayTabsCommand

    #region RefreshCommand
    /// <summary>
    /// Refresh
    /// </summary>
    public ICommand RefreshCommand
    {
      get
      {
        // A new command object is built on every get; it forces a rebuild with the last editor
        // view and container.
        return new SimpleCommand(p => true, p => this.UpdateBlockList(_lastEditorView, _lastContainer, true));
      }
    }
    #endregion RefreshCommand
    #endregion Actions
    #endregion Displayed informations    

    #region State control
    private string GetGroupName(object blockInfo)
    {
      // Uses the first group description, which ChangeGroup installs as the current grouping
      // property, to compute the item's group name with the current culture.
      var groupDescription = BlockViewSource.GroupDescriptions.FirstOrDefault();
      if (groupDescription != null)
        return groupDescription.GroupNameFromItem(blockInfo, 0, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();

      return string.Empty;
    }

    /// <summary>
    /// Gets panel IsExpanded state from blockInfo
    /// </summary>
    public bool GetGroupIsExpanded(Object blockInfo)
    {
      string groupName = GetGroupName(blockInfo);
      // A group that has never been set counts as collapsed.
      if (!_groupState.ContainsKey(groupName))
        return false;
      return _groupState[groupName];
    }

    /// <summary>
    /// Sets panel IsExpanded state from blockInfo
    /// </summary>
    public void SetGroupIsExpanded(Object blockInfo, bool value)
    {
      string groupName = GetGroupName(blockInfo);
      // Groups with the same name share one entry, even across scope and category grouping.
      _groupState[groupName] = value;
    }
    #endregion State control

    #endregion IWbBlockInfoContext Members

    private enum DisplayBlockType
    {
      /// <summary>
      /// Tile is 0, the default, so blocks start as tiles.
      /// </summary>
      Tile = 0,
      List = 1,
    }

    private enum GroupingType
    {
      /// <summary>
      /// None is only the starting value; ChangeGroup is called with ScopeLevel or CategoryName.
      /// </summary>
      None = 0,
      ScopeLevel = 1,
      CategoryName = 2,
    }
  }
}
