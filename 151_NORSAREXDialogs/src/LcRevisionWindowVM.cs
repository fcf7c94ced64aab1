/*
 * View model for the revision selection dialog. The constructor sorts the given list in place so
 * that its first entry is taken as the latest revision and preselected. A null or empty list marks
 * revisions as unavailable and logs an error.
 */
using System.Collections.Generic;
using SELDALOR.ShellInterop;
using NORSAREX.Base;
using NORSAREX.Logger;

namespace NORSAREX.Dialogs
{
    public sealed class LcRevisionWindowVM
    {
        /// <summary>
        /// Starts as an empty list, which stays when the constructor receives no revisions.
        /// </summary>
        private List<MajorMinorRevision> supprotedRevisions_ = new List<MajorMinorRevision>();

        private bool isRevisionListAvailable_ = true;

        public LcRevisionWindowVM(string lcCatalogItemName, List<MajorMinorRevision> revisionList)
        {
            LcCatalogItemName = lcCatalogItemName;

            if (revisionList != null && revisionList.Count > 0)
            {
                // Sorts the caller's own list in place, so the caller sees the new order too, and
                // that same list becomes SupportedRevisions.
                GetOrderedList(revisionList);
                SupportedRevisions = revisionList;
                LatestRevision = revisionList[0];
                SelectedRevision = LatestRevision;
            }
            else
            {
                // In this branch LatestRevision and SelectedRevision are both left null.
                IsRevisionListAvailable = false;
                SelectedRevision = null;
                var msg = string.Format("Failed to load revision list, revision list is empty");
                LcLogger.Error(ToString(), msg);
            }
        }

        public string LcCatalogItemName { get; set; }

        public MajorMinorRevision LatestRevision { get; private set; }

        public MajorMinorRevision SelectedRevision { get; set; }
        
        public List<MajorMinorRevision> SupportedRevisions
        {
            get { return supprotedRevisions_; }
            set { supprotedRevisions_ = value; }
        }

        public bool IsRevisionListAvailable
        {
            get { return isRevisionListAvailable_; }
            set { isRevisionListAvailable_ = value; }
        }

        /// <summary>
        /// Reads and writes a preference on CCWPreferencesDataAccess rather than a field of this
        /// instance.
        /// </summary>
        public bool IsFirmwareRevisionAlawaysLatest
        {
            get { return CCWPreferencesDataAccess.LatestFirmwareRevision; }
            set { CCWPreferencesDataAccess.LatestFirmwareRevision = value; }
        }
  
        private static void GetOrderedList(List<MajorMinorRevision> revisionlist)
        {
            // Passing m2 before m1 reverses the order Compare defines, so if Compare ranks 2.0
            // above 1.2, 2.0 ends up at index 0.
            revisionlist.Sort((m1, m2) => MajorMinorRevision.Compare(m2, m1));
        }
       
    }
}
