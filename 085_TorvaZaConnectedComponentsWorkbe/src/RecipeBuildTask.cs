/*
 * Validates the recipe datasets against the current project variables and, when every check
 * passes, writes the recipe VA file. Execute checks that recipes are supported, loads the recipe
 * configuration object into the RCP_Manager field and hands the shell utilities to Compile.
 * Compile deletes the old VA file, runs ValidateVariables, writes a new VA file only on success
 * and records the result as the recipes' compile status. ValidateVariables opens a VA resolver
 * session, enforces limits per dataset and per variable, stores each resolved address on its
 * variable and saves the configuration to XML. Compile and ValidateVariables both use the
 * RCP_Manager that Execute sets, so Execute must run first.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    #region Namespaces

    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using SELDALOR.Logger;
    using System.Reflection;
    using System.Diagnostics;
    using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using SELDALOR.Framework.Types;
    using SELDALOR.CCWShellUtilities;
    using SELDALOR.Micro800.Globalization;

    #endregion

    /// <summary>
    /// RecipeBuildTask
    /// Validates the recipe variables and writes the recipe VA file
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class RecipeBuildTask : Micro800BuildTask
    {
        #region Fields

        /// <summary>
        /// Shared by all instances and created on first use through the Logger property.
        /// </summary>
        private static CCWLogger logger;

        /// <summary>
        /// Assigned only in Execute. Compile and ValidateVariables dereference it without a null
        /// check, so calling the public Compile on a fresh instance fails.
        /// </summary>
        private RCP_Manager RCP_Manager;

        #endregion Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static CCWLogger Logger
        {
            // The logger is built once and then reused; later reads return the cached instance.
            get
            {
                if (logger == null)
                {
                    // Inside this getter, GetCurrentMethod returns the property accessor, so
                    // DeclaringType is RecipeBuildTask and the logger is named after this class.
                    logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger;
            }
        }

        #region Constructor

        public RecipeBuildTask()
        { }

        /// <summary>
        /// Errors built without a dataset name get an empty NavigationLevel1, which is the case for
        /// whole-recipe errors such as a failed resolver start or too many datasets.
        /// </summary>
        private FeaturePageBuildError CreateBuildError(string description, string datasetName = "")
        {
            return new FeaturePageBuildError()
            {
                Type = CCWBuildErrorType.Error,
                Description = description,
                ErrorPath = "Recipe",
                FeatureCategory = SuperTDBConstants.CAT_Recipe,
                NavigationLevel1 = datasetName,//dataset name column.
            };
        }

        /// <summary>
        /// Adds the variable's index as text for the second navigation level, so index 7 in dataset
        /// "Mix" gives NavigationLevel1 "Mix" and NavigationLevel2 "7".
        /// </summary>
        private FeaturePageBuildError CreateBuildError(string description, string datasetName, int variableIndex)
        {
            FeaturePageBuildError buildError = CreateBuildError(description, datasetName);
            buildError.NavigationLevel2 = variableIndex.ToString();
            return buildError;
        }

        #endregion Constructor
        #region BuildTask

        /// <summary>
        /// overriding abstract implementation of Execute
        /// </summary>
        /// <returns></returns>
        public override List<Micro800BuildError> Execute()
        {
            // Returns null rather than an empty list when recipes are unsupported or no usable
            // recipe manager exists, so callers must accept a null result.
            if (!BuildTaskHelper.IsSupportRecipe())
            {
                return null;
            }

            //First, get the recipe configuration object
            ICIPConfigObject recipeConfigObj = DeviceInfo.Instance.FindObject<ICIPConfigObject>(SuperTDBConstants.GUID_RecipeConfig);
            if (recipeConfigObj != null)
            {
                RecipeObject recipeObj = recipeConfigObj as RecipeObject;
                // The manager is kept in a field because Compile and ValidateVariables read it
                // rather than taking it as a parameter.
                RCP_Manager = recipeObj.RCP_Manager;
                if (RCP_Manager == null)
                {
                    Logger.DebugFormat("Failed to get RCP_Manager.");
                    return null;
                }
            }
            else
            {
                return null;
            }

            //Second, get CCWShellUtilities object
            ICCWShellUtilities shellUtilities = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities as string) as ICCWShellUtilities;
            List<Micro800BuildError> errList;
            // Compile always assigns a new list, so errList is non-null whenever this point is
            // reached.
            this.Compile(shellUtilities, out errList);
            return errList;
        }

        public void Compile(ICCWShellUtilities shellUtilities, out List<Micro800BuildError> errList)
        {
            // Starts optimistic; only a failed validation or a failed file write sets it to false.
            bool compileStatus = true;
            // The VA file is deleted before validation so that a failed build never leaves a stale
            // file behind, even when every variable was removed from the datasets.
            errList = new List<Micro800BuildError>();
            //always delete va.dat file if exists, user may be deleted all variables from recipe datasets in compile.
            RCP_Manager.DeleteVAFile();
            //validate the variables.
            if (ValidateVariables(shellUtilities, errList))
            {
                //generate dlg..dat file.
                if (!RCP_Manager.WriteVAFile(true))
                {
                    // The write failure is reported without a dataset name, and the file is
                    // deleted again so a partly written file does not remain.
                    errList.Add(CreateBuildError(DataAndMetadataRes.RecipeWriteDLGFileFailMessage));
                    //always delete va.dat file if exists
                    RCP_Manager.DeleteVAFile();
                    compileStatus = false;
                }
            }
            else
            {
                // Validation errors are already in errList; this only carries the failure into the
                // compile status set below.
                compileStatus = false;
            }
            //failed build scenario, mark the recipes with 'invalid' compile status.
            RCP_Manager.SetCompileStatus(compileStatus);
        }

        /// <summary>
        /// Returns null for NO_ERROR and any unlisted flag, so a caller passing an unlisted flag
        /// adds an error with a null description.
        /// </summary>
        private string GetVAResolverErrorMessage(VAResolverErrorFlag errorFlag, string varName = null)
        {
            // Three different resolver failures share the general message. Only an unresolved
            // address names the variable.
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
                    // The resolver-start failure in ValidateVariables passes no name, so an
                    // unresolved address reported there would read "Unknown".
                    if (!string.IsNullOrEmpty(varName))
                    {
                        return string.Format(DataAndMetadataRes.VAResolverAddressCannotResolvedMessage, varName);
                    }
                    else
                    {
                        return string.Format(DataAndMetadataRes.VAResolverAddressCannotResolvedMessage, "Unknown");
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Re-derives the variable's current standard type from the project by name and converts it
        /// to a recipe data type. A mismatch with the stored VarDataType means the type changed
        /// after the variable was added.
        /// </summary>
        private bool ValidateVariableDataTypeUnChanged(DLGRCP_VarVA varVA, DLGRCP_Set setVA)
        {
            //validation VA datatype and ReadWrites again.
            int iSaType = Micro800Utility.GetVariableStandardDatatypeEnum(varVA.Name);
            if (varVA.VarDataType != DLGRCP_Helper.GetDLGRCPDatatype(iSaType))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks the variable and its dataset invalid. The dataset's ErrorMsg is overwritten each
        /// time, so it ends up holding the message of the last failing variable in that dataset.
        /// </summary>
        private void InvalidateBuildObjects(string errorMsg, DLGRCP_Set rcpSet, DLGRCP_VarVA rcpVar,ref bool validation)
        {
            validation = false;
            rcpVar.Valid = false;
            rcpSet.Valid = false;
            rcpVar.ErrorMsg = errorMsg;
            rcpSet.ErrorMsg = errorMsg;
        }

        /// <summary>
        /// Returns false when any check fails. The early returns for a missing config or symbol
        /// table skip both the resolver session and the XML save. Later failures still end the
        /// resolver and save.
        /// </summary>
        private bool ValidateVariables(ICCWShellUtilities ccwShellUtils, List<Micro800BuildError> errList)
        {
            bool validation = true;
            DLGRCP_Config recipeConfig = RCP_Manager.RecipeConfig;
            if (recipeConfig == null)
            {
                Logger.DebugFormat("Failed to get DLGRCP_Config.");
                return false;
            }

            // The using block disposes the symbol table utilities when validation finishes,
            // including after an early return.
            using (ISymbolTableUtils stUtil = ccwShellUtils.GetSymbolTableUtils())
            {
                if (stUtil == null)
                {
                    Logger.Error("Failed to get ISymbolTableUtils interface!");
                    return false;
                }

                // Every VAResolverGetVA call below depends on this session having started.
                // VAResolverEnd is reached whether or not the start succeeded.
                VAResolverErrorFlag errorFlag = VAResolverErrorFlag.NO_ERROR;
                //Get ZalveLia VA services.
                errorFlag = stUtil.VAResolverBegin();
                if (errorFlag != VAResolverErrorFlag.NO_ERROR)
                {
                    // If the resolver cannot start, no dataset or variable is checked or reset,
                    // and only this single error is reported.
                    validation = false;
                    //Add VA resolver error.
                    errList.Add(CreateBuildError(GetVAResolverErrorMessage(errorFlag)));
                }
                else
                {
                    //Check can user add more recipes, if the recipe list exceeds maximum, show error message.
                    if (recipeConfig.DLGRCP_Set != null)
                    {
                        //Micro8xx can only support 10 recipes..
                        if (recipeConfig.DLGRCP_Set.Count > 10)
                        {
                            // Exceeding the limit adds one error, but every dataset is still
                            // checked so that all of its problems appear in the same build.
                            errList.Add(CreateBuildError(DataAndMetadataRes.RecipeBuildRecipeListExceedMaximumMessage));
                            validation = false;
                        }
                        // Each dataset's status is reset first, so results from an earlier build
                        // do not carry over.
                        foreach (DLGRCP_Set rcpSet in recipeConfig.DLGRCP_Set)
                        {
                            //reset error messages & validation status.
                            rcpSet.ErrorMsg = string.Empty;
                            rcpSet.Valid = true;

                            // Counted per dataset, so the string limit applies to each dataset
                            // separately.
                            int strVarCount = 0; //Exceeded number of permitted string variables in a recipe. A maximum of 4 string variables are supported in a recipe assignment.
                            // A dataset with 129 or more variables gets one error and is skipped.
                            // Its variables are neither reset nor checked, and its Valid flag
                            // stays true from the reset above.
                            if (rcpSet.DLGRCP_VarVA.Count > 128)
                            {
                                string msg = string.Format(DataAndMetadataRes.RecipeBuildVariableExceedMaximumRecipeListMessage,rcpSet.Name);
                                FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name);
                                errList.Add(buildError);
                                validation = false;

                                continue;
                            }

                            // Checks run in a fixed order, and each failure continues to the next
                            // variable. A variable therefore gets at most one error, from the
                            // first check it fails.
                            foreach (DLGRCP_VarVA rcpVar in rcpSet.DLGRCP_VarVA)
                            {
                                rcpVar.ErrorMsg = string.Empty;
                                rcpVar.Valid = true;

                                //check string type variable limits
                                if (string.Equals(rcpVar.ISaDataType, "STRING", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Counting happens before any check, so a STRING variable that
                                    // later fails another check still counts toward the limit of
                                    // four.
                                    strVarCount++;
                                }

                                //validate variable existence.
                                if (!Micro800Utility.VariableExistsInResource(rcpVar.Name))//variable deleted by user.
                                {
                                    // A deleted variable falls through to the end of the loop body
                                    // because every other check sits in the else branch.
                                    string msg = string.Format(DataAndMetadataRes.RecipeBuildVariableNotExistMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                    FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                    errList.Add(buildError);
                                    InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);
                                }
                                else//further check variable details.
                                {
                                    //validate variable datatype changed
                                    if (!ValidateVariableDataTypeUnChanged(rcpVar,rcpSet))//datatype changed.
                                    {
                                        // A changed data type is reported with the same not-exist
                                        // message as a deleted variable.
                                        string msg = string.Format(DataAndMetadataRes.RecipeBuildVariableNotExistMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);

                                        continue;
                                    }

                                    ZalveLia_RESULT isgResult = ZalveLia_RESULT.SUCCESS;
                                    //check the variable is complex variable.
                                    bool bComplex = false;
                                    // The check also fails when the query itself does not succeed,
                                    // whatever value bComplex holds.
                                    isgResult = Micro800Utility.VariableIsComplex(rcpVar.Name, out bComplex);
                                    // A failed ZalveLia query is treated the same as an unsupported
                                    // variable, so an unknown answer never lets a variable
                                    // through.
                                    if (bComplex || isgResult != ZalveLia_RESULT.SUCCESS)
                                    {
                                        string msg = string.Format(DataAndMetadataRes.RecipeBuildVariableNotExistMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);

                                        continue;
                                    }

                                    //check the variable is structure member variable which is not supported in recipe builder UI.
                                    bool bStruct = false;
                                    // Members of structures are rejected in the same way, and a
                                    // failed query also counts as a rejection.
                                    isgResult = Micro800Utility.VariableIsElementOfStructure(rcpVar.Name, out bStruct);
                                    if (bStruct || isgResult != ZalveLia_RESULT.SUCCESS)
                                    {
                                        string msg = string.Format(DataAndMetadataRes.RecipeBuildVariableNotExistMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);

                                        continue;
                                    }

                                    //check the variable data type is user defined type(UDT),we don't support such data type.
                                    bool bUDT = false;
                                    // User-defined data types are rejected, and a failed query
                                    // also counts as a rejection.
                                    isgResult = Micro800Utility.VariableDatatypeIsUserDefined(rcpVar.Name, out bUDT);
                                    if (bUDT || isgResult != ZalveLia_RESULT.SUCCESS)
                                    {
                                        string msg = string.Format(DataAndMetadataRes.RecipeBuildVariableNotExistMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);

                                        continue;
                                    }

                                    //check the variable dimension, at most 3 dimensions are supported.
                                    int iDim = 0;
                                    // Up to three dimensions pass; a four-dimensional array, or a
                                    // failed query, is rejected.
                                    isgResult = Micro800Utility.GetVariableDimension(rcpVar.Name, out iDim);
                                    if (iDim > 3 || isgResult != ZalveLia_RESULT.SUCCESS)
                                    {
                                        string msg = string.Format(DataAndMetadataRes.RecipeBuildVariableNotExistMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);

                                        continue;
                                    }

                                    //maximum=4, check the maximum string variables in a recipe
                                    if (strVarCount > 4)
                                    {
                                        // strVarCount is not reset after the limit is reached.
                                        // With five STRING variables followed by a DINT, the fifth
                                        // STRING and the DINT both fail here, as does every later
                                        // variable that reaches this check.
                                        string msg = string.Format(DataAndMetadataRes.RecipeBuildStringTypeLimitExceededMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);

                                        continue;
                                    }

                                    //validate read write rights
                                    ZalveLia_VariableReadWriteAccess rights = ZalveLia_VariableReadWriteAccess.Read;
                                    // Only ReadWrite access passes. The query result is not
                                    // checked here, so the decision rests only on the rights
                                    // value.
                                    isgResult = Micro800Utility.GetVariableAccessRights(rcpVar.Name, out rights);
                                    if (rights != ZalveLia_VariableReadWriteAccess.ReadWrite)
                                    {
                                        string msg = string.Format(DataAndMetadataRes.RecipeInvalidAccessRightsMessage, rcpVar.Name, rcpVar.ISaDataType, rcpSet.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);
                                        continue;
                                    }

                                    //all validations are passed now, validate device memory address, resolving the VAs of the variables.
                                    uint VA = 0;
                                    // The resolver is queried with a name derived from the
                                    // variable's name rather than the raw recipe name.
                                    string userVarName = DLGRCP_Helper.GenerateVariableName(rcpVar.Name);
                                    errorFlag = stUtil.VAResolverGetVA(userVarName, ref VA);
                                    if (errorFlag == VAResolverErrorFlag.NO_ERROR)//resolve VA succeed.
                                    {
                                        // The cast keeps only the low 16 bits, so a resolved
                                        // address of 0x12345 is stored as 0x2345.
                                        rcpVar.VirtualAddress = (ushort)VA;
                                    }
                                    else//resolve VA failed.
                                    {
                                        // Resolver failures here pass the variable name, so an
                                        // unresolved address names the variable.
                                        string msg = GetVAResolverErrorMessage(errorFlag, rcpVar.Name);
                                        FeaturePageBuildError buildError = CreateBuildError(msg, rcpSet.Name, rcpVar.Index);
                                        errList.Add(buildError);
                                        InvalidateBuildObjects(msg, rcpSet, rcpVar, ref validation);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing dataset list is only logged; validation stays true, so Compile
                        // goes on to write the VA file.
                        Logger.DebugFormat("Failed to get DLGRCP_Set.");
                    }
                }
                //uninitialize VA resolving.
                stUtil.VAResolverEnd();
            }

            //save to xml file
            RCP_Manager.SaveToXMLFile(null);
            // The XML file has already been saved at this point, so the validity flags and error
            // messages updated above are saved even when validation fails.
            return validation;
        }
    }
        #endregion BuildTask
}
