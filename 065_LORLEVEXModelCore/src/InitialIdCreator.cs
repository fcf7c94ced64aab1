namespace LORLEVEX.Model.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;

    /// <summary>
    /// A <see cref="InitialIdCreator"/> class is used to easily add more selections to the import and connect tree. Inherit from me, add me to your 
    /// project, and wala, users can click new stuff! You should make 1 instance of each type of thing that clicking 
    /// could give you (think unique IDs). Make sure to implement his abstract methods, too.
    /// </summary>
    public abstract class InitialIdCreator
    {
        /// <summary>
        /// Filled once on first use and then kept for the life of the process, keyed by
        /// PrimaryConnectionType; read and written only while s_lockObject is held.
        /// </summary>
        private static Dictionary<Guid, InitialIdCreator> s_allIdCreators = null;
        /// <summary>
        /// Filled once on first use; stays an empty list after a failed catalog load, so the
        /// failure is never retried.
        /// </summary>
        private static List<CatalogItem<object>> s_allImporters = null;
        /// <summary>
        /// Guards both caches; the _Unlocked properties assume the caller already holds this lock.
        /// </summary>
        private static object s_lockObject = new object();

        /// <summary>Initializes a new instance of the <see cref="InitialIdCreator"/> class.</summary>
        protected InitialIdCreator()
        {
        }

        /// <summary>
        /// Gets the type of the connection that is used.
        /// </summary>
        public abstract Guid PrimaryConnectionType { get; }

        /// <summary>
        /// Callers must hold s_lockObject, since this checks and assigns the cache without locking.
        /// </summary>
        private static List<CatalogItem<object>> AllImporters_Unlocked
        {
            get
            {
                if (s_allImporters.IsNull())
                {
                    // Only catalog entries whose names start with "Import_" are taken, compared
                    // ignoring case.
                    var theImporters = ObjectCatalog.Default.GetAllObjects<object>((s, info) => s.StartsWith("Import_", StringComparison.OrdinalIgnoreCase), "CreateDrive");
                    if (!theImporters.Result.IsSuccess())
                    {
                        Logger.Instance.Error(theImporters.Result);
                        // An empty list is cached instead of null so later calls do not reload or
                        // log the same error again.
                        s_allImporters = new List<CatalogItem<object>>();
                    }
                    else
                    {
                        s_allImporters = theImporters.Data;
                    }
                }

                return s_allImporters;
            }
        }

        /// <summary>
        /// Callers must hold s_lockObject. The dictionary is assigned before loading, so a failed
        /// load still leaves an empty cache that is never reloaded.
        /// </summary>
        private static Dictionary<Guid, InitialIdCreator> AllIdCreators_Unlocked
        {
            get
            {
                // The following load of initial creators are cached off, if this feature
                // becomes popular caching off may be a bad idea.
                if (s_allIdCreators.IsNull())
                {
                    // Only catalog entries whose names start with "IdCreate_" are taken, compared
                    // ignoring case.
                    var allIdCreators = ObjectCatalog.Default.GetAllObjects<InitialIdCreator>((s, info) => s.StartsWith("IdCreate_", StringComparison.OrdinalIgnoreCase), "Connection");
                    s_allIdCreators = new Dictionary<Guid, InitialIdCreator>();

                    if (!allIdCreators.Result.IsSuccess())
                    {
                        Logger.Instance.Error(allIdCreators.Result);
                    }
                    else
                    {
                        // The catalog items are copied into a new list before the loop, so the
                        // loop runs over a fixed snapshot.
                        foreach (var creator in new List<InitialIdCreator>(allIdCreators.Data.Select(a => a.Item)))
                        {
                            // When two creators report the same connection type, the first one
                            // seen wins and later ones are only logged and dropped.
                            if (s_allIdCreators.ContainsKey(creator.PrimaryConnectionType))
                            {
                                Logger.Instance.Error("2 InitialIdCreator classes support the same Connection Type!");
                            }
                            else
                            {
                                s_allIdCreators.Add(creator.PrimaryConnectionType, creator);
                            }
                        }
                    }
                }

                return s_allIdCreators;
            }
        }

        /// <summary>
        /// Gets the connection types for the given id in preference order.
        /// </summary>
        /// <param name="id">The id to get connection types for.</param>
        /// <returns>The connection types for the given id in preference order.</returns>
        public static Response<List<Guid>> GetPreferredConnectionTypes(ModuleId id)
        {
            // This only passes the call on; no lock is taken because neither cache is touched.
            return ObjectCatalog.Default.GetPreferredConnectionTypes(id);
        }

        /// <summary>
        /// Returns a list containing all initial ID creators
        /// </summary>
        /// <typeparam name="TCreator">Type of the initial id creator.</typeparam>     
        /// <returns>A list containing all initial id creators</returns>
        /// <remarks>The returned creators will not contain any data in their .Data and .DataSet members.  The list is provided
        /// so that the caller may use the id creator for the purpose of generating initial ids.
        /// </remarks>
        public static List<TCreator> GetAllInitialIdCreators<TCreator>() where TCreator : class
        {
            // Holding the lock makes the first load of the cache happen once even when threads
            // call at the same time.
            lock (s_lockObject)
            {
                List<TCreator> newCreators = new List<TCreator>();
                foreach (var idCreator in InitialIdCreator.AllIdCreators_Unlocked.Values)
                {
                    // The type is checked first, so the clone's as-cast below never yields null
                    // just from a type mismatch.
                    if (idCreator is TCreator)
                    {
                        // Each caller gets a copy without data, so changes made by callers never
                        // reach the cached instance.
                        newCreators.Add(idCreator.CloneWithoutData() as TCreator);
                    }
                }

                return newCreators;
            }
        }

        /// <summary>
        /// Returns a list containing all initial ID creators that support a given connection type
        /// </summary>
        /// <typeparam name="TCreator">Type of the initial id creator.</typeparam>  
        /// <param name="connectionTypes">The connection types to get the initial ID creators for.</param> 
        /// <returns>A list containing all initial id creators</returns>
        /// <remarks>The returned creators will not contain any data in their .Data and .DataSet members.  The list is provided
        /// so that the caller may use the id creator for the purpose of generating initial ids.
        /// </remarks>
        public static List<TCreator> GetAllInitialIdCreators<TCreator>(IEnumerable<Guid> connectionTypes) where TCreator : class
        {
            lock (s_lockObject)
            {
                List<TCreator> newCreators = new List<TCreator>();
                var all = AllIdCreators_Unlocked;

                // Results keep the order of connectionTypes. Unknown types are skipped, and a type
                // that appears twice gives two separate clones.
                foreach (var connectionType in connectionTypes)
                {
                    InitialIdCreator idCreator;
                    // Both conditions must hold; a creator that exists but is not a TCreator is
                    // left out silently.
                    if (all.TryGetValue(connectionType, out idCreator) && idCreator is TCreator)
                    {
                        newCreators.Add(idCreator.CloneWithoutData() as TCreator);
                    }
                }

                return newCreators;
            }
        }
        
        /// <summary>
        /// Returns the a <see cref="InitialIdCreator"/> for the specified connection type.
        /// </summary>
        /// <typeparam name="TCreator">The type of <see cref="InitialIdCreator"/> to retrieve.</typeparam>
        /// <param name="connectionType">The connection type to retrieve a <see cref="InitialIdCreator"/> for.</param>
        /// <returns>The <see cref="InitialIdCreator"/> or null if the connection type doesn't have an ID creator associated with it.</returns>
        public static TCreator GetInitialIdCreator<TCreator>(Guid connectionType) where TCreator : class
        {
            lock (s_lockObject)
            {
                InitialIdCreator ret;
                if (AllIdCreators_Unlocked.TryGetValue(connectionType, out ret))
                {
                    // The result is null when the creator is not a TCreator, the same as when the
                    // connection type is unknown.
                    return ret.CloneWithoutData() as TCreator;
                }

                return null;
            }
        }
       
        /// <summary>
        /// Loads all node creators in a given directory.
        /// </summary>
        /// <typeparam name="TCreator">The type of creators to load.</typeparam>
        /// <returns>All the creators in a given directory.</returns>
        public static List<TCreator> GetAllNodeCreators<TCreator>() where TCreator : class
        {
            lock (s_lockObject)
            {
                List<TCreator> ret = new List<TCreator>();
                // Unlike the id creator methods, this hands out the cached instances themselves,
                // not clones.
                foreach (var importer in AllImporters_Unlocked)
                {
                    // Importers that are not a TCreator are skipped; the as-cast gives null for
                    // them.
                    var importCreator = importer.Item as TCreator;
                    if (importCreator.IsNotNull())
                    {
                        ret.Add(importCreator);
                    }
                }

                return ret;
            }
        }

        /// <summary>Returns a sample <see cref="ModuleId"/> for the creator.</summary>
        /// <returns>A sample <see cref="ModuleId"/> for this <see cref="InitialIdCreator"/> instance.  The value returned is the component that was
        /// clicked, such as the serial port ID when clicking on serial ports. The user will be able to type the rest, like the 
        /// COM port number.  The initial ID should avoid returning one of the INITIAL_X  types.</returns>
        /// <remarks>If possible both the Data and Dataset should be left null.</remarks>
        public abstract Response<ModuleId> CreateSampleId();

        /// <summary>
        /// Copies this class, except for any in memory data.
        /// </summary>
        /// <returns>A copy of this InitialIdCreator, except without .Data or .DataSet set.</returns>
        protected internal abstract InitialIdCreator CloneWithoutData();
    }
}
