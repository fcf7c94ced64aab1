/*
 * Identifies one configuration by its project and config names, and holds that configuration's
 * resource list and an optional communication thread. Identity ignores case everywhere: CompareTo,
 * Equals and GetHashCode all use ordinal ignore-case comparison on the two names. So the three
 * agree, and instances behave consistently as keys in hashed or sorted collections. AddResource
 * keeps the list free of duplicates and passes each newly added resource to the comm thread when
 * one is attached.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    internal class ConfigurationDescriptor : IComparable
    {
        #region Fields

        private string _projectName = "";
        private string _configName = "";
        private string _networkName = "";
        private string _networkInstanceName = "";
        private string _targetName = "";
        private int _targetCodeType = 0;
        /// <summary>
        /// The constructor creates this list empty. The setter can replace it, and AddResource then
        /// works on whatever list is current.
        /// </summary>
        private List<ResourceDescriptor> _resourceList;
        /// <summary>
        /// Null until assigned; resources added while it is null are stored in the list but are not
        /// forwarded to any thread by AddResource.
        /// </summary>
        private IIsaOpcThread _commThread = null;

        #endregion

        #region Public Properties

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        public string ConfigName
        {
            get { return _configName; }
            set { _configName = value; }
        }

        public string NetworkName
        {
            get { return _networkName; }
            set { _networkName = value; }
        }

        public string NetworkInstanceName
        {
            get { return _networkInstanceName; }
            set { _networkInstanceName = value; }
        }

        public string TargetName 
        {
            get { return _targetName; }
            set { _targetName = value; }
        }

        public Int32 TargetCodeType
        {
            get { return _targetCodeType; }
            set { _targetCodeType = value; }
        }

        public List<ResourceDescriptor> ResourceList
        {
            get { return _resourceList; }
            set { _resourceList = value; }
        }

        public IIsaOpcThread CommThread
        {
            get { return _commThread; }
            set { _commThread = value; }
        }
        #endregion

        #region Construction



		public ConfigurationDescriptor(string theProjectName, string theConfigName)
        {            
            _projectName = theProjectName;
            _configName = theConfigName;
            _resourceList = new List<ResourceDescriptor>();            
        }

        #endregion

        #region Public Methods

        public void AddResource(ResourceDescriptor theResource)
        {
            // The duplicate check uses the element type's Equals through List.Contains; a
            // duplicate is ignored and is not sent to the thread either.
            if (!_resourceList.Contains(theResource))
            {
                _resourceList.Add(theResource);         

                if (_commThread != null)                
                    _commThread.AddResource(theResource);                
            }
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            ConfigurationDescriptor toCompare = null;
            // A null argument also fails the is test, so null throws ArgumentException instead of
            // sorting first.
            if (obj is ConfigurationDescriptor)
                toCompare = (ConfigurationDescriptor)obj;
            else
                throw new ArgumentException("Object to compare is not a ConfigurationDescriptor.");

            if (toCompare == null) return 1;
            int ret1 = string.Compare(ProjectName, toCompare.ProjectName, StringComparison.OrdinalIgnoreCase);
            int ret2 = string.Compare(ConfigName, toCompare.ConfigName, StringComparison.OrdinalIgnoreCase);
            
            // The project name decides first and the config name breaks ties, and both results are
            // normalized to -1, 0 or 1. For example, "Plant.A" against "plant.b" has equal
            // projects ignoring case, and "A" sorts before "b", giving -1.
            if (ret1 != 0) return ret1 < 0 ? -1 : 1;
            if (ret2 < 0) return -1;
            if (ret2 > 0) return 1;
            return 0;
        }

        #endregion

        #region Overridden Methods

        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            if (!(o is ConfigurationDescriptor))
                return false;
            // A cheap early rejection: GetHashCode is built from the same names compared the same
            // way, so differing hashes always mean differing names.
            if (GetHashCode() != o.GetHashCode())
                return false;
            if (object.ReferenceEquals(o, this))
                return true;

            ConfigurationDescriptor confDesc = (ConfigurationDescriptor)o;
            bool projEq = this.ProjectName.Equals(confDesc.ProjectName, StringComparison.OrdinalIgnoreCase);
            bool configEq = this.ConfigName.Equals(confDesc.ConfigName, StringComparison.OrdinalIgnoreCase);

            if (projEq)
                return configEq;

            return false;
        }

        public override int GetHashCode()
        {
            // Adds the two case-insensitive hashes, so swapping the project and config names gives
            // the same hash, and Equals then tells such pairs apart.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this._projectName) + StringComparer.OrdinalIgnoreCase.GetHashCode(this._configName);
        }

        public override string ToString()
        {
            // Gives a dotted form; for example, project "P1" with config "C2" gives "P1.C2".
            return _projectName + "." + _configName;
        }

        #endregion
    }
}
