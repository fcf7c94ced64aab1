/*
 * Captures the current shell selection and decides for each element whether it is printed.
 * GetSelection gets the current selection container from the selection monitor service and reads
 * its objects through the GetObjects extension. It stores the converted list in selectedParts.
 * IsSelected then checks an element, and after that each element up its Parent chain, against that
 * list. A null or empty list means no filter, so IsSelected also returns true for everything when
 * GetSelection was never called.
 */
using System;
using System.Collections.Generic;

// Namespaces from other assemblies.
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

// Namespaces from ZalveLia assemblies.
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Acf.VsxBase.Utility;
using System.Runtime.InteropServices;

using log4net;

namespace ZalveLia.Workbench.DocumentGenerator
{
	/// <summary>
	/// This class stores the selection.
	/// </summary>
	internal class Selection
	{
    /// <summary>
    /// Selected ACF elements and project CamProject objects. Null or empty stands for print
    /// everything.
    /// </summary>
    protected List<object> selectedParts;

    protected static ILog _logger = LogManager.GetLogger(typeof(DocumentGeneratorPackage));

    public void GetSelection()
    {
      _logger.Info("{");
      Reporting.WriteLine("Getting the selection.");
      IVsMonitorSelection monitorSelection = Package.GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
      IntPtr hierarchyPointer;
      uint itemId;
      IVsMultiItemSelect multiItemSelect;
      IntPtr selectionContainerPointer;

      int hr = monitorSelection.GetCurrentSelection(out hierarchyPointer,
                out itemId,
                out multiItemSelect,
                out selectionContainerPointer);

      // Only a successful call with a non-zero container pointer is used. Any other outcome clears
      // the list, so everything gets printed.
      if (hr == VSConstants.S_OK && (selectionContainerPointer.ToInt32() != 0))
      {
        Reporting.WriteLine(("Selection available."));
        _logger.Info("Selection available.");

        // Wraps the raw IUnknown pointer as a managed ISelectionContainer. The as-cast yields null
        // when the object does not expose that interface.
        ISelectionContainer selectionContainer = Marshal.GetTypedObjectForIUnknown(selectionContainerPointer, typeof(ISelectionContainer)) as ISelectionContainer;

        if (selectionContainer != null)
        {
          // ConvertSelection also writes selectedParts. This assignment stores its return value,
          // which is null when the solution was selected.
          selectedParts = ConvertSelection(selectionContainer.GetObjects());
        }
        else
        {
          Reporting.WriteLine("Selection container has unknown type.");
          _logger.Info("Selection container has unknown type.");
          selectedParts = null;
        }
      }
      else
      {
        Reporting.WriteLine("Selection not available, or nothing selected. HRESULT=" + hr);
        _logger.Info("Selection not available, or nothing selected. HRESULT=" + hr);
        selectedParts = null;
      }
      _logger.Info("}");
    }

    /// <summary>
    /// Sorts each selected object into the list. ACF elements go in as they are, project property
    /// objects are replaced by their CamProject, and objects of other types are logged and dropped.
    /// </summary>
    public List<object> ConvertSelection (object[] selectedObjects)
    {
      selectedParts = new List<object>(); ;

      foreach (var selectedObject in selectedObjects)
      {
        Reporting.WriteLine("  Selection contains " + selectedObject.ToString() + " of type " + selectedObject.GetType());
        _logger.Info("  Selection contains " + selectedObject.ToString() + " of type " + selectedObject.GetType());

        IAcfElement acfElement = selectedObject as IAcfElement;
        if (acfElement != null)
        {
          _logger.Info("  Can be cast to IACfElement, reflected type is " + acfElement.GetType());
          selectedParts.Add(acfElement);
          continue;
        }

        // continue mainly for debugging to find out why it does not cast.
        _logger.Info("  Cannot be cast to IAcfElement.");

        // Need to get from the project property object to a IAcfPart.
        if (IsProject(selectedObject))
        {
          Reporting.WriteLine("  Project found, find its IAcfProject object.");
          _logger.Info("  Project found, find its IAcfProject object.");
          ProjectPropertyObject obj = (ProjectPropertyObject)selectedObject;
          selectedParts.Add(obj.CamProject);
          continue;
        }

        if (IsSolution(selectedObject))
        {
          Reporting.WriteLine("  Solution found, get all elemements.");
          _logger.Info("  Solution found, get all elemements.");
          // Selecting the solution means printing everything, so the method returns null at once
          // and discards anything already collected from earlier objects.
          return null;
        }

        Reporting.WriteLine("  Not a solution either.");
        _logger.Info("  Not a solution either.");
      }

      return selectedParts;
    }

    public bool IsSolution(object o)
    {
      Reporting.WriteLine("  Object type is |" + o.GetType().Name + "|");
      // Any object whose runtime type is the generic COM wrapper, and that was neither an ACF
      // element nor a project, is taken to be the solution.
      return o.GetType().Name.Equals("__ComObject");
    }

    public bool IsProject(object o)
    {
      return (o as ProjectPropertyObject != null);
    }

    public bool IsSelected(IAcfElement part)
    {
      try
      {
        _logger.Info("{");

        if (selectedParts == null || selectedParts.Count == 0)
        {
          _logger.Info("No selection made, use all elements.");
          _logger.Info("}");
          return true;
        }

        if (selectedParts.Contains(part))
        {
          _logger.Info("The element is included in the selection.");
          _logger.Info("}");
          return true;
        }

        // The element is not selected itself, so the method recurses to its parent. A POU inside a
        // selected configuration is therefore printed, while walking past the root ends in false.
        IAcfElement parent = part.Parent;
        if (parent == null)
        {
          _logger.Info("Element parent null, we have a root without fit in the selection. Do not print");
          _logger.Info("}");
          return false;
        }

        _logger.Info("Lookup the parent.");
        _logger.Info("}");
        return IsSelected(parent);
      }
      catch (NullReferenceException e)
      {
        _logger.Info("NullReferenceException in the selection. Do not print" + e.Message);
        _logger.Info("}");
        return false;
      }
    }
	}
}
