/*
 * Validates universal port module configuration for a build and returns the problems as build
 * errors. Execute resets per-run state and returns an empty list when the controller lacks
 * universal port support or no modules are configured. Otherwise it walks each slot through
 * ValidateUpms. For every occupied slot, ValidateUpm runs four independent checks (configuration
 * data, incompatibility with the slot, unknown module, and slot and instance counts) and gathers
 * ErrorDesPair entries, which Execute hands to GenerateBuildErrorFormat. Modules known to SuperTDB
 * and modules known only through the IO module manager take separate paths in the configuration
 * and count checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.UI.Framework;
using Globalization = SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class UPModuleBuildTask : MspModuleBuildTask
    {
        #region "Member Variables"

        /// <summary>
        /// Fetched once in the constructor and may be null; HasUpmInConfigurationData guards every
        /// later use in Execute.
        /// </summary>
        private UniversalPortConfig upConfig;
        /// <summary>
        /// Remembers modules whose maximum count was already checked so the same count error is not
        /// reported once per slot; it is cleared at the start of each Execute call.
        /// </summary>
        private List<UPModuleConfig> checkedLegacyUpm = new List<UPModuleConfig>();

        #endregion

        #region "Constructors"

        /// <summary>
        /// Default constructor for universal port module build task
        /// </summary>
        public UPModuleBuildTask()
            : base()
        {
            // The as cast yields null instead of throwing when the returned object is not a
            // UniversalPortConfig.
            upConfig = (BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_UPConfig)
                as UniversalPortConfig);
        }

        #endregion


        #region "Methods from Interface"
        /// <summary>
        /// Execute the universal port module  build task
        /// </summary>
        /// <returns>the list of build errors</returns>
        public override List<Micro800BuildError> Execute()
        {
            List<Micro800BuildError> buildErrors = new List<Micro800BuildError>();
            // Both lists carry results from earlier runs; without clearing them, modules checked
            // in a previous build would be skipped and their count errors lost.
            checkedLegacyUpm.Clear();
            validatedModules.Clear();

            // Unsupported controllers and empty configurations both return an empty list, never
            // null.
            if (!IsUpmSupportedByCurrController())
            {
                return buildErrors ;
            }

            if (!HasUpmInConfigurationData())
            {
                return buildErrors;
            }

            List<ErrorDesPair> errDesList;
            bool bRet = ValidateUpms(out errDesList);

            if (!bRet)
            {
                // Reached only when at least one slot failed, so errDesList holds at least one
                // entry.
                buildErrors.AddRange(GenerateBuildErrorFormat(errDesList));
            }
            return buildErrors;
        }

        #endregion


        #region "Methods for Keil Creek Validation"

        /// <summary>
        /// Combined with the zero-based slot IDs of the error pairs when this task's errors are
        /// formatted.
        /// </summary>
        protected override string GetErrorPathPrefix()
        {
            return "Slot";
        }

        protected override Guid GetFeatureCategory()
        {
            return SuperTDBConstants.CAT_UPInstance;
        }

        

        /// <summary>
        /// check if the current controller support the universal port module
        /// </summary>
        /// <returns>true if support, false if no</returns>
        private bool IsUpmSupportedByCurrController()
        {
            return BuildTaskHelper.IsSupportUPModule();
        }


        /// <summary>
        /// if the configuration data contain UP module
        /// </summary>
        /// <returns></returns>
        private bool HasUpmInConfigurationData()
        {
            // Null configuration, null module array and zero-length array all count as having no
            // modules, which ends Execute with no errors.
            if (upConfig == null)
            {
                return false;
            }

            if (upConfig.Modules == null)
            {
                return false;
            }

            if (upConfig.Modules.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// validate the universal port module in keil creeek
        /// </summary>
        /// <param name="errDesList">the error description list</param>
        /// <returns>true if pass, false if no</returns>
        private bool ValidateUpms(out List<ErrorDesPair> errDesList)
        {
            errDesList = new List<ErrorDesPair>();
            bool bRet = true;
            // Slots run from zero up to GetUPMNum() minus one; Modules must have at least that
            // many entries or the index throws.
            for (int slotId = 0; slotId < BuildTaskHelper.GetUPMNum(); slotId++)
            {
                UPModuleConfig upModuleConfig = upConfig.Modules[slotId];

                // Null entries and entries whose ModuleID is 65535 are skipped and produce no
                // errors.
                if ((upModuleConfig != null)
                    && (upModuleConfig.ModuleID != 65535))
                {
                    List<ErrorDesPair> errListPerUPM;
                    // Errors from every failing slot are accumulated rather than stopping at the
                    // first, and any failure makes the whole result false.
                    if (!ValidateUpm(upModuleConfig, slotId, out errListPerUPM))
                    {
                        errDesList.AddRange(errListPerUPM);
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// validate the universal port module in keil creeek
        /// </summary>
        /// <param name="upModuleConfig">the configuration data for upm module</param>
        /// <param name="slotId">the slot id of upm</param>
        /// <param name="errDesList">the error description list</param>
        /// <returns></returns>
        private bool ValidateUpm(UPModuleConfig upModuleConfig,
            int slotId,
            out List<ErrorDesPair> errDesList)
        {
            // All four checks always run, so one module can report configuration, incompatibility,
            // unknown and count problems together.
            errDesList = new List<ErrorDesPair>();

            IIOModuleManager ioModuleManager
                = BuildTaskHelper.GetIOModuleManager();
            bool bRet = true;

            List<ErrorDesPair> errConfigList;
            if (!ValidateUpmConfig(ioModuleManager, upModuleConfig, slotId, out errConfigList))
            {
                errDesList.AddRange(errConfigList);
                bRet = false;
            }

            // Unlike the other checks, this one returns true when a problem is found, hence no
            // negation.
            if (ValidateIncompatibleUpm(upModuleConfig, slotId))
            {
                errDesList.Add(GetIncompatibleUpmErrorMessage(slotId));
                bRet = false;
            }

            List<ErrorDesPair> errUnkownList;

            if (!ValidateUnknownUpm(upModuleConfig, slotId,
                out errUnkownList))
            {
                errDesList.AddRange(errUnkownList);
                bRet = false;
            }


            List<ErrorDesPair> errSlotInstCountList;

            if (!ValidateUpmSlotAndInstanceCount(ioModuleManager, upModuleConfig, slotId,
                                   out errSlotInstCountList))
            {
                errDesList.AddRange(errSlotInstCountList);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// True only when SuperTDB lists the module as supported but
        /// PPICDConstants.CheckValidUPModule rejects it for this zero-based slot; a null config
        /// gives false.
        /// </summary>
        private bool ValidateIncompatibleUpm(UPModuleConfig upModuleConfig, int slotId)
        {
            if (upModuleConfig == null)
            {
                return false;
            }
            return SuperTDB.Instance.IsSupportedUPM(
                                upModuleConfig.VendorID,
                                upModuleConfig.ModuleID,
                                upModuleConfig.Revision) 
                    && !PPICDConstants.CheckValidUPModule((UInt16)slotId, upModuleConfig.VendorID,
                                                            upModuleConfig.ModuleID,
                                                            upModuleConfig.Revision);
        }

        private ErrorDesPair GetIncompatibleUpmErrorMessage(int slotId)
        {
            // The message shows a one-based slot number: slotId 0 is shown as 1, while the pair
            // keeps the zero-based slotId.
            string errorDes = string.Format(Globalization.DataAndMetadataRes.IncompatibleUpmBuildTaskError,
                (slotId + 1));
            return CreateErrorDesPair(slotId, CCWBuildErrorType.Error, errorDes);
        }

        private bool ValidateUpmConfig(IIOModuleManager ioModuleManager,
            UPModuleConfig upModuleConfig, int slotId, out List<ErrorDesPair> errorDesList)
        {
            errorDesList = new List<ErrorDesPair>();
            bool bRet = true;

            // Modules listed in SuperTDB pass this check outright; their limits are handled by the
            // count check instead.
            if (SuperTDB.Instance.IsSupportedUPM(
                                upModuleConfig.VendorID,
                                upModuleConfig.ModuleID,
                                upModuleConfig.Revision))
            {
                return true;
            }
            // Only modules supported through the MSP path are validated with the IO module
            // manager; a module matching neither path also returns true here, leaving it to the
            // unknown-module check.
            if (BuildTaskHelper.IsSupportedUpmByMsp(upModuleConfig.ModuleID,
                                            upModuleConfig.VendorID, upModuleConfig.Revision))
            {
                List<string> configurationInfo = null;

                // The two zero arguments are passed fixed, and each string returned in
                // configurationInfo becomes one error pair for this slot via GenerateErrorDesPair.
                if (!ioModuleManager.ValidateModuleConfigData(upModuleConfig.ModuleID,
                        upModuleConfig.VendorID, (UInt16)0, (UInt16)0, upModuleConfig.Revision,
                        (UInt16)slotId, out configurationInfo))
                {
                    errorDesList.AddRange(GenerateErrorDesPair(configurationInfo, slotId));
                    bRet = false;
                }
            }

            


            return bRet;
        }

        private bool ValidateUnknownUpm(
            UPModuleConfig upModuleConfig,
            int slotId,
            out List<ErrorDesPair> errDesList)
        {
            errDesList = new List<ErrorDesPair>();
            bool bRet = true;

            // Incompatible modules set the unknown-module compile status and add a warning, not an
            // error, yet the method still returns false, so ValidateUpm and ValidateUpms report
            // failure for it.
            if (!BuildTaskHelper.IsCompatibleUPM(
                                    upModuleConfig.ModuleID,
                                    upModuleConfig.VendorID,
                                    upModuleConfig.Revision))
            {
                SetUnknownModuleCompileStatus();
                bRet = false;

                // The message uses the one-based slot number, as in the incompatibility message.
                string errorMsg = string.Format(Globalization.DataAndMetadataRes.UPMUnknonwModuleMessage,
                                     (slotId + 1));

                ErrorDesPair errPair = CreateErrorDesPair(slotId, CCWBuildErrorType.Warning,
                                        errorMsg); ;

                errDesList.Add(errPair);

            }

            return bRet;
        }


        private bool ValidateUpmSlotAndInstanceCount(IIOModuleManager ioModuleMgr,
            UPModuleConfig upModuleConfig, int slotId,
            out List<ErrorDesPair> errorDesList)
        {
            errorDesList = new List<ErrorDesPair>();
            bool bRet = true;

            // For this vendor and module pair, the revision is ignored both when counting
            // instances and when deciding whether the type was already checked.
            bool isIgnoredRevisionCheck = false;
            if (upModuleConfig.VendorID == PPICDConstants.VendorID_RA  &&
                upModuleConfig.ModuleID == PPICDConstants.UPM_2080_DNET20_PysicalID)
            {
                isIgnoredRevisionCheck = true;
            }
            // Counts matching modules across the whole configuration, not just this slot.
            int instCount = upConfig.GetModuleCount(upModuleConfig.ModuleID, upModuleConfig.VendorID,
                upModuleConfig.Revision, isIgnoredRevisionCheck);

            //check UDT UPM 
            if (SuperTDB.Instance.IsSupportedUPM(
                                upModuleConfig.VendorID,
                                upModuleConfig.ModuleID,
                                upModuleConfig.Revision))
            {
                // The SuperTDB path compares the count with a per-type maximum and reports it only
                // once per module type.
                if (!ValidateExistingUpmSlotAndInstanceCount(upModuleConfig, slotId, instCount,
                    errorDesList, isIgnoredRevisionCheck))
                {
                    bRet = false;
                }
            }
            else //check mda upm
            {
                // Modules not in SuperTDB are looked up through the IO module manager; if no
                // IIOModuleEx is found, the slot passes with no slot or count checks.
                IIOModuleEx ioModule = ioModuleMgr.GetIOModule(upModuleConfig.ModuleID,
                upModuleConfig.VendorID, (UInt16)0, (UInt16)0, upModuleConfig.Revision) as IIOModuleEx;
                if (ioModule == null)
                {
                    return true;
                }

                // Slot and instance checks both run and both add to errorDesList, so one module
                // can get both errors.
                if (!ValidateModuleSlot(ioModule, slotId, errorDesList))
                {
                    bRet = false;
                }

                if (!ValidateModuleInstanceCount(ioModule, slotId,
                            instCount, errorDesList))
                {
                    bRet = false;
                }
            }
            return bRet;
        }

        private bool ValidateExistingUpmSlotAndInstanceCount(
            UPModuleConfig upModuleConfig, int slotId, int instanceCount,
            List<ErrorDesPair> errorList,
            bool ignoreRevsion)
        {
            bool bRet = true;
            // Because slots are walked in ascending order, a count error lands on the lowest slot
            // holding that type. Example: with a maximum of 2 and the same module in slots 0, 1
            // and 2, the count is 3, so slot 0 gets the error and slots 1 and 2 return true here.
            if (CheckedExistingModule(upModuleConfig, ignoreRevsion))
            {
                return bRet;
            }

            // The module is recorded before the comparison, so a type that passes is also not
            // rechecked in later slots.
            checkedLegacyUpm.Add(upModuleConfig);

            int maxNumber = SuperTDB.Instance.GetMaxUnitNumber(
                    upModuleConfig.VendorID, upModuleConfig.ModuleID, upModuleConfig.Revision);
            if (instanceCount > maxNumber)
            {
                bRet = false;
                // Fills the message with the maximum and the module name from SuperTDB.
                string errorMessage = string.Format(Globalization.DataAndMetadataRes.UPMNumberMoreThanMaxNumber,
                    maxNumber, SuperTDB.Instance.GetUPModule(
                        upModuleConfig.VendorID, upModuleConfig.ModuleID, upModuleConfig.Revision).Name);
                ErrorDesPair desPair = CreateErrorDesPair(slotId, CCWBuildErrorType.Error, errorMessage);
                errorList.Add(desPair);
            }
            
            return bRet;
        }

        /// <summary>
        /// Linear scan of modules checked in this run. When ignoreRevsion is true, vendor and
        /// module ID alone match, so an entry with a different revision counts as already checked.
        /// </summary>
        public bool CheckedExistingModule(UPModuleConfig upModuleConfig, bool ignoreRevsion)
        {
            foreach (UPModuleConfig config in checkedLegacyUpm)
            {
                if (ignoreRevsion)
                {
                    if (config.VendorID == upModuleConfig.VendorID &&
                        config.ModuleID == upModuleConfig.ModuleID )
                    {
                        return true;
                    }
                }
                else
                {
                    if (config.VendorID == upModuleConfig.VendorID &&
                        config.ModuleID == upModuleConfig.ModuleID &&
                        config.Revision == upModuleConfig.Revision)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private ErrorDesPair CreateErrorDesPair(int slotId, CCWBuildErrorType errorType,
                                        string errorMsg)
        {
            // pageID is left unset; only the slot, type and message are filled.
            ErrorDesPair errPair = new ErrorDesPair()
            {
                errorMessage = errorMsg,
                errType = errorType,
                slotID = slotId
            };

            return errPair;
        }
        #endregion

    }

    /// <summary>
    /// One validation result for a slot. slotID is zero-based as set by the callers, errType is
    /// Error or Warning, and pageID is never assigned in this file.
    /// </summary>
    public struct ErrorDesPair
    {
        public int slotID;
        public string errorMessage;
        public string pageID;

        public CCWBuildErrorType errType;
    }
}
