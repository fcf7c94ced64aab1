/*
 * Rebuilds the source project's Modbus server mapping as a new MB_Server for the target, saves it
 * as an XML file and adds it to the destination CIP objects. Mapping entries are copied one at a
 * time, and entries owned by the source resource are moved to the new server's resource. A failed
 * save only adds an error message and does not stop the map from being added.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using ZalveLia.Acf;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Define class ModbusMappingConverter which inherit class FeatureConverterBase 
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Calling other classes is necessary for the method.")]
    public class ModbusMappingConverter : FeatureConverterBase
    {
        /// <summary>
        /// Convert Source Controller Feature to Target Controller Feature.
        /// </summary>
        /// <param name="feature">Target Controller Feature.</param>
        /// <param name="srcConfig">Source Controller Configuration Object.</param>
        /// <param name="destConfig">Target Controller Configuration Object.</param>
        /// <returns>the convert ouput information.</returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();

            // With no mapping object in the source, nothing is added and the empty message list is
            // returned.
            MB_Server srcModbusMap = srcConfig.GetConfigObject(SuperTDBConstants.GUID_MODBUSMAP) as MB_Server;
            if (srcModbusMap != null)
            {
                // The copy loop starts at the count this fresh server already holds, so any
                // entries it starts with are kept and only later source entries are inserted; e.g.
                // with 2 preset entries and 5 source entries, indexes 2 to 4 are copied.
                MB_Server retModbusMap = new MB_Server();

                // Next loop is important line...(Continue to the end of prevoius connfigured data.)
                for (int i = retModbusMap.MappingTable.Count; i < srcModbusMap.MappingTable.Count; i++)
                {
                    ModbusServerMapping modbusMapping = srcModbusMap.MappingTable[i];
                    string parentName = modbusMapping.ParentName;
                    // Only a parent name equal to the source resource name is replaced by the new
                    // server's resource name; other parent names are kept as they are.
                    if (modbusMapping.ParentName == srcConfig.ResourceName)
                    {
                        parentName = ((IAcfNamedPart)retModbusMap.Resource).Name;
                    }

                    retModbusMap.MappingTable.Insert(i, new ModbusServerMapping(modbusMapping.VariableName, parentName, modbusMapping.VariableDataType, modbusMapping.MBVarInfo, modbusMapping.ModbusAddress, modbusMapping.VA));
                }

                // Any exception from the save becomes an error message naming the XML file path,
                // and the map is still added to destConfig afterwards.
                try
                {
                    MappingUtility.SaveToXMLFile(retModbusMap, null);
                }
                catch (Exception)
                {
                    outputMsgs.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeErrorModbusFileWrite, MappingUtility.GetXmlFileFullPath()), MessageType.Error));
                }

                destConfig.CIPObjects.Add(retModbusMap);
            }

            return outputMsgs;
        }
    }
}
