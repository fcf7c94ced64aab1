/*
 * Checks at build time that the device's assigned name does not match any project tree node name.
 * The comparison ignores case and removes asterisks from the node names first. A clash adds one
 * error under the "General" path. If the identity object, the bridge manager or the node names are
 * missing, the check is skipped and an empty list is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using IIOModule = SELDALOR.IOFramework.IIOModule;
using SELDALOR.Micro800.Globalization;


namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// <para>Provides basic build task for configuration data</para>
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class GeneralBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// Null or empty text adds nothing. Otherwise one Error entry is appended under the
        /// "General" path.
        /// </summary>
        private void GenerateBuildErrorFormat(string error, ref List<Micro800BuildError> results)
        {
            if (String.IsNullOrEmpty(error))
            {
                return;
            }
            FeaturePageBuildError fpberr = new FeaturePageBuildError();

            fpberr.Type = CCWBuildErrorType.Error;
            fpberr.Description = error;
            fpberr.ErrorPath = "General";  
            results.Add((Micro800BuildError)fpberr);
        }

        /// <summary>
        /// Executes the build check for the general settings configuration.
        /// </summary>
        public override List<Micro800BuildError> Execute()
        {
            IdentityObject identityObj = DeviceInfo.Instance.FindObject<IdentityObject>(SuperTDBConstants.GUID_Identify);
            ICCWBridgeManager bridgeManager = CCWSingleton.Instance.GetCCWBridgeManager();
            List<Micro800BuildError> results = new List<Micro800BuildError>();
            // The bridge manager is not used further. It only acts as a precondition for running
            // the check.
            if ((identityObj == null) || (bridgeManager == null))
            {
                return results;
            }

            // Get project tree's item name (device name)   
            List<string> projectNodeNameList = SolutionItemsUtil.GetProjectNodeNameList();
            if ((projectNodeNameList == null) || projectNodeNameList.Count <= 0)
                return results;

            // Asterisks are removed before the comparison, so a node listed as "Dev1*" still
            // matches an assigned name of "dev1".
            FormatProjectNodeNameList(projectNodeNameList);
            // The check reports at most one error, no matter how many nodes match.
            if (projectNodeNameList.Contains(identityObj.Assigned_Name, StringComparer.OrdinalIgnoreCase))
            {
                GenerateBuildErrorFormat(PresentationAndUIRes.DeviceNameAlreadyExistValidationError, ref results);
            }
            return results;
        }

        /// <summary>
        /// Format project node name list
        /// </summary>
        private void FormatProjectNodeNameList(List<string> projectNodeNameList)
        {
            for (int i = 0; i < projectNodeNameList.Count; i++)
            {
                projectNodeNameList[i] = projectNodeNameList[i].Replace("*", string.Empty);
            }
        }
    }
}
