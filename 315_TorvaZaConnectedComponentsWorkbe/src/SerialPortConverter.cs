/*
 * Carries built-in serial port configuration from a source controller configuration into the
 * destination during a controller change. Convert picks each serial port instance in the working
 * configuration whose instance number lies outside the universal slot range. For each of them,
 * InternalSerialPortConverter looks up, for every CIP guid the feature lists, the matching working
 * and source objects and adds the source object to destConfig. When the destination is a Micro820,
 * Modbus media and ASCII control line settings are adjusted first. A warning is queued if the
 * source was not a Micro820. Messages collect in the inherited outputMsgs list, which Convert
 * clears and returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class SerialPortConverter : FeatureConverterBase
    {
        public SerialPortConverter()
        {
        }

        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig,
            ref ControllerConfiguration destConfig)
        {
            // Clearing first keeps warnings from an earlier call on this converter out of the
            // returned list, because outputMsgs is a field kept between calls.
            outputMsgs.Clear();
            // For example, with a universal slot range of 5 to 6, instances 0 and 7 are converted
            // and 5 and 6 are not visited here.
            foreach (ushort instance in ControllerChangeHelper.GetWorkingConfiguration()
                .Where(
                    cipObj =>
                        cipObj.GetGuid() == SuperTDBConstants.GUID_SerialPort &&
                        (((ICIPObject) cipObj).CIPInstance() < PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN ||
                         ((ICIPObject) cipObj).CIPInstance() > PPICDConstants.COMMSChannelID_UNIV_SLOT_MAX)).Select(
                             cipObj => ((ICIPObject) cipObj).CIPInstance()))
            {
                InternalSerialPortConverter(feature, instance, srcConfig, destConfig);
            }
            return outputMsgs;
        }

        protected void InternalSerialPortConverter(ControllerFeature feature, ushort instance,
            ControllerConfiguration srcConfig, ControllerConfiguration destConfig)
        {
            //PPICD specifies simple universal instance number convention for built-in serial ports.
            bool isUniversalPort = instance < PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN ||
                                   instance > PPICDConstants.COMMSChannelID_UNIV_SLOT_MAX;
            // Each guid is handled on its own: a missing working object, or no source object with
            // the same guid and instance, skips only that guid.
            foreach (Guid cipGuid in feature.CIPGuids)
            {
                ICIPConfigObject destObj = ControllerChangeHelper.GetWorkingConfigObject(cipGuid, instance);
                if (destObj == null)
                {
                    continue;
                }
                // Search for configured serial port instance with specific feature object guid
                ICIPConfigObject srcObj =
                    srcConfig.CIPObjects.FirstOrDefault(
                        item => item.GetGuid() == cipGuid && ((ICIPObject) item).CIPInstance() == instance);
                if (srcObj == null)
                {
                    continue;
                }
                string destCatalogId = ControllerChangeHelper.GetControllerCatalogID();
                string srcCatalogId = srcConfig.TDBInfo.CustomFields.CatalogID;
                // Only a Micro820 destination changes settings; for instances reached through
                // Convert, isUniversalPort is true because the filter there uses the same
                // out-of-range test.
                if (SuperTDB.IsMicro820Controller(destCatalogId) && isUniversalPort)
                {
                    // The Modbus and serial port branches cannot both run, since srcObj was found
                    // by the current guid.
                    if (srcObj.GetGuid() == SuperTDBConstants.GUID_Modbus)
                    {
                        ModbusSerialLinkObject modbusCfg = srcObj as ModbusSerialLinkObject;
                        if (modbusCfg != null)
                        {
                            // Only the NIM media value is remapped to its EXT form; other media
                            // values pass through unchanged.
                            if (modbusCfg.Characteristics.Media ==
                                ModbusSerialLinkObject.eMedia.micro800RS232_RS485_NIM)
                            {
                                modbusCfg.Characteristics.Media =
                                    ModbusSerialLinkObject.eMedia.micro800RS232_RS485_NIM_EXT;
                            }

                            // The warning is queued once per matching instance, so two built-in
                            // ports from a non-Micro820 source give two identical warnings.
                            if (!SuperTDB.IsMicro820Controller(srcCatalogId))
                            {
                                outputMsgs.Add(
                                    new OutputMessage(
                                        PresentationAndUIRes.ControllerChangeMicro820SerialPortModbusWarningMessage,
                                        MessageType.Warning));
                            }
                        }
                    }

                    if (srcObj.GetGuid() == SuperTDBConstants.GUID_SerialPort)
                    {
                        SerialPortObject serialPort1 = srcObj as SerialPortObject;
                        if (serialPort1 != null)
                        {
                            // ASCII ports get the Rs_Cs control line and other drivers keep
                            // theirs; like the media change, this edits the object read from
                            // srcConfig, not a copy.
                            if (serialPort1.ComDriver ==
                                SerialPortObject.eComDriver.ASCII)
                            {
                                serialPort1.ControlLine = SerialPortObject.eControlLine.Rs_Cs;
                            }

                            if (!SuperTDB.IsMicro820Controller(srcCatalogId))
                            {
                                outputMsgs.Add(
                                    new OutputMessage(
                                        PresentationAndUIRes.ControllerChangeMicro820SerialPortASCIIWarningMessage,
                                        MessageType.Warning));
                            }
                        }
                    }
                }
                // Reached for every guid with both objects present, whether or not a Micro820
                // adjustment happened.
                destConfig.CIPObjects.Add(srcObj);
            }
        }
    }
}
