using JetBrains.Annotations;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LORLEVEX.OperationComponents
{
   /// <summary>
   /// Extension methods that load operation objects from an object catalog for a module and raise a
   /// weak static event after each successful load.
   /// </summary>
   public static class OperationsCatalog
   {
      #region Private Constants

      /// <summary>
      /// Operation files are matched by this prefix plus the folder hash as eight uppercase hex
      /// digits, for example hash 0x1A2B gives "O_00001A2B".
      /// </summary>
      private const String s_OperationsFilePrefix = "O_";

      private const String s_XmlCompositeRoutine = "CompositeRoutine";

      private const String s_XmlHelper = "Helper";

      private const String s_XmlDifferenceViewModel = "DifferenceViewModel";

      #endregion Private Constants

      #region Private Fields

      /// <summary>
      /// Weak events, so static subscriptions here do not by themselves keep subscriber objects
      /// alive.
      /// </summary>
      private static WeakEvent<RoutinesRetrievedEventArgs> s_routinesRetrieved = new WeakEvent<RoutinesRetrievedEventArgs>();

      private static WeakEvent<HelpersRetrievedEventArgs> s_helpersRetrieved = new WeakEvent<HelpersRetrievedEventArgs>();

      private static WeakEvent<DifferencesRetrievedEventArgs> s_differencesRetrieved = new WeakEvent<DifferencesRetrievedEventArgs>();

      #endregion Private Fields

      #region Public Events

      /// <summary>
      /// Event handler for routines which are retrieved by <see cref="GetCompositeRoutine"/>
      /// </summary>
      public static event EventHandler<RoutinesRetrievedEventArgs> RoutinesRetrieved
      {
         add { s_routinesRetrieved.Add(value); }
         remove { s_routinesRetrieved.Remove(value); }
      }

      /// <summary>
      /// Event handler for helpers which are retrieved by <see cref="GetHelpers"/>
      /// </summary>
      public static event EventHandler<HelpersRetrievedEventArgs> HelpersRetrieved
      {
         add { s_helpersRetrieved.Add(value); }
         remove { s_helpersRetrieved.Remove(value); }
      }

      /// <summary>
      /// Event handler for difference view models which are retrieved by <see cref="GetDifferencesViewModels"/>
      /// </summary>
      public static event EventHandler<DifferencesRetrievedEventArgs> DifferencesRetrieved
      {
         add { s_differencesRetrieved.Add(value); }
         remove { s_differencesRetrieved.Remove(value); }
      }

      #endregion Public Events

      #region Public Methods

      /// <summary>
      /// Gets the composite routine(s) for the specified <see cref="ModuleId"/>
      /// </summary>
      /// <param name="catalog">The catalog.</param>
      /// <param name="routineID">The routine identifier to retrieve. All routines will be first retrieved for the module then return will be filtered for the specified ID.</param>
      /// <param name="id">The identifier of the catalog to retrieve.</param>
      /// <param name="workflowConfiguration">Node that workflow companions will operate on.</param>
      /// <returns>The composite routine with the specified identifier</returns>
      [NotNull, ItemNotNull]
      public static Response<CompositeRoutine> GetCompositeRoutine([NotNull] this ObjectCatalog catalog, [NotNull] String routineID, [NotNull] ModuleId id, [NotNull] IWorkflowConfiguration workflowConfiguration)
      {
         // Every routine for the module is loaded first and then filtered by ID, so a missing ID
         // costs a full load before failing.
         Response<List<CatalogItem<CompositeRoutine>>> response = catalog.GetObjects<CompositeRoutine>(id.AllIdParts,
             (String s, ObjectCatalogFolderInfo f) => s.Equals(s_OperationsFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal),
             s_XmlCompositeRoutine);

         // A failed catalog lookup is passed through unchanged, and no event is raised.
         if (!response.Result.IsSuccess()) return new Response<CompositeRoutine>(response.Result);

         // Routine IDs are compared with ordinal equality, and when IDs repeat the first match
         // wins.
         CatalogItem<CompositeRoutine> routine = response.Data.FirstOrDefault(a => a.ID == routineID);
         if (routine.IsNull()) return new Response<CompositeRoutine>(new Result("Unable to get routine operations"));

         // Subscribers see the routine before Initialize runs, so they get it uninitialized.
         s_routinesRetrieved.Invoke(null, new RoutinesRetrievedEventArgs(routineID, routine.Item));
         routine.Item.Initialize(workflowConfiguration, routine.Node);

         return new Response<CompositeRoutine>(routine.Item);
      }

      /// <summary>
      /// Gets the helper(s) for the specified <see cref="ModuleId"/>
      /// </summary>
      /// <param name="catalog">The catalog.</param>
      /// <param name="id">The identifier of the catalog to retrieve.</param>
      /// <param name="workflowConfiguration">Node that workflow companions will operate on.</param>
      /// <returns>The helpers in this catalog</returns>
      [NotNull, ItemNotNull]
      public static Response<List<IDeviceConfiguration>> GetHelpers([NotNull] this ObjectCatalog catalog, [NotNull] ModuleId id, [NotNull] IWorkflowConfiguration workflowConfiguration)
      {
         Response<List<CatalogItem<IDeviceConfiguration>>> response = catalog.GetObjects<IDeviceConfiguration>(id.AllIdParts,
             (String s, ObjectCatalogFolderInfo f) => s.Equals(s_OperationsFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal),
             s_XmlHelper);

         if (!response.Result.IsSuccess()) return new Response<List<IDeviceConfiguration>>(response.Result);

         // Subscribers receive this args object and the returned list is read from it afterwards,
         // so a handler can change which helpers are returned.
         HelpersRetrievedEventArgs helperArgs = new HelpersRetrievedEventArgs(response.Data.Select(a => a.Item), id);
         s_helpersRetrieved.Invoke(null, helperArgs);

         return new Response<List<IDeviceConfiguration>>(helperArgs.Helpers);
      }

      /// <summary>
      /// Gets the difference view models for the specified <see cref="ModuleId"/>
      /// </summary>
      /// <param name="catalog">The catalog.</param>
      /// <param name="id">The identifier of the catalog to retrieve.</param>
      /// <returns>The difference view models in this catalog</returns>
      [NotNull, ItemNotNull]
      public static Response<List<IDifferenceSelection>> GetDifferencesViewModels([NotNull] this ObjectCatalog catalog, [NotNull] ModuleId id)
      {
         Response<List<CatalogItem<IDifferenceSelection>>> response = catalog.GetObjects<IDifferenceSelection>(id.AllIdParts,
             (String s, ObjectCatalogFolderInfo f) => s.Equals(s_OperationsFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal),
             s_XmlDifferenceViewModel);

         if (!response.Result.IsSuccess()) return new Response<List<IDifferenceSelection>>(response.Result);

         // As with helpers, the returned list comes from the args after subscribers have run.
         DifferencesRetrievedEventArgs differencesArgs = new DifferencesRetrievedEventArgs(response.Data.Select(a => a.Item), id);
         s_differencesRetrieved.Invoke(null, differencesArgs);

         return new Response<List<IDifferenceSelection>>(differencesArgs.Differences);
      }

      #endregion Public Methods
   }
}
