/*
 * Lets a view pick a module revision or a configuration arrangement for one port of a DPI node and
 * write it back. Two lists fetched from the node's port management, revision arrangements and
 * configuration arrangements, are cached and read by the option and index methods. Writes go
 * through WriteExchangeModuleDataToNode, which validates, may ask the user to confirm side
 * effects, stores the validated data and then re-fetches both lists.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    public class DpiExchangeModuleHelper
    {
        #region private variables
        private const long CancelResponse = 36028797018963968L;
        private IDpiNode m_dpiNode;
        private List<VersionPortData> m_revisionArrangements;
        private List<ConfigPortData> m_configArrangements;
        private byte m_portNumber;
        #endregion
        public DpiExchangeModuleHelper(IDpiNode dpiNode, byte portNumber)
        {
            m_dpiNode = dpiNode;
            m_portNumber = portNumber;
            UpdateExchangeData();
        }

        public IEnumerable<int> GetMajorRevisionOptions()
        {
            // Example: cached versions 1.0, 1.2 and 2.0 give the majors 1, 2.
            return m_revisionArrangements.Select(a => a.Version.Major).Distinct().OrderBy(x => x);
        }
        public IEnumerable<int> GetMinorRevisionOptions(int selectedMajorRevision)
        {
            return GetVersions().Where(x => x.Major == selectedMajorRevision)
                .Select(x => x.Minor).Distinct().OrderBy(x => x);
        }
        public List<Version> GetRevisionOptions()
        {
            return m_revisionArrangements.Select(x => x.Version).ToList();
        }
        public int GetSelectedConfigModuleIndex()
        {
            FullPortArrangement selectedArrangement = m_dpiNode.PortManagement.Data.Value.GetWithoutOldData();

            // Both the node's current arrangement and each cached configuration arrangement are
            // compared with old data stripped, so the index points into m_configArrangements, the
            // list GetConfigModuleByIndex reads.
            return m_configArrangements.IndexOf(a => a.Arrangement.GetWithoutOldData().Equals(selectedArrangement));
        }
        public List<string> GetConfigModulesOptions()
        {

            // Queries the node again instead of reading m_configArrangements, so the texts come
            // from a fresh list while indexes refer to the cached one.
            using (TaskToken task = new TaskToken())
                return m_dpiNode.PortManagement.GetPortConfigForVersion(task, m_portNumber).
                    Select(a => a.ConfigurationText).ToList();
        }
        public FullPortArrangement GetConfigModuleByIndex(int index)
        {
            return m_configArrangements[index].Arrangement;
        }
        public bool MajorWriteValues(int selectedMajor)
        {
            // Picks the highest minor of the chosen major: with versions 2.1, 2.3 and 3.0, major 2
            // writes 2.3. Max throws when no cached version has that major, and First throws when
            // nothing matches.
            Version selectedRevision = new Version(selectedMajor, GetMaxMinorOfMajor(selectedMajor));

            FullPortArrangement setArrangement = m_revisionArrangements.First(a => a.Version == selectedRevision).Arrangement;

            return WriteExchangeModuleDataToNode(setArrangement);
        }
        public bool MinorWriteValues(int selectedMinor)
        {
            // Keeps the major of the port's current default module, or of Math2.Version0 when the
            // port is missing, and replaces only the minor.
            Version selectedRevision = new Version(GetSelectedVersion().Major, selectedMinor);

            FullPortArrangement setArrangement = m_revisionArrangements.First(a => a.Version == selectedRevision).Arrangement;

            return WriteExchangeModuleDataToNode(setArrangement);
        }

        public bool WriteExchangeModuleDataToNode(FullPortArrangement arrangement)
        {
            ValidateResponse<FullPortArrangement> validateResponse = m_dpiNode.PortManagement.Validate(arrangement);
            if (!validateResponse.Result.IsSuccess())
            {
                ErrorMessage message = new ErrorMessage(validateResponse.Result, MessageInputButtonData.GetOk());

                m_dpiNode.UserConfirmation.RequestInput(message);
                return false;
            }
            else
            {
                if (validateResponse.SideEffects.Count > 0)
                {
                    ImageStringMessage message = new ImageStringMessage(validateResponse.MainChangeDescription, validateResponse.GetConfirmationMessage(),
                        MessageInputButtonData.GetOkCancel());
                    if ((m_dpiNode.UserConfirmation.RequestInput(message)))
                    {
                        // Only a prompt that returns true with a response equal to CancelResponse
                        // stops the write; if RequestInput returns false the write goes ahead.
                        if ((long)message.Response == CancelResponse)
                        {
                            return false;
                        }
                    }
                }
                using (var resetModified = new UpdatedDataSet(m_dpiNode))
                {
                    // Stores validateResponse.Data, which may differ from the passed arrangement,
                    // stamped with the current UTC time inside the UpdatedDataSet scope.
                    m_dpiNode.PortManagement.SetData(validateResponse.Data, System.DateTime.UtcNow, resetModified);
                }
                // Re-fetches both caches so later option and index queries reflect the written
                // data.
                UpdateExchangeData();
                return true;
            }
        }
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
            if (m_dpiNode.GetPort(m_portNumber).IsNull())
            {
                return Math2.Version0;
            }
            else
            {
                return m_dpiNode.Ports[m_portNumber].DefaultModule.ModuleId.Version;
            }
        }

        public void UpdateExchangeData()
        {
            using (TaskToken task = new TaskToken())
            {
                m_revisionArrangements = m_dpiNode.PortManagement.GetPortVersions(task, m_portNumber);
                m_configArrangements = m_dpiNode.PortManagement.GetPortConfigForVersion(task, m_portNumber);
            }
        }

        internal void UpdatePortNumber(byte portNumber)
        {
            // Changes only the port used by later calls; the caches keep the old port's lists
            // until UpdateExchangeData runs.
            m_portNumber = portNumber;
        }
    }
}
