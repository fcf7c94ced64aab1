/*
 * Maps each known UP module physical ID to the kind of detail page it gets, either UPDetails or
 * UPIODetails. The static constructor fills the table once, and the runtime runs it before the
 * field is first read, so callers need no setup step.
 */
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public static class UPTDBPageCreatorMetadata
    {
        /// <summary>
        /// The field is public and can be changed. An ID that is not added below has no entry in
        /// the table.
        /// </summary>
        public static Dictionary<UPModulePhysicalIds, UPModulePageType> UPTDBSubTreeNodeDefineDict;

        static UPTDBPageCreatorMetadata()
        {
            // Dictionary.Add throws ArgumentException on a repeated key. Listing an ID twice
            // therefore makes the type initializer fail and leaves the class unusable.
            UPTDBSubTreeNodeDefineDict = new Dictionary<UPModulePhysicalIds, UPModulePageType>();
            //DI96
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_400DC, UPModulePageType.UPDetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_400DC2A, UPModulePageType.UPDetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_400DC8N, UPModulePageType.UPDetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_400DC8NN, UPModulePageType.UPDetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_400DC8N2A, UPModulePageType.UPDetails);

            //UPA42
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_400AUI4, UPModulePageType.UPIODetails);

            //DO32
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_400AC12, UPModulePageType.UPDetails);


            //UPD72
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_DIO2_02DC, UPModulePageType.UPIODetails);
            // ID_UPM2080_400AUI4 and the six DIO2 IDs are the only entries mapped to UPIODetails.
            // The other eleven of the eighteen entries map to UPDetails.
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_DIO2_02DC2A, UPModulePageType.UPIODetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_DIO2_02DC8NN, UPModulePageType.UPIODetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_DIO2_02DC8N2A, UPModulePageType.UPIODetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_DIO2_02DC8N, UPModulePageType.UPIODetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_DIO2, UPModulePageType.UPIODetails);

            //Trim pot
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_TP2, UPModulePageType.UPDetails);

            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_HSC, UPModulePageType.UPDetails);

            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_RTC, UPModulePageType.UPDetails);
            
            //HSC HSC expansion
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_HSC2, UPModulePageType.UPDetails);
            UPTDBSubTreeNodeDefineDict.Add(UPModulePhysicalIds.ID_UPM2080_200DC, UPModulePageType.UPDetails);
        }
    }
}
