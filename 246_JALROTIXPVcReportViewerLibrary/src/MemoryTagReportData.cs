/*
 * Serializable holder for one memory tag's report row: its name, type, description, whether it is
 * retentive, and its initial value.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class MemoryTagReportData
    {
        #region "Local Variables"
        private string _dtype;
        private string _name;
        private string _desc;
        /// <summary>
        /// Retentive is backed by _retainValue and defaults to false. InitialValue stays text
        /// whatever the tag's Type, and no conversion happens here.
        /// </summary>
        private bool _retainValue;
        private string _initValue;
        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Type
        {
            get { return _dtype; }
            set { _dtype = value; }
        }

        public bool Retentive
        {
            get { return _retainValue; }
            set { _retainValue = value; }
        }

        public string InitialValue
        {
            get { return _initValue; }
            set { _initValue = value; }
        }

        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }
        #endregion
    }
}
