/*
 * Supplies a controller's live state to ControllerConfiguration: the working CIP object list, TDB
 * info for the current unique key, and the Modbus server resource name. Each call reads the data
 * model at that moment.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Encapsulate all the methods related to get CIP object from DataModel
    /// </summary>
    public class ConfigurationProvider : IConfigurationProvider
    {
        #region Public Methods

        public List<InfoModelBase.ICIPConfigObject> GetConfiselmeBex()
        {
            return ControllerChangeHelper.GetWorkingConfiguration();
        }

        public ControllerTDBInfo GetControllerTDBInfo()
        {
            // Uses whatever unique key the TDB provider holds when called, so the result follows
            // the currently selected controller.
            return new ControllerTDBInfo(Micro800DeviceDetailsMetadata.TDBInfoProvider.Instance.UniqueKey);
        }

        public string GetResourceName()
        {
            // The `as` cast gives null both when no object has that GUID and when the object is
            // not an MB_Server.
            Micro800DeviceDetailsDataModel.MB_Server configObj = ControllerChangeHelper.GetWorkingConfigObject(Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_MODBUSMAP) as Micro800DeviceDetailsDataModel.MB_Server;
            if (configObj != null)
            {
                return configObj.Resource.Name;
            }
            else
            {
                // Callers get an empty string rather than null when there is no Modbus server.
                return string.Empty;
            }
        }

        #endregion
    }
}
