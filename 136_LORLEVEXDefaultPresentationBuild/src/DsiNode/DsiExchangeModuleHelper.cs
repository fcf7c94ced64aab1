using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode
{
    /// <summary>
    /// Reads the version and configuration arrangements available for one port and writes a chosen
    /// arrangement back to the node after validation and user confirmation. Port data is cached
    /// until UpdateExchangeData is called.
    /// </summary>
    public class DsiExchangeModuleHelper
    {
        private IDsiNode m_dsiNode;
        private List<VersionPortData> m_revisionArrangements;
        private List<ConfigPortData> m_configArrangements;
        private byte m_portNumber;

        public DsiExchangeModuleHelper(IDsiNode dsiNode, byte portNumber)
        {
            m_dsiNode = dsiNode;
            m_portNumber = portNumber;
            UpdateExchangeData();
        }

        /// <summary>
        /// Gets the new routing and active comm module version options.
        /// </summary>
        /// <returns>A list of available versions.</returns>
        public IEnumerable<int> GetMajorRevisionOptions()
        {
            // The majors are distinct and sorted ascending. For example, versions 2.0, 1.3 and 2.5
            // give 1 and 2.
            return m_revisionArrangements.Select(a => a.Version.Major).Distinct().OrderBy((int x) => x);
        }

        /// <summary>
        /// Get the new routing and active comm module MINOR version options.
        /// </summary>
        /// <param name="selectedMajorRevision">The original version.</param>
        /// <returns>A list of available versions.</returns>
        public IEnumerable<int> GetMinorRevisionOptions(int selectedMajorRevision)
        {
            return GetVersions()
                    .Where(x => x.Major == selectedMajorRevision)
                    .Select(x => x.Minor)
                    .Distinct()
                    .OrderBy(x => x);
        }

        /// <summary>
        /// Gets the new routing and active comm module version options.
        /// </summary>
        /// <returns>A list of available versions.</returns>
        public List<Version> GetRevisionOptions()
        {
            // Unlike the other option methods, this reads live from the port management rather
            // than from the cache, and blocks on the task.
            return ((IStdDrivePortManagement)m_dsiNode.PortManagement)
                   .GetPortVersions(m_portNumber).Result
                   .Select(x => x.Version)
                   .ToList();
        }

        /// <summary>
        /// Get the index value of actual combination of selected configurations;
        /// </summary>
        /// <returns>The index value corresponding to the actual configuration setting. <c>-1</c> if no configuration match is found.</returns>
        public int GetSelectedConfigModuleIndex()
        {
            var fullSettings = m_dsiNode.PortManagement.Data.Value.GetWithoutOldData();
            // Returns -1 when no cached configuration equals the current arrangement, with
            // old-data entries ignored on both sides.
            return m_configArrangements.IndexOf(a => a.Arrangement.GetWithoutOldData().Equals(fullSettings));
        }

        /// <summary>
        /// Get config entries' index.
        /// </summary>
        /// <returns>An int list with all possible configuration combinations index for each selected config entry.</returns>
        public List<string> GetConfigModulesOptions()
        {
            return ((IStdDrivePortManagement)m_dsiNode.PortManagement).GetPortConfigForVersion(m_portNumber).Result.Select(a => a.ConfigurationText).ToList();
        }

        public FullPortArrangement GetConfigModuleByIndex(int index)
        {
            return m_configArrangements[index].Arrangement;
        }

        /// <summary>
        /// Selects a new major version for the device and set write to node.
        /// </summary>
        /// <param name="selectedMajor">The new major version.</param>
        public bool MajorWriteValues(int selectedMajor)
        {
            // Choosing a major always selects its highest minor. Max throws if no cached version
            // has that major, and First throws if no arrangement matches.
            var newVersion = new Version(selectedMajor, GetMaxMinorOfMajor(selectedMajor));

            var multipleModuleArrangement = m_revisionArrangements.First(a => a.Version == newVersion).Arrangement;

            return WriteExchangeModuleDataToNode(multipleModuleArrangement);
        }

        /// <summary>
        /// Selects the new minor version for the device and set write to node.
        /// </summary>
        /// <param name="selectedMinor">The new minor version.</param>
        public bool MinorWriteValues(int selectedMinor)
        {
            // Keeps the node's current major. First throws if the major.minor pair is not among
            // the cached arrangements.
            var newVersion = new Version(GetSelectedVersion().Major, selectedMinor);

            var multipleModuleArrangement = m_revisionArrangements.First(a => a.Version == newVersion).Arrangement;

            return WriteExchangeModuleDataToNode(multipleModuleArrangement);
        }

        public bool WriteExchangeModuleDataToNode(FullPortArrangement arrangement)
        {
            var validateResult = m_dsiNode.PortManagement.Validate(arrangement);

            // A validation failure is shown as an OK-only error, and nothing is written.
            if (!validateResult.Result.IsSuccess())
            {
                ((INode)m_dsiNode).UserConfirmation.RequestInput(new ErrorMessage(validateResult.Result, MessageInputButtonData.GetOk()));
                return false;
            }

            if (validateResult.SideEffects.Count > 0)
            {
                var imageStringMessage = new ImageStringMessage(validateResult.MainChangeDescription, validateResult.GetConfirmationMessage(), MessageInputButtonData.GetOkCancel());

                // The write is skipped only when the prompt was answered and the answer was
                // Cancel; any other outcome goes on to write.
                if (((INode)m_dsiNode).UserConfirmation.RequestInput(imageStringMessage) && imageStringMessage.Response == MessageInputButtons.Cancel)
                {
                    return false;
                }
            }

            // The data set is disposed right after SetData, so the update is committed within this
            // block, before the cache is reloaded.
            using (var newValueSet = new UpdatedDataSet(m_dsiNode))
            {
                m_dsiNode.PortManagement.SetData(arrangement, DateTime.UtcNow, newValueSet);
            }

            // Reloads the cache so that later option queries reflect the arrangement just written.
            UpdateExchangeData();

            return true;
        }
        #region Private methods

        private IEnumerable<Version> GetVersions()
        {
            return m_revisionArrangements.Select(a => a.Version);
        }

        private int GetMaxMinorOfMajor(int selectedMajor)
        {
            return GetVersions().Where(x => x.Major == selectedMajor).Max(x => x.Minor);
        }

        private Version GetSelectedVersion()
        {
            return m_dsiNode.Ports[m_portNumber].ModuleId.Version;
        }
        #endregion

        public void UpdateExchangeData()
        {
            // Both lists are loaded for m_portNumber, so UpdatePortNumber must be called first
            // when the port moves.
            m_revisionArrangements = ((IStdDrivePortManagement)m_dsiNode.PortManagement).GetPortVersions(m_portNumber).Result;
            m_configArrangements = ((IStdDrivePortManagement)m_dsiNode.PortManagement).GetPortConfigForVersion(m_portNumber).Result;
        }

        internal void UpdatePortNumber(byte portNumber)
        {
            m_portNumber = portNumber;
        }
    }
}
