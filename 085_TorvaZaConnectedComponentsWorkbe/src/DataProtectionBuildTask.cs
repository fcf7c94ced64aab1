/*
 * Holds three exported build tasks, and each one returns a list of build errors to the build
 * manager. The data-protection task loads the protected-variable config from DeviceInfo and opens
 * a VAResolver session on the symbol table. It then checks each listed variable against the
 * project's resource symbols, marks it valid or invalid with a message, and stores its resolved
 * VirtualAddress. The expansion-I/O task asks the expansion I/O presenter to check digital I/O
 * numbers. The LCD task reads a count from the resource's symbol file and compares it with the
 * controller's MaxLCDVariable.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.ComponentModel.Composition;
    using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using SELDALOR.CCWShellUtilities;
    using SELDALOR.Framework.Types;
    using SELDALOR.Micro800.Globalization;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using SELDALOR.Logger;
    #region DataProtection

    /// <summary>
    /// The Export attribute lets the build manager's MEF catalog find this task. Execute stores the
    /// config it finds in a field, and ValidateVariables reads that field instead of looking the
    /// config up again.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class DataProtectionBuildTask : Micro800BuildTask
    {
        #region Private Members

        /// <summary>
        /// Static, so all instances of this task share one logger.
        /// </summary>
        private static CCWLogger _logger;

        /// <summary>
        /// Set by Execute just before validation runs. If it is still null, ValidateVariables
        /// returns false without adding any errors.
        /// </summary>
        private DataProtectionConfig _dataProtectionConfig;
        #endregion

        #region Debug Logger
        /// <summary>
        /// Hidden from the debugger's variable view. The logger is created on first use, for the
        /// declaring type of this getter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return _logger;
            }
        }
        #endregion

        #region Build Error Generator

        /// <summary>
        /// Wraps a message in a DataProtectionPageBuildError of type Error. variableName goes to
        /// that error's constructor. It stays null for config-wide errors, such as a failed
        /// resolver start or too many variables.
        /// </summary>
        private Micro800BuildError CreateBuildError(string errorMessage, string variableName = null)
        {
            Micro800BuildError buildError = new DataProtectionPageBuildError(variableName)
            {
                Type = CCWBuildErrorType.Error,
                Description = errorMessage
            };

            return buildError;
        }
        //Return: List of buildErrors
        //This will be the entry function from ErrorList Build
        public override List<Micro800BuildError> Execute()
        {
            // Returns null, not an empty list, when data protection is unsupported or no config
            // exists. The build manager skips null lists, so no errors are added in these cases.
            if (!BuildTaskHelper.IsSupportDataProtection())
            {
                return null;
            }
            // The as-cast yields null if the found object is some other type. That case takes the
            // same early return as a missing object.
            DataProtectionConfig config = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_DataProtectionConfig, ushort.MaxValue)
                as DataProtectionConfig;
            if (config != null)
            {
                _dataProtectionConfig = config;
            }
            else
            {
                return null;
            }
            
            List<Micro800BuildError> buildErrors;
            // The bool returned by Compile is dropped. Only the error list reaches the manager,
            // and the manager decides whether the build succeeded.
            Compile(out buildErrors);
            return buildErrors;
        }
	      
        private bool Compile(out List<Micro800BuildError> errList)
        {
            return ValidateVariables(out errList);
        }

        /// <summary>
        /// Maps a resolver flag to a user message. The three resource-lookup failures share one
        /// general message. Only an unresolved address names the variable.
        /// </summary>
        private string GetVAResolverErrorMessage(VAResolverErrorFlag errorFlag, string varName = null)
        {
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
                    // A null or empty name, as in the config-wide call made after VAResolverBegin
                    // fails, is shown as "Unknown".
                    if (!String.IsNullOrEmpty(varName))
                    {
                        return string.Format(DataAndMetadataRes.VAResolverAddressCannotResolvedMessage, varName);
                    }
                    else
                    {
                        return string.Format(DataAndMetadataRes.VAResolverAddressCannotResolvedMessage, "Unknown");
                    }
                // NO_ERROR and any unlisted flag give null. A build error created from a null
                // result would have no description.
                case VAResolverErrorFlag.NO_ERROR:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Records a failed check in two places. The ref flag makes the whole validation false, and
        /// the variable itself keeps Valid = false plus the message, so the data-protection page
        /// can show it.
        /// </summary>
        private void InvalidateBuildObjects(string errorMsg, ProtectedVariable protectedVar, ref bool validation)
        {
            validation = false;
            protectedVar.Valid = false;
            protectedVar.ErrorMsg = errorMsg;
        }

        /// <summary>
        /// Returns true only if every check passed. errList is created before any early return, so
        /// callers always get a list, which is empty when a service lookup fails.
        /// </summary>
        private bool ValidateVariables(out List<Micro800BuildError> errList)
        {
            errList = new List<Micro800BuildError>();
            string validVariableName;
            uint vaResolverRetValue;
            // These outputs are reused across loop iterations. GetVariableDetails overwrites them
            // for each variable before they are compared.
            string dataTypeName = null;
            uint totalSize = 0;
            bool bIsUserDefinedDataType = false;
            int dimensions = 0;
            bool bIsElement = false;
            bool validation = true;

            #region Get DataProtectionConfig

            // Execute reaches this point only with a non-null config, so this branch matters only
            // for other callers.
            if (_dataProtectionConfig == null)
            {
                Logger.DebugFormat("Failed to get data protection Config.");
                return false;
            }
            #endregion

            ICCWShellUtilities ccwShellUtilities = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities;
            if (ccwShellUtilities == null)
            {
                Logger.Error("Failed to get ICCWShellUtilities interface!");
                return false;
            }

            // The using block disposes symbolTableUtils on every exit, including the early return
            // when it is null.
            using (ISymbolTableUtils symbolTableUtils = ccwShellUtilities.GetSymbolTableUtils())
            {
                if (symbolTableUtils == null)
                {
                    Logger.Error("Failed to get ISymbolTableUtils interface!");
                    return false;
                }

                VAResolverErrorFlag retValue = VAResolverErrorFlag.NO_ERROR;

                // VAResolverBegin must succeed before any VAResolverGetVA call. If it fails, one
                // config-wide error is added and no variable is checked, but VAResolverEnd still
                // runs below.
                retValue = symbolTableUtils.VAResolverBegin();

                if (retValue != VAResolverErrorFlag.NO_ERROR)
                {
                    validation = false;
                    errList.Add(CreateBuildError(GetVAResolverErrorMessage(retValue)));
                }
                else
                {
                    if (_dataProtectionConfig != null && _dataProtectionConfig.VarList != null)
                    {
                        // Going over MaxVariableCount adds one error but does not stop the loop.
                        // Every variable is still checked and reported.
                        if (_dataProtectionConfig.VarList.Count > DataProtectionConfig.MaxVariableCount)
                        {
                            errList.Add(CreateBuildError(PresentationAndUIRes.DataProtectionMaxLimitExceedError));
                            validation = false;
                        }
                        foreach (ProtectedVariable protectedVar in _dataProtectionConfig.VarList)
                        {
                            // Each protectedVar has to be there in build error window if any issue
                            protectedVar.ErrorMsg = string.Empty;
                            // Resetting the state first means that a variable fixed since the last
                            // build loses its old error. Each check below that fails marks it
                            // invalid again.
                            protectedVar.Valid = true;

                            // Existence is checked first, so GetVariableDetails only runs on names
                            // that exist in the resource. A missing name skips all other checks.
                            if (!Micro800Utility.VariableExistsInResource(protectedVar.Name))
                            {
                                string errorMsg = string.Format(DataAndMetadataRes.DataProtectionVariableNotExistMessage, protectedVar.Name, protectedVar.DataType);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                                continue;
                            }

                            Micro800Utility.GetVariableDetails(protectedVar.Name, out dataTypeName, out totalSize, out bIsUserDefinedDataType, out dimensions);

                            // The name-length limit depends on the firmware major revision. At or
                            // above R10_MAJORVERSION, MaxVariableLengthR10Onwards applies; below
                            // it, MaxVariableLengthTillR9 applies. A name over the applicable
                            // limit is rejected and skips the remaining checks.
                            if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
                            {
                                if (protectedVar.Name.Length > DataProtectionConfig.MaxVariableLengthR10Onwards)
                                {
                                    string errorMsg = string.Format(PresentationAndUIRes.DataProtectionVariableNameLengthErrorMessage, protectedVar.Name, DataProtectionConfig.MaxVariableLengthR10Onwards);
                                    errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                    InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                                    continue;
                                }
                            }
                            else if ((SuperTDB.Instance.FWOSRevision.MajorRev < PPICDConstants.R10_MAJORVERSION) &&
                                     (protectedVar.Name.Length > DataProtectionConfig.MaxVariableLengthTillR9))
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionVariableNameLengthErrorMessage, protectedVar.Name, DataProtectionConfig.MaxVariableLengthTillR9);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                                continue;
                            }

                            // The else-if chain reports at most one problem per variable. The
                            // order is data type, total size, dimension count, the user-defined
                            // flag, dimension limit, structure membership, then sub-element
                            // syntax. Only a variable that passes every check gets resolved.
                            if (!protectedVar.DataType.Equals(dataTypeName))
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionDataTypeChangedError, protectedVar.Name, protectedVar.DataType, dataTypeName);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                            }
                            else if (!protectedVar.TotalSize.Equals(totalSize))
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionSizeChangedError, protectedVar.Name);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                            }
                            else if (!protectedVar.Dimensions.Count.Equals(dimensions))
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionDimensionChangedError, protectedVar.Name);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                            }
                            else if (!bIsUserDefinedDataType)
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionUserDefinedDataTypeError, protectedVar.Name);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                            }
                            else if (dimensions > DataProtectionConfig.MaxArrayDimensionSupport)
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionInvalidArrayDimesnionError, protectedVar.Name);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                            }
                            else if (Micro800Utility.VariableIsElementOfStructure(protectedVar.Name, out bIsElement) != ZalveLia_RESULT.SUCCESS)
                            {
                                Logger.ErrorFormat("Data Protection: Failed to check variable '{0}' is structure!", protectedVar.Name);
                                continue;
                            }
                            else if (bIsElement)
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionStructureNotSupportedError, protectedVar.Name);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                            }
                            else if (protectedVar.Name.Contains(".") || (protectedVar.Name.Contains("[") && protectedVar.Name.Contains("]")))
                            {
                                string errorMsg = string.Format(PresentationAndUIRes.DataProtectionSubElementNotSupportedError, protectedVar.Name);
                                errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                            }
                            else
                            {
                                //Get Virtual Address using VAResolver
                                validVariableName = Micro800Utility.GenerateVariableName(protectedVar.Name);
                                vaResolverRetValue = 0;  //Should be cleared before each call.
                                // Uses the session opened by VAResolverBegin. A flag other than
                                // NO_ERROR becomes a per-variable error that names the variable.
                                retValue = symbolTableUtils.VAResolverGetVA(validVariableName, ref vaResolverRetValue);

                                if (retValue == VAResolverErrorFlag.NO_ERROR)
                                {
                                    // Large-model controllers keep the full resolved value. For
                                    // other controllers, the ushort cast in the default unchecked
                                    // context keeps only the low 16 bits, so 70000 is stored as
                                    // 4464.
                                    if (SuperTDB.Instance.IsLargeModelController(DeviceInfo.Instance.Controller.CatalogID))
                                    {
                                        protectedVar.VirtualAddress = vaResolverRetValue;
                                    }
                                    else
                                    {
                                        protectedVar.VirtualAddress = (ushort)vaResolverRetValue;
                                    }
                                }
                                else
                                {
                                    string errorMsg = GetVAResolverErrorMessage(retValue, protectedVar.Name);
                                    errList.Add(CreateBuildError(errorMsg, protectedVar.Name));
                                    InvalidateBuildObjects(errorMsg, protectedVar, ref validation);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null VarList is only logged. Validation stays true and no build error
                        // is reported.
                        Logger.DebugFormat("Failed to get Data Protection Config.");
                    }
                }
                // VAResolverEnd runs whether or not VAResolverBegin succeeded, and after every
                // variable has been processed.
                symbolTableUtils.VAResolverEnd();
            }
            return validation;
        }
        #endregion DataProtection
    }
    #endregion DataProtection

    #region DeviceInfo I/O Verification
    /// <summary>
    /// Always returns a list holding at most one error. ErrorPath joins "ExpansionIO" with the
    /// selected expansion id, so id 2 gives "ExpansionIO2", and the category points the error at
    /// the expansion I/O page.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class DeviceInfoVerifyIONumTask : Micro800BuildTask
    {
        public override List<Micro800BuildError> Execute()
        {
            List<Micro800BuildError> list = new List<Micro800BuildError>();

            string errorMsgTxt = string.Empty;
            int selectedExpansionId;

            if (!TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ExpansionIOPresenter.Instance.VerifyDigitalIONumber(out errorMsgTxt, out selectedExpansionId))
            {
                FeaturePageBuildError errorMsg = new FeaturePageBuildError()
                {
                    Type = CCWBuildErrorType.Error,
                    Description = errorMsgTxt,
                    ErrorPath = string.Format("{0}{1}", "ExpansionIO", selectedExpansionId),
                    FeatureCategory = SuperTDBConstants.CAT_ExpansionIO
                };
                list.Add(errorMsg);

            }
            return list;
        }
    }
    #endregion
    #region Device Info verify LCD Variables
    /// <summary>
    /// Adds at most one error, placed on the General page, when the count read from the resource's
    /// symbol file is greater than the controller's MaxLCDVariable.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class DeviceInfoVerifyLCDTask : Micro800BuildTask
    {
        public override List<Micro800BuildError> Execute()
        {
            List<Micro800BuildError> list = new List<Micro800BuildError>();

            string filePath = Micro800Utility.Micro800ProjectPath;
            string resourceName = Micro800Utility.GetMicro800ResourceName();
            string errorMessage = string.Empty;

            if (!VerifyLCDVariables(filePath, resourceName, ref errorMessage))
            {
                FeaturePageBuildError error = new FeaturePageBuildError();
                error.Type = CCWBuildErrorType.Error;
                error.Description = errorMessage;
                error.ErrorPath = "General";
                error.FeatureCategory = SuperTDBConstants.CAT_General;
                list.Add(error);
            }

            return list;
        }

        /// <summary>
        /// Returns false only when a number is found, parses, and is greater than MaxLCDVariable. A
        /// missing file, missing markers or an unparsable number all count as passing. message is
        /// left unchanged unless false is returned.
        /// </summary>
        private bool VerifyLCDVariables(string filePath, string resourceName, ref string message)
        {
            string symbolFileName = resourceName + "_SymbolsTarget.xtc";
            // Joined by plain concatenation, so Micro800ProjectPath must already end with a
            // directory separator. Resource "R1" gives the file name "R1_SymbolsTarget.xtc".
            string fileLocation = filePath + symbolFileName;

            if (File.Exists(fileLocation))
            {
                string fileContent = File.ReadAllText(fileLocation);
                int index = fileContent.IndexOf("[MAIN]");
                if (index == -1)
                {
                    return true;
                }

                // "VARIABLE" is searched for from the [MAIN] marker onward, but "[POU]" is
                // searched for from the start of the file.
                int index1 = fileContent.IndexOf("VARIABLE", index); // Till the end of [MAIN] if any global variable.
                int index2 = fileContent.IndexOf("[POU]");

                // Returns true if either marker is missing, or if [POU] comes before the VARIABLE
                // line. Either way there is no section to read.
                if (index1 == -1 || index2 == -1 || index1 > index2)
                {
                    return true;
                }

                int startLocation = index1;
                int length = index2 - index1;
                string stringVariableSection = fileContent.Substring(startLocation, length);
                // The number sits between the first comma and the first newline of the section.
                // Without a comma on that first line, the check passes.
                int firstCommaLocation = stringVariableSection.IndexOf(',');
                int oneVarStringEndLocation = stringVariableSection.IndexOf('\n');

                if (firstCommaLocation == -1 || oneVarStringEndLocation == -1 || firstCommaLocation > oneVarStringEndLocation)
                {
                    return true;
                }

                // For a section starting "VARIABLE,12\n", the comma is at 8 and the newline at 11.
                // Substring(9, 2) then gives "12".
                string numberString = stringVariableSection.Substring(firstCommaLocation + 1, (oneVarStringEndLocation - firstCommaLocation - 1));
                int number = 0;

                // int.TryParse with its default style allows trailing white space, so "12\r" from
                // a CRLF line still parses. A parse failure passes the check.
                if (int.TryParse(numberString, out number))
                {
                    // The comparison is strict, so a count equal to MaxLCDVariable passes.
                    if (DeviceInfo.Instance.Controller.MaxLCDVariable < number)
                    {
                        message = DataAndMetadataRes.DeviceInfoMaxLcdVariableMessage;
                        return false;
                    }
                }
            }

            return true;
        }
    }
    #endregion
}
