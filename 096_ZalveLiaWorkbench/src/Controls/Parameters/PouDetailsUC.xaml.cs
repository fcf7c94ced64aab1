/*
 * Code-behind for a WPF panel that shows the variables of a POU in five lists (inputs, outputs,
 * internals, input events, output events) through a WbPouInfo DataContext, and lets the user add,
 * reorder, move and paste them. Drag-and-drop runs through OnPrepareDrag, OnCanDrop and then
 * OnDoDrop, which either reorders one list or moves a variable into another list and rewrites its
 * kind, modifier and, for events, its data type. ValidatePaste holds the kind rules that both drop
 * acceptance and paste use. Drag, drop and paste need an editable POU, and drag and paste also
 * need the debugger listener to report Stopped. That listener and a feature permission are hooked
 * on Loaded and released on Unloaded, and both make WbPouInfo refresh its state. A separate scroll
 * bar is kept in step with the gridMiddle scroll viewer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Controls;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.Controls.Parameters
{
  /// <summary>
  /// Interaction logic for PouDetailsUC.xaml
  /// </summary>
  public partial class PouDetailsUC
  {
    /// <summary>
    /// Resolved from the shell in PouDetailsUC_Loaded. Its DebugMode gates drag and paste, and its
    /// OnDebugModeChanged event makes the bound WbPouInfo refresh. The reference is kept across
    /// Unloaded, and only the handler is detached.
    /// </summary>
    private IAcfDebuggerListener _debuggerListener;
    /// <summary>
    /// Permission for the online-change edit-restricted feature. It is subscribed on Loaded and set
    /// to null on Unloaded, so the next Loaded fetches and subscribes it again instead of attaching
    /// a second handler.
    /// </summary>
    private IAcfFeaturePermission _featureOnlineChangeEditRestrictedPermission;

    public PouDetailsUC ()
    {
      InitializeComponent ();
      // Loaded and Unloaded can fire more than once for one WPF element, so service hooks are
      // attached and detached there and not in the constructor.
      Loaded += PouDetailsUC_Loaded;
      Unloaded += PouDetailsUC_Unloaded;
      // Paste, ExpandAll and CollapseAll are bound on each of the five grids, so the handlers
      // receive that grid as sender; QueryPaste and DoPaste compare sender with these grids to
      // pick the target kind.
      InitBinding (gridInternal);
      InitBinding (gridInput);
      InitBinding (gridOutput);
      InitBinding (gridEventInput);
      InitBinding (gridEventOutput);
    }

    private void InitBinding (UIElement element)
    {
      element.CommandBindings.Add (new CommandBinding (ApplicationCommands.Paste, DoPaste, QueryPaste));
      element.CommandBindings.Add (new CommandBinding (CommonCommands.ExpandAll, ExpandAllInvoke));
      element.CommandBindings.Add (new CommandBinding (CommonCommands.CollapseAll, CollapseAllInvoke));
    }

    #region Drag'n'drop

    private void OnPrepareDrag (object sender, DragDropEventArgs e)
    {
      // Dragging only starts while the debugger is Stopped; the listener is the one obtained in
      // PouDetailsUC_Loaded.
      if (_debuggerListener.DebugMode != AcfDBGMODE.Stopped)
      {
        return;
      }
      var decorator = (DragDropDecorator) sender;
      // The output list has its own edit flag: a drag from it also needs IsOutputEditable, while
      // the other lists only need IsEditable.
      bool isChildListOutput = ReferenceEquals (decorator.ChildList, VariableOutputs);
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null && wbPouInfo.IsEditable)
      {
        if (!isChildListOutput || wbPouInfo.IsOutputEditable)
        {
          // The payload is stored under the WbPouVariableInfo type, which OnCanDrop and OnDoDrop
          // look up; Move is the only effect offered.
          var dataObject = new DataObject (typeof (WbPouVariableInfo), e.ItemData);
          DragDrop.DoDragDrop ((DependencyObject) sender, dataObject, DragDropEffects.Move);
        }
      }
    }

    private void OnCanDrop (object sender, DragDropEventArgs e)
    {
      if (_debuggerListener.DebugMode != AcfDBGMODE.Stopped)
      {
        return;
      }
      var decorator = (DragDropDecorator) sender;
      if (e.Data.GetDataPresent (typeof (WbPouVariableInfo)))
      {
        var wbPouVariableInfo = e.Data.GetData (typeof (WbPouVariableInfo)) as WbPouVariableInfo;
        // A drop is only considered over another variable item, never over the dragged item
        // itself.
        if (wbPouVariableInfo != null && e.OverData is WbPouVariableInfo && !ReferenceEquals (wbPouVariableInfo, e.OverData))
        {
          // Here the output check applies to the target list, so nothing can be dropped into
          // outputs unless IsOutputEditable is set.
          bool isChildListOutput = ReferenceEquals (decorator.ChildList, VariableOutputs);
          var wbPouInfo = DataContext as WbPouInfo;
          if (wbPouInfo != null && wbPouInfo.IsEditable)
          {
            if (!isChildListOutput || wbPouInfo.IsOutputEditable)
            {
              if (wbPouInfo.IsParameterListEnable)
              {
                if (e.Data.GetDataPresent (typeof (WbPouVariableInfo)))
                {
                  var wbPouVariableInfo1 = (WbPouVariableInfo) e.Data.GetData (typeof (WbPouVariableInfo));
                  ItemsControl childList = ((DragDropDecorator) sender).ChildList;
                  // The target list is found by comparing its ItemsSource by reference with the
                  // five collections of wbPouInfo.Variables.
                  var collection = (ObservableCollection<WbPouVariableInfo>) childList.ItemsSource;
                  if (ReferenceEquals (collection, wbPouInfo.Variables.InputEvents))
                  {
                    if (ValidatePaste (wbPouVariableInfo1.Variable, AcfVariableKind.InputEvent))
                    {
                      // e.ItemData is set only when the variable is allowed in the target kind.
                      // For example, a variable whose standard data type is not Event, dragged
                      // over the input-event list, fails ValidatePaste and leaves ItemData unset.
                      e.ItemData = wbPouVariableInfo1;
                    }
                  }
                  else if (ReferenceEquals (collection, wbPouInfo.Variables.OutputEvents))
                  {
                    if (ValidatePaste (wbPouVariableInfo1.Variable, AcfVariableKind.OutputEvent))
                    {
                      e.ItemData = wbPouVariableInfo1;
                    }
                  }
                  else if (ReferenceEquals (collection, wbPouInfo.Variables.InputVariables))
                  {
                    if (ValidatePaste (wbPouVariableInfo1.Variable, AcfVariableKind.InputVariable))
                    {
                      e.ItemData = wbPouVariableInfo1;
                    }
                  }
                  else if (ReferenceEquals (collection, wbPouInfo.Variables.InternalVariables))
                  {
                    // The internal list accepts any variable without a ValidatePaste check.
                    e.ItemData = wbPouVariableInfo1;
                  }
                  else if (ReferenceEquals (collection, wbPouInfo.Variables.OutputVariables))
                  {
                    if (ValidatePaste (wbPouVariableInfo1.Variable, AcfVariableKind.OutputVariable))
                    {
                      e.ItemData = wbPouVariableInfo1;
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    [SuppressMessage ("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void OnDoDrop (object sender, DragDropEventArgs e)
    {
      try
      {
        // The drop only requires an editable WbPouInfo; the debug-mode and IsOutputEditable checks
        // are made in OnPrepareDrag and OnCanDrop.
        var wbPouInfo = DataContext as WbPouInfo;
        if (wbPouInfo == null || !wbPouInfo.IsEditable)
        {
          return;
        }
        if (e.Data.GetDataPresent (typeof (WbPouVariableInfo)))
        {
          e.ItemData = e.Data.GetData (typeof (WbPouVariableInfo));
          var element = (WbPouVariableInfo) e.ItemData;
          if (element != null)
          {
            ItemsControl childList = ((DragDropDecorator) sender).ChildList;
            var collection = (ObservableCollection<WbPouVariableInfo>) childList.ItemsSource;
            // Whether the dragged item is already in the target collection decides the case: if it
            // is, this is a reorder within one list; otherwise the variable changes list and kind.
            if (collection.Contains (element))
            {
              OnDropChangeOrder (e, wbPouInfo, element, collection);
            }
            else
            {
              OnDropMoveToOtherKind (e, collection, wbPouInfo, element);
            }
          }
        }
      }
      catch (Exception excep)
      {
        // Any failure is reported through the UI shell service with this assembly's name and type,
        // instead of escaping from the drag-and-drop event.
        var uiHost = Package.GetGlobalService (typeof (SAcfUIShell)) as IAcfUIShell;
        if (uiHost != null)
        {
          uiHost.ReportError (GetType ().Assembly.FullName, excep, GetType (), string.Empty);
        }
      }
    }

    private static void OnDropChangeOrder (DragDropEventArgs e, WbPouInfo wbPouInfo, WbPouVariableInfo element, ObservableCollection<WbPouVariableInfo> collection)
    {
      // e.Index is the insertion slot counted before the item is taken out, so a move further down
      // the list lands one lower after removal. Example: with A,B,C,D, dropping A (index 0) at
      // slot 3 (before D) gives newIndex 2, and Move(0,2) yields B,C,A,D.
      int oldIndex = collection.IndexOf (element);
      int newIndex = e.Index;
      if (newIndex > oldIndex)
      {
        newIndex--;
      }
      // Dropping on the item's own slot moves nothing. Dropping at the slot just after it gives
      // newIndex equal to oldIndex.
      if (oldIndex != e.Index)
      {
        collection.Move (oldIndex, newIndex);
      }
      try
      {
        // ApplyNewOrder runs even when nothing moved. If the user cancels it, ResetVariables is
        // called so the lists are not left in the moved order.
        wbPouInfo.Variables.ApplyNewOrder ();
      }
      catch (AcfOperationCanceledByUserException)
      {
        wbPouInfo.ResetVariables ();
      }
    }

    private static void OnDropMoveToOtherKind (DragDropEventArgs e, ObservableCollection<WbPouVariableInfo> collection, WbPouInfo wbPouInfo, WbPouVariableInfo element)
    {
      // The source list is not known here, so the item is removed from all five collections;
      // Remove on a collection that does not hold it changes nothing.
      wbPouInfo.Variables.InputEvents.Remove (element);
      wbPouInfo.Variables.OutputEvents.Remove (element);
      wbPouInfo.Variables.InputVariables.Remove (element);
      wbPouInfo.Variables.InternalVariables.Remove (element);
      wbPouInfo.Variables.OutputVariables.Remove (element);
      // Insert needs 0 <= e.Index <= collection.Count, otherwise ObservableCollection throws and
      // OnDoDrop reports the error.
      collection.Insert (e.Index, element);
      try
      {
        // The order is applied before kind, modifier and data type are rewritten. A user
        // cancellation at any of these steps resets the variables through ResetVariables.
        wbPouInfo.Variables.ApplyNewOrder ();
        if (ReferenceEquals (collection, wbPouInfo.Variables.InputEvents))
        {
          // The event lists force the standard Event data type. Input kinds get ByValue and output
          // kinds get Retain.
          element.Variable.DataType = wbPouInfo.Variables.FindDataType (AcfStandardDataType.Event);
          element.Variable.Kind = AcfVariableKind.InputEvent;
          element.Variable.Modifier = AcfVariableModifier.ByValue;
        }
        if (ReferenceEquals (collection, wbPouInfo.Variables.OutputEvents))
        {
          element.Variable.DataType = wbPouInfo.Variables.FindDataType (AcfStandardDataType.Event);
          element.Variable.Kind = AcfVariableKind.OutputEvent;
          element.Variable.Modifier = AcfVariableModifier.Retain;
        }
        // The non-event lists keep the variable's current data type, so a variable moved out of an
        // event list stays Event-typed.
        if (ReferenceEquals (collection, wbPouInfo.Variables.InputVariables))
        {
          element.Variable.Kind = AcfVariableKind.InputVariable;
          element.Variable.Modifier = AcfVariableModifier.ByValue;
        }
        if (ReferenceEquals (collection, wbPouInfo.Variables.InternalVariables))
        {
          element.Variable.Kind = AcfVariableKind.Variable;
          element.Variable.Modifier = AcfVariableModifier.ByValue;
        }
        if (ReferenceEquals (collection, wbPouInfo.Variables.OutputVariables))
        {
          element.Variable.Kind = AcfVariableKind.OutputVariable;
          element.Variable.Modifier = AcfVariableModifier.Retain;
        }
      }
      catch (AcfOperationCanceledByUserException)
      {
        wbPouInfo.ResetVariables ();
      }
    }

    #endregion

    #region Button handlers

    [SuppressMessage ("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void ButtonNewInput_Click (object sender, RoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        // Do not create variables while the POU is read-only.
        if ((wbPouInfo.Pou != null) && wbPouInfo.Pou.Status == AcfElementStatus.IsReadOnly)
        {
          return;
        }
        try
        {
          // Adds a variable of the given kind to wbPouInfo.Variables. A user cancellation ends
          // silently, and any other exception goes to the UI shell's error report.
          wbPouInfo.Variables.CreateNewVariable (AcfVariableKind.InputVariable);
        }
        catch (AcfOperationCanceledByUserException)
        {
          return;
        }
        catch (Exception excep)
        {
          var uiHost = Package.GetGlobalService (typeof (SAcfUIShell)) as IAcfUIShell;
          if (uiHost != null)
          {
            uiHost.ReportError (GetType ().Assembly.FullName, excep, GetType (), string.Empty);
          }
        }
      }
    }

    [SuppressMessage ("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void ButtonNewVariable_Click (object sender, RoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        // Do not create variables while the POU is read-only.
        if ((wbPouInfo.Pou != null) && wbPouInfo.Pou.Status == AcfElementStatus.IsReadOnly)
        {
          return;
        }
        try
        {
          // Same flow as ButtonNewInput_Click, with the internal Variable kind.
          wbPouInfo.Variables.CreateNewVariable (AcfVariableKind.Variable);
        }
        catch (AcfOperationCanceledByUserException)
        {
          return;
        }
        catch (Exception excep)
        {
          var uiHost = Package.GetGlobalService (typeof (SAcfUIShell)) as IAcfUIShell;
          if (uiHost != null)
          {
            uiHost.ReportError (GetType ().Assembly.FullName, excep, GetType (), string.Empty);
          }
        }
      }
    }

    [SuppressMessage ("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void ButtonNewOutput_Click (object sender, RoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        try
        {
          // Creates an OutputVariable. A user cancellation is swallowed by the empty catch, and
          // other failures are reported through the UI shell.
          wbPouInfo.Variables.CreateNewVariable (AcfVariableKind.OutputVariable);
        }
        catch (AcfOperationCanceledByUserException)
        {
        }
        catch (Exception excep)
        {
          var uiHost = Package.GetGlobalService (typeof (SAcfUIShell)) as IAcfUIShell;
          if (uiHost != null)
          {
            uiHost.ReportError (GetType ().Assembly.FullName, excep, GetType (), string.Empty);
          }
        }
      }
    }

    [SuppressMessage ("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void ButtonNewInputEvent_Click (object sender, RoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        try
        {
          // An ArgumentException from CreateNewVariable is shown to the user in a message box; any
          // other exception is reported through the UI shell.
          wbPouInfo.Variables.CreateNewVariable (AcfVariableKind.InputEvent);
        }
        catch (ArgumentException argExcep)
        {
          MessageBox.Show (argExcep.Message);
          return;
        }
        catch (Exception excep)
        {
          var uiHost = Package.GetGlobalService (typeof (SAcfUIShell)) as IAcfUIShell;
          if (uiHost != null)
          {
            uiHost.ReportError (GetType ().Assembly.FullName, excep, GetType (), string.Empty);
          }
        }
      }
    }

    [SuppressMessage ("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void ButtonNewOutputEvent_Click (object sender, RoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        try
        {
          // Same handling as the input-event button, for the OutputEvent kind.
          wbPouInfo.Variables.CreateNewVariable (AcfVariableKind.OutputEvent);
        }
        catch (ArgumentException argExcep)
        {
          MessageBox.Show (argExcep.Message);
          return;
        }
        catch (Exception excep)
        {
          var uiHost = Package.GetGlobalService (typeof (SAcfUIShell)) as IAcfUIShell;
          if (uiHost != null)
          {
            uiHost.ReportError (GetType ().Assembly.FullName, excep, GetType (), string.Empty);
          }
        }
      }
    }

    #endregion

    #region Context menu command.
    private void QueryPaste (Object sender, CanExecuteRoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      // CanExecute starts false, and each failed precondition returns early. The preconditions
      // are: an editable POU, debugger Stopped, parameter list enabled, clipboard data present,
      // and an IAcfEnvelope with at least one IAcfVariable root element.
      e.CanExecute = false;
      if (wbPouInfo == null || !wbPouInfo.IsEditable)
      {
        return;
      }
      if (_debuggerListener.DebugMode != AcfDBGMODE.Stopped)
      {
        return;
      }
      if (!wbPouInfo.IsParameterListEnable)
      {
        return;
      }
      IDataObject dataObject = Clipboard.GetDataObject ();
      if (dataObject == null)
      {
        return;
      }
      // Clipboard content without an IAcfEnvelope gives null here and leaves paste disabled.
      var envelope = dataObject.GetData (typeof (IAcfEnvelope)) as IAcfEnvelope;
      if (envelope != null)
      {
        var elements = envelope.GetRootElements ().ToList ();
        if (elements.OfType<IAcfVariable> ().Any ())
        {
          e.CanExecute = wbPouInfo.IsEditable;
        }
        else
        {
          return;
        }

        // Every pasted variable must pass ValidatePaste for the target grid's kind, so one failing
        // variable disables paste for the whole set. gridInternal has no branch and keeps the
        // IsEditable value set above.
        if (gridInput == sender)
        {
          e.CanExecute = elements.OfType<IAcfVariable> ().All (v => ValidatePaste (v, AcfVariableKind.InputVariable));
        }
        else if (gridOutput == sender)
        {
          e.CanExecute = elements.OfType<IAcfVariable> ().All (v => ValidatePaste (v, AcfVariableKind.OutputVariable));
        }
        else if (gridEventInput == sender)
        {
          e.CanExecute = elements.OfType<IAcfVariable> ().All (v => ValidatePaste (v, AcfVariableKind.InputEvent));
        }
        else if (gridEventOutput == sender)
        {
          e.CanExecute = elements.OfType<IAcfVariable> ().All (v => ValidatePaste (v, AcfVariableKind.OutputEvent));
        }
      }
    }


    private bool ValidatePaste (IAcfVariable acfVariable, AcfVariableKind kind)
    {
      // Event kinds accept only variables whose data type has the standard type Event.
      if (kind == AcfVariableKind.InputEvent || kind == AcfVariableKind.OutputEvent)
      {
        if (acfVariable.DataType.StandardDataType != AcfStandardDataType.Event)
        {
          return false;
        }
      }

      // A variable whose data type is itself a POU is rejected as an input or output variable but
      // allowed in the other kinds.
      var pou = acfVariable.DataType as IAcfPou;
      if (pou != null)
      {
        if (kind == AcfVariableKind.InputVariable || kind == AcfVariableKind.OutputVariable)
        {
          return false;
        }
      }

      // The parent symbolic element is cast to IAcfPou, and a variable under a Function POU may
      // not become an output variable. Example: a variable with a non-POU data type under a
      // non-Function POU passes for OutputVariable, while the same variable under a Function POU
      // returns false.
      if (((IAcfPou) acfVariable.ParentSymbolicElement).Kind == AcfPouKind.Function && kind == AcfVariableKind.OutputVariable)
      {
        return false;
      }
      return true;
    }

    [SuppressMessage ("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void DoPaste (Object sender, ExecutedRoutedEventArgs e)
    {
      try
      {
        var wbPouInfo = (WbPouInfo) DataContext;
        ((AcfElement) wbPouInfo.Pou).PublicDemandFeature ("DoPaste", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty);
        // The variables in the envelope are modified in place before import, so their Kind and
        // DataType at import time come from the grid that received the paste.
        var envelope = Clipboard.GetDataObject ().GetData (typeof (IAcfEnvelope)) as IAcfEnvelope;
        if (envelope != null)
        {
          var elements = envelope.GetRootElements ().ToList ();
          // The sender grid decides the new kind, and the event grids also replace the data type
          // with the Event type, looked up once before the loop. Any other sender returns without
          // importing.
          if (gridInput == sender)
          {
            foreach (var acfVariable in elements.OfType<IAcfVariable> ())
            {
              IAcfVariable variable = acfVariable;
              variable.Kind = AcfVariableKind.InputVariable;
            }
          }
          else if (gridOutput == sender)
          {
            foreach (var acfVariable in elements.OfType<IAcfVariable> ())
            {
              IAcfVariable variable = acfVariable;
              variable.Kind = AcfVariableKind.OutputVariable;
            }
          }
          else if (gridInternal == sender)
          {
            foreach (var acfVariable in elements.OfType<IAcfVariable> ())
            {
              IAcfVariable variable = acfVariable;
              variable.Kind = AcfVariableKind.Variable;
            }
          }
          else if (gridEventInput == sender)
          {
            IAcfDataType eventDataType = wbPouInfo.Variables.FindDataType (AcfStandardDataType.Event);
            foreach (var acfVariable in elements.OfType<IAcfVariable> ())
            {
              IAcfVariable variable = acfVariable;
              variable.DataType = eventDataType;
              variable.Kind = AcfVariableKind.InputEvent;
            }
          }
          else if (gridEventOutput == sender)
          {
            IAcfDataType eventDataType = wbPouInfo.Variables.FindDataType (AcfStandardDataType.Event);
            foreach (var acfVariable in elements.OfType<IAcfVariable> ())
            {
              IAcfVariable variable = acfVariable;
              variable.DataType = eventDataType;
              variable.Kind = AcfVariableKind.OutputEvent;
            }
          }
          else
          {
            return;
          }
          // Import only happens when the envelope holds at least one variable.
          if (elements.OfType<IAcfVariable> ().Count () > 0)
          {
            // The port factory comes from the POU's service provider. The session imports every
            // root element of the envelope with the POU as owner, and the using block disposes the
            // session.
            var portFactory = (IAcfPortFactory) ((IServiceProvider) wbPouInfo.Pou).GetService (typeof (IAcfPortFactory));
            using (IAcfImportSession importSession = portFactory.CreateImportSession (envelope))
            {
              IAcfOwnerParameters owner = importSession.AddOwnerParameters (wbPouInfo.Pou);
              owner.ImportedElements.AddRange (importSession.Envelope.GetRootElements ());
              importSession.ImportParameterized ();
            }
          }
        }
      }
      catch (AcfOperationCanceledByUserException)
      {
      }
      catch (Exception excep)
      {
        var uiHost = Package.GetGlobalService (typeof (SAcfUIShell)) as IAcfUIShell;
        if (uiHost != null)
        {
          uiHost.ReportError (GetType ().Assembly.FullName, excep, GetType (), string.Empty);
        }
      }

      // The command is marked handled after success, cancellation or a reported error. Only the
      // early return for an unmatched sender skips this line.
      e.Handled = true;
    }

    private void Grid_MouseButtonDown (object sender, MouseButtonEventArgs e)
    {
      // Focusing the grid on a left or right click makes it the start of command routing, so Paste
      // and expand/collapse reach this grid's bindings with it as sender.
      if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
      {
        var tmp = (Grid) sender;
        tmp.Focus ();
      }
    }

    private void ContentControl_MouseDoubleClick (object sender, MouseButtonEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null && wbPouInfo.IsEditable)
      {
        // Finds the POU's tree node in the solution and runs a fixed hierarchy command on it.
        // Nothing happens if the POU is not editable or no node is found.
        var solution = ((IServiceProvider) wbPouInfo.Pou).GetService (typeof (IAcfSolution)) as IAcfSolution;
        if (solution != null)
        {
          IAcfTreeNode treeNode = solution.FindTreeNode (wbPouInfo.Pou);
          if (treeNode != null)
          {
            var cmdGuid = new Guid ("60481700-078B-11D1-AAF8-00A0C9055A90");
            uint CmdID = 2;
            ((IVsUIHierarchy) treeNode.Hierarchy).ExecCommand (treeNode.ItemId, ref cmdGuid, CmdID, 0, IntPtr.Zero, IntPtr.Zero);
          }
        }
      }
    }

    #endregion

    private void gridContent_SizeChanged (object sender, SizeChangedEventArgs e)
    {
      // The external scroll bar is shown only while the content is taller than the viewer. Here
      // the comparison uses gridMiddle.ActualHeight; OnViewportHeightChanged uses ViewportHeight.
      if (gridContent.ActualHeight > gridMiddle.ActualHeight)
      {
        scrollBar.Visibility = Visibility.Visible;
      }
      else
      {
        scrollBar.Visibility = Visibility.Hidden;
      }
    }

    private void OnViewportHeightChanged (object sender, EventArgs e)
    {
      if (gridContent.ActualHeight > gridMiddle.ViewportHeight)
      {
        scrollBar.Visibility = Visibility.Visible;
      }
      else
      {
        scrollBar.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    /// This handler and gridMiddle_ScrollChanged keep scrollBar and gridMiddle in step in both
    /// directions. Setting Value in code does not raise Scroll, so the pair does not loop.
    /// </summary>
    private void scrollBar_Scroll (object sender, ScrollEventArgs e)
    {
      gridMiddle.ScrollToVerticalOffset (scrollBar.Value);
    }

    private void gridMiddle_ScrollChanged (object sender, ScrollChangedEventArgs e)
    {
      scrollBar.Value = gridMiddle.VerticalOffset;
    }

    #region General event handlers
    private void PouDetailsUC_Loaded (object sender, RoutedEventArgs e)
    {
      // The listener is fetched only once per instance. The handler is attached on every Loaded
      // and detached on every Unloaded, so the two stay balanced.
      if (_debuggerListener == null)
      {
        _debuggerListener = ((IServiceProvider) AcfShell.Shell).GetService (typeof (IAcfDebuggerListener)) as IAcfDebuggerListener;
      }
      if (_debuggerListener != null)
      {
        _debuggerListener.OnDebugModeChanged += OnDebugModeChanged;
      }

      if (_featureOnlineChangeEditRestrictedPermission == null)
      {
        // Gets the permission from the global feature matrix; a change in its access refreshes the
        // bound WbPouInfo.
        _featureOnlineChangeEditRestrictedPermission = AcfFeatureMatrixUtility.GetFeaturePermission (AcfFeatureMatrixUtility.GlobalFeatureMatrix, AcfFeatureMatrixUtility.FeatureOnlineChangeEditRestricted);
        _featureOnlineChangeEditRestrictedPermission.FeaturePermissionAccessChanged += OnFeaturePermissionAccessChanged;
      }

      // ViewportHeight has no change event, so a value-changed callback is registered through the
      // property descriptor. Unloaded removes it, because the descriptor holds a reference to the
      // handler until then.
      DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty (ScrollViewer.ViewportHeightProperty, typeof (ScrollBar));
      dpd.AddValueChanged (gridMiddle, OnViewportHeightChanged);
      // Called once at once to set the scroll bar's visibility for the current layout.
      OnViewportHeightChanged (gridMiddle, null);
    }

    private void OnFeaturePermissionAccessChanged (object sender, FeaturePermissionAccessEventArgs e)
    {
      // The access-changed event can arrive off the UI thread. The refresh reads DataContext, so
      // it is run on the dispatcher, synchronously through Invoke when needed.
      if (Dispatcher.CheckAccess ())
      {
        DataContextRefreshState ();
      }
      else
      {
        Dispatcher.Invoke (new Action (DataContextRefreshState));
      }
    }

    private void DataContextRefreshState ()
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        wbPouInfo.RefreshState ();
      }
    }

    [SuppressMessage ("Microsoft.Design", "CA1031")]
    private void PouDetailsUC_Unloaded (object sender, RoutedEventArgs e)
    {
      // Without a WbPouInfo DataContext the method returns before the debugger, permission and
      // viewport handlers are detached.
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo == null)
      {
        return;
      }
      try
      {
        // Disposes the variables of the bound WbPouInfo. A failure is reported under the method
        // name, and the cleanup below still runs.
        wbPouInfo.Variables.Dispose ();
      }
      catch (Exception exc)
      {
        IAcfUIShell uiHost = ((IServiceProvider) AcfShell.Shell).GetService (typeof (SAcfUIShell)) as IAcfUIShell;
        if (uiHost != null)
        {
          uiHost.ReportError ("PouDetailsUC_Unloaded", exc, null, string.Empty);
        }
      }

      // The listener is resolved again if Loaded never got it, so the handler removal below still
      // targets the shell's listener.
      if (_debuggerListener == null)
      {
        _debuggerListener = ((IServiceProvider) AcfShell.Shell).GetService (typeof (IAcfDebuggerListener)) as IAcfDebuggerListener;
      }
      if (_debuggerListener != null)
      {
        _debuggerListener.OnDebugModeChanged -= OnDebugModeChanged;
      }

      if (_featureOnlineChangeEditRestrictedPermission != null)
      {
        _featureOnlineChangeEditRestrictedPermission.FeaturePermissionAccessChanged -= OnFeaturePermissionAccessChanged;
        // Setting the field to null makes the next Loaded fetch and subscribe the permission
        // again.
        _featureOnlineChangeEditRestrictedPermission = null;
      }

      DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty (ScrollViewer.ViewportHeightProperty, typeof (ScrollBar));
      dpd.RemoveValueChanged (gridMiddle, OnViewportHeightChanged);
      OnViewportHeightChanged (gridMiddle, null);
    }

    private void OnDebugModeChanged (AcfDBGMODE obj)
    {
      // Only calls RefreshState on the bound WbPouInfo; the new mode value is not read.
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        wbPouInfo.RefreshState ();
      }
    }
    #endregion

    #region Select Pou
    private void DoSelectPou (Object sender, ExecutedRoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;
      if (wbPouInfo != null)
      {
        // Calls SelectVariables with an empty array, so the selection asked for contains no
        // variables.
        wbPouInfo.Variables.SelectVariables (new WbPouVariableInfo[] {});
      }
    }
    #endregion
    #region expand and collapse all event handlers

    private void ExpandAllInvoke (object sender, ExecutedRoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;

      // The static DefaultIsExpanded belongs to the type, not this panel, so it is set even when
      // no WbPouInfo is bound. The loops then expand the items already in all five lists.
      WbPouVariableInfo.DefaultIsExpanded = true;
      if (wbPouInfo != null)
      {
        foreach (var variable in wbPouInfo.Variables.InputVariables)
        {
          variable.IsExpanded = true;
        }

        foreach (var variable in wbPouInfo.Variables.OutputVariables)
        {
          variable.IsExpanded = true;
        }

        foreach (var variable in wbPouInfo.Variables.InternalVariables)
        {
          variable.IsExpanded = true;
        }

        foreach (var variable in wbPouInfo.Variables.InputEvents)
        {
          variable.IsExpanded = true;
        }

        foreach (var variable in wbPouInfo.Variables.OutputEvents)
        {
          variable.IsExpanded = true;
        }
      }
    }

    private void CollapseAllInvoke (object sender, ExecutedRoutedEventArgs e)
    {
      var wbPouInfo = DataContext as WbPouInfo;

      // Mirror of ExpandAllInvoke: clears the shared default, then collapses every item in the
      // five lists.
      WbPouVariableInfo.DefaultIsExpanded = false;
      if (wbPouInfo != null)
      {
        foreach (var variable in wbPouInfo.Variables.InputVariables)
        {
          variable.IsExpanded = false;
        }

        foreach (var variable in wbPouInfo.Variables.OutputVariables)
        {
          variable.IsExpanded = false;
        }

        foreach (var variable in wbPouInfo.Variables.InternalVariables)
        {
          variable.IsExpanded = false;
        }

        foreach (var variable in wbPouInfo.Variables.InputEvents)
        {
          variable.IsExpanded = false;
        }

        foreach (var variable in wbPouInfo.Variables.OutputEvents)
        {
          variable.IsExpanded = false;
        }
      }
    }
    #endregion
  }
}
