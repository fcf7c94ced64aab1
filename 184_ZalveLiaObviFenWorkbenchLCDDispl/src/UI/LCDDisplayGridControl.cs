/*
 * A WinForms user control that shows a document's variable wrappers in a hierarchical grouping
 * grid, where each record's own Variables list becomes its nested child table. The constructor
 * prepares the combobox items and cell styling; setting Document hooks the document's events and
 * builds the context menu; UpdateSchemaDataGrid binds the data, adds the child relation, restores
 * the saved column layout and only then wires the behaviour handlers, which set per-cell read-only
 * rules, track the active wrapper and start a timer that reports which wrappers are on screen.
 * Column order and widths go both ways between the grid and LayoutOptions, with
 * _isApplyingSettings keeping an apply pass from saving itself back. The last right-click stores a
 * menu id in _contextMenuId, and the context menu reads it when it opens. BeforeDispose must run
 * before disposal: it saves the layout and then detaches every handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Aam;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Menus;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Model;
using ZalveLia.ObviFen.Workbench.LCDDisplay.VsIntegration;
using ZalveLia.Workbench;
using ZalveLia.Workbench.Aam.Core.Menu;
using ZalveLia.Workbench.Aam.SpyList;
using ZalveLia.Workbench.Core.Menu;
using ZalveLia.Workbench.SyncfusionGridCore;
using ZalveLia.Workbench.SyncfusionGridCore.CustomItems.DynamicFilter;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Syncfusion.Collections;
using Syncfusion.Drawing;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.UI
{
  public partial class LCDDisplayGridControl : UserControl
  {
    #region Behavior

    /// <summary>
    /// Runs at the end of every UpdateSchemaDataGrid, so it can run once per rebind. Handler
    /// registration does not stack, because RegisterBehaviorEventHandlers unsubscribes first.
    /// Calling Start on a timer that is already running leaves it running.
    /// </summary>
    private void InitializeBehavior()
    {
      _gridGroupingControl.TableDescriptor.AllowRemove = true;
      _gridGroupingControl.DelayUpdateBehavior = GridDelayUpdateBehavior.Disabled;
      _gridGroupingControl.TableOptions.ListBoxSelectionMode = SelectionMode.MultiExtended;
      _gridGroupingControl.AllowDrop = true;
      RegisterBehaviorEventHandlers();

      // Every 500 ms, VisibilityTimer_Tick works out again which wrappers are on screen.
      _VisibilityTimer.Interval = 500;
      _VisibilityTimer.Start();
    }

    private void RegisterBehaviorEventHandlers()
    {
      // Removing first keeps each handler subscribed only once when this runs on each rebind; with
      // += alone every handler would fire several times per event.
      UnregisterBehaviorEventHandlers();
      _gridGroupingControl.TableControlCurrentCellStartEditing += GridGroupingControl_TableControlCurrentCellStartEditing;
      _gridGroupingControl.TableControlCurrentCellChanged += GridGroupingControl_TableControlCurrentCellChanged;
      _gridGroupingControl.RecordExpanding += gridGroupingControl_RecordExpanding;
      _gridGroupingControl.RecordCollapsing += gridGroupingControl_RecordCollapsing;
      _gridGroupingControl.TableControlCurrentCellActivated += GridGroupingControl_TableControlCurrentCellActivated;
      _gridGroupingControl.TableControlCellDrawn += GridGroupingControl_TableControlCellDrawn;
      // This is subscribed after gridGroupingControl_QueryCellStyleInfo, which the constructor
      // hooks, and multicast delegates run in subscription order. So the read-only rules applied
      // here override the Enabled = true that the combobox setup gives CommunicationAccess cells.
      _gridGroupingControl.QueryCellStyleInfo += GridGroupingControl_QueryCellStyleInfoForWrite;
      _gridGroupingControl.TableControlCurrentCellErrorMessage += GridGroupingControl_TableControlCurrentCellErrorMessage;
      // Lets the grid cancel edits and repaint when the restricted online-change feature is
      // toggled; see GlobalFmOnFeaturePermissionAccessChanged.
      RegisterFeaturePermissionAccessChanged();
    }

    /// <summary>
    /// Mirror of RegisterBehaviorEventHandlers, called by it and by BeforeDispose. Removing a
    /// delegate that is not attached to an event does nothing, so a first call on a fresh control
    /// changes nothing.
    /// </summary>
    private void UnregisterBehaviorEventHandlers()
    {
      _gridGroupingControl.TableControlCurrentCellStartEditing -= GridGroupingControl_TableControlCurrentCellStartEditing;
      _gridGroupingControl.TableControlCurrentCellChanged -= GridGroupingControl_TableControlCurrentCellChanged;
      _gridGroupingControl.RecordExpanding -= gridGroupingControl_RecordExpanding;
      _gridGroupingControl.RecordCollapsing -= gridGroupingControl_RecordCollapsing;
      _gridGroupingControl.TableControlCurrentCellActivated -= GridGroupingControl_TableControlCurrentCellActivated;
      _gridGroupingControl.TableControlCellDrawn -= GridGroupingControl_TableControlCellDrawn;
      _gridGroupingControl.QueryCellStyleInfo -= GridGroupingControl_QueryCellStyleInfoForWrite;
      _gridGroupingControl.TableControlCurrentCellErrorMessage -= GridGroupingControl_TableControlCurrentCellErrorMessage;
      UnRegisterFeaturePermissionAccessChanged();
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected void RegisterFeaturePermissionAccessChanged()
    {
      // The global feature matrix is cast to the notification interface. A failed cast, or any
      // error while subscribing, goes to ReportLocalError and is swallowed. The grid keeps working
      // but then does not react to permission changes.
      try
      {
        ((INotifyFeaturePermissionAccessChanged)AcfFeatureMatrixUtility.GlobalFeatureMatrix).FeaturePermissionAccessChanged += GlobalFmOnFeaturePermissionAccessChanged;
      }
      catch (Exception ex)
      {
        ZalveLia.Acf.VsxBase.Utility.Utilities.ReportLocalError(GetType(), System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().Name, ex, null);
      }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void UnRegisterFeaturePermissionAccessChanged()
    {
      // Reports errors the same way as the subscription, so BeforeDispose still finishes if the
      // unsubscribe fails.
      try
      {
        ((INotifyFeaturePermissionAccessChanged)AcfFeatureMatrixUtility.GlobalFeatureMatrix).FeaturePermissionAccessChanged -= GlobalFmOnFeaturePermissionAccessChanged;
      }
      catch (Exception ex)
      {
        ZalveLia.Acf.VsxBase.Utility.Utilities.ReportLocalError(GetType(), System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().Name, ex, null);
      }
    }

    private void GridGroupingControl_TableControlCurrentCellErrorMessage(object sender, GridTableControlCurrentCellErrorMessageEventArgs e)
    {
      // Cancelling suppresses the grid's own message box for an invalid cell value.
      e.Inner.Cancel = true;
    }

    /// <summary>
    /// Runs for each cell every time the grid asks for its style, so these rules are checked again
    /// on every repaint and follow status or permission changes without rebinding.
    /// </summary>
    private void GridGroupingControl_QueryCellStyleInfoForWrite(object sender, GridTableCellStyleInfoEventArgs e)
    {
      switch (e.TableCellIdentity.TableCellType)
      {
        case GridTableCellType.RecordFieldCell:
        case GridTableCellType.AlternateRecordFieldCell:
          {
            var column = e.TableCellIdentity.Column;
            // With no column or no bound document, record cells keep the style that earlier
            // handlers gave them.
            if (column == null || Document == null)
            {
              break;
            }
            var wrapper = e.TableCellIdentity.DisplayElement.GetData() as VariableWrapperBase;
            var isColumnHeader = e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell;

            // While restricted elements may not be modified in online change, every record field
            // cell is read-only, whatever its column.
            if (!AcfFeatureMatrixUtility.CanModifyRestrictedElementsInOnlineChange)
            {
              SetStyleReadOnly(e.TableCellIdentity, e);
              return;
            }
            if (isColumnHeader)
            {
              e.Style.Enabled = true;
              return;
            }

            // The LCDDisplay column is editable only while the document is not in Run status and
            // the wrapper does not flag the value as read-only.
            if (column.MappingName == ObservablePartLinq.GetPropertyName(wrapper, w => w.LCDDisplay))
            {
              if (wrapper == null || Document == null || Document.Status == OnlineStatus.Run || wrapper.IsLCDDisplayReadOnly)
              {
                SetStyleReadOnly(e.TableCellIdentity, e);
                return;
              }
            }
            else if (column.MappingName == ObservablePartLinq.GetPropertyName(wrapper, w => w.CommunicationAccess))
            {
              // The CommunicationAccess combobox is editable only outside Run status and only when
              // the wrapper reports it editable.
              if (wrapper == null || Document == null || Document.Status == OnlineStatus.Run || !wrapper.IsCommunicationAccesEditable)
              {
                SetStyleReadOnly(e.TableCellIdentity, e);
                return;
              }
            }
            else
            {
              // Every other column in a record row is disabled but keeps its normal colours,
              // because SetStyleReadOnly, which also paints RowDisabled, is not called here.
              e.Style.Enabled = false;
              return;
            }
          }
          break;
        case GridTableCellType.ColumnHeaderCell:
          // Column header cells are enabled explicitly.
          e.Style.Enabled = true;
          break;
      }
    }

    /// <summary>
    /// Marks the row header of each variable wrapper that has no AamVariable with a translucent
    /// orange-red fill and an error icon. Other rows are drawn as the grid drew them.
    /// </summary>
    private void GridGroupingControl_TableControlCellDrawn(object sender, GridTableControlDrawCellEventArgs e)
    {
      var info = (GridTableCellStyleInfo)e.Inner.Style;
      var element = info.TableCellIdentity.DisplayElement;
      var tableCellType = info.TableCellIdentity.TableCellType;
      if (tableCellType == GridTableCellType.RecordRowHeaderCell || tableCellType == GridTableCellType.RecordPreviewRowHeaderCell)
      {
        var wrapper = element.GetData() as VariableWrapper;
        if (wrapper != null && wrapper.AamVariable == null)
        {
          // An alpha of 64 out of 255 makes the fill about one quarter opaque, so the normal
          // header stays visible underneath.
          var brush = new SolidBrush(Color.FromArgb(64, Color.OrangeRed));
          e.Inner.Graphics.FillRectangle(brush, e.Inner.Bounds);
          brush.Dispose();

          try
          {
            // Example: with header bounds Right = 40, the rectangle spans x 25..40, and after
            // Offset(-4, 0) it spans 21..36. That is a 15-pixel-wide slot, 4 pixels in from the
            // right edge.
            var r = Rectangle.FromLTRB(e.Inner.Bounds.Right - 15, e.Inner.Bounds.Top, e.Inner.Bounds.Right, e.Inner.Bounds.Bottom);
            r.Offset(-4, 0);
            // A NullReferenceException while painting the icon is swallowed, so one failed icon
            // does not stop the rest of the grid from drawing.
            IconPainter.PaintIcon(e.Inner.Graphics, r, Point.Empty, Resource.SFERROR, Color.Cyan);
          }
          catch (NullReferenceException)
          {
          }
        }
      }
    }

    /// <summary>
    /// One painter per thread. A ThreadStatic initialiser would run only on the first thread, so
    /// the IconPainter getter creates each thread's instance on first use instead.
    /// </summary>
    [ThreadStatic]
    private static IconPaint _iconPainter;

    private static IconPaint IconPainter
    {
      get
      {
        return _iconPainter ?? (_iconPainter = new IconPaint("ZalveLia.ObviFen.Workbench.LCDDisplay.", typeof(LCDDisplayGridControl).Assembly));
      }
    }


    /// <summary>
    /// Keeps a single wrapper active. It also hands the current wrapper's property object to the
    /// Visual Studio selection tracker, so the Properties window follows the grid's current cell.
    /// </summary>
    private void GridGroupingControl_TableControlCurrentCellActivated(object sender, GridTableControlEventArgs e)
    {
      var selectedObjects = new List<object>();
      GridTableCellStyleInfo info;
      var identity = GetIdentity(e.TableControl, out info);
      var oldWrapper = _currentWrapper;
      _currentWrapper = identity.DisplayElement.GetData() as VariableWrapperBase;
      // The previous wrapper is turned inactive only when the current cell moves to a different
      // wrapper; moving within the same row keeps it active. IsActive is set to true in the
      // StartEditing handler.
      if (oldWrapper != null && _currentWrapper != oldWrapper)
      {
        oldWrapper.IsActive = false;
      }
      if (_currentWrapper != null)
      {
        var wrapperObject = _currentWrapper.GetPropertyObject();
        if (wrapperObject != null)
        {
          selectedObjects.Add(wrapperObject);
        }
      }

      // ServiceProvider must be set before any cell is activated, since it is used here without a
      // null check.
      var trackSelection = ServiceProvider.GetService(typeof(STrackSelection)) as ITrackSelection;
      if (trackSelection != null)
      {
        // When there is no wrapper or no property object, both arrays are empty, which clears the
        // selection the tracker shows.
        var container = new SelectionContainer(true, false)
        {
          SelectedObjects = selectedObjects.ToArray(),
          SelectableObjects = selectedObjects.ToArray(),
        };

        trackSelection.OnSelectChange(container);
      }
    }

    /// <summary>
    /// A wrapper is marked visible only when the visible set matches the one from the previous
    /// tick, that is once the view has stayed still for a whole interval. While scrolling, only
    /// hidden wrappers are switched off. Example: tick 1 sees [A,B] and tick 2 sees [B,C], so only
    /// the hidden ones are cleared; tick 3 sees [B,C] again, so B and C are set visible.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void VisibilityTimer_Tick(object sender, EventArgs e)
    {
      try
      {
        // Covers the top-level records and every nested level, through GetAllRecord.
        var records = GetAllRecord(_gridGroupingControl.Table).ToList();
        var visibleWrappers = new List<VariableWrapperBase>();
        var hiddenWrappers = new List<VariableWrapperBase>();
        foreach (var r in records)
        {
          var wrapper = r.GetData() as VariableWrapperBase;
          if (wrapper != null)
          {
            if (IsElementVisible(r.GetRecordDisplayElement()))
            {
              visibleWrappers.Add(wrapper);
            }
            else
            {
              hiddenWrappers.Add(wrapper);
            }
          }
        }
        // SequenceEqual compares order and references, so the same wrappers in a different order
        // count as a change.
        if (_lastVisibleWrappers.SequenceEqual(visibleWrappers))
        {
          // The property updates run on a thread-pool task so the tick returns at once. The
          // IsVisible setters therefore run off the UI thread.
          var task = new Task(() =>
          {
            foreach (var wrapper in visibleWrappers)
            {
              wrapper.IsVisible = true;
            }
            foreach (var wrapper in hiddenWrappers)
            {
              wrapper.IsVisible = false;
            }
          });
          task.Start();
        }
        else
        {
          var task = new Task(() =>
          {
            foreach (var wrapper in hiddenWrappers)
            {
              wrapper.IsVisible = false;
            }
          });
          task.Start();
        }

        // Stored after the comparison, so the next tick compares against this snapshot.
        _lastVisibleWrappers = visibleWrappers;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// A record counts as visible when it is shown in the hierarchy and its rectangle overlaps the
    /// table window's client area vertically; horizontal position is ignored. Example: rect Y=100,
    /// H=20 against client Y=0, H=110 gives 100&lt;110 and 0&lt;120, so it is visible; with Y=120
    /// the first test fails.
    /// </summary>
    private bool IsElementVisible(Element element)
    {
      if (element != null && element.GetVisibleInHierarchy())
      {
        var tableControlWindow = _gridGroupingControl.TableControl.GetTableControlWindow();
        var rect = _gridGroupingControl.TableControl.ElementToRectangle(element);
        var controlBound = tableControlWindow.ClientRectangle;

        return rect.Y < controlBound.Y + controlBound.Height && controlBound.Y < rect.Y + rect.Height;
      }
      return false;
    }

    /// <summary>
    /// Depth-first, pre-order: each record comes before the records of its first nested table. A
    /// null element, or one that is neither a Table nor a NestedTable, yields nothing, and that
    /// ends the recursion at leaf rows.
    /// </summary>
    private IEnumerable<Record> GetAllRecord(Element element)
    {
      var table = element as Table;
      if (table != null)
      {
        foreach (var row in table.Records)
        {
          yield return row;

          // Only the first NestedTable of a record is followed, which matches the single relation
          // that UpdateGridChildRelationDescriptor installs.
          var childTable = row.NestedTables.OfType<NestedTable>().FirstOrDefault();
          foreach (var recordsInDeepDetail in GetAllRecord(childTable))
          {
            yield return recordsInDeepDetail;
          }
        }
      }

      // Nested levels arrive as NestedTable rather than Table and are walked in the same way.
      var nestedTable = element as NestedTable;
      if (nestedTable != null)
      {
        foreach (var row in nestedTable.Records)
        {
          yield return row;

          var childTable = row.NestedTables.OfType<NestedTable>().FirstOrDefault();
          foreach (var recordsInDeepDetail in GetAllRecord(childTable))
          {
            yield return recordsInDeepDetail;
          }
        }
      }
    }

    /// <summary>
    /// Expanding subscribes to NeedCollapse so the wrapper can later ask for its own row to be
    /// collapsed. Removing first keeps one subscription across repeated expands.
    /// </summary>
    private void gridGroupingControl_RecordExpanding(object sender, RecordEventArgs e)
    {
      var wrapper = ((Element)e.Record).GetData() as VariableWrapperBase;
      if (wrapper != null)
      {
        wrapper.NeedCollapse -= Wrapper_NeedCollapse;
        wrapper.NeedCollapse += Wrapper_NeedCollapse;
        wrapper.IsExpanded = true;
      }
    }

    /// <summary>
    /// Collapsing drops the subscription, so a NeedCollapse raised by a collapsed wrapper is not
    /// handled here.
    /// </summary>
    private void gridGroupingControl_RecordCollapsing(object sender, RecordEventArgs e)
    {
      var wrapper = ((Element)e.Record).GetData() as VariableWrapperBase;
      if (wrapper != null)
      {
        wrapper.NeedCollapse -= Wrapper_NeedCollapse;
        wrapper.IsExpanded = false;
      }
    }

    /// <summary>
    /// Collapses a row at the model's request. wrapper.Tag holds the Record that SetCellStyle
    /// stored when the row's plus/minus cell was styled. If no record was stored, or it is
    /// disposed, nothing happens. A selected record also clears its parent table's selection.
    /// </summary>
    private void Wrapper_NeedCollapse(VariableWrapperBase wrapper)
    {
      var record = wrapper.Tag as Record;
      if (record != null && !record.IsDisposed)
      {
        record.IsExpanded = false;
        if (record.IsSelected())
        {
          record.ParentTable.SelectedRecords.Clear();
        }
      }
    }

    /// <summary>
    /// Marks the wrapper being edited as active. It is turned off when the current cell moves to
    /// another wrapper, or in BeforeDispose.
    /// </summary>
    private void GridGroupingControl_TableControlCurrentCellStartEditing(object sender, GridTableControlCancelEventArgs e)
    {
      GridTableCellStyleInfo info;
      var identity = GetIdentity(e.TableControl, out info);
      var wrapper = identity.DisplayElement.GetData() as VariableWrapperBase;

      if (wrapper != null)
      {
        wrapper.IsActive = true;
      }
    }

    /// <summary>
    /// Checkbox and combobox cells commit at once by ending the current record's edit, instead of
    /// waiting for the user to leave the row.
    /// </summary>
    private void GridGroupingControl_TableControlCurrentCellChanged(object sender, GridTableControlEventArgs e)
    {
      GridTableCellStyleInfo info;
      var identity = GetIdentity(e.TableControl, out info);

      if (identity != null)
      {
        if (identity.DisplayElement.Kind == DisplayElementKind.Record || identity.DisplayElement.Kind == DisplayElementKind.AddNewRecord)
        {
          if (identity.Column != null)
          {
            if (info.CellType == "CheckBox" || info.CellType == "ComboBox")
            {
              identity.Table.CurrentRecord.EndEdit();
            }
          }
        }
      }
    }

    /// <summary>
    /// Reads the style of the innermost current cell, following nested tables. The identity comes
    /// back null when the grid gives no style for that cell.
    /// </summary>
    private static GridTableCellStyleInfoIdentity GetIdentity(GridTableControl tableControl, out GridTableCellStyleInfo styleInfo)
    {
      GridTableCellStyleInfoIdentity identity = null;
      var nestedCurrentCell = tableControl.GetNestedCurrentCell();
      styleInfo = tableControl.GetTableViewStyleInfo(nestedCurrentCell.RowIndex, nestedCurrentCell.ColIndex);
      if (styleInfo != null)
      {
        identity = styleInfo.TableCellIdentity;
      }
      return identity;
    }

    /// <summary>
    /// While a cell is editing, Escape goes straight to the table control's current-cell key
    /// handling, and marking it processed keeps base.ProcessCmdKey from handling it too. All other
    /// keys, and Escape when nothing is editing, go to the base class.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      var processed = false;
      const int WM_KEYDOWN = 0x100;
      const int WM_SYSKEYDOWN = 0x104;

      if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
      {
        var cell = _gridGroupingControl.TableControl.GetNestedCurrentCell();
        switch (keyData)
        {
          case Keys.Escape:
            {
              if (cell.IsEditing)
              {
                processed = true;
                _gridGroupingControl.TableControl.OnCurrentCellKeyDown(new KeyEventArgs(keyData));
              }
              break;
            }
        }
      }

      if (!processed)
      {
        processed = base.ProcessCmdKey(ref msg, keyData);
      }
      return processed;
    }

    /// <summary>
    /// Gives a cell the read-only look: not editable, cannot be entered, disabled unless enabled is
    /// passed, and painted RowDisabled when the customization singleton exists. Does nothing if the
    /// identity has no column or the style is missing.
    /// </summary>
    protected void SetStyleReadOnly(GridTableCellStyleInfoIdentity el, GridTableCellStyleInfoEventArgs e, bool enabled = false)
    {
      if (el != null && el.Column != null)
      {
        if (e != null && e.Style != null)
        {
          e.Style.Enabled = enabled;
          e.Style.ReadOnly = true;
          e.Style.AllowEnter = false;
          if (LCDDisplayCustomizationSingleton.Instance != null)
            e.Style.BackColor = LCDDisplayCustomizationSingleton.Instance.RowDisabled;
        }
      }
    }

    /// <summary>
    /// Depth-first search for the first record in edit mode. It goes down only into expanded rows,
    /// and only into their first nested table, so edits inside collapsed children are not found. A
    /// Table with no Records list falls back to UnsortedRecords.
    /// </summary>
    private Record GetEditingRecord(Element table)
    {
      var childTable = table as Table;
      var nestedTable = table as NestedTable;
      IList records = null;

      if (childTable != null)
      {
        records = childTable.Records == null ? (IList)childTable.UnsortedRecords : childTable.Records;
      }
      else if (nestedTable != null)
      {
        if (nestedTable.Records != null)
        {
          records = nestedTable.Records;
        }
      }
      if (records != null)
      {
        for (var i = 0; i < records.Count; i++)
        {
          var row = records[i] as Record;
          if (row != null)
          {
            if (row.IsEditing)
            {
              return row;
            }
            if (row.IsExpanded && row.NestedTables.Count > 0)
            {
              //Enter recursion
              var rec = GetEditingRecord(row.NestedTables[0]);
              if (rec != null)
              {
                return rec;
              }
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Indicate if the grid control is in edition
    /// </summary>
    protected bool IsInEdition
    {
      // True when the current cell has a live editing control, or when GetEditingRecord finds any
      // reachable record in edit mode.
      get
      {
        if (_gridGroupingControl != null && _gridGroupingControl.TableControl != null)
        {
          var cell = _gridGroupingControl.TableControl.CurrentCell;
          var cell1 = cell;
          if (cell != null && cell1.Renderer != null && cell1.Renderer.Control != null && cell1.IsEditing)
          {
            return true;
          }
        }
        if (GetEditingRecord(_gridGroupingControl.Table) != null)
        {
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Cancel edition on the grid control
    /// </summary>
    protected void CancelEdition()
    {
      // Cancels on the top table when it has a current record; otherwise on each related table
      // that has one. Only one level of related tables is checked.
      if (_gridGroupingControl != null && _gridGroupingControl.Table != null)
      {
        if (_gridGroupingControl.Table.CurrentRecord != null)
        {
          _gridGroupingControl.Table.CancelEdit();
        }
        else
        {
          foreach (Table childTable in _gridGroupingControl.Table.RelatedTables)
          {
            if (childTable.CurrentRecord != null)
            {
              childTable.CancelEdit();
            }
          }
        }
      }
    }

    /// <summary>
    ///   Return the current inner most cell
    /// </summary>
    protected GridCurrentCell CurrentInnerMostCell
    {
      get
      {
        // Null until the grid, its table control and its table all exist, for example before the
        // first bind.
        if (_gridGroupingControl == null || _gridGroupingControl.TableControl == null || _gridGroupingControl.Table == null)
        {
          return null;
        }

        return _gridGroupingControl.TableControl.GetNestedCurrentCell();
      }
    }

    /// <summary>
    ///   Cancel current cell edition
    /// </summary>
    protected void CancelCurrentCellEdition()
    {
      var currentCell = CurrentInnerMostCell;
      if (currentCell != null)
      {
        if (currentCell.IsEditing)
        {
          currentCell.CancelEdit();
        }
      }

    }

    /// <summary>
    /// A parameterless wrapper so it can be passed as a MethodInvoker.
    /// </summary>
    protected void GridRefresh()
    {
      _gridGroupingControl.Refresh();
    }

    /// <summary>
    /// Reacts only to the restricted online-change feature. Open edits are cancelled, cell first
    /// and then record, and the grid repaints so that QueryCellStyleInfoForWrite applies the
    /// read-only rules again under the new permission.
    /// </summary>
    private void GlobalFmOnFeaturePermissionAccessChanged(object sender, FeaturePermissionAccessEventArgs featurePermissionAccessEventArgs)
    {
      if (_gridGroupingControl == null)
      {
        return;
      }
      if (featurePermissionAccessEventArgs.FeatureId.Equals(AcfFeatureMatrixUtility.FeatureOnlineChangeEditRestricted))
      {
        // Grid calls must run on the UI thread, so an event raised on another thread is marshalled
        // with Invoke, which blocks until each call has finished.
        if (InvokeRequired)
        {
          if (IsInEdition)
          {
            Invoke(new MethodInvoker(CancelCurrentCellEdition));
            Invoke(new MethodInvoker(CancelEdition));
          }
          Invoke(new MethodInvoker(GridRefresh));
        }
        else
        {
          if (IsInEdition)
          {
            CancelCurrentCellEdition();
            CancelEdition();
          }
          GridRefresh();
        }
      }
    }

    #endregion //Behavior



    #region Field

    /// <summary>
    /// Shows or collapses the top split panel that holds the filter button and the counter label.
    /// SetColumnVisibility ties it to whether the LCDDisplay column is visible.
    /// </summary>
    protected bool IsShowMaxSelected
    {
      get { return _isShowMaxSelected; }
      set
      {
        _isShowMaxSelected = value;
        if (_isShowMaxSelected)
        {
          splitContainer1.Panel1Collapsed = false;
          splitContainer1.Panel1.Show();
          toolStrip1.Visible = true;
        }
        else
        {
          splitContainer1.Panel1Collapsed = true;
          splitContainer1.Panel1.Hide();
          toolStrip1.Visible = false;
        }
      }
    }
    /// <summary>
    /// The wrapper whose row holds the current cell; CurrentCellActivated compares against it to
    /// turn the previous wrapper off.
    /// </summary>
    private VariableWrapperBase _currentWrapper;
    private ZalveLia.ObviFen.Workbench.LCDDisplay.Model.LCDDisplayDocument _document;
    /// <summary>
    /// The visible set from the previous timer tick. It starts empty, so the first tick only clears
    /// hidden wrappers, unless nothing is visible.
    /// </summary>
    private List<VariableWrapperBase> _lastVisibleWrappers = new List<VariableWrapperBase>();
    private bool _isShowMaxSelected = true;
    private IServiceProvider _serviceProvider;
    /// <summary>
    /// Items for the CommunicationAccess combobox, built once in the constructor and shared by
    /// every cell.
    /// </summary>
    private BindingList<Data4Combobox> _communicationAccessValues;
    /// <summary>
    /// The last status passed to UpdateLookAndFeel. TickAll and UntickAll are enabled only while it
    /// is Offline.
    /// </summary>
    private OnlineStatus _status;
    /// <summary>
    /// True during ApplyLayoutOptionsToGrid, so the column moves it makes are not written back to
    /// LayoutOptions by LoadLayoutOptionsFromGrid.
    /// </summary>
    private bool _isApplyingSettings;
    #endregion

    /// <summary>
    /// Order matters. The combobox items exist before any cell is styled, InitializeComponent
    /// creates the grid before InitializeGridControl hooks it, and the filter button and minimum
    /// column width need the created controls.
    /// </summary>
    public LCDDisplayGridControl()
    {
      InitializeDataSourceForCombobox();
      InitializeComponent();
      InitializeGridControl();
      toolStripButtonFilter.Visible = LCDOptions.Instance.ShowFilterButton;
      toolStripButtonFilter.ToolTipText = LCDRes.FilterToolTip;
      _gridGroupingControl.TableModel.Options.MinResizeColSize = 50;
    }

    private void InitializeDataSourceForCombobox()
    {
      // Each enum value is paired with its resource text: the grid stores the Key and shows the
      // Value.
      List<KeyValuePair<Enum, string>> values = ResourceEnumConverter.GetValues(typeof(CommunicationAccessValues));
      BindingList<Data4Combobox> list = new BindingList<Data4Combobox>();
      foreach (var pair in values)
      {
        Data4Combobox data = new Data4Combobox(pair.Key, pair.Value);
        list.Add(data);
      }
      _communicationAccessValues = list;
    }


    /// <summary>
    /// Replacing the document moves the three event subscriptions from the old document to the new
    /// one. It then refreshes the counter label as if NbLCDVar had changed and builds a new context
    /// menu. Setting null only detaches: the refresh then does nothing, because the sender is null.
    /// </summary>
    public ZalveLia.ObviFen.Workbench.LCDDisplay.Model.LCDDisplayDocument Document
    {
      private get
      {
        return _document;
      }
      set
      {
        if (_document != null)
        {
          Document.PropertyChanged -= Document_PropertyChanged;
          Document.AfterAddVariables -= Document_AfterAddVariables;
          Document.BeforeAddVariables -= Document_BeforeAddVariables;
        }
        _document = value;
        if (_document != null)
        {
          Document.PropertyChanged += Document_PropertyChanged;
          Document.AfterAddVariables += Document_AfterAddVariables;
          Document.BeforeAddVariables += Document_BeforeAddVariables;
        }
        Document_PropertyChanged(Document, new PropertyChangedEventArgs(ObservablePartLinq.GetPropertyName(Document, d => d.NbLCDVar)));
        InitializeMenu();

      }
    }

    private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var document = sender as ZalveLia.ObviFen.Workbench.LCDDisplay.Model.LCDDisplayDocument;

      if (document != null)
      {
        // Example: NbLCDVar 12 with MaxLCDVar 400 formats TextNbOutOfMax with 12 and 400; with no
        // maximum, TextNbTicked is formatted with 12 alone.
        if (e.PropertyName == ObservablePartLinq.GetPropertyName(document, d => d.NbLCDVar))
        {
          string text;
          if (Document.MaxLCDVar.HasValue)
          {
            text = string.Format(LCDRes.TextNbOutOfMax, Document.NbLCDVar, Document.MaxLCDVar);
          }
          else
          {
            text = string.Format(LCDRes.TextNbTicked, Document.NbLCDVar);
          }
          toolStripNbLCDDisplay.Text = text;
        }
        else if (e.PropertyName == ObservablePartLinq.GetPropertyName(document, d => d.Status))
        {
          // A status change restyles the whole grid through UpdateLookAndFeel.
          UpdateLookAndFeel(document.Status);
        }
      }
    }

    /// <summary>
    /// Must be assigned before cells are activated; CurrentCellActivated uses it to find the
    /// selection tracker.
    /// </summary>
    public IServiceProvider ServiceProvider
    {
      private get
      {
        return _serviceProvider;
      }
      set
      {
        _serviceProvider = value;
      }
    }

    #region Event

    /// <summary>
    /// Bulk additions are bracketed so the grid repaints once, at AfterAddVariables, instead of
    /// once per variable. The document has to raise both events as a pair, or updates stay
    /// suspended.
    /// </summary>
    private void Document_BeforeAddVariables()
    {
      _gridGroupingControl.BeginUpdate();
    }

    private void Document_AfterAddVariables()
    {
      _gridGroupingControl.EndUpdate(true);
    }

    /// <summary>
    /// Styling pass hooked in InitializeGridControl, which runs before the behaviour handler. It
    /// applies alternating colours, then the checkbox and expander changes, then the combobox for
    /// CommunicationAccess.
    /// </summary>
    private void gridGroupingControl_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
    {
      var identity = e.TableCellIdentity;
      if (identity == null)
      {
        return;
      }
      int rowIndex = identity.RowIndex;

      SetAlternatedColor(e, rowIndex);
      SetCellStyle(e);
      var style = e.Style;
      if (style == null)
      {
        return;
      }
      InitializeCommunicationAccessCellCombobox(identity, style);
    }

    private void InitializeCommunicationAccessCellCombobox(GridTableCellStyleInfoIdentity el, GridTableCellStyleInfo cellStyle)
    {
      // Matched by mapping name, ignoring case, and only on record rows, so the header and the
      // add-new row keep their default cell type.
      if (el.Column != null && el.Column.MappingName != null && el.DisplayElement != null &&
          el.DisplayElement.Kind == DisplayElementKind.Record &&
          el.Column.MappingName.Equals("CommunicationAccess", StringComparison.InvariantCultureIgnoreCase))
      {
        cellStyle.CellType = "ComboBox";
        cellStyle.AllowEnter = true;
        cellStyle.Enabled = true;
        cellStyle.DataSource = _communicationAccessValues;
        cellStyle.DropDownStyle = GridDropDownStyle.Resizable;
        cellStyle.DisplayMember = Data4Combobox.DisplayMember;
        cellStyle.ValueMember = Data4Combobox.ValueMember;
      }

      // Applies to any cell that already uses the combobox model, not only CommunicationAccess; a
      // double click then no longer changes the selected item.
      var combo = cellStyle.CellModel as GridComboBoxCellModel;
      if (combo != null)
      {
        combo.AllowDoubleClickChangeSelectedIndex = false;
      }
    }

    private static void SetCellStyle(GridTableCellStyleInfoEventArgs e)
    {
      switch (e.TableCellIdentity.TableCellType)
      {
        case GridTableCellType.RecordPlusMinusCell:
          {
            var element = e.TableCellIdentity.DisplayElement;
            if (element != null)
            {
              var wrapper = e.TableCellIdentity.DisplayElement.GetData() as VariableWrapperBase;
              if (wrapper != null)
              {
                // Stores the grid record on the wrapper; Wrapper_NeedCollapse reads it back to
                // collapse the row.
                wrapper.Tag = element.GetRecord();
              }

              // Rows without children, or without a document, get a Static cell, so no expand
              // button is drawn.
              var showExpander = wrapper != null && wrapper.Document != null && wrapper.HasChildren;
              if (!showExpander && e.Style != null)
              {
                e.Style.CellType = "Static";
                return;
              }
            }
            break;
          }

        case GridTableCellType.RecordFieldCell:
        case GridTableCellType.AlternateRecordFieldCell:
          {
            if (e.Style.CellType != "CheckBox")
            {
              // Any field whose text is "true" or "false", in any case, is shown as a centred 3D
              // checkbox, so boolean properties need no setup per column.
              if (e.Style.Text.Equals("true", StringComparison.InvariantCultureIgnoreCase) || e.Style.Text.Equals("false", StringComparison.InvariantCultureIgnoreCase))
              {
                e.Style.CellType = "CheckBox";
                e.Style.HorizontalAlignment = GridHorizontalAlignment.Center;
                e.Style.CheckBoxOptions.FlatLook = false;    // 3D Look for checkbox
              }
              break;
            }

            break;
          }
      }
    }

    /// <summary>
    /// Alternates bands of AlternateRowValue rows between white and AlternateColor1 on data cells,
    /// leaving header, filter, caption and add-new cells alone. value is twice the band height.
    /// Example: with AlternateRowValue 2, value is 4; rows 0-1 (mod 4 ≤ 1) are white, rows 2-3 are
    /// coloured, and row 4 is white again. A value of 0 or less turns banding off.
    /// </summary>
    private static void SetAlternatedColor(GridTableCellStyleInfoEventArgs e, int rowIndex)
    {
      var customization = LCDDisplayCustomizationSingleton.Instance;
      int value = customization.AlternateRowValue * 2;
      if (value > 0 && e.TableCellIdentity.TableCellType != GridTableCellType.ColumnHeaderCell &&
          e.TableCellIdentity.TableCellType != GridTableCellType.ColumnHeaderRowHeaderCell &&
          e.TableCellIdentity.TableCellType != GridTableCellType.FilterBarCell && e.TableCellIdentity.TableCellType != GridTableCellType.GroupCaptionCell &&
          e.TableCellIdentity.TableCellType != GridTableCellType.AddNewRecordFieldCell && e.TableCellIdentity.TableCellType != GridTableCellType.RecordRowHeaderCell &&
          e.TableCellIdentity.TableCellType != GridTableCellType.GroupIndentCell && e.TableCellIdentity.TableCellType != GridTableCellType.RecordPreviewRowHeaderCell &&
          e.TableCellIdentity.TableCellType != GridTableCellType.GroupCaptionPlusMinusCell && e.TableCellIdentity.TableCellType != GridTableCellType.GroupCaptionSummaryCell)
      {
        if (rowIndex % value <= (value / 2) - 1)
        {
          e.Style.BackColor = Color.White;
        }
        else if (rowIndex % value >= (value / 2) && rowIndex % (value - 1) <= value)
        {
          e.Style.BackColor = customization.AlternateColor1;
        }
      }
    }

    /// <summary>
    /// Adds a column only if the descriptor has it and it is not yet visible, and removes one only
    /// if it is visible, so repeated calls change nothing. Afterwards the toolbar is shown exactly
    /// when LCDDisplay is visible.
    /// </summary>
    public void SetColumnVisibility(bool isVisible, string columnName)
    {
      if (isVisible)
      {
        if (_gridGroupingControl.TableDescriptor.Columns.Contains(columnName) && !_gridGroupingControl.TableDescriptor.VisibleColumns.Contains(columnName))
        {
          _gridGroupingControl.TableDescriptor.VisibleColumns.Add(columnName);
        }
      }
      else
      {
        if (_gridGroupingControl.TableDescriptor.VisibleColumns.Contains(columnName))
        {
          _gridGroupingControl.TableDescriptor.VisibleColumns.Remove(columnName);
        }
      }

      IsShowMaxSelected = IsColumnVisible("LCDDisplay");
    }

    internal bool IsColumnVisible(string columnName)
    {
      return (_gridGroupingControl.TableDescriptor.VisibleColumns.Contains(columnName));
    }


    /// <summary>
    /// Rebinds the grid to a new data source inside BeginUpdate/EndUpdate, so it draws once. It
    /// turns on filtering for each column, wires the dynamic filter, fits widths, adds the child
    /// relation and attaches the column-change handlers. Layout options and behaviour are applied
    /// afterwards, once the descriptor is final.
    /// </summary>
    public void UpdateSchemaDataGrid(object dataSourceCollection)
    {
      // Setting Checked raises CheckedChanged, which writes the same value back to
      // Document.IsFiltering.
      if (Document != null)
        toolStripButtonFilter.Checked = Document.IsFiltering;

      if (_gridGroupingControl != null)
      {
        _gridGroupingControl.BeginUpdate();
        _gridGroupingControl.DataSource = dataSourceCollection;
        _gridGroupingControl.Reinitialize();

        var td = _gridGroupingControl.TableDescriptor;
        if (td != null && td.Columns != null)
        {
          td.Name = "Variables";
          foreach (var column in td.Columns)
          {
            if (column != null)
            {
              column.AllowFilter = true;
              column.AllowDropDownCell = false;
            }
          }
        }

        var dynamicFilter = new GridDynamicFilter();
        dynamicFilter.WireGrid(_gridGroupingControl);

        var tableModel = _gridGroupingControl.TableModel;
        if (tableModel != null && tableModel.Cols != null && tableModel.ColWidths != null)
        {
          // Example: with Cols.DefaultSize 20, column 1 is kept at least 60 pixels wide after
          // fitting.
          int minWidth = 3 * tableModel.Cols.DefaultSize;
          // Widths are fitted to the rows currently on screen, or to rows 1-10 when no view layout
          // is available.
          var rangeToResizeInfo = GridRangeInfo.Rows(1, 10);
          if (_gridGroupingControl.TableControl != null && _gridGroupingControl.TableControl.ViewLayout != null)
          {
            var visibleRange = _gridGroupingControl.TableControl.ViewLayout.VisibleCellsRange;
            if (visibleRange != null)
              rangeToResizeInfo = GridRangeInfo.Rows(1, visibleRange.Bottom);
          }
          tableModel.ColWidths.ResizeToFit(rangeToResizeInfo);

          if (tableModel.ColWidths[1] < minWidth)
            tableModel.ColWidths[1] = minWidth;
        }

        // Must come after Reinitialize: the relation is added only when the new descriptor has
        // none.
        UpdateGridChildRelationDescriptor();
        // Registered before ApplyLayoutOptionsToGrid so later user edits to columns are saved. The
        // _isApplyingSettings flag stops the apply pass itself from being saved.
        RegisterTableDescriptorEventHandlers();

        _gridGroupingControl.FilterRuntimeProperties = true;
        _gridGroupingControl.EndUpdate(true);
        _gridGroupingControl.Refresh();
      }
      ApplyLayoutOptionsToGrid();
      InitializeBehavior();
    }

    /// <summary>
    /// Runs once, from the constructor. It hooks the styling handler, stops rows from being
    /// resized, turns off 3D buttons and follows colour changes in the customization singleton.
    /// </summary>
    private void InitializeGridControl()
    {
      var editableGridControl = _gridGroupingControl;
      if (editableGridControl != null)
      {
        editableGridControl.QueryCellStyleInfo += gridGroupingControl_QueryCellStyleInfo;
        editableGridControl.TableModel.Options.ResizeRowsBehavior = GridResizeCellsBehavior.None;
        editableGridControl.TableModel.Properties.Buttons3D = false;
      }

      if (LCDDisplayCustomizationSingleton.Instance != null)
      {
        LCDDisplayCustomizationSingleton.Instance.PropertyChanged += Instance_PropertyChanged;
      }

      ChangeColor();
    }

    private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      ChangeColor();
    }


    /// <summary>
    /// Applies the header, row header, filter and alternate colours from the customization
    /// singleton again. Column header text and all cell borders are always white.
    /// </summary>
    private void ChangeColor()
    {
      if (_gridGroupingControl != null)
      {
        _gridGroupingControl.Appearance.ColumnHeaderCell.TextColor = Color.White;
        _gridGroupingControl.Appearance.AnyCell.Borders.All = new GridBorder(GridBorderStyle.Solid, Color.White);

        var customization = LCDDisplayCustomizationSingleton.Instance;
        if (customization != null)
        {
          _gridGroupingControl.Appearance.TopLeftHeaderCell.Interior = new BrushInfo(customization.TopLeft);
          _gridGroupingControl.Appearance.RowHeaderCell.Interior = new BrushInfo(customization.RowHeaderColor);
          _gridGroupingControl.Appearance.ColumnHeaderCell.Interior = new BrushInfo(customization.ColumnHeaderColor);
          _gridGroupingControl.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(customization.AlternateColor1);
          _gridGroupingControl.Appearance.FilterBarCell.Interior = new BrushInfo(customization.AlternateColor2);
          _gridGroupingControl.Appearance.AddNewRecordFieldCell.Interior = new BrushInfo(customization.AlternateColor2);
        }

        _gridGroupingControl.Refresh();
      }
    }

    /// <summary>
    /// Adds the child relation only when the descriptor has no relations yet, so rebinding does not
    /// add a second one.
    /// </summary>
    private void UpdateGridChildRelationDescriptor()
    {
      if (_gridGroupingControl != null && _gridGroupingControl.Engine != null)
      {
        var tableDescriptor = _gridGroupingControl.TableDescriptor;
        var table = _gridGroupingControl.Engine.Table;
        if (tableDescriptor != null && tableDescriptor.Relations != null && tableDescriptor.Relations.Count == 0)
        {
          GridRelationDescriptorCollection relations = new GridRelationDescriptorCollection();
          AddRelation("VariablesAsChildren", relations);

          tableDescriptor.Relations = relations;
          UpdateGridChildRelationDescriptor(tableDescriptor, table);
        }
      }
    }

    /// <summary>
    /// Walks down while each level has exactly one relation and one related table. Levels that have
    /// records get the "{RecordCount} Items" caption template, and the recursion stops at the first
    /// level without records.
    /// </summary>
    private void UpdateGridChildRelationDescriptor(GridTableDescriptor parentTableDescriptor, GridTable parentTable)
    {
      if (parentTableDescriptor != null && parentTableDescriptor.Relations != null && parentTableDescriptor.Relations.Count == 1 && parentTable != null && parentTable.TableDescriptor != null && parentTable.RelatedTables != null && parentTable.RelatedTables.Count == 1)
      {
        var childTableDescriptor = parentTableDescriptor.Relations[0].ChildTableDescriptor;
        var gridChildTable = parentTable.RelatedTables[0] as GridTable;

        if (childTableDescriptor.TopLevelGroupOptions != null)
        {
          childTableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
          if (gridChildTable.Records != null && gridChildTable.Records.Count > 0)
          {
            childTableDescriptor.TopLevelGroupOptions.CaptionText = "{RecordCount} Items";
            if (childTableDescriptor.Relations.Count == 1 && gridChildTable.RelatedTables.Count == 1)
            {
              UpdateGridChildRelationDescriptor(childTableDescriptor, gridChildTable);
            }
          }
        }
      }
    }

    /// <summary>
    /// A UniformChildList relation on the "Variables" property makes each record's own Variables
    /// list its nested table, with the same columns at every level.
    /// </summary>
    private void AddRelation(string name, GridRelationDescriptorCollection relations)
    {
      if (relations == null)
      {
        return;
      }
      GridRelationDescriptor gridRelationDescriptor = new GridRelationDescriptor();
      gridRelationDescriptor.RelationKind = RelationKind.UniformChildList;
      gridRelationDescriptor.MappingName = "Variables";
      gridRelationDescriptor.Name = name;

      relations.Add(gridRelationDescriptor);
    }

    /// <summary>
    /// Must be called before disposal. The layout is saved first, while the columns still exist,
    /// and width tracking is cleared next. Only then are the document, the current wrapper and
    /// every handler released and the data source detached.
    /// </summary>
    public void BeforeDispose()
    {
      LoadLayoutOptionsFromGrid();
      ClearTrackWidthOfParentColumn();
      Document = null;

      if (_currentWrapper != null)
        _currentWrapper.IsActive = false;


      _gridGroupingControl.QueryCellStyleInfo -= gridGroupingControl_QueryCellStyleInfo;
      if (LCDDisplayCustomizationSingleton.Instance != null)
      {
        LCDDisplayCustomizationSingleton.Instance.PropertyChanged -= Instance_PropertyChanged;
      }
      UnregisterTableDescriptorEventHandlers();
      UnregisterBehaviorEventHandlers();
      UnregisterMenuEventHandlers();
      _gridGroupingControl.DataSource = null;
    }

    /// <summary>
    /// The button state is the document's filtering flag; with no document, a click changes only
    /// the button.
    /// </summary>
    private void toolStripButtonFilter_CheckedChanged(object sender, EventArgs e)
    {
      if (Document != null)
        Document.IsFiltering = toolStripButtonFilter.Checked;
    }
    #endregion

    #region Layout options
    /// <summary>
    /// Layout loaded from settings is applied to the grid again.
    /// </summary>
    private void Instance_UpdatedFromSettings(object sender, EventArgs e)
    {
      ApplyLayoutOptionsToGrid();
    }

    /// <summary>
    /// Rebuilds LayoutOptions.Columns from every column, in descriptor order, recording its width
    /// and whether it is visible, then notifies listeners of a user change. Child columns are first
    /// brought in line with their parents. Skipped while ApplyLayoutOptionsToGrid is running.
    /// </summary>
    private void LoadLayoutOptionsFromGrid()
    {
      if (_isApplyingSettings)
      {
        return;
      }

      SetTrackWidthOfParentColumn();
      var visibleColumns = _gridGroupingControl.TableDescriptor.VisibleColumns.OfType<GridVisibleColumnDescriptor>().ToArray();
      LayoutOptions.Instance.Columns.Clear();
      foreach (var columnDescriptor in _gridGroupingControl.TableDescriptor.Columns)
      {
        var column = new ColumnOptions
        {
          Name = columnDescriptor.MappingName,
          Width = columnDescriptor.Width,
          Visible = visibleColumns.Any(c => c.Name == columnDescriptor.Name)
        };

        LayoutOptions.Instance.Columns.Add(column);
      }
      LayoutOptions.Instance.CallUpdatedFromUser();
    }

    /// <summary>
    /// Puts the visible columns in LayoutOptions order and applies the saved widths; index counts
    /// only visible matches. Example: options [A,B,C] with visible [B,A]: A moves from 1 to 0,
    /// giving [A,B]; B is then already at 1; C is hidden, so only its width is set. Saved names
    /// with no matching column are skipped.
    /// </summary>
    private void ApplyLayoutOptionsToGrid()
    {
      try
      {
        _isApplyingSettings = true;

        int index = 0;
        foreach (var column in LayoutOptions.Instance.Columns)
        {
          var visibleColumn = _gridGroupingControl.TableDescriptor.VisibleColumns.OfType<GridVisibleColumnDescriptor>().FirstOrDefault(c => c.Name == column.Name);
          if (visibleColumn != null)
          {
            var oldIndex = _gridGroupingControl.TableDescriptor.VisibleColumns.IndexOf(visibleColumn);
            if (oldIndex != index)
            {
              RecursiveMoveColumn(_gridGroupingControl.TableDescriptor, column.Name, oldIndex, index);
            }
            index++;
          }

          var columnDescriptor = _gridGroupingControl.TableDescriptor.Columns.OfType<GridColumnDescriptor>().FirstOrDefault(c => c.MappingName == column.Name);
          if (columnDescriptor != null)
          {
            columnDescriptor.Width = column.Width;
          }
        }

        // Child levels then follow the new parent order and widths.
        SetTrackWidthOfParentColumn();
      }
      finally
      {
        // Reset in finally, so an exception cannot leave layout saving switched off.
        _isApplyingSettings = false;
      }
    }

    /// <summary>
    /// Stores the status for the menu queries and repaints everything, so the style handlers run
    /// again with the new Document.Status.
    /// </summary>
    public void UpdateLookAndFeel(ZalveLia.ObviFen.Workbench.LCDDisplay.Aam.OnlineStatus onlineStatus)
    {
      if (_gridGroupingControl != null)
      {
        _status = onlineStatus;

        _gridGroupingControl.BeginUpdate();
        _gridGroupingControl.EndUpdate(true);
        _gridGroupingControl.Refresh();
      }
    }

    private void SetTrackWidthOfParentColumn()
    {
      if (_gridGroupingControl != null)
      {
        SetTrackWidthOfParentColumn(_gridGroupingControl.TableDescriptor);
      }
    }

    /// <summary>
    /// Makes nested levels line up with their parent. Child visible columns move to the parent's
    /// positions, child columns with a parent column of the same name track its width, and child
    /// headers are hidden. Recurses while each level has exactly one relation.
    /// </summary>
    private void SetTrackWidthOfParentColumn(GridTableDescriptor parentTableDescriptor)
    {
      if (parentTableDescriptor != null && parentTableDescriptor.Relations.Count == 1)
      {
        var childTableDescriptor = parentTableDescriptor.Relations[0].ChildTableDescriptor;

        foreach (var parentVisibleColumn in parentTableDescriptor.VisibleColumns)
        {
          var parentIndex = parentTableDescriptor.VisibleColumns.IndexOf(parentVisibleColumn);
          var childIndex = childTableDescriptor.VisibleColumns.IndexOf(parentVisibleColumn.Name);
          // A column missing on either side (-1) or already at the same position is left alone.
          if (parentIndex != -1 && childIndex != -1 && parentIndex != childIndex)
          {
            childTableDescriptor.VisibleColumns.Move(childIndex, parentIndex);
          }
        }

        foreach (var childColumn in childTableDescriptor.Columns)
        {
          var parentColumn = parentTableDescriptor.Columns[childColumn.Name];
          if (parentColumn != null)
          {
            childColumn.TrackWidthOfParentColumn = childColumn.Name;
            childColumn.Width = parentColumn.Width;
          }
        }

        childTableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = false;
        if (childTableDescriptor.Relations.Count == 1)
        {
          SetTrackWidthOfParentColumn(childTableDescriptor);
        }
      }
    }

    private void ClearTrackWidthOfParentColumn()
    {
      if (_gridGroupingControl != null)
      {
        ClearTrackWidthOfParentColumn(_gridGroupingControl.TableDescriptor);
      }
    }

    /// <summary>
    /// Reverses SetTrackWidthOfParentColumn: child columns stop tracking, keep the parent's current
    /// width and show their headers again.
    /// </summary>
    private void ClearTrackWidthOfParentColumn(GridTableDescriptor parentTableDescriptor)
    {
      if (parentTableDescriptor != null && parentTableDescriptor.Relations.Count == 1)
      {
        var childTableDescriptor = parentTableDescriptor.Relations[0].ChildTableDescriptor;

        foreach (var childColumn in childTableDescriptor.Columns)
        {
          var parentColumn = parentTableDescriptor.Columns[childColumn.Name];
          if (parentColumn != null)
          {
            childColumn.TrackWidthOfParentColumn = string.Empty;
            childColumn.Width = parentColumn.Width;
          }
        }

        childTableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
        if (childTableDescriptor.Relations.Count == 1)
        {
          ClearTrackWidthOfParentColumn(childTableDescriptor);
        }
      }
    }

    /// <summary>
    /// Any change to the visible columns saves the layout.
    /// </summary>
    private void VisibleColumnsChanged(object sender, ListPropertyChangedEventArgs e)
    {
      LoadLayoutOptionsFromGrid();
    }

    /// <summary>
    /// Any change to the column collection saves the layout.
    /// </summary>
    private void ColumnsChanged(object sender, ListPropertyChangedEventArgs e)
    {
      LoadLayoutOptionsFromGrid();
    }

    /// <summary>
    /// Repeats the same move at every nested level, but moves only where the column at oldIndex has
    /// the expected name. Recursion stops at the first level where either index is out of range.
    /// </summary>
    private void RecursiveMoveColumn(GridTableDescriptor parentTableDescriptor, string columnName, int oldIndex, int newIndex)
    {
      if (parentTableDescriptor != null && parentTableDescriptor.VisibleColumns.Count > oldIndex && parentTableDescriptor.VisibleColumns.Count > newIndex)
      {
        if (parentTableDescriptor.VisibleColumns[oldIndex].GetName() == columnName)
        {
          parentTableDescriptor.VisibleColumns.Move(oldIndex, newIndex);
        }
        if (parentTableDescriptor.Relations != null && parentTableDescriptor.Relations.Count == 1)
        {
          var childTableDescriptor = parentTableDescriptor.Relations[0].ChildTableDescriptor;
          RecursiveMoveColumn(childTableDescriptor, columnName, oldIndex, newIndex);
        }
      }
    }

    /// <summary>
    /// Removing each handler before adding it keeps one subscription per event across rebinds.
    /// </summary>
    private void RegisterTableDescriptorEventHandlers()
    {
      LayoutOptions.Instance.UpdatedFromSettings -= Instance_UpdatedFromSettings;
      LayoutOptions.Instance.UpdatedFromSettings += Instance_UpdatedFromSettings;
      var editableGridControl = _gridGroupingControl;
      if (editableGridControl != null)
      {
        var descriptor = _gridGroupingControl.TableDescriptor;
        if (descriptor != null)
        {
          if (_gridGroupingControl.TableDescriptor.Columns != null)
          {
            _gridGroupingControl.TableDescriptor.Columns.Changed -= ColumnsChanged;
            _gridGroupingControl.TableDescriptor.Columns.Changed += ColumnsChanged;
          }
          if (_gridGroupingControl.TableDescriptor.VisibleColumns != null)
          {
            _gridGroupingControl.TableDescriptor.VisibleColumns.Changed -= VisibleColumnsChanged;
            _gridGroupingControl.TableDescriptor.VisibleColumns.Changed += VisibleColumnsChanged;
          }
        }
      }
    }

    private void UnregisterTableDescriptorEventHandlers()
    {
      LayoutOptions.Instance.UpdatedFromSettings -= Instance_UpdatedFromSettings;
      var editableGridControl = _gridGroupingControl;
      if (editableGridControl != null && editableGridControl.TableDescriptor != null)
      {
        if (_gridGroupingControl.TableDescriptor.Columns != null)
        {
          _gridGroupingControl.TableDescriptor.Columns.Changed -= ColumnsChanged;
        }
        if (_gridGroupingControl.TableDescriptor.VisibleColumns != null)
        {
          _gridGroupingControl.TableDescriptor.VisibleColumns.Changed -= VisibleColumnsChanged;
        }
      }
    }
    #endregion

    #region Menu

    /// <summary>
    /// Created lazily from the shell's global menu service, and its command handlers are registered
    /// once, on first access.
    /// </summary>
    private IWbLocalMenuService LocalMenuService
    {
      get
      {
        if (_localMenuService == null)
        {
          var globalMenuService = (IWbGlobalMenuService)AcfShell.Shell.GetService(typeof(IWbGlobalMenuService));
          _localMenuService = globalMenuService.CreateLocalMenuService();

          InitMenuHandlers();
        }
        return _localMenuService;
      }
    }

    private IWbLocalMenuService _localMenuService;
    private ContextMenuStrip _contextMenu;
    #endregion

    #region Menu event

    /// <summary>
    /// Cell selection is limited to the left button, which leaves right-clicks to
    /// GridGroupingControl_TableControlMouseDown to choose the menu and the selection.
    /// </summary>
    private void InitializeMenu()
    {
      _gridGroupingControl.TableModel.Options.SelectCellsMouseButtonsMask = MouseButtons.Left;
      _contextMenu = new ContextMenuStrip();
      _gridGroupingControl.ContextMenuStrip = _contextMenu;

      RegisterMenuEventHandlers();
    }

    private void RegisterMenuEventHandlers()
    {
      _contextMenu.Opening += ContextMenu_Opening;
      _gridGroupingControl.TableControlMouseDown += GridGroupingControl_TableControlMouseDown;
    }

    private void UnregisterMenuEventHandlers()
    {
      if (_contextMenu != null)
      {
        _contextMenu.Opening -= ContextMenu_Opening;
      }
      _gridGroupingControl.TableControlMouseDown -= GridGroupingControl_TableControlMouseDown;
    }
    /// <summary>
    /// The menu is rebuilt every time it opens, from the id the last mouse-down chose; with no id
    /// it returns without adding items. Errors while building are reported through the UI shell.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void ContextMenu_Opening(object sender, CancelEventArgs e)
    {
      if (string.IsNullOrEmpty(_contextMenuId))
      {
        return;
      }

      try
      {
        _contextMenu.Items.Clear();
        var menuInstance = LocalMenuService.CreateMenuInstance(_contextMenuId, this);
        WbGlobalMenuService.FillMenuItems(_contextMenu.Items, menuInstance.Children);
        e.Cancel = false;
      }
      catch (Exception ex)
      {
        var uiShell = AcfShell.Shell.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
        if (uiShell != null)
        {
          uiShell.ReportError("LCD Display ContextMenu_Opening", ex, null, string.Empty);
        }
      }
    }

    /// <summary>
    /// Menu id chosen by the last right-click; empty when the click hit neither a column header nor
    /// a record.
    /// </summary>
    private string _contextMenuId = string.Empty;
    /// <summary>
    /// A right-click chooses the menu: the header menu on a column header, the record menu on a
    /// record. A right-clicked record outside the selection becomes the only selected record at
    /// every nested level. A left click in column 0 of a selected record starts a drag.
    /// </summary>
    private void GridGroupingControl_TableControlMouseDown(object sender, GridTableControlMouseEventArgs e)
    {
      var pt = new Point(e.Inner.X, e.Inner.Y);
      Element element = e.TableControl.PointToNestedDisplayElement(new Point(e.Inner.X, e.Inner.Y));

      int col;
      int row;
      // Clicks outside any cell are ignored.
      if (e.TableControl.PointToRowCol(pt, out row, out col))
      {
        if (e.Inner.Button == MouseButtons.Right)
        {
          _contextMenuId = string.Empty;
          if (element != null && element.IsColumnHeader())
          {
            _contextMenuId = LCDDisplayMenu.MenuLCDDisplayHeader;
            return;
          }
          if (element != null)
          {
            Record record = element.GetRecord();
            if (record != null)
            {
              _contextMenuId = LCDDisplayMenu.MenuLCDDisplay;
              if (!record.IsSelected())
              {
                foreach (var aRecord in GetAllRecord(_gridGroupingControl.Table))
                {
                  aRecord.SetSelected(false);
                }
                record.SetSelected(true);
              }
            }
          }
        }
        else if (e.Inner.Button == MouseButtons.Left && col == 0)
        {
          var selectedRecords = _gridGroupingControl.Table.SelectedRecords.OfType<SelectedRecord>();
          // A drag starts only when the clicked row is in the top table's selection; it carries
          // every selected record of that table.
          if (selectedRecords.Any(s => s.Record == element.GetRecord()))
          {
            var currentWrapperList = selectedRecords.Select(r => r.Record.GetData()).OfType<VariableWrapperBase>().ToList();
            // The payload holds the wrappers' Viewpoint variables, with nulls removed, plus the
            // document, each stored under its type so a drop target can ask for either.
            var viewpointWrapperList = currentWrapperList.Select(w => w.Viewpoint).Where(v => v != null).ToList();
            if (viewpointWrapperList.Count > 0)
            {
              var data = new System.Windows.Forms.DataObject();
              data.SetData(typeof(List<IAcfVariable>), viewpointWrapperList);
              data.SetData(typeof(ZalveLia.ObviFen.Workbench.LCDDisplay.Model.LCDDisplayDocument), Document);
              _gridGroupingControl.TableControl.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
            }
          }
        }
      }
    }


    /// <summary>
    /// Binds menu ids to their query and invoke handlers. SpyListOpen also gets a generator that
    /// makes one command per spy list.
    /// </summary>
    private void InitMenuHandlers()
    {
      //Command Property//
      _localMenuService.GetHandler(LCDDisplayMenu.SpyList, null, SpyListQuery, SpyListInvoke);
      _localMenuService.GetHandler(LCDDisplayMenu.SpyListOpen, CreateDynamicSpyListOpen, SpyListOpenQuery, SpyListOpenInvoke);
      _localMenuService.GetHandler(LCDDisplayMenu.TickAll, null, TickAllQuery, TickAllInvoke);
      _localMenuService.GetHandler(LCDDisplayMenu.UntickAll, null, UntickAllQuery, UntickAllInvoke);
    }

    /// <summary>
    /// Hidden when the LCDDisplay column is hidden; otherwise shown, and enabled only while the
    /// last status is Offline.
    /// </summary>
    private void TickAllQuery(IWbMenuCommand menuCommand)
    {
      if (!IsColumnVisible("LCDDisplay"))
      {
        menuCommand.IsVisible = false;
        menuCommand.IsEnabled = false;
        return;
      }

      if (_status == OnlineStatus.Offline)
      {
        menuCommand.IsVisible = menuCommand.IsEnabled = true;
        return;
      }
      menuCommand.IsVisible = true;
      menuCommand.IsEnabled = false;
    }

    private void TickAllInvoke(IWbMenuCommand menuCommand)
    {
      // Rows whose LCDDisplay is read-only are skipped. Document must be set.
      foreach (var wrapper in Document.Variables)
      {
        if (!wrapper.IsLCDDisplayReadOnly)
          wrapper.LCDDisplay = true;
      }
    }

    private void UntickAllQuery(IWbMenuCommand menuCommand)
    {
      if (!IsColumnVisible("LCDDisplay"))
      {
        menuCommand.IsVisible = false;
        menuCommand.IsEnabled = false;
        return;
      }

      if (_status == OnlineStatus.Offline)
      {
        menuCommand.IsVisible = menuCommand.IsEnabled = true;
        return;
      }
      menuCommand.IsVisible = true;
      menuCommand.IsEnabled = false;
    }

    private void UntickAllInvoke(IWbMenuCommand menuCommand)
    {
      // Sets LCDDisplay to false on every variable in the document.
      foreach (var wrapper in Document.Variables)
      {
        wrapper.LCDDisplay = false;
      }
    }

    /// <summary>
    /// Shown only when exactly one selected record resolves to a parent element through
    /// GetParentElement.
    /// </summary>
    private void OpenDictionnaryQuery(IWbMenuCommand menuCommand)
    {
      var element = GetParentElement();
      if (element == null)
      {
        return;
      }
      menuCommand.IsVisible = menuCommand.IsEnabled = true;
    }

    /// <summary>
    /// The single spy-list entry appears only when something is selected, the spy list service
    /// exists and there is at most one spy list. With several lists, CreateDynamicSpyListOpen
    /// offers one entry per list instead.
    /// </summary>
    private void SpyListQuery(IWbMenuCommand menuCommand)
    {
      var variables = GetSelectedVariables();
      if (variables.Count == 0)
      {
        return;
      }
      var localSpyListService = AcfShell.Shell.GetService(typeof(SWbSpyListService)) as IWbSpyListService;
      if (localSpyListService == null)
      {
        return;
      }
      if (localSpyListService.GetSpyListNames().Count() > 1)
        return;
      menuCommand.IsVisible = true;
      menuCommand.IsEnabled = true;

    }

    private void SpyListInvoke(IWbMenuCommand menuCommand)
    {

      var variables = GetSelectedVariables();
      if (variables.Count == 0)
      {
        return;
      }
      var wbSpyListService = (IWbSpyListService)AcfShell.Shell.GetService(typeof(SWbSpyListService));
      wbSpyListService.AddToSpyListWindow(variables);
    }

    /// <summary>
    /// Iterator: yields nothing unless variables are selected, the service is available and there
    /// is more than one spy list.
    /// </summary>
    private IEnumerable<IWbMenuCommand> CreateDynamicSpyListOpen(IWbMenuCommand menuCommand)
    {
      var variables = GetSelectedVariables();
      if (variables.Count > 0)
      {
        var wbSpyListService = AcfShell.Shell.GetService(typeof(SWbSpyListService)) as IWbSpyListService;
        if (wbSpyListService == null) yield break;
        var names = wbSpyListService.GetSpyListNames().ToList();
        if (names.Count > 1)
        {
          foreach (var name in names)
          {
            yield return menuCommand.MenuItem.CreateCommand(name);
          }
        }
      }
    }

    private void SpyListOpenQuery(IWbMenuCommand menuCommand)
    {
      // MenuItemTag holds the spy list name, used both as the label and, in SpyListOpenInvoke, as
      // the target list.
      menuCommand.Text = (string)menuCommand.MenuItemTag;
      menuCommand.IsVisible = menuCommand.IsEnabled = true;
    }

    private void SpyListOpenInvoke(IWbMenuCommand menuCommand)
    {
      var variables = GetSelectedVariables();
      if (variables.Count == 0)
      {
        return;
      }
      var wbSpyListService = (IWbSpyListService)AcfShell.Shell.GetService(typeof(SWbSpyListService));
      wbSpyListService.AddToSpyListWindow((string)menuCommand.MenuItemTag, variables);
    }

    #endregion

    #region Menu function

    /// <summary>
    /// Collects from every nested level one Viewpoint per selected wrapper, in GetAllRecord order.
    /// </summary>
    private List<IAcfVariable> GetSelectedVariables()
    {
      var variables = new List<IAcfVariable>();
      var selectedRecords = GetAllRecord(_gridGroupingControl.Table).Where(r => r.IsSelected()).ToList();
      foreach (var record in selectedRecords)
      {
        var wrapper = record.GetData() as VariableWrapperBase;
        if (wrapper != null)
        {
          variables.Add(wrapper.Viewpoint);
        }
      }
      return variables;
    }

    /// <summary>
    /// Starts at the AamVariable of the selected row's root wrapper and climbs Parent while the
    /// element is still a variable, returning the first ancestor that is not one. Null when the
    /// selection is not exactly one record, the record has no wrapper, or the root has no
    /// Viewpoint.
    /// </summary>
    private IAcfSymbolicElement GetParentElement()
    {
      var selectedRecords = GetAllRecord(_gridGroupingControl.Table).Where(r => r.IsSelected()).ToList();
      if (selectedRecords.Count != 1)
      {
        return null;
      }

      var wrapper = selectedRecords[0].GetData() as VariableWrapperBase;
      if (wrapper == null)
      {
        return null;
      }

      var rootWrapper = wrapper.Root;
      if (rootWrapper.Viewpoint == null)
      {
        return null;
      }
      var aamVariable = rootWrapper.AamVariable as IAcfSymbolicElement;
      while (aamVariable is IAcfVariable)
      {
        aamVariable = aamVariable.Parent as IAcfSymbolicElement;
      }
      return aamVariable;
    }

    /// <summary>
    /// Finds the element's node in the solution tree and runs a command on its variable child node
    /// through the Visual Studio hierarchy. If any step finds nothing, it returns without doing
    /// anything.
    /// </summary>
    private void OpenDictionnaryInvoke(IWbMenuCommand menuCommand)
    {
      var element = GetParentElement();
      if (element == null)
      {
        return;
      }

      var solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
      var solutionNode = solution.FindTreeNode(element);
      if (solutionNode == null)
      {
        return;
      }

      var variableNode = (AcfTreeNode)solutionNode.Nodes.FirstOrDefault(n => n.NodeType.Guid == NodeTypes.VariableNode);
      if (variableNode != null)
      {
        var wizardGuid = new Guid("60481700-078B-11D1-AAF8-00A0C9055A90");
        var uiHierarchy = variableNode.Hierarchy as IVsUIHierarchy;
        if (uiHierarchy != null)
        {
          uiHierarchy.ExecCommand(variableNode.ItemId, ref wizardGuid, 2, 0, IntPtr.Zero, IntPtr.Zero);
        }
      }
    }
    #endregion
    public void SelectAll()
    {
      // Adds only the top-level records; records in nested tables are not selected.
      _gridGroupingControl.Table.SelectedRecords.AddRange(_gridGroupingControl.Table.Records);
    }
  }
}
