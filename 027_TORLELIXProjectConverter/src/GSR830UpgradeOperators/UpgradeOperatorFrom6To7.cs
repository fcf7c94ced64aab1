/*
 * Upgrades a device configuration from revision 6 to 7 in two passes that DoUpgrade runs in order.
 * The first pass lowers input filter settings on the terminals used by certain monitoring function
 * blocks. The second writes a generated default alias for each monitoring and output function
 * block instance that has a definition. GetTerminalItemAttributes maps a terminal number to its
 * source (embedded, plug-in 1, plug-in 2 or Modbus) and a zero-based number within that source,
 * taking the plug-in boundaries from the active device metadata slots. Both alias passes share one
 * list of aliases already handed out, so the aliases stay unique across monitoring and output
 * blocks.
 */
using System;
using System.Diagnostics;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using System.Reflection;
using System.Collections.Generic;

namespace TORLELIX.ProjectConverter.GSR830UpgradeOperators
{
    public class UpgradeOperatorFrom6To7 : UpgradeOperator<IDeviceConfiguration>
    {
        /// <summary>
        /// Fixed range bounds used by GetTerminalItemAttributes: the embedded range starts at 1,
        /// embedded terminals at or above 13 count as multi-functional, and 43 to 58 inclusive is
        /// the Modbus range.
        /// </summary>
        private static readonly byte EmbeddedStartNumber = 1;
        private static readonly byte MultipleFunctionalStartNumber = 13;
        private static readonly byte ModbusStartNumber = 43;
        private static readonly byte ModbusEndNumber = 58;

        private static GSRLogger logger_;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            // Created on first access; GetCurrentMethod inside this getter yields the getter
            // itself, so DeclaringType is this class and the logger is named after it.
            get { return logger_ ?? (logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        protected static IModuleExtensionManager GSRExtensionMgr
        {
            // Resolved through the service provider on every access; the as cast yields null when
            // no matching service is registered.
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager; }
        }

        protected static IPluginConfiguration GSRActivePluginConfig
        {
            get
            {
                // Null when the extension manager cannot be resolved, so the plug-in debounce
                // calls depend on that service being present.
                return GSRExtensionMgr != null ? GSRExtensionMgr.ActiveConfig : null;
            }
        }
        
        private static byte PlugIn1StartNumber
        {
            // First terminal number of plug-in 1, read from slot 0 of the active device metadata;
            // terminals below it and from 1 upward are embedded.
            get { return (byte)GSRDataMgr.ActiveDeviceMetaData.Slots[0].InputStartIndex; }
        }

        private static byte PlugIn2StartNumber
        {
            // First terminal number of plug-in 2, read from slot 1; it also ends the plug-in 1
            // range.
            get { return (byte)GSRDataMgr.ActiveDeviceMetaData.Slots[1].InputStartIndex; }
        }
        
        /// <summary>
        /// Fixes the revision pair this operator converts and queues the messages reported for it,
        /// two warnings and two information entries.
        /// </summary>
        public UpgradeOperatorFrom6To7()
        {
            SourceRevision = 6;
            TargetRevision = 7;

            InitMessageList();
        }

        private void InitMessageList()
        {
            Messages.Add(new UpgradeMessage(MessageCategory.Warning, ProjectConvertRes.InvalidResetAndRestartInputFilterMsg));
            Messages.Add(new UpgradeMessage(MessageCategory.Warning, ProjectConvertRes.InvalidSafetyMatInputFilterMsg));
            Messages.Add(new UpgradeMessage(MessageCategory.Information, ProjectConvertRes.JogSupportFeedbackMsg));
            Messages.Add(new UpgradeMessage(MessageCategory.Information, ProjectConvertRes.ApplyFunctionBlockNameMsg));
        }

        protected override void DoUpgrade(IDeviceConfiguration deviceConfiguration)
        {
            // The filter correction saves its file before the alias pass runs, so an exception
            // thrown by the alias pass leaves the filter changes already written.
            Logger.DebugFormat("---- Begin Upgrade From R{0} to R{1}", SourceRevision, TargetRevision);

            CorrectInvalidInputFilterConfig(deviceConfiguration);
            AssignDefaultFbAliases(deviceConfiguration);

            Logger.DebugFormat("---- End Upgrade From R{0} to R{1}", SourceRevision, TargetRevision);
        }

        #region input filter config

        static void CorrectInvalidInputFilterConfig(IDeviceConfiguration devConfig)
        {
            // Visits every monitoring function instance slot up to the device's maximum count,
            // whatever block type it holds.
            for (int instanceIndex = 0; instanceIndex < devConfig.MetaData.SMFMaxInstanceCount; instanceIndex++)
            {
                SMFParams param = ActiveSLEModel.AppConfigPart1.GetSMFParams(instanceIndex);

                // Reset and restart-interlock feedback blocks take their terminal from Param4 and
                // allow a maximum filter of 0, so any nonzero filter is set back to 0.
                if (param.Type == (byte) TwoFbFeedbackType.Reset || param.Type == (byte) TwoFbFeedbackType.RestartInterlock)
                {
                    var terminalIndex = param.Param4;

                    CorrectInputFilterConfig(terminalIndex, 0, 0);
                }
                else if (param.Type == (byte) DualHandControlGeneralType.DualHandControl2ForGeneral)
                {
                    // Dual-hand control uses two terminals, Param4 and Param3, each allowed a
                    // filter up to 8; larger values are reset to 0.
                    var terminalIndex = param.Param4;

                    CorrectInputFilterConfig(terminalIndex, 8, 0);

                    var terminalIndex2 = param.Param3;

                    CorrectInputFilterConfig(terminalIndex2, 8, 0);
                }
            }
            // Saves the I/O configuration once, after all instances are checked.
            ActiveSLEModel.IOConfig.SaveToCipFile();
        }

        /// <summary>
        /// Reads the filter value of one terminal from the embedded I/O configuration or from the
        /// plug-in configuration and replaces it with defaultValue only when it exceeds maxValue.
        /// </summary>
        private static void CorrectInputFilterConfig(int terminalIndex, byte maxValue, byte defaultValue)
        {
            IOSource source;
            IOPinType pinType;
            byte? numberOnUi;
            // The terminal index is narrowed to a byte here, and GetTerminalItemAttributes rejects
            // 0 and out-of-range numbers.
            var success = GetTerminalItemAttributes((byte)terminalIndex, out source, out pinType, out numberOnUi);
         
            // Terminals that resolve to Modbus succeed but match none of the branches below, so
            // their filter is left unchanged.
            if (success)
            {
                byte inputFilterValue;

                if (source == IOSource.Embedded)
                {
                    // embedded inputs 
                    inputFilterValue = ActiveSLEModel.IOConfig.GetTerminalParam(numberOnUi.Value).Parameter;
                    // For example, with maxValue 8 an embedded filter of 10 becomes 0, while a
                    // value of 8 stays as it is.
                    if (inputFilterValue > maxValue)
                    {
                        Logger.DebugFormat("Change Input filter value from {0} to {1}. TerminalIndex: {2}",
                            inputFilterValue, defaultValue, terminalIndex);
                        ActiveSLEModel.IOConfig.GetTerminalParam(numberOnUi.Value).Parameter = defaultValue;

                    }
                }
                else if (source == IOSource.Plugin_1)
                {
                    // plug-in 1 inputs
                    inputFilterValue = (byte)GSRActivePluginConfig.GetDebounceValue(0, numberOnUi.Value);
                    // Plug-in 1 debounce values are addressed by plug-in index 0 and the
                    // zero-based number within the plug-in.
                    if (inputFilterValue > maxValue)
                    {
                        Logger.DebugFormat("Change Input filter value from {0} to {1}. TerminalIndex: {2}",
                            inputFilterValue, defaultValue, terminalIndex);
                        GSRActivePluginConfig.SetDebounceValue(0, numberOnUi.Value, defaultValue);
                    }
                }
                else if (source == IOSource.Plugin_2)
                {
                    // plug-in 2 inputs
                    inputFilterValue = (byte)GSRActivePluginConfig.GetDebounceValue(1, numberOnUi.Value);
                    // Plug-in 2 uses plug-in index 1 in the same way.
                    if (inputFilterValue > maxValue)
                    {
                        Logger.DebugFormat("Change Input filter value from {0} to {1}. TerminalIndex: {2}",
                            inputFilterValue, defaultValue, terminalIndex);
                        GSRActivePluginConfig.SetDebounceValue(1, numberOnUi.Value, defaultValue);
                    }
                }
                
            }
        }

        /// <summary>
        /// Classifies a terminal number by the first range it falls into and returns its offset
        /// from that range's start as numberOnUI. It returns false for null, for 0 and for numbers
        /// outside every range; the out values then keep their defaults of embedded, input and
        /// null.
        /// </summary>
        static bool GetTerminalItemAttributes(byte? terminalNumber, out IOSource source, out IOPinType pinType, out byte? numberOnUI)
        {
            source = IOSource.Embedded;
            pinType = IOPinType.Input;
            numberOnUI = null;

            byte startNumber = 0;

            if (terminalNumber == 0 || terminalNumber == null)
            {
                return false;
            }

            // The branches are tested in order, so a terminal number below the plug-in 1 start is
            // always treated as embedded.
            if (terminalNumber >= EmbeddedStartNumber && terminalNumber < PlugIn1StartNumber)
            {
                startNumber = EmbeddedStartNumber;

                // Only embedded terminals are ever marked multi-functional; pin type stays Input
                // for every other source.
                if (terminalNumber >= MultipleFunctionalStartNumber)
                {
                    pinType = IOPinType.Multi_Functional;
                }

                source = IOSource.Embedded;
            }
            else if (terminalNumber >= PlugIn1StartNumber && terminalNumber < PlugIn2StartNumber)
            {
                startNumber = PlugIn1StartNumber;
                source = IOSource.Plugin_1;
            }
            else if (terminalNumber >= PlugIn2StartNumber && terminalNumber < ModbusStartNumber)
            {
                startNumber = PlugIn2StartNumber;
                source = IOSource.Plugin_2;
            }
            else if (terminalNumber >= ModbusStartNumber && terminalNumber <= ModbusEndNumber)
            {
                startNumber = ModbusStartNumber;
                source = IOSource.Modbus;
            }
            else
            {
                var errorMessage = string.Format("The terminal number value '{0}' saved in safety configuration file is not in the valid range", terminalNumber);
                Logger.Debug(errorMessage);
                return false;
            }

            // Example: if terminal 45 falls past both plug-in ranges, it lands in Modbus and
            // numberOnUI is 45 - 43 = 2; embedded terminal 1 gives 0.
            numberOnUI = (byte)(terminalNumber - startNumber);

            return true;
        }
        
        #endregion

        #region Assign Fb aliases

        static void AssignDefaultFbAliases(IDeviceConfiguration devConfig)
        {
            Logger.Debug("Start to apply default function block alias");

            // Definitions are looked up by the configuration's firmware revision; if none is
            // found, the whole upgrade stops with an exception.
            var fbDef = SLEDataMgr.GetSafetyFunctionDefs(devConfig.GetFwRevision());
            if (fbDef == null)
            {
                var msg = string.Format("Safety function block definition is not found. FW Revision:{0}", devConfig.GetFwRevision());
                Logger.Error(msg);
                throw new Exception(msg);    
            }

            // One list is shared by both passes, so output aliases continue the numbering after
            // monitoring aliases with the same prefix.
            var existingAliasList = new List<string>();
            AssignDefaultSmfAliases(fbDef, devConfig, existingAliasList);
            AssignDefaultSofAliases(fbDef, devConfig, existingAliasList);

            Logger.Debug("End to apply default function block alias");
        }

        static void AssignDefaultSmfAliases(ISafetyFunctionDefinition safetyFbDef, IDeviceConfiguration devConfig, List<string> existingAliasList)
        {
            // Each alias is stored as a data item in the function block alias CIP file; if that
            // file is missing, the upgrade throws.
            var cipFile = devConfig.GetCIPObj(CIPDefConsts.CIP_FunctionBlockAliasFile) as ICIPFile;
            if (cipFile == null)
            {
                Logger.Error("Function block alias cip file is not found");
                throw new Exception("Function block alias cip file is not found");
            }

            for (int instanceIndex = 0; instanceIndex < devConfig.MetaData.SMFMaxInstanceCount; instanceIndex++)
            {
                var safetyMonitoringFuncExtParams = ActiveSLEModel.ExtraData.GetSmfExtraParams(instanceIndex);

                // Slots whose UniqueId has no monitoring definition are skipped, and their alias
                // item is left untouched.
                var fb = safetyFbDef.GetSMFDefinition(safetyMonitoringFuncExtParams.UniqueId);
                if(fb == null)
                {
                    continue;
                }

                // The data item name is built from the monitoring alias format and the instance
                // index.
                var dataItemName = string.Format(FBAliasesFileFullNames.SMFAliasFormat, instanceIndex);
                var dataItem = cipFile.GetCIPDataType(dataItemName);
                dataItem.Value = GenerateFunctionBlockAlias(fb.DefaultAliasPrefix, existingAliasList);
            }
        }

        static void AssignDefaultSofAliases(ISafetyFunctionDefinition safetyFbDef, IDeviceConfiguration devConfig, List<string> existingAliasList)
        {
            // Looks up the same alias file again, because this pass can run on its own with only
            // the shared list.
            var cipFile = devConfig.GetCIPObj(CIPDefConsts.CIP_FunctionBlockAliasFile) as ICIPFile;
            if (cipFile == null)
            {
                Logger.Error("Function block alias cip file is not found");
                throw new Exception("Function block alias cip file is not found");
            }
            
            for (int instanceIndex = 0; instanceIndex < devConfig.MetaData.SOFMaxInstanceCount; ++instanceIndex)
            {
                var sofParams = ActiveSLEModel.AppConfigPart2.GetSOFParams(instanceIndex);

                // Output blocks are matched by their Type value rather than by a unique id.
                var fb = safetyFbDef.GetSOFDefinition(sofParams.Type);
                if(fb == null)
                {
                    continue;
                }

                var dataItemName = string.Format(FBAliasesFileFullNames.SOFAliasFormat, instanceIndex);
                var dataItem = cipFile.GetCIPDataType(dataItemName);
                dataItem.Value = GenerateFunctionBlockAlias(fb.DefaultAliasPrefix, existingAliasList);
            }
        }

        /// <summary>
        /// Returns the first "prefix_n" with n counting up from 1 that is not yet in the list, then
        /// records it. For example, if "P_1" and "P_2" already exist, the tries are P_1 and P_2,
        /// and P_3 is returned and added. A blank category or a null list throws
        /// ArgumentNullException.
        /// </summary>
        static string GenerateFunctionBlockAlias(string category, List<string> existingAliasList)
        {
            if (string.IsNullOrWhiteSpace(category))
            {
                throw new ArgumentNullException("category");
            }
            if (existingAliasList == null)
            {
                throw new ArgumentNullException("existingAliasList");
            }
            
            // The prefix first passes through the CombineWithUnderline extension before the index
            // suffix is added.
            var categoryUnderline = category.CombineWithUnderline();

            int index = 1;

            string alias;
            do
            {
                // The post-increment makes the first candidate use 1 and each retry move to the
                // next number.
                alias = string.Format("{0}_{1}", categoryUnderline, index++);
            }
            while (existingAliasList.Exists(name => name.EqualsOrdinal(alias)));

            // Recording the alias here keeps later calls that share this list from producing it
            // again.
            existingAliasList.Add(alias);

            return alias;
        }
        #endregion
    }
}
