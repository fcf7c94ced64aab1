/*
 * Loads the project XML file at ProjectFilePath and gives its root to an XProject, which imports
 * either data types or a named target into an Isa5Library. The options object carries DeclareOnly
 * across copies and is passed down to the importers. A private flag limits data-type import to one
 * attempt per options instance, while targets can be imported again and again. Exceptions from
 * loading or importing are reported through the library's UI shell service and written with
 * WriteException, and they do not propagate.
 */
using System;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Control.Iec61131;
using static ZalveLia.ObviFen.ProjectStructure;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Linq;

namespace ZalveLia.ObviFen.DataImport.Xml
  {

  public class ImportOptions : Isa5XmlPortOptions
    {
    /// <summary>
    /// Set on the first TryImportDataType call before the file check, so every later call returns
    /// false, even if the first call found no file.
    /// </summary>
    private bool _isdataTypesImported;
    public bool DeclareOnly { get; set; }

    public ImportOptions(string fileName, IAcfCorePortArguments copyfromOptions)
      : base(fileName, copyfromOptions)
      {
      // DeclareOnly is copied only when the source options are also ImportOptions; otherwise it
      // keeps its default of false.
      ImportOptions copy = copyfromOptions as ImportOptions;
      if (copy != null)
        {
        DeclareOnly = copy.DeclareOnly;
        }
      }

    [SuppressMessage( "Microsoft.Design", "CA1031" )]
    public bool TryImportDataType(Isa5Library library)
      {
      if (_isdataTypesImported)
        {
        return false;
        }

      _isdataTypesImported = true;

      if (String.IsNullOrWhiteSpace(ProjectFilePath) || !File.Exists(ProjectFilePath))
        {
        return false;
        }

      try
        {
        XDocument document = XDocument.Load(ProjectFilePath);
        XProject xprj = new XProject()
          {
          Element = document.Root
          };
        xprj.DataTypes.Import(library, this);
        }
      catch (Exception ex)
        {
        IAcfUIShell shell = (IAcfUIShell)library.GetService(typeof(SAcfUIShell));
        shell.ReportError(String.Empty, ex, GetType(), String.Empty);
        WriteException(ex);
        }
      // True means this call made the attempt, even when loading or importing threw.
      return true;
      }

    [SuppressMessage( "Microsoft.Design", "CA1031" )]
    public void TryImportTarget(Isa5Library library, string targetName)
      {
      if (String.IsNullOrWhiteSpace(ProjectFilePath) || !File.Exists(ProjectFilePath))
        {
        return;
        }

      try
        {
        XDocument document = XDocument.Load(ProjectFilePath);
        XProject xprj = new XProject()
          {
          Element = document.Root
          };
        xprj.ImportTargets(library, this, targetName);
        }
      catch (Exception ex)
        {
        IAcfUIShell shell = (IAcfUIShell)library.GetService(typeof(SAcfUIShell));
        shell.ReportError(String.Empty, ex, GetType(), String.Empty);
        WriteException(ex);
        }
      }

    }
  }
