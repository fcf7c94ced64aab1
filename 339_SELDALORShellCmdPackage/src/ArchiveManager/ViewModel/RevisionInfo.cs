/*
 * Holds one archive's stored info for the archive manager's list, plus the warning icon and
 * tooltip that are set while loading. Each setter skips the assignment when the value is
 * unchanged, but only Description raises PropertyChanged, so a binding sees later changes to that
 * property alone.
 */
using System;
using System.ComponentModel;

namespace SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel
{
    public class RevisionInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty by default; LoadProjectArchives sets it to "Warning" when the archive's major
        /// version is higher than the running one.
        /// </summary>
        string _warningIconStatus = string.Empty;
        private string _ccwVersion;

        public string CCWVersion
        {
            get { return this._ccwVersion; }
            set
            {	
                if( value != this._ccwVersion )
                {	
                    this._ccwVersion = value;	
                }
            }
        }
        private string _revFileName;

        public string RevFileName
        {
            get { return this._revFileName; }
            set
            {	
                if( value != this._revFileName )
                {	
                    this._revFileName = value;	
                }
            }
        }
        private DateTime _timestamp;

        public DateTime Timestamp
        {
            get { return this._timestamp; }
            set
            {	
                if( value != this._timestamp )
                {	
                    this._timestamp = value;	
                }
            }
        }
        private string _description;

        public string Description
        {
            get { return this._description; }
            set
            {
                // Raises PropertyChanged only on an actual change; assigning the same string does
                // nothing.
                if (value != this._description)
                {
                    this._description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        private string _projectName;

        public string ProjectName
        {
            get { return this._projectName; }
            set
            {
                if (value != this._projectName)
                {
                    this._projectName = value;
                }
            }
        }

        public string WarningIconStatus
        {
            get { return this._warningIconStatus; }
            set
            {
                if (value != this._warningIconStatus)
                {
                    this._warningIconStatus = value;
                }
            }
        }
        /// <summary>
        /// Null unless LoadProjectArchives fills it with the formatted higher-version message.
        /// </summary>
        private string _warningToolTip;

        public string WarningToolTip
        {
            get { return this._warningToolTip; }
            set
            {
                if (value != this._warningToolTip)
                {
                    this._warningToolTip = value;
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
