/*
 * Picks which UP module revision from the SuperTDB catalog to use, either when a module is added
 * by vendor and physical ID or when a module is discovered. When adding, it takes the highest
 * catalog revision that SuperTDB reports as valid for FWOS. For discovery, it walks the catalog
 * revisions from highest to lowest and takes the first one that is valid and whose major revision
 * is not above the discovered module's. If none qualifies, it falls back to the discovered module
 * itself. The three protected virtual methods are the only places SuperTDB is reached, so a
 * subclass can replace those lookups.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    class UPSuitableRevSelector : IUPRevSelector
    {
        /// <summary>
        /// maxRevision stays 0 when no element is valid, and 0 counts as no match. A catalog whose
        /// only valid revision is 0 therefore yields null.
        /// </summary>
        public IUPModule GetSuitableUPModuleForAdd(ushort venderId, ushort physicalId)
        {
            IEnumerable<XElement> elements = GetUpElementsFromTdb(venderId, physicalId);
            ushort maxRevision = 0;
            if (elements != null)
            {
                ushort elVenderId = 0;
                ushort elPhysicalId = 0;
                ushort elRevision = 0;
                foreach (XElement el in elements)
                {
                    GetSuitableModuleInfo(ref elVenderId, el, ref elPhysicalId, ref elRevision, ref maxRevision);
                }
                if (maxRevision != 0)
                {
                    return GetUpModuleFromTdb(elVenderId, elPhysicalId, maxRevision);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the three attributes of one catalog element, each defaulting to "0" when missing.
        /// It raises maxRevision only for a revision that is both higher and valid.
        /// </summary>
        private void GetSuitableModuleInfo(ref ushort elVenderId, XElement el, ref ushort elPhysicalId, ref ushort elRevision, ref ushort maxRevision)
        {
            elVenderId = (ushort)el.GetAttributeValue(MetaDataXMLConstants.VendorID, "0");
            elPhysicalId = (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0");
            elRevision = (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0");
            bool isValidForFWOS = IsValidUpModuleForFwos(elVenderId, elPhysicalId, elRevision);
            if (isValidForFWOS && (maxRevision < elRevision))
            {
                maxRevision = elRevision;
            }
        }

        protected virtual IUPModule GetUpModuleFromTdb(ushort elVenderId, ushort elPhysicalId, ushort elRevision)
        {
            return SuperTDB.Instance.GetUPModule(elVenderId, elPhysicalId, elRevision);
        }

        protected virtual bool IsValidUpModuleForFwos(ushort elVenderId, ushort elPhysicalId, ushort elRevision)
        {
            return SuperTDB.Instance.IsValidUPModuleForFWOS(elVenderId, elPhysicalId, elRevision);
        }

        protected virtual IEnumerable<XElement> GetUpElementsFromTdb(ushort venderId, ushort physicalId)
        {
            return SuperTDB.Instance.GetUPElements(venderId, physicalId);
        }

        /// <summary>
        /// Example: a discovered module at revision 0x0203 (major 2), with catalog revisions
        /// 0x0301, 0x0205 and 0x0110, first skips 0x0301 because major 3 is above 2. It then
        /// returns 0x0205 if that revision is valid. So a higher minor revision within the same
        /// major, or any lower major, can replace the discovered one.
        /// </summary>
        public IUPModule GetSituableUPModuleForDiscover(IUPModule upModule)
        {
            IEnumerable<XElement> upElements = GetUPElementsFromTDB(upModule);
            IList<ushort> revisions = GetRevisions(upElements);
            IEnumerable<ushort> sortedRevisions = SortedRevisionsDesc(revisions);
            IUPModule rightModule = GetRightModuleFromTDB(upModule, sortedRevisions);
            if (rightModule != null)
            {
                return rightModule;
            }
            return upModule;
        }

        private IEnumerable<XElement> GetUPElementsFromTDB(IUPModule upModule)
        {
            return GetUpElementsFromTdb((ushort)upModule.VendorID, (ushort)upModule.PhysicalID);
        }

        private IList<ushort> GetRevisions(IEnumerable<XElement> elements)
        {
            IList<ushort> revisions = new List<ushort>();
            foreach (XElement el in elements)
            {
                ushort revision = (ushort)el.GetAttributeValue(MetaDataXMLConstants.ModuleRev, "0");
                revisions.Add(revision);
            }
            return revisions;
        }

        private IOrderedEnumerable<ushort> SortedRevisionsDesc(IList<ushort> revsions)
        {
            return from revsion in revsions
                    orderby revsion descending
                    select revsion;
        }

        private IUPModule GetRightModuleFromTDB(IUPModule upModule, IEnumerable<ushort> sortedRevisions)
        {
            foreach (ushort revision in sortedRevisions)
            {
                ushort myModuleMajorRev = GetMajorRevision((ushort)upModule.ModuleRev);
                ushort revisionMajorRev = GetMajorRevision(revision);
                bool isValidForFWOS = IsValidUpModuleForFwos((ushort)upModule.VendorID, (ushort)upModule.PhysicalID, revision);
                if ((myModuleMajorRev >= revisionMajorRev) && isValidForFWOS)
                {
                    return GetUPModuleFromTdb(upModule, revision);
                }
            }
            return null;
        }

        /// <summary>
        /// The major revision is the high byte; for example, 0x0205 &gt;&gt; 8 = 2.
        /// </summary>
        private ushort GetMajorRevision(ushort revision)
        {
            return (ushort)(revision >> 8);
        }

        private IUPModule GetUPModuleFromTdb(IUPModule upModule, ushort revision)
        {
            return GetUpModuleFromTdb((ushort)upModule.VendorID, (ushort)upModule.PhysicalID, revision);
        }
    }
}
