/*
 * Serializable holder for one global connection row: a source tag, a destination tag, a system tag
 * and an access type. All four are plain text and read as null until set.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class GlobalConnReportData
    {
        #region "Local Variables"
        private string _sourceTag;
        private string _sysTag;
        private string _destTag;
        private string _accType;
        #endregion

        #region Properties

        public string SourceTag
        {
            get { return _sourceTag; }
            set { _sourceTag = value; }
        }

        public string DestTag
        {
            get { return _destTag; }
            set { _destTag = value; }
        }

        /// <summary>
        /// SystemTag is backed by _sysTag. The names differ, so renaming the property leaves the
        /// field as it was.
        /// </summary>
        public string SystemTag
        {
            get { return _sysTag; }
            set { _sysTag = value; }
        }

        public string AccessType
        {
            get { return _accType; }
            set { _accType = value; }
        }
        #endregion
    }
}
