/*
 * Finds the file importers and exporters registered in the object catalog and caches them,
 * together with the file-dialog filter strings built from them. It also routes a file path to the
 * first handler whose extension list matches it. Each public member first calls
 * PopulateImportFilter or PopulateExportFilter, which fill the shared lists and filters under a
 * lock and then reuse them. Node-specific filters are rebuilt on each call from the cached lists.
 * Import and export failures come back as a failed Response or Result rather than as an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
   public static class FileImportExport
   {
      public static string ImportFileFilter
      {
         get
         {
            PopulateImportFilter();
            return s_importFileFilter;
         }
      }

      public static string ExportFileFilter
      {
         get
         {
            PopulateExportFilter();
            return s_exportFileFilter;
         }
      }

      /// <summary>
      /// Builds the save-dialog filter for one node from exporters reporting Node compatibility for
      /// its primary module. It starts with an all-types entry whose pattern joins every kept
      /// extension with ';', then adds one description|pattern pair per kept exporter. Description
      /// D with extension .dat yields "...|*.dat|D|*.dat". Returns null when no exporter qualifies,
      /// so callers must handle a missing filter.
      /// </summary>
      public static string GetExportNodeFileFilter(INode node)
      {
         var extensions = new StringBuilder();
         var extensionPatterns = new StringBuilder();

         PopulateExportFilter();

         foreach (var importer in s_exportFilterList)
         {
            if (importer.CanExport(node.PrimaryModule).HasFlag(FileCompatibility.Node))
            {
               extensions.Append(importer.FileExtensionDescription).Append("|");
               // A '*' is prefixed only when the extension lacks one, so '.dat' and '*.dat' both
               // end up as '*.dat'.
               if (!importer.FileExtension.StartsWith("*", StringComparison.OrdinalIgnoreCase))
               {
                  extensions.Append('*');
                  extensionPatterns.Append('*');
               }

               extensions.Append(importer.FileExtension).Append('|');
               extensionPatterns.Append(importer.FileExtension).Append(';');
            }
         }
         if (extensions.Length == 0)
         {
            return null;
         }

         // Drops the trailing '|' and ';' left by the last entry; this is safe here because the
         // empty case has already returned.
         extensions.Length -= 1;
         extensionPatterns.Length -= 1;

         return Resources.AllSupportedTypes + "|" + extensionPatterns.ToString() + "|" + extensions.ToString();
      }

      /// <summary>
      /// Same construction as the export variant, filtered by CanImportTo, and likewise null when
      /// nothing accepts a node.
      /// </summary>
      public static string GetImportNodeFileFilter(INode node)
      {
         var extensions = new StringBuilder();
         var extensionPatterns = new StringBuilder();

         PopulateImportFilter();

         foreach (var importer in s_importFilterList)
         {
            if (importer.CanImportTo(node.PrimaryModule).HasFlag(FileCompatibility.Node))
            {
               extensions.Append(importer.FileExtensionDescription).Append("|");
               if (!importer.FileExtension.StartsWith("*", StringComparison.OrdinalIgnoreCase))
               {
                  extensions.Append('*');
                  extensionPatterns.Append('*');
               }

               extensions.Append(importer.FileExtension).Append('|');
               extensionPatterns.Append(importer.FileExtension).Append(';');
            }
         }
         if (extensions.Length == 0)
         {
            return null;
         }

         extensions.Length -= 1;
         extensionPatterns.Length -= 1;

         return Resources.AllSupportedTypes + "|" + extensionPatterns.ToString() + "|" + extensions.ToString();
      }

      /// <summary>
      /// The catalog lookup runs only while s_importFileFilter is null. Once the filter is
      /// assigned, even to the empty string after a failure, the cached list and filter are kept.
      /// </summary>
      private static void PopulateImportFilter()
      {
         lock (s_importFilterList)
         {
            if (s_importFileFilter.IsNotNull())
            {
               return;
            }

            try
            {
               // Asks the catalog for every IFileImport whose entry name starts with "Import_",
               // ignoring case; the call's Result reports success.
               var size = ObjectCatalog.Default.GetAllObjects<IFileImport>((s, info) => s.StartsWith("Import_", StringComparison.OrdinalIgnoreCase), "ImportDevice");
               if (!size.Result.IsSuccess())
               {
                  Logger.Instance.Error(size.Result);
                  s_importFileFilter = string.Empty;
                  return;
               }

               // Grouping by runtime type keeps only the first instance of each importer type,
               // which also fixes the lookup order used by ImportNode.
               s_importFilterList = size.Data.Select(c => c.Item).GroupBy(elem => elem.GetType()).Select(group => group.First()).ToList(); // Filter out duplicate devices;

               var extensions = new StringBuilder();
               var extensionPatterns = new StringBuilder();
               foreach (var importer in s_importFilterList)
               {
                  extensions.Append(importer.FileExtensionDescription).Append("|");
                  if (!importer.FileExtension.StartsWith("*", StringComparison.OrdinalIgnoreCase))
                  {
                     extensions.Append('*');
                     extensionPatterns.Append('*');
                  }

                  extensions.Append(importer.FileExtension).Append('|');
                  extensionPatterns.Append(importer.FileExtension).Append(';');
               }
               // With no importers found, both builders are empty, so this shortening throws and
               // the catch below leaves the filter empty.
               extensions.Length -= 1;
               extensionPatterns.Length -= 1;

               s_importFileFilter = Resources.AllSupportedTypes + "|" + extensionPatterns.ToString() + "|" + extensions.ToString();
            }
            catch (Exception e)
            {
               Logger.Instance.Error("Error populating UDC file filter", e);
               s_importFileFilter = string.Empty;
            }
         }
      }

      /// <summary>
      /// This checks IsNullOrEmpty instead, so an empty filter left by a failed lookup makes the
      /// next call query the catalog again.
      /// </summary>
      private static void PopulateExportFilter()
      {
         lock (s_exportFilterList)
         {
            if (!s_exportFileFilter.IsNullOrEmpty())
            {
               return;
            }
            try
            {
               var size = ObjectCatalog.Default.GetAllObjects<IFileExport>((s, info) => s.StartsWith("Export_", StringComparison.OrdinalIgnoreCase), "ExportDevice");
               if (!size.Result.IsSuccess())
               {
                  Logger.Instance.Error(size.Result);
                  s_exportFileFilter = string.Empty;
                  return;
               }

               s_exportFilterList = size.Data.Select(c => c.Item).GroupBy(elem => elem.GetType()).Select(group => group.First()).ToList(); // Filter out duplicate devices;

               var extensions = new StringBuilder();
               var extensionPatterns = new StringBuilder();
               foreach (var exporter in s_exportFilterList)
               {
                  extensions.Append(exporter.FileExtensionDescription).Append("|");
                  if (!exporter.FileExtension.StartsWith("*", StringComparison.OrdinalIgnoreCase))
                  {
                     extensions.Append('*');
                     extensionPatterns.Append('*');
                  }

                  extensions.Append(exporter.FileExtension).Append('|');
                  extensionPatterns.Append(exporter.FileExtension).Append(';');
               }
               extensions.Length -= 1;
               extensionPatterns.Length -= 1;

               s_exportFileFilter = Resources.AllSupportedTypes + "|" + extensionPatterns.ToString() + "|" + extensions.ToString();
            }
            catch (Exception e)
            {
               Logger.Instance.Error("Error populating UDC file filter", e);
               s_exportFileFilter = string.Empty;
            }
         }
      }

      /// <summary>
      /// Passes nodeInitialized through to the chosen importer. Any exception, including the
      /// unsupported-type one thrown below, is returned inside the Response.
      /// </summary>
      public static Response<INode> ImportNode(string filePath, Action<INode> nodeInitialized)
      {
         try
         {
            PopulateImportFilter();

            // The dotless extension is escaped and wrapped in word boundaries, so "model.DAT"
            // gives \bDAT\b. That matches an importer listing "*.dat" case-insensitively but not
            // one listing "*.data", and the first match in list order wins.
            var ext = Regex.Escape(Path.GetExtension(filePath).TrimStart('.'));
            ext = "\\b" + ext + "\\b";
            foreach (var importer in s_importFilterList)
            {
               if (Regex.IsMatch(importer.FileExtension, ext, RegexOptions.IgnoreCase))
               {
                  return importer.Import(filePath, nodeInitialized);
               }
            }

            throw new ArgumentOutOfRangeException("filePath", "Unsupported file type");
         }
         catch (Exception e)
         {
            return new Response<INode>(e);
         }
      }

      /// <summary>
      /// Resolves the exporter the same way as ImportNode, then exports the node's primary module
      /// with Node compatibility.
      /// </summary>
      public static Result ExportNode(string filePath, INode toSave)
      {
         try
         {
            PopulateExportFilter();

            string ext = Regex.Escape(Path.GetExtension(filePath).TrimStart('.'));
            ext = "\\b" + ext + "\\b";
            foreach (var exporter in s_exportFilterList)
            {
               if (Regex.IsMatch(exporter.FileExtension, ext, RegexOptions.IgnoreCase))
               {
                  return exporter.Export(toSave.PrimaryModule, FileCompatibility.Node, filePath);
               }
            }

            throw new ArgumentOutOfRangeException("filePath", "Unsupported file type");
         }
         catch (Exception e)
         {
            return e.GetAsResult();
         }
      }

      /// <summary>
      /// The lists start empty rather than null because the populate methods lock on them before
      /// the first lookup replaces them.
      /// </summary>
      private static List<IFileImport> s_importFilterList = new List<IFileImport>();
      private static string s_importFileFilter;

      private static List<IFileExport> s_exportFilterList = new List<IFileExport>();
      private static string s_exportFileFilter;
   }
}
