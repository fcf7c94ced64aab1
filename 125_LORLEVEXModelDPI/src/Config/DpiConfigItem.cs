/*
 * One config instance of a DPI device, exposing its ConfigLoad block value. The constructor copies
 * the descriptor and name from live item data and gives the value a path id of pathidPrefix plus
 * "ConfigLoad". TryGetChangingData matches only the bare "ConfigLoad" id, not the prefixed one.
 */
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.Config
{
    internal class DpiConfigItem : IDpiConfigItem
    {
        private const string s_ConfigLoadPathId = "ConfigLoad";

        private readonly DpiConfigLoadValue m_configLoad;

        public ushort Instance { get; private set; }
        public DpiConfigInstanceDescriptor Descriptor { get; private set; }
        public string Name { get; private set; }
        public IDpiConfigClass Manager { get; private set; }
        
        public IDpiConfigLoadValue ConfigLoad
        {
            [DebuggerStepThrough]
            get { return m_configLoad; }
        }

        public DpiConfigItem(IDpiConfigClass owner, ushort instance, ConfigLiveItemData itemData, string pathidPrefix)
        {
            Manager = owner;
            Instance = instance;
            Descriptor = itemData.Descriptor;
            Name = itemData.Name;
            m_configLoad = new DpiConfigLoadValue(this, pathidPrefix + s_ConfigLoadPathId);
        }
        
        /// <summary>
        /// WriteSource must be set first, because ReadSource is read back from it. The writer
        /// object therefore also has to implement IReadable.
        /// </summary>
        internal void UpdateReadSource(IConfigReadSourceFactory readSourceFactory)
        {
            m_configLoad.WriteSource = readSourceFactory.GetConfigBlockReaderWriter(ConfigLoad);
            m_configLoad.ReadSource = (IReadable)ConfigLoad.WriteSource;
        }
        
        public bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            if(pathId == s_ConfigLoadPathId)
            {
                changingData = ConfigLoad;
                return true;
            }
            // Any other path id yields null and false.
            changingData = null;
            return false;
        }
    }
}
