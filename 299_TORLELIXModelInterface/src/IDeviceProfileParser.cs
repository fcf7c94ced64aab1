/*
 * Supplies the data behind a device profile. Methods without arguments return data that is the
 * same for every revision, such as the catalog ID, descriptions, images, vendor and product codes
 * and plugin slots. The other methods take a firmware revision, so object keys, structures,
 * instance limits, SLE class names and features can differ from one revision to the next. The
 * getters line up with the members of IDeviceProfile and IDeviceMetaData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    public interface IDeviceProfileParser
    {
        List<MajorMinorRevision> GetSupportedFirmwares();

        string GetCatalogID();
        string GetDescription();
        string GetAdditionalDescription();
        Image[] GetDeviceImage();
        string GetKeywords();
        Version GetMinimumCcwVersion();


        ushort GetVenderID();
        ushort GetProductType();
        ushort GetProductCode();

        string GetUpgradeOperatorsRepository();

        List<PluginSlotInfo> GetSlots();

        /// <summary>
        /// These return all config object keys and the working subset, both for the given revision.
        /// </summary>
        List<string> GetAllConfigObjectKeys(MajorMinorRevision firmwareRev);
        List<string> GetWorkingConfigObjectKeys(MajorMinorRevision firmwareRev);

        List<CipObjInfoStruct> GetConfigStructs(MajorMinorRevision firmwareRev);

        string GetFunctionBlockDefinitionFileName(MajorMinorRevision firmwareRev);

        ushort GetSMFMaxInstanceCount(MajorMinorRevision firmwareRev);
        ushort GetLLAMaxInstanceCount(MajorMinorRevision firmwareRev);
        ushort GetLLBMaxInstanceCount(MajorMinorRevision firmwareRev);
        ushort GetSOFMaxInstanceCount(MajorMinorRevision firmwareRev);

        string GetSLEDataModelClass(MajorMinorRevision firmwareRev);

        string GetSLEViewModelClass(MajorMinorRevision firmwareRev);

        FeatureMatrix GetSupportedFeatures(MajorMinorRevision firmwareRev);
    }
}
