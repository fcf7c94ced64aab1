/*
 * Holds a drive project's catalog entries and counts how many drives with each catalog id have
 * been added. The factory uses those counts to number each new device file. Construction adds each
 * given drive in order, and a single drive is passed as a one-item sequence. Save does nothing.
 */
using System.Collections.Generic;
using SELDALOR.AutomationInterface.Drive.Types;
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Drive.Utilities;
using SELDALOR.AutomationInterface.Types;
using System;

namespace SELDALOR.AutomationInterface.Drive
{
    class CcwDriveProject : CcwProjectBase, ICcwDriveProject
    {
        internal CcwDriveProject(ICcwSolution solution, Guid projGuid, IDriveData catalogData) : this(solution, projGuid, catalogData.Yield())
        {
            
        }

        readonly IList<IDriveData> _driveDeviceList = new List<IDriveData>();
        /// <summary>
        /// Maps a catalog id to how many drives with that id were added. The factory reads it to
        /// suffix file names, so a second add of an id gives id_2.
        /// </summary>
        readonly IDictionary<string, int> _driveNamingDictionary = new Dictionary<string, int>();

        internal CcwDriveProject(ICcwSolution solution, Guid projGuid, IEnumerable<IDriveData> driveDataList) : base(solution, projGuid)
        {
            foreach (var driveData in driveDataList)
            {
                AddDriveToProject(driveData);
            }
        }

        public override sealed string ProjectName { get; set; }

        public override sealed string ProjectFolderName { get; set; }

        public override sealed string ProjectFileName { get; set; }

        public IEnumerable<IDriveData> CatalogList
        {
            get { return _driveDeviceList; }
        }

        internal IDictionary<string, int> DriveNamingDictionary
        {
            get { return _driveNamingDictionary; }
        }

        internal void AddDriveToProject(IDriveData driveData)
        {
            _driveDeviceList.Add(driveData);
            int instanceCount;
            // A missing id leaves instanceCount at 0, so the first add of an id stores 1.
            DriveNamingDictionary.TryGetValue(driveData.CatalogId, out instanceCount);
            var val = instanceCount + 1;
            // Remove then Add replaces the count, because Add alone would throw on an existing
            // key.
            DriveNamingDictionary.Remove(driveData.CatalogId);
            DriveNamingDictionary.Add(driveData.CatalogId, val);
        }

        public override void Save()
        {
        }
        
        
    }
}
