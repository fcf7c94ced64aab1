/*
 * Base class for optional module build tasks. Subclasses supply the error path prefix and the
 * feature category. Validation steps collect ErrorDesPair records, either by parsing
 * "message|pageID" strings or through the slot and instance-count checks. Those records are then
 * turned into FeaturePageBuildError objects with either a caller-given path or a path built from
 * the prefix, slot and page. The instance-count check keeps state in validatedModules across
 * calls, so a module type is judged only on its first check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.Micro800.Globalization;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Base MSP Tasks
    /// </summary>
    public abstract class MspModuleBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// GenerateBuildErrorFormat prepends this text to the slot ID, and to the page ID when
        /// there is one.
        /// </summary>
        protected abstract string GetErrorPathPrefix();

        protected abstract Guid GetFeatureCategory();

        /// <summary>
        /// Commits true under the unknown-module compile status key on the bridge manager. Nothing
        /// here sets it back to false.
        /// </summary>
        protected void SetUnknownModuleCompileStatus()
        {
            CCWSingleton.Instance.GetCCWBridgeManager().Commit(CCWBridgeManagerConstants.UnknownModuleCompileStatus, true);
        }

        /// <summary>
        /// Generate error list
        /// </summary>
        /// <param name="errorList">Error list</param>
        /// <param name="slotID">Slot ID</param>
        /// <returns></returns>
        protected List<ErrorDesPair> GenerateErrorDesPair(List<string> errorList, int slotID)
        {
            List<ErrorDesPair> errorDesPairList = new List<ErrorDesPair>();

            if (null != errorList)
            {
                if (errorList.Count() > 0)
                {
                    foreach (var err in errorList)
                    {
                        var errDesPair = new ErrorDesPair();
                        // For example, "Value out of range|Page2" gives the message "Value out of
                        // range" and the page ID "Page2". Text with no '|' becomes the whole
                        // message with a null page ID. Segments after the second are dropped. Only
                        // the page ID is trimmed.
                        String[] arr = err.Split('|');

                        if (null != arr)
                        {
                            errDesPair.errorMessage = arr[0];
                            if (arr.Count() >= 2)
                            {
                                errDesPair.pageID = arr[1].Trim();
                            }
                        }
                        errDesPair.slotID = slotID;
                        // Every parsed entry is marked as an error, whatever its text.
                        errDesPair.errType = CCWBuildErrorType.Error;
                        errorDesPairList.Add(errDesPair);
                    }
                }               
            }
            return errorDesPairList;
        }

        /// <summary>
        /// Uses the caller's path and category for every entry. The slot goes into NavigationLevel1
        /// as a decimal string, and the page ID is not used.
        /// </summary>
        protected List<Micro800BuildError> GenerateOptionalModuleBuildError(List<ErrorDesPair> errorLists, Guid featureCategory, string errorPath)
        {
            List<Micro800BuildError> errorList = new List<Micro800BuildError>();

            if (errorLists == null || errorLists.Count == 0)
                return errorList;

            foreach (var err in errorLists)
            {
                var error = new FeaturePageBuildError()
                {
                    Type = err.errType,
                    Description = err.errorMessage,
                    ErrorPath = errorPath,
                    FeatureCategory = featureCategory,
                    NavigationLevel1 = err.slotID.ToString() 
                };

                errorList.Add(error);

            }
            return errorList;
        }

        protected List<Micro800BuildError> GenerateBuildErrorFormat(List<ErrorDesPair> errorLists)
        {
            List<Micro800BuildError> errorList = new List<Micro800BuildError>();

            if (errorLists == null || errorLists.Count == 0)
                return errorList;

            foreach (var err in errorLists)
            {
                var error = new FeaturePageBuildError()
                {
                    Type = err.errType,
                    Description = err.errorMessage,
                    FeatureCategory = GetFeatureCategory()
                };

                string errPathHead = GetErrorPathPrefix();
                // With prefix "Slot", slot 2 and page "P1", the path is "Slot2.P1"; with a null
                // page it is "Slot2". An input ending in '|' gives an empty page ID, so the path
                // ends with a dot.
                error.ErrorPath = (err.pageID != null) ? (errPathHead + err.slotID + "." + err.pageID) : (errPathHead + err.slotID);
  
                errorList.Add(error);
            }
            return errorList;
        }

        /// <summary>
        /// Check if module is supported in the current slot
        /// </summary>
        /// <param name="module"></param>
        /// <param name="slotID"></param>
        /// <param name="errorList"></param>
        /// <returns></returns>
        protected bool ValidateModuleSlot(IIOModuleEx module, int slotID, List<ErrorDesPair> errorList)
        {
            // The message shows slotID + 1, so zero-based slot 0 is reported to the user as slot
            // 1.
            if (module.IsSupportedSlot(slotID) == false)
            {
                var error = new ErrorDesPair
                {
                    errType = CCWBuildErrorType.Error,
                    slotID = slotID,
                    errorMessage = string.Format(PresentationAndUIRes.ModuleSlotNotValid, module.CatalogName, slotID + 1)
                };
                errorList.Add(error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if module instanece count exceeds MaxNumInSlots
        /// </summary>
        /// <param name="module">Current module under check</param>
        /// <param name="slotID">Current module slot</param>
        /// <param name="currInstanceCount">Current module instance count in all slots</param>
        /// <param name="errorList">Error List</param>
        /// <returns>True if the instance count is valid, otherwise returns false</returns>
        protected bool ValidateModuleInstanceCount(IIOModuleEx module, int slotID, int currInstanceCount, List<ErrorDesPair> errorList)
        {
            // Check if module has been checked
            if (this.IsModuleInstanceCountChecked(module)) return true;
            // A module type is checked only once per Execute call; later slots with the same type
            // return true without adding another error.
            this.validatedModules.Add(module);
           
            // Check if instance count exceeds MaxNumInSlots
            if (currInstanceCount <= ((IIOModule)module).MaxNumInSlots) return true;

            // Reached only when the count is greater than MaxNumInSlots. For example, with a
            // maximum of 2, a count of 2 passes and a count of 3 gives this error.
            var error = new ErrorDesPair
            {
             
                errType = CCWBuildErrorType.Error,
                slotID = slotID,
                errorMessage = string.Format(PresentationAndUIRes.ModuleInstanceCountExceed, ((IIOModule)module).MaxNumInSlots, module.CatalogName)
            };
            errorList.Add(error);

            return false;
        }

        /// <summary>
        /// Compares five identity fields instead of references, so separate instances of the same
        /// module type in different slots count as already checked.
        /// </summary>
        private bool IsModuleInstanceCountChecked(IIOModuleEx module)
        {
            return this.validatedModules
                .Where(md => ((IIOModule)module).ModuleID == ((IIOModule)md).ModuleID 
                          && ((IIOModule)module).VendorID == ((IIOModule)md).VendorID 
                          && ((IIOModule)module).ProductType == ((IIOModule)md).ProductType 
                          && ((IIOModule)module).ProductCode == ((IIOModule)md).ProductCode
                          && ((IIOModule)module).ModuleRevision == ((IIOModule)md).ModuleRevision).Any();
        }

        /// <summary>
        /// Appended to by ValidateModuleInstanceCount and read by IsModuleInstanceCountChecked.
        /// This class never removes entries.
        /// </summary>
        protected IList<IIOModuleEx> validatedModules = new List<IIOModuleEx>();
    }
}
