/*
 * Serializable holder for an application's name, platform and version, all kept as plain text.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class ApplicationReportData
    {
        #region "Local Variables"
        /// <summary>
        /// These fields have no initializer, so they read as null until set, unlike the
        /// empty-string defaults in several sibling report classes.
        /// </summary>
        private string _name;
        private string _platName;
        private string _version;
        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Platform
        {
            get { return _platName; }
            set { _platName = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        #endregion
    }
}
