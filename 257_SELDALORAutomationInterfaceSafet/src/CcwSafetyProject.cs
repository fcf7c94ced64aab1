/*
 * Represents the safety project of a CCW solution by wrapping the catalog entry it was opened or
 * created from. Its version comes from that entry.
 */
using System;
using SELDALOR.AutomationInterface.Safety.Types;
using SELDALOR.AutomationInterface.Safety.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Safety
{
    /// <summary>
    /// Implements the CcwProjectBase abstract class having project information
    /// </summary>
    internal class CcwSafetyProject : CcwProjectBase, ICcwSafetyProject
    {
        private readonly ISafetyData _safetyData;

        internal CcwSafetyProject(ICcwSolution solution, ISafetyData data, Guid projGuid)
            : base(solution, projGuid)
        {
            _safetyData = data;
        }

        /// <summary>
        /// Save and solution close do nothing here; the project's files are written by the factory
        /// when it creates the project.
        /// </summary>
        public override void Save() { }

        protected override void OnSolutionClose() { }

        /// <summary>
        ///  Gets the CCW version of safety project.
        /// </summary>
        public int ProjectVersion
        {
            // Reads the entry on every call, so it reflects the version that was matched or chosen
            // for the project.
            get { return _safetyData.CcwVersion; }
        }

        public ISafetyData SafetyData
        {
            get { return _safetyData; }
        }

        /// <summary>
        /// These names are assigned by the factory after construction.
        /// </summary>
        public sealed override string ProjectName { get; set; }

        public sealed override string ProjectFolderName { get; set; }

        public sealed override string ProjectFileName { get; set; }
    }    
}
