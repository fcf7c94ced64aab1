/*
 * View model for picking a revision of a named catalog item from a list supplied by the caller.
 * The constructor sorts that list in place, highest first, exposes it as SupportedRevisions and
 * preselects its first entry as LatestRevision. A null or empty list instead leaves the selection
 * null, marks the list unavailable and logs an error. The "always latest" flag is not stored in
 * the instance: it reads from and writes to CCWPreferencesDataAccess on every access.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.Utility;
using SELDALOR.ShellInterop;

namespace TORLELIX.CommonDialog
{
    public class GSRRevisionWindowVM
    {
        private static GSRLogger logger_;
        private MajorMinorRevision selectedRevision_ ;
        private List<MajorMinorRevision> supprotedRevisions_ = new List<MajorMinorRevision>();
        private bool isRevisionListAvailable_ = true;

        public MajorMinorRevision SelectedRevision
        {
            get
            {
                return selectedRevision_;
            }
            set
            {
                selectedRevision_ = value;
            }
        }
        public List<MajorMinorRevision> SupportedRevisions 
        {
            get
            {
                return supprotedRevisions_;
            }
            set
            {
                supprotedRevisions_ = value;
            }
        }
        public bool IsRevisionListAvailable
        {
            get
            {
                return isRevisionListAvailable_;
            }
            set
            {
                isRevisionListAvailable_ = value;
            }
        }
        static GSRLogger Logger
        {
            get
            {
                // The logger is created lazily on first use and is named after the declaring type.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        public GSRRevisionWindowVM(string gsrCatalogItemName, List<MajorMinorRevision> revisionList)
        {
            GSRCatalogItemName= gsrCatalogItemName;
            // Null and empty lists both take the unavailable branch. LatestRevision then keeps its
            // default of null.
            if (revisionList != null && revisionList.Count > 0)
            {
                // The sort runs before the assignment and keeps the same list object, so the
                // caller's own list is reordered as well.
                GetOrderedList(revisionList);
                SupportedRevisions=revisionList;
                // After the reversed sort, index 0 holds the revision that
                // MajorMinorRevision.Compare ranks highest.
                LatestRevision = revisionList[0];
                selectedRevision_ = LatestRevision;
            }
            else
            {
                IsRevisionListAvailable = false;
                selectedRevision_ = null;
                string MsgError = string.Format("Failed to load revision list, revision list is empty");
                Logger.Error(MsgError);
            }
            
        }

        private void GetOrderedList(List<MajorMinorRevision> revisionlist)
        {
            revisionlist.Sort(delegate(MajorMinorRevision m1, MajorMinorRevision m2)
            {
                // Swapping the arguments inverts Compare's order. List.Sort is not stable, so
                // revisions that compare equal may end up in any relative order.
                return MajorMinorRevision.Compare(m2, m1);
            });
        }

        public MajorMinorRevision LatestRevision { get; private set; }

        public bool IsFirmwareRevisionAlawaysLatest
        {
            get
            { 
                // Each get reads the preference store and each set writes straight through to it.
                // Every other reader of this preference therefore sees the change at once.
                return CCWPreferencesDataAccess.LatestFirmwareRevision; 
            }
            set 
            {
                CCWPreferencesDataAccess.LatestFirmwareRevision = value; 
            }
        }

        public string GSRCatalogItemName { get; set; }
    }
}
