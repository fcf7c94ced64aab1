/*
 * Runs the shared validation pass for one function block instance. Validate first resolves the
 * block's input count, output count and category name. It then calls the alias, input, parameter
 * and output checks in that order, and each check adds errors through AddError into one list held
 * by the validator. Subclasses supply the function block lookup and the input and output checks,
 * and may override the counts, the name and the row mapping. The device data manager, function
 * definitions and active model are fetched from the service provider on each access rather than
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;


namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Function block instance validator base.
    /// </summary>
    public abstract class FBInstanceValidatorBase : IFBInstanceValidator
    {
        /// <summary>
        /// Shared by every validator object and subclass, and created on the first read of Logger.
        /// </summary>
        private static GSRLogger logger_ = null;

        /// <summary>
        /// Each validator object has one list. Validate clears it, refills it and returns the same
        /// object, so a caller must copy the errors before calling Validate again on this
        /// validator.
        /// </summary>
        private List<ValidationError> errorsList_ = new List<ValidationError>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get 
            {
                if (logger_ == null)
                {
                    // GetCurrentMethod here returns this base class's getter, so the logger is
                    // always named after FBInstanceValidatorBase, whichever subclass reads it
                    // first.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        protected IDeviceDataManager GSRDataMgr
        {
            get
            {
                // The service is looked up anew on each access. The as cast yields null if the
                // registered service is not an IDeviceDataManager.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }
        protected IDeviceMetaData ActiveMetadata
        {
            get
            {
                return GSRDataMgr.ActiveDeviceMetaData;
            }
        }

        protected ISLEDataManager DataMgr
        {
            get
            { 
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }
        protected ISafetyFunctionDefinition FunctionDefs
        {
            get
            {
                // Definitions are loaded through the SLE data manager, using the definition file
                // named in the active device's metadata.
                return DataMgr.GetSafetyFunctionDefs(ActiveMetadata.FunctionBlockDefinitionFileName);
            }
        }

        protected ISafetyLogicEditorModel SafetyConfigDataModel
        {
            get
            {
                return DataMgr.ActiveModel as ISafetyLogicEditorModel;
            }
        }

        private List<ValidationError> ErrorsList
        {
            get
            {
                return errorsList_;
            }
        }

        protected abstract void ValidateInputs(SafetyFunctionParams sfParams, int inputCount, string fbName, byte instanceID);

        protected abstract void ValidateOutputs(int outputCount, string fbName, byte instanceID);

        protected abstract IFunctionBlock GetFunctionBlock(byte type, byte instanceID);

        /// <summary>
        /// Validation operation.
        /// </summary>
        /// <param name="sfParams">Function block config information.</param>
        /// <param name="instanceID">Function block instance ID.</param>
        /// <returns>The <see cref="ValidationError "/> collection.</returns>
        public List<ValidationError> Validate(SafetyFunctionParams sfParams, byte instanceID)
        {
            // Clearing first keeps errors from a previous instance out of this result.
            errorsList_.Clear();

            // A null parameter set or a type of 0 skips every check and returns the now empty
            // list.
            if (sfParams != null && sfParams.Type > 0)
            {
                // Each of these three calls looks up the function block again. A missing
                // definition makes the first call throw before any check runs.
                int inputCount = GetInputCount(sfParams.Type, instanceID);
                int outputCount = GetOutputCount(sfParams.Type, instanceID);
                string fbName = GetFunctionBlockName(sfParams.Type, instanceID);
                // The alias and parameter checks do nothing here unless a subclass overrides them.
                ValidateAlias(fbName, instanceID);
                ValidateInputs(sfParams, inputCount, fbName, instanceID);
                ValidateParamConfig(sfParams, fbName, instanceID);
                ValidateOutputs(outputCount, fbName, instanceID);
            }

            return errorsList_;
        }

        protected virtual void ValidateAlias(string fbCategory, byte instanceID)
        { }

        protected virtual void ValidateParamConfig(SafetyFunctionParams sfParams, string fbName, byte instanceID)
        { }

        /// <summary>
        /// To add a new config error into the validation error list.
        /// </summary>
        /// <param name="row">Row index.</param>
        /// <param name="column">Column index.</param>
        /// <param name="errorMsg">The error message.</param>
        protected void AddError(int row, int column, string errorMsg)
        {
            ErrorsList.Add(new ValidationError { Row = row, Column = column, Message = errorMsg });
        }

        /// <summary>
        /// Firmware instance IDs start at 0 while messages count from 1, so ID 0 is shown as 1.
        /// </summary>
        protected static int GetDisplayedInstanceID(int fwInstanceID)
        {
            return fwInstanceID + 1;
        }

        protected static int GetDisplayedPinIndex(int indexBasedOnZero)
        {
            return indexBasedOnZero + 1;
        }

        /// <summary>
        /// By default the row is the instance ID itself. Subclasses shift it so that related
        /// instances share one row.
        /// </summary>
        protected virtual int GetRowIndex(int fwInstanceID)
        {
            return fwInstanceID;
        }

        protected virtual int GetInputCount(byte type, byte instanceID)
        {
            IFunctionBlock fb = GetFunctionBlock(type, instanceID);

            // A block type with no definition is logged and raised as a NullReferenceException
            // that carries the type number.
            if (fb == null)
            {
                string errMsg = string.Format("Failed to find FunctionBlock definition for Type:{0}.", type);
                Logger.Debug(errMsg);
                throw new NullReferenceException(errMsg);
            }
            return fb.InputCount;
        }

        protected virtual int GetOutputCount(byte type, byte instanceID)
        {
            IFunctionBlock fb = GetFunctionBlock(type, instanceID);

            if (fb == null)
            {
                string errMsg = string.Format("Failed to find FunctionBlock definition for Type:{0}.", type);
                Logger.Debug(errMsg);
                throw new NullReferenceException(errMsg);
            }
            return fb.OutputCount;
        }

        protected virtual string GetFunctionBlockName(byte type, byte instanceID)
        {
            IFunctionBlock fb = GetFunctionBlock(type, instanceID);

            if (fb == null)
            {
                string errMsg = string.Format("Failed to find FunctionBlock definition for Type:{0}.", type);
                Logger.Debug(errMsg);
                throw new NullReferenceException(errMsg);
            }
            return fb.CategoryName;
        }
    }
}
