/*
 * Represents one global connection row: an id, source and destination tag names, a system tag and
 * an access type. The source and destination setters send the new name with the id to the tag
 * manager found through Package.GetGlobalService and keep it only when the manager accepts it; the
 * other values are fixed at construction. PropertyChanged is raised after every set, accepted or
 * not.
 */
using System;
using JALROTIX.PVcBridgePackage.Interfaces;
using System.ComponentModel;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public class VMGlobalConn : INotifyPropertyChanged
    {
        private string _sourceTag;
        private string _sysTag;
        private string _destTag;
        private string _accType;
        private int _id;

        /// <summary>
        /// The id is the key the setters pass to the tag manager; SetConnId changes which
        /// connection later writes address.
        /// </summary>
        public int GetConnId()
        {
            return _id;
        }

        public void SetConnId(int id)
        {
            _id = id;
        }

        public string SourceTag
        {
            set
            {
                // Setting the current value skips the manager call but still raises the change
                // notification below.
                if (_sourceTag != value)
                {
                    IPVcTagManager tmgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
                    if (tmgr != null && tmgr.SetGlobalConnReadTagName(_id, value))
                    {
                        _sourceTag = value;
                    }
                }
                // Raised even when the manager refused or was missing, so a bound view rereads the
                // property and shows the name that was kept.
                NotifyPropertyChanged("SourceTag");
            }
            get { return _sourceTag; }
        }

        public string DestTag
        {
            set
            {
                if (_destTag != value)
                {
                    IPVcTagManager tmgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
                    if (tmgr != null && tmgr.SetGlobalConnWriteTagName(_id, value))
                    {
                        _destTag = value;
                    }
                }
                NotifyPropertyChanged("DestTag");
            }
            get { return _destTag; }
        }

        public string SystemTag
        {
            get { return _sysTag; }
        }

        public string AccessType
        {
            get { return _accType; }
        }

        /// <summary>
        /// Fields are assigned directly, so building a row from existing data writes nothing back
        /// to the tag manager.
        /// </summary>
        public VMGlobalConn(int id, string sourceTag, string targetTag, string sysTag, string accType)
        {
            _id = id;
            _sourceTag = sourceTag;
            _destTag = targetTag;
            _accType = accType;
            _sysTag = sysTag;
        }

        #region IPropertyContainer Members

        /// <summary>
        /// The event fired when a property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Call this when a property is changed
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
