/*
 * Runs the datalog step of a Micro800 build: it checks each configured datalog variable against
 * the project's symbol table, records virtual addresses and per-item validity, and writes the VA
 * file only when every check passes. Execute stops early unless datalog is supported and a datalog
 * config object with a manager exists, and it stores that manager in a field. Compile and
 * ValidateVariables then use that field, so the field must be set before Compile runs. Validation
 * marks sets and variables valid or invalid, fills their error messages and saves the config to
 * XML before Compile decides whether to write the VA file and set the compile status.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.BuildTask;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.Logger;
using System.Diagnostics;
using System.Reflection;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Framework.Types;


namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    // Tool definition
    [Export(typeof(ICCWBuildTask))]
    public class DatalogBuildTask : Micro800BuildTask
    {
        #region Fields
        /// <summary>
        /// Created on the first read of Logger and reused after that.
        /// </summary>
        private static CCWLogger logger;
        /// <summary>
        /// Set by Execute from the datalog config object; Compile and ValidateVariables dereference
        /// it without a null check.
        /// </summary>
        private DLG_Manager DLG_Manager;
        #endregion Fields

        #region Methods

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    // GetCurrentMethod here is the property getter, so DeclaringType is this class
                    // and the logger is named after DatalogBuildTask.
                    logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        /// <summary> 
        /// Constructor
        /// </summary>
        public DatalogBuildTask()
        {
        }

        /// <summary>
        /// The default empty dataset name leaves NavigationLevel1 blank, as with errors for a file
        /// write failure, a resolver start failure or too many datasets.
        /// </summary>
        private FeaturePageBuildError CreateBuildError(string description, string datasetName = "")
        {
            return new FeaturePageBuildError()
            {
                Type = CCWBuildErrorType.Error,
                Description = description,
                ErrorPath = "Datalog",
                FeatureCategory = SuperTDBConstants.CAT_Datalog,
                NavigationLevel1 = datasetName
            };
        }

        /// <summary>
        /// NavigationLevel2 holds the variable's Index as text, so index 5 becomes "5".
        /// </summary>
        private FeaturePageBuildError CreateBuildError(string description, string datasetName, int variableIndex)
        {
            FeaturePageBuildError buildError = CreateBuildError(description, datasetName);
            buildError.NavigationLevel2 = variableIndex.ToString();
            return buildError;
        }
        public override List<Micro800BuildError> Execute()
        {
            // Returns null, not an empty list, when datalog is unsupported or the config is
            // missing, so callers must handle a null result.
            if (!BuildTaskHelper.IsSupportDatalog())
            {
                return null;
            }
            ICIPConfigObject obj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_DatalogConfig, 0xFFFF);
            if (obj != null)
            {
                DatalogObject dlgConfig = obj as DatalogObject;

                this.DLG_Manager = dlgConfig.DLG_Manager;
                // A missing manager is only logged and yields null, so no build error is reported
                // for it.
                if (this.DLG_Manager == null)
                {
                    Logger.DebugFormat("Failed to get DLG_Manager.");
                    return null;
                }
            }
            else
            {
                return null;
            }

            // The shell utilities service is passed on to validation, which asks it for the symbol
            // table utilities.
            ICCWShellUtilities ccwShellUtils = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities;
            List<Micro800BuildError> errorList;
            Compile(ccwShellUtils, out errorList);
            return errorList;
        }

        /// <summary>
        /// result stays true only if validation passes and the VA file is written; SetCompileStatus
        /// receives that single outcome.
        /// </summary>
        public void Compile(ICCWShellUtilities ccwShellUtils, out List<Micro800BuildError> errList)
        {
            bool result = true;
            errList = new List<Micro800BuildError>(); // Create an empty list, let the caller to decide how to merge it.
            
            // Always delete the VA file first, else it will be a mess later.
            DLG_Manager.DeleteVAFile();

            // When validation fails, the VA file stays deleted, so no file from an earlier build
            // is left behind.
            if (this.ValidateVariables(ccwShellUtils, errList))
            {
                // Some error if file cannot be created, root cause:
                //      1. Folder not created
                //      2. No write access for the folder
                if (!DLG_Manager.WriteVAFile(true))
                {
                    // The file is deleted again after a failed write, and one error with no
                    // dataset is reported.
                    errList.Add(CreateBuildError(DataAndMetadataRes.DatalogWriteDLGFileFailMessage));
                    DLG_Manager.DeleteVAFile();
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            //Update the compile status
            DLG_Manager.SetCompileStatus(result);

        }

        /// <summary>
        /// Get error information according the error flag
        /// </summary>
        /// <param name="errorFlag">VA resolve error code</param>
        /// <param name="varName">variable name</param>
        private string GetVAResolverErrorMessage(VAResolverErrorFlag errorFlag, string varName = null)
        {
            // Three of the resource and handle flags share the general failure message, and an
            // unresolved address names the variable or uses "Unknown"; any other flag, NO_ERROR
            // included, gives null.
            switch (errorFlag)
            {
                case VAResolverErrorFlag.SYMBOL_TABLE_NOT_FOUND:
                    return DataAndMetadataRes.VAResolverSymbolTableNotExistMessage;
                case VAResolverErrorFlag.CANNOT_GET_RESOURCE_FROM_HABPRO:
                    return DataAndMetadataRes.VAResolverGeneralFailMessage;
                case VAResolverErrorFlag.CANNOT_GET_HANDLE:
                    return DataAndMetadataRes.VAResolverGeneralFailMessage;
                case VAResolverErrorFlag.RESOURCE_NOT_FOUND:
                    return DataAndMetadataRes.VAResolverGeneralFailMessage;
                case VAResolverErrorFlag.UNRESOLVED_VARIABLE_ADDRESS:
                    if (!string.IsNullOrEmpty(varName))
                        return string.Format(DataAndMetadataRes.VAResolverAddressCannotResolvedMessage, varName);
                    else
                        return string.Format(DataAndMetadataRes.VAResolverAddressCannotResolvedMessage, "Unknown");
                default:
                    return null;

            }
        }

        /// <summary>
        /// Validate whether the variable data type changed in variable name file
        /// </summary>
        private bool ValidateVariableDataTypeUnChanged(DLGRCP_VarVA varVA, DLGRCP_Set setVA)
        {
            // Looks up the variable's current standard datatype by name, maps it to the DLGRCP
            // datatype and compares it with the stored VarDataType, so a variable retyped since it
            // was logged fails.
            int type = Micro800Utility.GetVariableStandardDatatypeEnum(varVA.Name);
            if (varVA.VarDataType != DLGRCP_Helper.GetDLGRCPDatatype(type))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks both the variable and its whole set invalid with the same message and clears the
        /// caller's result through ref; a later failing variable in the same set overwrites the
        /// set's message.
        /// </summary>
        private void InvalidateBuildObjects(string errorMsg, DLGRCP_Set dlgSet, DLGRCP_VarVA dlgVar, ref bool validation)
        {
            validation = false;
            dlgVar.Valid = false;
            dlgSet.Valid = false;
            dlgVar.ErrorMsg = errorMsg;
            dlgSet.ErrorMsg = errorMsg;
        }

        /// <summary>
        /// Validate Variables: 1. Variable number; 2. Variable name exists 3. Variable number of strings. 4. Variable dimension
        /// </summary>
        private bool ValidateVariables(ICCWShellUtilities ccwShellUtils, List<Micro800BuildError> errList)
        {
            bool result = true;

            // Get DatalogConfig
            DLGRCP_Config dlgConfig = this.DLG_Manager.DatalogConfig;
            if (dlgConfig == null)
            {
                Logger.DebugFormat("Failed to get DLGRCP_Config.");
                return false;
            }

            // The using block disposes the symbol table utilities on exit; the null check inside
            // it returns false before any resolver call.
            using (ISymbolTableUtils symTableUtils = ccwShellUtils.GetSymbolTableUtils())
            {
                if (symTableUtils == null)
                {
                    Logger.Error(string.Format("Failed to get ISymbolTableUtils interface!"));
                    return false;
                }

                VAResolverErrorFlag flag = VAResolverErrorFlag.NO_ERROR;
                // VAResolverBegin must succeed before any VAResolverGetVA call; on the normal path
                // VAResolverEnd runs whether or not Begin succeeded.
                flag = symTableUtils.VAResolverBegin();
                if (flag != VAResolverErrorFlag.NO_ERROR)
                {
                    result = false;
                    errList.Add(CreateBuildError(this.GetVAResolverErrorMessage(flag)));
                }
                else if (dlgConfig.DLGRCP_Set != null)
                {
                    // More than 10 datasets adds an error, but every set is still validated so
                    // each variable gets its own errors too.
                    if (dlgConfig.DLGRCP_Set.Count > 10)
                    {
                        errList.Add(CreateBuildError(DataAndMetadataRes.DatalogBuildDataSetExceedMaximumMessage));
                        result = false;
                    }

                    foreach (DLGRCP_Set dlgSet in dlgConfig.DLGRCP_Set)
                    {
                        // Flags are reset at the start of each build so results from a previous
                        // build do not carry over.
                        dlgSet.ErrorMsg = string.Empty;
                        dlgSet.Valid = true;

                        // The string count is per dataset and starts again at zero for each set.
                        int stringTypeCounter = 0;

                        // Over 128 variables gives one error for the set and skips its variables
                        // entirely, so their flags are not reset and the set's own Valid and
                        // ErrorMsg are left unchanged.
                        if (dlgSet.DLGRCP_VarVA.Count > 128)
                        {
                            errList.Add(CreateBuildError(string.Format(DataAndMetadataRes.DatalogBuildDataSetVariableExceedMaximumRecipeListMessage, dlgSet.Name), dlgSet.Name));
                            result = false;
                        }
                        else
                        {
                            foreach (DLGRCP_VarVA dlgVar in dlgSet.DLGRCP_VarVA)
                            {
                                dlgVar.ErrorMsg = string.Empty;
                                dlgVar.Valid = true;

                                // STRING variables are counted before any other check, so a string
                                // variable that later fails still counts toward the limit.
                                if (string.Equals(dlgVar.ISaDataType, "STRING", StringComparison.OrdinalIgnoreCase))
                                {
                                    stringTypeCounter++;
                                }

                                // The checks run in a fixed order: exists, datatype unchanged, not
                                // complex, not a structure element, not user-defined, at most 3
                                // dimensions, string limit, and then VA resolve. The first failure
                                // moves on to the next variable, so each variable yields at most
                                // one error, and several checks reuse the not-exist message.
                                if (!Micro800Utility.VariableExistsInResource(dlgVar.Name))
                                {
                                    string errMsg = string.Format(DataAndMetadataRes.DatalogBuildVariableNotExistMessage, dlgVar.Name, dlgVar.ISaDataType, dlgSet.Name);
                                    errList.Add(CreateBuildError(errMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }

                                if (!ValidateVariableDataTypeUnChanged(dlgVar, dlgSet))
                                {
                                    string errMsg = string.Format(DataAndMetadataRes.DatalogBuildVariableNotExistMessage, dlgVar.Name, dlgVar.ISaDataType, dlgSet.Name);
                                    errList.Add(CreateBuildError(errMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }

                                #region Resolve Validation
                                ZalveLia_RESULT ret = ZalveLia_RESULT.SUCCESS;
                                bool isComplex = false;
                                ret = Micro800Utility.VariableIsComplex(dlgVar.Name, out isComplex);
                                // A failed lookup is treated the same as a complex variable, and
                                // the same rule holds for the structure and user-defined checks
                                // below.
                                if (isComplex || ret != ZalveLia_RESULT.SUCCESS)
                                {
                                    string errMsg = string.Format(DataAndMetadataRes.DatalogBuildVariableNotExistMessage, dlgVar.Name, dlgVar.ISaDataType, dlgSet.Name);
                                    errList.Add(CreateBuildError(errMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }
                                bool isElementOfStructure = false;
                                ret = Micro800Utility.VariableIsElementOfStructure(dlgVar.Name, out isElementOfStructure);
                                if (isElementOfStructure || ret != ZalveLia_RESULT.SUCCESS)
                                {
                                    string errMsg = string.Format(DataAndMetadataRes.DatalogBuildVariableNotExistMessage, dlgVar.Name, dlgVar.ISaDataType, dlgSet.Name);
                                    errList.Add(CreateBuildError(errMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }
                                bool isUserDefine = false;
                                ret = Micro800Utility.VariableDatatypeIsUserDefined(dlgVar.Name, out isUserDefine);
                                if (isUserDefine || ret != ZalveLia_RESULT.SUCCESS)
                                {
                                    string errMsg = string.Format(DataAndMetadataRes.DatalogBuildVariableNotExistMessage, dlgVar.Name, dlgVar.ISaDataType, dlgSet.Name);
                                    errList.Add(CreateBuildError(errMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }
                                #endregion

                                #region Dimension Validation
                                int dim = 0;
                                ret = Micro800Utility.GetVariableDimension(dlgVar.Name, out dim);
                                // Three dimensions is the most allowed, so dim 3 passes and dim 4
                                // is rejected.
                                if (dim > 3 || ret != ZalveLia_RESULT.SUCCESS)
                                {
                                    string errMsg = string.Format(DataAndMetadataRes.DatalogBuildVariableNotExistMessage, dlgVar.Name, dlgVar.ISaDataType, dlgSet.Name);
                                    errList.Add(CreateBuildError(errMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }
                                #endregion

                                #region String Type Number Limit Validation
                                // The counter goes up in list order, so the first four STRING
                                // variables pass and the fifth and later ones are rejected.
                                if(stringTypeCounter > 4)
                                {
                                    string errMsg = string.Format(DataAndMetadataRes.DatalogBuildStringTypeLimitExceededMessage, dlgVar.Name, dlgVar.ISaDataType, dlgSet.Name);
                                    errList.Add(CreateBuildError(errMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }
                                #endregion

                                #region VA Resolve
                                UInt32 VA = 0;
                                // The name is turned into its full form before lookup; the stored
                                // Name is left unchanged.
                                string fullVarName = DLGRCP_Helper.GenerateVariableName(dlgVar.Name);
                                flag = symTableUtils.VAResolverGetVA(fullVarName, ref VA);
                                if (flag == VAResolverErrorFlag.NO_ERROR)
                                {
                                    // The cast keeps only the low 16 bits of the resolved address,
                                    // so 0x12345 would be stored as 0x2345.
                                    dlgVar.VirtualAddress = (ushort)VA;
                                }
                                else
                                {
                                    string errorMsg = this.GetVAResolverErrorMessage(flag, dlgVar.Name);
                                    errList.Add(CreateBuildError(errorMsg, dlgSet.Name, dlgVar.Index));
                                    this.InvalidateBuildObjects(errorMsg, dlgSet, dlgVar, ref result); // mark this variable as invalid in dlg_prj.xml
                                    continue;
                                }
                                #endregion
                            }
                        }

                    }
                }
                else
                {
                    Logger.DebugFormat("Failed to get DLGRCP_Set.");
                }
                symTableUtils.VAResolverEnd();
            }

            // Saves the Valid and ErrorMsg flags to XML even when the resolver failed to start;
            // the early returns above skip this save.
            DLG_Manager.SaveToXMLFile(null);

            return result;
        }

        #endregion

    }
}
