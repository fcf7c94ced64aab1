  /*
   * Runs an MSBuild clean step for one selected item. It checks its inputs, maps the target name
   * to the stores to clean, calls the cleaner service method for the selection kind, and logs what
   * was removed. Settings arrive as task properties set before Execute, and the cleaner service
   * comes from a shared static service provider. Detailed lists go to low-importance messages and
   * counts to high-importance ones.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using ZalveLia.Acf.Core.Authoring;
  using ZalveLia.ObviFen.Globalization;
  using Microsoft.Build.Utilities;
  using Microsoft.Build.Framework;

  namespace ZalveLia.ObviFen.Build
  {
      public class CleanTask : Task
      {
          #region Properties

          /// <summary>
          /// Kind of item to clean; it must exactly match, case-sensitively, one of the names
          /// handled in Execute, or Execute throws.
          /// </summary>
          public string SelectionType { get; set; }

          /// <summary>
          /// Path handed to the cleaner; Execute throws when it is null or empty.
          /// </summary>
          public string SelectionPath { get; set; }

          /// <summary>
          /// Used only in the start message and may be empty.
          /// </summary>
          public string SelectionName { get; set; }

          /// <summary>
          /// Parsed into MsBuildTargetEnum to decide whether the database is cleaned as well as the
          /// files.
          /// </summary>
          public string TargetName { get; set; }

          #endregion

          #region Methods

          /// <summary>
          /// Returns true whenever it finishes; failures surface as exceptions rather than as a
          /// false result or a logged error.
          /// </summary>
          public override bool Execute()
          {
              if (string.IsNullOrEmpty(SelectionPath))
                  throw new InvalidOperationException("SelectionPath must be set");
              
              if (string.IsNullOrEmpty(SelectionType))
                  throw new InvalidOperationException("SelectionType must be set");

              Log.LogMessage(MessageImportance.High, Globalization.Build.CleanStarted, SelectionType, SelectionName);

              // Resolved from the static provider and cast directly, so the provider must already
              // hold an IIsa5Cleaner before the task runs.
              var currentIsa5CleanerService = (IIsa5Cleaner)LisensingGlobal._cam5ServiceProvider.GetService(typeof(IIsa5Cleaner));

              var target = MsBuildTargetEnum.Compile;

              // The returned flag is not checked; whatever value parsing leaves in target decides
              // the options below.
              Enum.TryParse(TargetName, out target);

              var cleanOptions = new Isa5CleanOptions();

              // Compile cleans both the database and the files, while Clean and Build clean files
              // only; any other target throws.
              switch (target)
              {
                  case MsBuildTargetEnum.Compile:
                      cleanOptions.CleanDatabase = true;
                      cleanOptions.CleanFiles = true;
                      break;
                  case MsBuildTargetEnum.Clean:
                  case MsBuildTargetEnum.Build:
                      cleanOptions.CleanDatabase = false;
                      cleanOptions.CleanFiles = true;
                      break;
                  default:
                      throw new ArgumentOutOfRangeException();
              }

              ICollection<Isa5CleanResult> results;
              // Each kind maps to one cleaner call with the same path and options, and the
              // returned collection feeds all the logging below.
              switch (SelectionType)
              {                    
                  case "Project":
                      results = currentIsa5CleanerService.CleanProject(SelectionPath, cleanOptions);
                      break;
                  case "Configuration":
                      results = currentIsa5CleanerService.CleanConfiguration(SelectionPath, cleanOptions);
                      break;
                  case "Resource":
                      results = currentIsa5CleanerService.CleanResource(SelectionPath, cleanOptions);
                      break;
                  case "POU":
                      results = currentIsa5CleanerService.CleanPou(SelectionPath, cleanOptions);
                      break;
                  default:
                      throw new ApplicationException(
                          "SelectionType value is out of range. See class SelectionType for valid values.");
             }

              // Each detail section joins every result's list with newlines, so lists [a] and [b,
              // c] give "a\nb\nc". Aggregate is called without a seed, and the section is entered
              // only when some result reports a count above zero.
              if (results.Any(result => result.NumberOfDeletedFiles > 0))
              {
                  Log.LogMessage(MessageImportance.Low, "\n=== List of deleted files ===");
                  var deletedFilesMessage = results.SelectMany(result => result.ListOfDeletedFiles)
                      .Aggregate((firstString, secondString) => firstString + "\n" + secondString);
                  Log.LogMessage(MessageImportance.Low, deletedFilesMessage);
              }

              if (results.Any(result => result.NumberOfDeleted61499BindingProducingGroups> 0))
              {
                  Log.LogMessage(MessageImportance.Low, "\n=== List of deleted IEC61499 binding producing groups ===");
                  var deletedIec61499ProducingMessage = results.SelectMany(result => result.ListOfDeleted61499BindingProducingGroups)
                      .Aggregate((firstString, secondString) => firstString + "\n" + secondString);
                  Log.LogMessage(MessageImportance.Low, deletedIec61499ProducingMessage);
              }

              if (results.Any(result => result.NumberOfDeleted61499BindingConsumingGroups > 0))
              {
                  Log.LogMessage(MessageImportance.Low, "\n=== List of deleted IEC61499 binding consuming groups ===");
                  var deletedIec61499ConsumingMessage = results.SelectMany(result => result.ListOfDeleted61499BindingConsumingGroups)
                      .Aggregate((firstString, secondString) => firstString + "\n" + secondString);
                  Log.LogMessage(MessageImportance.Low, deletedIec61499ConsumingMessage);
              }

              if (results.Any(result => result.NumberOfDeleted61499BindingVariables > 0))
              {
                  Log.LogMessage(MessageImportance.Low, "\n=== List of variables used for IEC61499 binding that were deleted ===");
                  var deletedIec61499VariablesMessage = results.SelectMany(result => result.ListOfDeleted61499Variables)
                      .Aggregate((firstString, secondString) => firstString + "\n" + secondString);
                  Log.LogMessage(MessageImportance.Low, deletedIec61499VariablesMessage);
              }

              // The summary follows the detail lists and reports totals summed over all results,
              // so counts of 2 and 3 log 5.
              Log.LogMessage(MessageImportance.Low, "\n=== Clean results summary ===");

              if (results.Any(result => result.NumberOfDeletedFiles > 0))
              {
                  Log.LogMessage(MessageImportance.High, Globalization.Build.FileDeleted, results.Sum(result => result.NumberOfDeletedFiles));
              }
              else
              {
                  // Only files get a message when nothing was deleted; the IEC 61499 totals below
                  // log nothing when they are zero.
                  Log.LogMessage(MessageImportance.High, Globalization.Build.NoFileDeleted);
              }

              if (results.Any(result => result.NumberOfDeleted61499BindingProducingGroups > 0))
              {
                  Log.LogMessage(MessageImportance.High, Globalization.Build.IEC61499BindingProducingGroupsDeleted,
                      results.Sum(result => result.NumberOfDeleted61499BindingProducingGroups));
              }

              if (results.Any(result => result.NumberOfDeleted61499BindingConsumingGroups > 0))
              {
                  Log.LogMessage(MessageImportance.High, Globalization.Build.IEC61499BindingConsumingGroupsDeleted,
                      results.Sum(result => result.NumberOfDeleted61499BindingConsumingGroups));
              }

              if (results.Any(result => result.NumberOfDeleted61499BindingVariables > 0))
              {
                  Log.LogMessage(MessageImportance.High, Globalization.Build.IEC61499BindingVariablesDeleted,
                      results.Sum(result => result.NumberOfDeleted61499BindingVariables));
              }

              Log.LogMessage(MessageImportance.High, Globalization.Build.CleanEnd);
              return true;
          }
          #endregion
      }
  }
