/*
 * Generates a document for the parts of a solution that the current selection covers.
 * VisitSolution first derives a default output name from the first selected element it finds. It
 * then lets the user confirm the settings in the dialog, which also builds the printer. After that
 * it walks projects, configuration device nodes, resources and POUs in that order, printing each
 * element that Selection.IsSelected accepts. VisitSolution sets the printer and selection fields
 * before the walk, and each Visit method below it relies on them. The GetSelected…FullName helpers
 * search the same tree in the same order but stop at the first hit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.VsxBase;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Acf.VsxBase.Utility;


using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;

using log4net;

using Setup = ZalveLia.Setup;

namespace ZalveLia.Workbench.DocumentGenerator
{
  /// <summary>
  /// Visit the parts of the project to generate the documents.
  /// </summary>
  internal class Visitor
  {
    protected Printer printer;
    protected Selection selection;
    protected DocumentGeneratorForm form;

    protected static ILog _logger = LogManager.GetLogger(typeof(DocumentGeneratorPackage));

    /// <summary>
    /// Returns true only when the user pressed OK and a printer was created. A DOCX printer must
    /// also report Valid, a PDF printer is accepted as it is, and an unknown type creates nothing.
    /// The form's FileName is read back after the dialog, so the user's edits to the proposed name
    /// take effect.
    /// </summary>
    public bool ShowDialogAndCreatePrinter(string fileName)
    {
      _logger.Info("{");
      form = DocumentGeneratorForm.Singleton;
      form.FileName = fileName;
      DialogResult r = form.ShowDialog();
      if (r == DialogResult.OK)
      {
        if (form.GetDocumentType().Equals("DOCX"))
        {
          _logger.Info("Document type DOCX.");
          printer = new PrinterDoc(form.FileName, form.HeaderFooter, form.IsOrientationLandscape, form.ImageOption);

          if (((PrinterDoc)printer).Valid)
          {
            _logger.Info("}");
            return true;
          }
        }

        else if (form.GetDocumentType().Equals("PDF"))
        {
          _logger.Info("Document type PDF.");
          printer = new PrinterPdf(form.FileName);

          _logger.Info("}");
          return true;
        }

        else
        {
          _logger.Error("Unknown document type. Did nothing.");
        }
      }

      _logger.Info("}");
      return false;
    }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public void VisitSolution(IAcfSolution solution, Selection sel)
    {
      _logger.Info("{");

      // Store in personal folder because of access rights.
      string fileName = GetSelectedElementFullName(solution, sel);
      // Nothing is walked or printed when the dialog is cancelled or no usable printer results.
      if (ShowDialogAndCreatePrinter(fileName))
      {
        try
        {
          Application.UseWaitCursor = true;
          Cursor.Current = Cursors.WaitCursor;

          // Stores the selection before visiting, because each Visit method below filters through
          // this field.
          selection = sel;

          foreach (IAcfProject project in solution.Projects)
          {
            VisitProject(project);
          }

          // FinishPrinting runs only after all projects were visited. An exception during the walk
          // skips it and goes to the error report instead.
          printer.FinishPrinting();
        }
        catch (Exception ex)
        {
          string message = "DocumentGenerator: Exception during generation";

          // Reports through the ACF shell when that service is available, and otherwise falls back
          // to the log.
          IAcfUIShell shell = Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
          if (shell != null)
          {
            shell.ReportError(message, ex, GetType(), string.Empty);
          }
          else
          {
            _logger.Error(message, ex);
          }
        }
        finally
        {
          //restore the mouse cursor   
          VsOutput.WriteToStatusBar(string.Empty);
          // The cursor is reset whether generation succeeded or failed, undoing the wait cursor
          // set above.
          Cursor.Current = Cursors.Default;
          Application.UseWaitCursor = false;
        }
      }

      _logger.Info("}");
    }

    public void VisitProject(IAcfProject project)
    {
      _logger.Info("{");

      // The selection holds CamProject objects for selected projects, as ConvertSelection stores
      // them, so the project is checked through its CamProject.
      if (selection.IsSelected(project.CamProject))
      {
        printer.PrintProject(project);
      }

      project.FindTreeNode(project);

      var cam = project.CamProject;
      var deviceProvider = cam as IAcfDeviceNodeCollectionProvider;

      // Only projects whose CamProject provides device nodes have anything below them to visit.
      if (deviceProvider != null)
      {
        foreach (var deviceNode in deviceProvider.DevicesNodes)
        {
          VisitDeviceNode(deviceNode);
        }
      }

      _logger.Info("}");
    }

    public void VisitDeviceNode(IAcfDeviceNode deviceNode)
    {
      _logger.Info("{");

      var configuration = deviceNode as IAcfConfiguration;

      // Device nodes that are not configurations are skipped, together with everything beneath
      // them.
      if (configuration != null)
      {
        VisitConfiguration(configuration);
      }

      _logger.Info("}");
    }

    public void VisitConfiguration(IAcfConfiguration configuration)
    {
      _logger.Info("{");

      // A parent is printed before its children. A child is still visited when its parent is not
      // selected, because the child itself may be.
      if (selection.IsSelected(configuration))
      {
        printer.PrintConfigurationWithVariables(configuration);
      }

      foreach (var resource in configuration.Resources)
      {
        VisitResource(resource);
      }

      _logger.Info("}");
    }

    public void VisitResource(IAcfResource resource)
    {
      _logger.Info("{");

      if (selection.IsSelected(resource))
      {
        printer.PrintResourceWithVariables(resource);
      }

      var provider = resource as IAcfPouCollectionProvider;
      if (provider != null)
      {
        foreach (var pou in provider.Pous)
        {
          VisitPou(pou);
        }
      }

      _logger.Info("}");
    }

    public void VisitPou(IAcfPou pou)
    {
      _logger.Info("{");

      if (selection.IsSelected(pou))
      {
        printer.PrintPouWithVariables(pou);
      }

      _logger.Info("}");
    }

    /// <summary>
    /// For example, a selected project named Plant gives Plant.docx in the user's personal folder,
    /// and with no selected name found the result is Document1.docx there. Path.Combine returns the
    /// second part unchanged when that part is rooted.
    /// </summary>
    private static string GetSelectedElementFullName(IAcfSolution solution, Selection sel)
    {
      // Put the fallback file name in the user documents folder.
      string defaultFileName = Path.Combine(Setup.SpecialPath.UserPersonalFolder, "Document1.docx");
      string projectFileName = GetSelectedProjectFullName(solution, sel);
      if (!string.IsNullOrEmpty(projectFileName))
      {
        string fileName = projectFileName + ".docx";
        string fullName = Path.Combine(Setup.SpecialPath.UserPersonalFolder, fileName);
        return fullName;
      }
      return defaultFileName;
    }

    /// <summary>
    /// Depth-first search in visit order that returns the FullName of the first selected element,
    /// checking each project before its configurations. With an empty selection IsSelected is true
    /// for everything, so the first project with a FullName wins. Projects without a CamProject or
    /// FullName are skipped along with their children. The result is empty when nothing matches or
    /// an argument is null.
    /// </summary>
    private static string GetSelectedProjectFullName(IAcfSolution solution, Selection sel)
    {
      string foundProjectFullName = "";

      if (solution == null || sel == null)
      {
        return foundProjectFullName;
      }
      foreach (IAcfProject project in solution.Projects)
      {
        if (project.CamProject != null &&
            !string.IsNullOrEmpty(project.CamProject.FullName))
        {
          if (sel.IsSelected(project.CamProject))
          {
            return project.CamProject.FullName;
          }
          foundProjectFullName = GetSelectedConfigurationFullName(project, sel);
          if (!string.IsNullOrEmpty(foundProjectFullName))
          {
            return foundProjectFullName;
          }
        }
      }
      return foundProjectFullName;
    }

    private static string GetSelectedConfigurationFullName(IAcfProject project, Selection sel)
    {
      string foundConfigurationFullName = "";

      if (project == null || sel == null)
      {
        return foundConfigurationFullName;
      }

      var cam = project.CamProject;
      var deviceProvider = cam as IAcfDeviceNodeCollectionProvider;

      if (deviceProvider != null)
      {
        foreach (var deviceNode in deviceProvider.DevicesNodes)
        {
          var configuration = deviceNode as IAcfConfiguration;

          if (configuration != null)
          {
            if (sel.IsSelected(configuration))
            {
              return ((IAcfNamedPart)configuration).FullName;
            }
            // A selected configuration returns its own name. Otherwise its resources and their
            // POUs are searched before moving on to the next device node.
            foundConfigurationFullName = GetSelectedResourceFullName(configuration.Resources, sel);
            if (!string.IsNullOrEmpty(foundConfigurationFullName))
            {
              return foundConfigurationFullName;
            }
          }
        }
      }
      return foundConfigurationFullName;
    }

    private static string GetSelectedResourceFullName(IEnumerable<IAcfResource> resources, Selection sel)
    {
      string foundResourceFullName = "";

      if (resources == null || sel == null)
      {
        return foundResourceFullName;
      }
      foreach (var resource in resources)
      {
        if (sel.IsSelected(resource))
        {
          return ((IAcfNamedPart)resource).FullName;
        }
        // The resource is not selected itself, so its POUs are searched before trying the next
        // resource.
        foundResourceFullName = GetSelectedPouFullName(resource, sel);
        if (!string.IsNullOrEmpty(foundResourceFullName))
        {
          return foundResourceFullName;
        }
      }
      return foundResourceFullName;
    }

    private static string GetSelectedPouFullName(IAcfResource resource, Selection sel)
    {
      string foundPouFullName = "";

      var provider = resource as IAcfPouCollectionProvider;
      // Returns an empty string when the resource has no POU collection or none of its POUs is
      // selected.
      if (provider != null && sel != null)
      {
        foreach (var pou in provider.Pous)
        {
          if (sel.IsSelected(pou))
          {
            return ((IAcfNamedPart)pou).FullName;
          }
        }
      }
      return foundPouFullName;
    }
  }
}
