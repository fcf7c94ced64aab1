using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using RAInfoModelBase = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using RAMicro800DeviceDetailsDataModel = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using RAMicro800DeviceDetailsMetadata = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Helper class
    /// </summary>
    internal static class ControllerChangeHelper
    {
        #region Internal Methods

        /// <summary>
        /// Update data model
        /// </summary>
        /// <param name="cipObject"></param>
        internal static void UpdateConfigObject(RAInfoModelBase.ICIPConfigObject cipObject)
        {
            // Writes the object into the device data model singleton, so it replaces the matching
            // working configuration object.
            RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance.SetObject(cipObject);
        }

        /// <summary>
        /// Get working configuration list from the data model
        /// </summary>
        /// <returns></returns>
        internal static List<RAInfoModelBase.ICIPConfigObject> GetWorkingConfiguration()
        {
            // The cast is only there to reach WorkingConfiguration, so Instance must be a
            // DeviceInfo or this line throws a null reference.
            return (RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance as RAMicro800DeviceDetailsDataModel.DeviceInfo).WorkingConfiguration;
        }

        /// <summary>
        /// Notify configuration changed event
        /// </summary>
        internal static void NotifyConfigurationChanged()
        {
            (RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance as RAMicro800DeviceDetailsDataModel.DeviceInfo).NotifyConfigurationChanged();
        }

        /// <summary>
        /// Notify configuraiton changing event
        /// </summary>
        internal static void NotifyConfigurationChanging()
        {
            (RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance as RAMicro800DeviceDetailsDataModel.DeviceInfo).NotifyConfigurationChanging();
        }

        /// <summary>
        /// Get the corresponding CIP object according to object guid
        /// </summary>
        internal static RAInfoModelBase.ICIPConfigObject GetWorkingConfigObject(Guid guid)
        {
            // The lookup is by GUID alone, so if several instances share the GUID, which one comes
            // back is up to FindObject.
            RAInfoModelBase.ICIPConfigObject configObject = RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance.FindObject<RAInfoModelBase.ICIPConfigObject>(guid);
            return configObject;
        }

        /// <summary>
        /// Get the corresponding CIP object according to object guid and instance
        /// </summary>
        internal static RAInfoModelBase.ICIPConfigObject GetWorkingConfigObject(Guid guid, UInt16 instance)
        {
            RAInfoModelBase.ICIPConfigObject configObject = RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance.FindObject(guid, instance);
            return configObject;
        }

        /// <summary>
        /// Get controller input type according to diviceInfoMetadata.xml
        /// </summary>
        internal static RAInfoModelBase.ControllerInputType GetControllerInputType()
        {
            // Reads from the current controller in the data model, so after a morph it reflects
            // the new controller.
            return RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance.Controller.InputType;
        }

        /// <summary>
        /// Get all the variables in zalvelia project
        /// </summary>
        internal static List<InfoModelBase.VariableInfo> GetZalveLiaGlobalVariable()
        {
            // ToList takes a snapshot, so later changes to the project do not alter the list
            // already returned.
            return SELDALOR.CCWShellUtilities.Micro800Utility.GetGlobalVariableInfo().ToList<InfoModelBase.VariableInfo>();
        }

        /// <summary>
        /// Update Global variables in zalvelia
        /// </summary>
        /// <param name="srcVariables"></param>
        /// <param name="removelcdsupport">Set this flag if LCD support should be disabled while creating zalvelia monitor</param>
        internal static void UpdateZalveLiaGlobalVariable(List<InfoModelBase.VariableInfo> srcVariables, bool removelcdsupport, bool initializeCommunicationAccess)
        {
            // Pushes the saved variables back into the project, passing along the LCD-removal and
            // communication-access flags unchanged.
            SELDALOR.CCWShellUtilities.Micro800Utility.UpdateGlobalVariables(srcVariables, removelcdsupport, initializeCommunicationAccess);
        }

        /// <summary>
        /// Get catalog name of the controller from datamodel
        /// </summary>
        internal static string GetControllerCatalogID()
        {
            return RAMicro800DeviceDetailsDataModel.DeviceInfo.Instance.Controller.CatalogID;
        }

        /// <summary>
        /// Initialize variable reference count which indicates how many places where variables are used
        /// </summary>
        internal static void InitializeVariableReferenceCount()
        {
            // The order matters: local marks are cleared first, then counts are rebuilt, then
            // restriction state is updated from the fresh counts.
            SELDALOR.RunModeDownload.RmdFacade.UnmarkLocalVariableInCurrentProject();
            SELDALOR.RunModeDownload.RmdFacade.InitializeVariableReferenceCount();
            SELDALOR.RunModeDownload.RmdFacade.UpdateVariableRmdRestrictState(true, false);
        }
        #endregion
    }
}
