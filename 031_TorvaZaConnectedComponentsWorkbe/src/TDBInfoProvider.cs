/*
 * Exposes controller data held by SuperTDB through one static instance that the static constructor
 * creates. Its properties forward to SuperTDB for the unique key, the controller entry list and
 * the super-TDB XML root. One method finds a controller's XML element by its unique key. The other
 * builds the list of alternate target controllers: it filters the entries, groups them by display
 * name, keeps the newest major revision in each group and sorts the result.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using System.Xml.Linq;

    /// <summary>
    /// TDB Information Provider exposes various TDB components.
    /// </summary>
    public class TDBInfoProvider
    {
        // Micro810 ID
        private const string Micro810CatalogID = "LC10";
        public static TDBInfoProvider Instance { get; private set; }

        static TDBInfoProvider()
        {
            Instance = new TDBInfoProvider();
        }

        public string UniqueKey
        {
            get
            {
                return SuperTDB.Instance.UniqueKey;
            }
        }

        private ControllerTDBEntryList ControllerTDBEntries
        {
            get
            {
                return SuperTDB.ControllerTDBEntries;
            }
        }

        /// <summary>
        /// super-TDB metadata opened as XElement.
        /// </summary>
        private XElement SuperTDBElement
        {
            get
            {
                return SuperTDB.SuperTDBElement;
            }
        }

        /// <summary>
        /// function to retrieve Selected Controller TDB using UniqueKey
        /// </summary>
        /// <param name="UniqueKey"> UniqueKey of the Selected Controller</param>
        /// <returns>Controller TDB XElement</returns>
        public XElement GetCurrentControllerTDB(string UniqueKey)
        {
            // Single throws when no Controller element carries the given UniqueKey attribute, or
            // when more than one does, so an unknown key raises an exception rather than returning
            // null.
            return SuperTDBElement.Element("Controllers").Elements("Controller").Where(c => (string)c.Attribute("UniqueKey") == UniqueKey).Single();
        }

        /// <summary>
        /// function to retrieve alternate target controllers
        /// </summary>
        /// <returns>the list of alterntate target controllers</returns>
        public List<CIPProductID> GetTargetControllers()
        {
            var allTargetControllers = new List<CIPProductID>();

            // Entries whose catalog ID contains the Micro810 ID are dropped, as are entries whose
            // template file lookup returns null or whitespace. The rest are grouped by display
            // name, and each group keeps only the entries at its highest major revision; revisions
            // 2, 3, 3 keep both revision-3 entries.
            var deviceWithLargestMajorRevision = from Entry in
                                                     (from i in ControllerTDBEntries.Cast<ControllerTDBEntry>()
                                                      where
                                                          !i.CatalogID.Contains(Micro810CatalogID) &&
                                                          !string.IsNullOrWhiteSpace(SuperTDB.Instance.GetTemplateFile(i.UniqueKey, true))
                                                      select i.ProductID)
                                                 group Entry by Entry.DisplayName
                                                     into grouping
                                                     select
                                                         new
                                                         {
                                                             DisplayName = grouping.Key,
                                                             TargetController =
                                                                 from Entry2 in grouping
                                                                 where Entry2.Revision.MajorRev == grouping.Max(Entry3 => Entry3.Revision.MajorRev)
                                                                 select Entry2
                                                         };

            // A group is skipped only when its first top-revision entry matches both the current
            // catalog ID, compared as display name, and the current firmware major revision;
            // matching just one of them still adds it.
            foreach (var device in deviceWithLargestMajorRevision)
            {
                // filter out the target controller with same display name and FWOsRev as the selected controller
                if (device.TargetController.First().DisplayName != SuperTDB.Instance.CatalogID ||
                    device.TargetController.First().Revision.MajorRev != SuperTDB.Instance.FWOSRevision.MajorRev)
                {
                    // Only one entry per display name is added; when several entries share the top
                    // major revision, the first in list order is the one taken.
                    allTargetControllers.Add(device.TargetController.First());
                }
            }

            // sort the CIPProductId by model number
            allTargetControllers = allTargetControllers.OrderBy(Target => Target.DisplayName).ToList();

            return allTargetControllers;
        }
    }
}
