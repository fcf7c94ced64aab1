//------------------------------------------------------------------------------
// General description:
//         Provides EPModules's build task
//------------------------------------------------------------------------------
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELDALOR.IOFramework;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Runs the build-time checks for expansion modules and turns each failure into a build error.
    /// The config object is fetched once at construction, and the checks call the presenter
    /// singleton slot by slot. The attribute exports this class as an ICCWBuildTask.
    /// </summary>
    [Export(typeof(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.ICCWBuildTask))]
    public class ExpansionModuleBuildTask : MspModuleBuildTask
    {
        /// <summary>
        /// Cached when the instance is built and may be null because of the as-cast. Execute checks
        /// it through HasEpmInConfigurationData before any validator dereferences it, so that order
        /// must stay.
        /// </summary>
        private ExpansionIOConfig expansionIOConfig;

        public ExpansionModuleBuildTask()
        {
            // The lookup happens only here, so a config object created later than this task is not
            // seen by this field.
            this.expansionIOConfig = BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_ExpansionIOConfig) as ExpansionIOConfig;
        }

        /// <summary>
        /// Runs five independent validations and adds each one's errors to a single list. A failing
        /// check does not stop the later ones, so one build reports every problem at once. An empty
        /// list means either all checks passed or the gates below skipped validation entirely.
        /// </summary>
        public override List<Micro800BuildError> Execute()
        {
            List<Micro800BuildError> results = new List<Micro800BuildError>();
            // Resets the base-class collection at the start of each run, so entries from an
            // earlier Execute call do not carry over.
            validatedModules.Clear();

            // Both gates return an empty list rather than an error. The second gate also
            // guarantees that expansionIOConfig and its list are non-null for every validator that
            // follows.
            if (!IsEpmSupportedByCurrController())
                return results;
            if (!HasEpmInConfigurationData())
                return results;

            List<ErrorDesPair> expModuleErrorList;
            if (!ValidateEpmNumAndContinuous(out expModuleErrorList))
            {
                results.AddRange(GenerateBuildErrorFormat(expModuleErrorList));
            }
            if (!ValidateEpmConfiguration(out expModuleErrorList))
            {
                results.AddRange(GenerateBuildErrorFormat(expModuleErrorList));
            }
            if (!ValidateModuleSlotAndInstanceCount(out expModuleErrorList))
            {
                results.AddRange(GenerateBuildErrorFormat(expModuleErrorList));
            }


            // Optional-status errors go through a separate formatter that also receives the
            // expansion category and path prefix. The other checks share the common formatter.
            if (!ValidateOptionalModuleConfig(out expModuleErrorList))
            {
                results.AddRange(GenerateOptionalModuleBuildError(expModuleErrorList, SuperTDBConstants.CAT_ExpansionIO, "ExpansionIO"));
            }
            //Validate Power Supply Modules
            if (!ValidateExpansionPowerSupply(out expModuleErrorList))
            {
                results.AddRange(GenerateBuildErrorFormat(expModuleErrorList));
            }

            return results;
        }

        /// <summary>
        /// Check each configuration attribute in ExpansionIOConfig, return false if any invalid found.
        /// </summary>
        private bool ValidateExpansionPowerSupply(out List<ErrorDesPair> moduleErrorDesList)
        {
            List<IOObject> moduleList = this.expansionIOConfig.ExpansionIOConfigs;
            moduleErrorDesList = new List<ErrorDesPair>();
            //Check for basic attribute configration

            for (int loop = 0; loop < moduleList.Count; loop++)
            {
                IOObject expansionModuleObj = moduleList[loop];
                if (expansionModuleObj != null)
                {
                    int slotId = expansionModuleObj.GetSlotID();
                    ValidateExpansionModule(slotId, moduleErrorDesList);
                }
            }
            // Runs once after the loop, so it sees every slot. The slot number it receives from
            // the presenter goes through the same minus-one shift in AppendExpansionError as the
            // per-slot checks.
            ValidateExpansionTotalValue(moduleErrorDesList);

            return !moduleErrorDesList.Any();
        }

        /// <summary>
        /// Callers pass a one-based slot ID, and this stores it zero-based. For example, the module
        /// in slot 3 yields an error with slotID 2. Every entry appended here has the Error type.
        /// </summary>
        private void AppendExpansionError(int slotId, string message, List<ErrorDesPair> errorList)
        {
            int slot = slotId - 1;
            ErrorDesPair nextError = new ErrorDesPair
            {
                errType = CCWBuildErrorType.Error,
                errorMessage = string.Format(message),
                slotID = slot
            };
            errorList.Add(nextError);
        }

        /// <summary>
        /// The order of these calls sets the order of the messages within one slot. Every check
        /// runs even when an earlier one has already failed.
        /// </summary>
        private void ValidateExpansionModule(int slotId, List<ErrorDesPair> errorList)
        {
            ValidateExpansionForFirstSlot(slotId, errorList);
            ValidateNeedPowerSupply(slotId, errorList);
            ValidateExpansionModuleConfigData(slotId, errorList);
            ValidateMultiplePowerSupply(slotId, errorList);
            ValidateExpansionInputValue(slotId, errorList);
            ValidateExpansionOutputValue(slotId, errorList);
        }

        private void ValidateNeedPowerSupply(int slotId, List<ErrorDesPair> errorList)
        {
            string message;
            // Unlike the other checks, this condition is not negated. A true result from the
            // presenter means the slot is missing a required power supply, and that is the error
            // case.
            if (ExpansionIOPresenter.Instance.NeedPowerSupply(slotId - 1, out message))
            {
                AppendExpansionError(slotId, message, errorList);
            }
        }

        private void ValidateExpansionForFirstSlot(int slotId, List<ErrorDesPair> errorList)
        {
            string message;
            if (!ExpansionIOPresenter.Instance.ValidateExpansionForFirstSlot(slotId - 1, out message))
            {
                AppendExpansionError(slotId, message, errorList);
            }
        }

        private void ValidateExpansionModuleConfigData(int slotId, List<ErrorDesPair> errorList)
        {
            string message;
            if (!ExpansionIOPresenter.Instance.ValidateExpansionModuleConfigData(slotId - 1, out message))
            {
                AppendExpansionError(slotId, message, errorList);
            }
        }

        private void ValidateMultiplePowerSupply(int slotId, List<ErrorDesPair> errorList)
        {
            string message;
            if (!ExpansionIOPresenter.Instance.ValidatePowerSupplyCount(slotId - 1, out message))
            {
                AppendExpansionError(slotId, message, errorList);
            }
        }

        private void ValidateExpansionInputValue(int slotId, List<ErrorDesPair> errorList)
        {
            string message;
            if (!ExpansionIOPresenter.Instance.ValidateExpansionInputValue(slotId - 1, out message))
            {
                AppendExpansionError(slotId, message, errorList);
            }
        }

        private void ValidateExpansionOutputValue(int slotId, List<ErrorDesPair> errorList)
        {
            string message;
            if (!ExpansionIOPresenter.Instance.ValidateExpansionOutputValue(slotId - 1, out message))
            {
                AppendExpansionError(slotId, message, errorList);
            }
        }

        private void ValidateExpansionTotalValue(List<ErrorDesPair> errorList)
        {
            string message;
            int errorSlot;
            // errorSlot is only meaningful when the call returns false, and it is used only then.
            if (!ExpansionIOPresenter.Instance.ValidateExpansionTotalValue(out message,out errorSlot))
            {
                AppendExpansionError(errorSlot, message, errorList);
            }
        }

        /// <summary>
        /// Returns the error-path prefix for this task. It is the same "ExpansionIO" string that
        /// Execute passes for optional-module errors.
        /// </summary>
        protected override string GetErrorPathPrefix()
        {
            return "ExpansionIO";
        }

        protected override Guid GetFeatureCategory()
        {
            return SuperTDBConstants.CAT_ExpansionIO;
        }

        private bool IsEpmSupportedByCurrController()
        {
            return BuildTaskHelper.IsSupportExpModule();
        }

        /// <summary>
        /// Returns false when no expansion config object was found or its module list is null.
        /// Either case makes Execute skip every check.
        /// </summary>
        private bool HasEpmInConfigurationData()
        {
            if (expansionIOConfig == null)
            {
                return false;
            }
            if (expansionIOConfig.ExpansionIOConfigs == null)
                return false;
            return true;
        }

        //Check if number of Epm in config data is smaller than DeviceInfo
        private bool ValidateEpmNumAndContinuous(out List<ErrorDesPair> expModuleErrorList)
        {
            expModuleErrorList = new List<ErrorDesPair>();
            bool validateResult = true;
            ErrorDesPair epmNumErr;
            if (!ValidateEpmNumber(out epmNumErr))
            {
                expModuleErrorList.Add(epmNumErr);
                validateResult = false;
            }
            List<ErrorDesPair> epmContinuityErr = null;
            if (!ValidateEpmsContinuity(out epmContinuityErr))
            {
                expModuleErrorList.AddRange(epmContinuityErr);
                validateResult = false;
            }

            return validateResult;
        }

        //Check all Epm's config: config data, IsActive field
        private bool ValidateEpmConfiguration(out List<ErrorDesPair> expModuleErrorList)
        {
            expModuleErrorList = new List<ErrorDesPair>();
            bool validateResult = true;
            List<ErrorDesPair> allEpmConfigErr = null;
            if (!ValidateAllEpmsConfig(out allEpmConfigErr))
            {
                expModuleErrorList.AddRange(allEpmConfigErr);
                validateResult = false;
            }
            return validateResult;
        }

        //Check each module's slot ID, and the instance count of the same module
        private bool ValidateModuleSlotAndInstanceCount(out List<ErrorDesPair> errorList)
        {
            errorList = new List<ErrorDesPair>();
            bool validateResult = true;
            // The module manager resolves each config entry's identity (vendor, product type,
            // product code, series revision) to a module description. The slot and instance-count
            // helpers then check that description.
            IIOModuleManager ioModuleManager = BuildTaskHelper.GetIOModuleManager();
            // This looks the config up again through DeviceInfo instead of using the cached field;
            // a null result skips the status refresh and the slot checks.
            ExpansionIOConfig cipObj = DeviceInfo.Instance.FindObject<CIPObject>(SuperTDBConstants.GUID_ExpansionIOConfig) as ExpansionIOConfig;
            //We might need to update the IsActiveYesOrNo on Optional Module
            if (cipObj == null)
                return validateResult;
            // Refreshes the optional status on this looked-up object before the loop reads its
            // modules.
            cipObj.ValidateExpansionModulesOptionalStatus();
            foreach (IOObject ioObj in cipObj.ExpansionIOConfigs)
            {
                IOObjectExpansion ioObjExpn = ioObj as IOObjectExpansion;
                if (ioObjExpn != null)
                {
                    ExpansionIOConfigElement configElem = ioObjExpn.GetConfigElement() as ExpansionIOConfigElement;
                    if (configElem != null)
                    {
                        // Entries the manager cannot resolve give null and are skipped here. The
                        // unknown-module check in ValidateSingleEpmConfig reports them as warnings
                        // instead.
                        IIOModuleEx module = ioModuleManager.GetIOModule(null,
                                                                    configElem.VendorID,
                                                                    configElem.ProductType,
                                                                    configElem.ProductCode,
                                                                    configElem.SeriesRev) as IIOModuleEx;
                        if (module != null)
                        {
                            // The config slot is one-based. The zero-based value goes to both
                            // helpers, and they append their own errors to errorList.
                            int nSlotID = ioObjExpn.GetSlotID() - 1;

                            if (!ValidateModuleSlot(module, nSlotID, errorList))
                            {
                                validateResult = false;
                            }

                            // Counts the modules that share this identity, using the resolved
                            // module's revision, so the instance-count helper can check it against
                            // the module's limit.
                            int moduleCnt = cipObj.GetModuleCount(module.VendorID,
                                                                       module.ProductType,
                                                                       module.ProductCode,
                                                                       module.ModuleRevision);

                            if (!ValidateModuleInstanceCount(module, nSlotID, moduleCnt, errorList))
                            {
                                validateResult = false;
                            }
                        }
                    }
                }
            }
            return validateResult;
        }

        /// <summary>
        /// Reports modules whose optional status is invalid, but only when the presenter says the
        /// catalog item supports the optional feature. Unsupported items with an invalid status
        /// produce no error.
        /// </summary>
        private bool ValidateOptionalModuleConfig(out List<ErrorDesPair> errorList)
        {
            errorList = new List<ErrorDesPair>();
            // Refreshes the optional status on every element first, so the IsOptionalStatusValid
            // flag read below is current.
            this.expansionIOConfig.ValidateExpansionModulesOptionalStatus();
            foreach (IOObject ioObj in this.expansionIOConfig.ExpansionIOConfigs)
            {
                ExpansionIOConfigElement configElem = ioObj.GetConfigElement() as ExpansionIOConfigElement;
                if (configElem != null)
                {
                    //Config data validate
                    if (!configElem.IsOptionalStatusValid)
                    {
                        // Here the slot stays one-based in both the message and slotID. Only the
                        // presenter lookups use the zero-based value.
                        int nSlotID = ioObj.GetSlotID();
                        //Get catalog id from presenter
                        string catalogId = ExpansionIOPresenter.Instance.GetValue<string>(ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp, nSlotID - 1, ExpansionIOPresenter.Instance.EmptyStr);
                        //Check if it support enable or disable and get error message
                        if (ExpansionIOPresenter.Instance.IsOptionalFeatureSupported(catalogId, nSlotID - 1))
                        {
                            // The message template depends on whether the module is flagged
                            // optional or required. Both entries carry the expansion category as
                            // their page ID.
                            if (configElem.IsOptionalModule)
                            {
                                ErrorDesPair errorDes = new ErrorDesPair()
                                {
                                    errType = CCWBuildErrorType.Error,
                                    pageID = SuperTDBConstants.CAT_ExpansionIO.ToString(),
                                    errorMessage = string.Format(PresentationAndUIRes.ExpansionIOOptionalModuleConfigError, catalogId, nSlotID.ToString()),
                                    slotID = nSlotID
                                };
                                errorList.Add(errorDes);
                            }
                            else
                            {
                                ErrorDesPair errorDes = new ErrorDesPair()
                                {
                                    errType = CCWBuildErrorType.Error,
                                    pageID = SuperTDBConstants.CAT_ExpansionIO.ToString(),
                                    errorMessage = string.Format(PresentationAndUIRes.ExpansionIORequiredModuleConfigError, catalogId, nSlotID.ToString()),
                                    slotID = nSlotID
                                };
                                errorList.Add(errorDes);
                            }

                        }
                    }
                }
            }

            return !errorList.Any();
        }

        //Check if number of Epm in config data is smaller than DeviceInfo
        private bool ValidateEpmNumber(out ErrorDesPair errorDes)
        {
            errorDes = new ErrorDesPair();
            // The limit comes from BuildTaskHelper.GetNEONum, while the message text reads
            // SuperTDB.Instance.NumNEO.
            if (this.expansionIOConfig.ExpansionIOConfigs.Count > BuildTaskHelper.GetNEONum())
            {
                errorDes.errorMessage = string.Format(PresentationAndUIRes.ExpansionIONumExceedMessage, SuperTDB.Instance.NumNEO);
                errorDes.slotID = BuildTaskHelper.GetNEONum() - 1;
                return false;
            }
            return true;
        }

        //Check if Epm index is continuous
        private bool ValidateEpmsContinuity(out List<ErrorDesPair> errorDesList)
        {
            errorDesList = new List<ErrorDesPair>();
            bool validate = true;
            for (int i = 0; i < this.expansionIOConfig.ExpansionIOConfigs.Count; i++)
            {
                // FindModule takes a one-based slot number, so index i is looked up as i + 1.
                IOObjectExpansion ioObjExpn = (IOObjectExpansion)this.expansionIOConfig.FindModule((uint)(i + 1));
                if (ioObjExpn == null)  //ioObjExpn==null, it means index is not continuous
                {
                    ErrorDesPair currErrorDes = new ErrorDesPair()
                    {
                        errorMessage = PresentationAndUIRes.ExpansionIOConfigNotContiguousMessage,
                        slotID = i
                    };
                    errorDesList.Add(currErrorDes);
                    validate = false;
                }
            }
            return validate;
        }

        /// <summary>
        /// Checks each occupied slot from 1 up to the configured maximum. Empty slots are skipped,
        /// and the errors from every slot are collected.
        /// </summary>
        private bool ValidateAllEpmsConfig(out List<ErrorDesPair> errorDesList)
        {
            errorDesList = new List<ErrorDesPair>();
            bool validateResult = true;
            IIOModuleManager ioModuleManager = BuildTaskHelper.GetIOModuleManager();
            //Since Epm index is continuous, it must has equal or more config data than the constant NumNEO so we can use NumNEO here.
            for (int i = 0; i < BuildTaskHelper.GetNEONum(); i++)
            {
                IOObjectExpansion ioObjExpn = this.expansionIOConfig.FindModule((uint)(i + 1)) as IOObjectExpansion;
                List<ErrorDesPair> singleEpmConfigErr;
                if (ioObjExpn != null && !ValidateSingleEpmConfig(ioModuleManager, ioObjExpn, out singleEpmConfigErr))
                {
                    errorDesList.AddRange(singleEpmConfigErr);
                    validateResult = false;
                }
            }
            return validateResult;
        }

        //ConfigData conversion and validate
        private bool ValidateSingleEpmConfig(IIOModuleManager ioModuleManager, IOObjectExpansion expansionIOObj, out List<ErrorDesPair> errorDesList)
        {
            errorDesList = new List<ErrorDesPair>();
            if (expansionIOObj == null)
                return true;
            ExpansionIOConfigElement expnConfigElem = expansionIOObj.GetConfigElement() as ExpansionIOConfigElement;
            ExpansionIODataElement dataElem = expansionIOObj.GetDataElement() as ExpansionIODataElement;
            // A zero-based slot is used for the error entries and for the invalid-config message
            // text.
            int slotID = expansionIOObj.GetSlotID() - 1;
            bool validateResult = true;
            List<string> strErrors;

            if ((expnConfigElem != null) && (dataElem != null))
            {
                strErrors = null;
                if (!ioModuleManager.ValidateModuleConfigData(
                            null,
                            expnConfigElem.VendorID,
                            expnConfigElem.ProductType,
                            expnConfigElem.ProductCode,
                            expnConfigElem.SeriesRev,
                            dataElem.Data,
                            out strErrors))
                {
                    // One error pair is produced from each string the module manager returned, all
                    // tagged with this slot.
                    errorDesList.AddRange(GenerateErrorDesPair(strErrors, slotID));
                    validateResult = false;
                }
            }

            List<string> strInvalidErrors;
            if ((expnConfigElem != null) && (dataElem != null))
            {
                strInvalidErrors = new List<string>();
                if (dataElem.IsInvalidConfigData)
                {
                    strInvalidErrors.Add(string.Format(DataAndMetadataRes.ExpansionIOInvalidConfigMessage, slotID));
                    errorDesList.AddRange(GenerateErrorDesPair(strInvalidErrors, slotID));
                    validateResult = false;
                }
            }

            List<ErrorDesPair> unknownModuleErrorList;
            // Receives the one-based slot, because ValidateUnknownModule shifts it itself.
            if (expnConfigElem != null && !ValidateUnknownModule(expnConfigElem, expansionIOObj.GetSlotID(), out unknownModuleErrorList))
            {
                // The compile status is set for unknown modules before their errors are added.
                SetUnknownModuleCompileStatus();
                errorDesList.AddRange(unknownModuleErrorList);
                validateResult = false;
            }

            return validateResult;
        }

        /// <summary>
        /// Flags a module whose identity the module manager does not list as supported. The entry
        /// is typed as a Warning, but the method still returns false.
        /// </summary>
        private bool ValidateUnknownModule(ExpansionIOConfigElement expnConfigElem, int slotID, out List<ErrorDesPair> errorDesList)
        {
            errorDesList = new List<ErrorDesPair>();
            if (expnConfigElem == null)
                return true;
            bool validateResult = true;
            IIOModuleManager ioModuleManager = BuildTaskHelper.GetIOModuleManager();
            if (!ioModuleManager.IsModuleSupported(null,
                            expnConfigElem.VendorID,
                            expnConfigElem.ProductType,
                            expnConfigElem.ProductCode,
                            expnConfigElem.SeriesRev))
            {
                validateResult = false;
                ErrorDesPair errorDes = new ErrorDesPair()
                {
                    errorMessage = string.Format(DataAndMetadataRes.ExpansionUnknownModuleMessage, slotID),
                    slotID = slotID - 1,
                    errType = CCWBuildErrorType.Warning
                };
                errorDesList.Add(errorDes);

            }

            return validateResult;
        }
    }
}
