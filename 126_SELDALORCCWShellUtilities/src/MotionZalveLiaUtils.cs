/*
 * Creates, renames, looks up and deletes motion variables in the Micro800 resource: AXIS_REF and
 * FB_AXIS_REF axis variables, plus a single MOTION_DIAG variable. Variable lookup and deletion go
 * through Micro800Utility. Creation resolves the data type, builds a variable from the resource
 * collection, writes the logical axis id into the AxisNo element of its initial value, sets access
 * rights and attributes, and only then adds it. Reverse lookup by id takes the field layout from
 * the CAM project's data type and scans resource variables of that type. Failures are logged
 * through a lazily created static logger and then rethrown.
 */
using System;
using System.Globalization;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

using SELDALOR.Framework.Types;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.CCWShellUtilities
{
    /// <summary>
    /// Motion ZalveLia Utility
    /// </summary>
    public class MotionZalveLiaUtils : IMotionZalveLiaUtil
    {
        /// <summary>
        /// Matches on the data type name rather than the variable name, so any variable of type
        /// MOTION_DIAG is found, whatever it is called. Returns null when the resource is not a
        /// variable collection provider or no variable matches.
        /// </summary>
        private ZalveLia.Acf.Control.IAcfVariable GetMotionEngineDiagVar()
        {
            IAcfVariableCollectionProvider var = Micro800Utility.GetMicro800Resource() as IAcfVariableCollectionProvider;

            if (var != null)
            {
                return var.Variables.FirstOrDefault(
                    (IAcfVariable v) => v.DataType.Name == MOTION_ENGINE_DIAG_DATATYPE_NAME
                );
            }
            return null;
        }

        /// <summary>
        /// Looks up a global variable of type AXIS_REF with the given name; null means not found.
        /// </summary>
        private IAcfVariable FindAxisVariable(string name)
        {
            return Micro800Utility.FindGlobalVariable(AXIS_DATATYPE_NAME, name);
        }

        /// <summary>
        /// Looks up a global variable of type FB_AXIS_REF with the given name; null means not
        /// found.
        /// </summary>
        private IAcfVariable FindFeedbackAxisVariable(string name)
        {
            return Micro800Utility.FindGlobalVariable(FEEDBACK_AXIS_DATATYPE_NAME, name);
        }

        /// <summary>
        /// Finds the AxisNo field (case-insensitive) in the data type's fields and uses its Index
        /// to pick the matching element of the variable's initial value. It writes the id there as
        /// an invariant-culture string, e.g. id 3 with AxisNo at index 0 sets Values[0].StringValue
        /// to "3". It does nothing if the type has no field list, no AxisNo field, or an initial
        /// value too short or not elementary.
        /// </summary>
        private static void SetAxisVariableLogicalId(IAcfDataType dataType, IAcfVariable axisVar, ushort logicalAxisId)
        {
            IAcfFieldCollectionProvider fieldProvider = dataType as IAcfFieldCollectionProvider;

            if (fieldProvider == null)
            {
                return;
            }

            foreach (IAcfField field in fieldProvider.Fields)
            {
                if (String.Equals(field.Name, AXIS_LOGICAL_ID_FIELD, StringComparison.OrdinalIgnoreCase))
                {
                    IAcfValueCollectionProvider ivcp = axisVar.InitialValue as IAcfValueCollectionProvider;

                    // The Count > Index test keeps the indexer within range when the initial value
                    // has fewer elements than the type has fields.
                    if (ivcp != null && ivcp.Values.Count > field.Index)
                    {
                        IAcfElementaryValue eval = ivcp.Values[field.Index] as IAcfElementaryValue;

                        if (eval != null)
                        {
                            eval.StringValue = logicalAxisId.ToString(CultureInfo.InvariantCulture);
                            // The loop stops only after a value was written; otherwise it goes on
                            // to any later field with the same name.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always combined with 1 before it is assigned, so the attribute value written is 32561.
        /// </summary>
        private const int READONLY_ATTRIBUTE_CODE_SETTING = 32560;

        /// <summary>
        /// Set axis variable to private, read/write access rights
        /// </summary>
        /// <param name="axisVar"></param>
        private static void SetAxisVariableAccessRight(IAcfVariable axisVar)
        {
            // Both SetAxisVariableAccessRight and CreateMotionEngineDiagVariable apply these
            // rights, kind and attribute settings.
            axisVar.AccessRights = AcfReadWriteAccess.ReadWrite;
            axisVar.Kind = AcfVariableKind.Private;

            // Attributes are set only when the variable object also implements IAcfAttributes;
            // otherwise only rights and kind change.
            IAcfAttributes varAttribute = axisVar as IAcfAttributes;
            if (varAttribute != null)
            {
                varAttribute.Attributes = READONLY_ATTRIBUTE_CODE_SETTING | 1;
            }
        }

        /// <summary>
        /// Shared by both axis kinds. The data type and resource collection are resolved before
        /// anything is built, so either failure returns INVALID_OBJECT_ERROR without creating a
        /// variable. There is no duplicate check here; the public Create methods do that first.
        /// </summary>
        private ZalveLia_RESULT CreateVariable(
            string datatypeName,
            string name,
            ushort logicalId)
        {
            IAcfDataType dataType = Micro800Utility.GetAcfDataType(datatypeName);

            if (dataType == null)
            {
                return ZalveLia_RESULT.INVALID_OBJECT_ERROR;
            }

            IAcfVariableCollectionProvider var = Micro800Utility.GetMicro800Resource()
                as IAcfVariableCollectionProvider;

            if (var == null)
            {
                return ZalveLia_RESULT.INVALID_OBJECT_ERROR;
            }

            IAcfVariable iv = var.CreateVariable();

            // The same dataType object is passed to SetAxisVariableLogicalId next, whose field
            // list supplies the index into iv.InitialValue.
            iv.DataType = dataType;
            iv.Name = name;
            SetAxisVariableLogicalId(dataType, iv, logicalId);
            SetAxisVariableAccessRight(iv);
            // The variable joins the collection only after its name, id and access settings are in
            // place.
            var.Variables.Add(iv);
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// The data type comes from the CAM project, while the variables come from the resource.
        /// Returns null when the resource has no variable collection or no variable carries the id.
        /// Exceptions are logged and rethrown.
        /// </summary>
        private string GetAxisNameByLogicalId(int axisLogicalId, string datatypeName)
        {
            string name = null;
            try
            {
                var dataType = (Micro800Utility.GetMicro800CamProject() as IAcfDataTypeCollectionProvider).DataTypes.FirstOrDefault(
                    dt => dt.Name == datatypeName);

                IAcfVariableCollectionProvider var = Micro800Utility.GetMicro800Resource()
                    as IAcfVariableCollectionProvider;

                if (var != null)
                {
                    // Starts with name null, so the scan keeps going until some variable yields a
                    // match.
                    name = GetAxisNameFromVariables(axisLogicalId, datatypeName, var, dataType, name);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("GetAxisName Exception: " + ex.Message);
                throw;
            }
            
            return name;
        }

        /// <summary>
        /// Stops at the first variable of the requested type whose AxisNo equals the id. For
        /// example, with A holding AxisNo 1 and B holding 2, id 2 gets null from A and "B" from B.
        /// The field layout used for every variable is the one passed in, not v.DataType.
        /// </summary>
        private static string GetAxisNameFromVariables(int axisLogicalId, string datatypeName, IAcfVariableCollectionProvider variables, IAcfDataType dataType, string name)
        {
            foreach (IAcfVariable v in variables.Variables)
            {
                if (v.DataType.Name == datatypeName)
                {
                    IAcfFieldCollectionProvider fieldProvider = dataType as IAcfFieldCollectionProvider;

                    if (fieldProvider != null)
                    {
                        name = GetAxisNameFromFields(axisLogicalId, fieldProvider, v, name);
                    }

                    if (name != null)
                    {
                        break;
                    }
                }
            }

            return name;
        }

        /// <summary>
        /// Compares the field name case-sensitively, unlike SetAxisVariableLogicalId. The out
        /// argument resets name to null whenever an AxisNo field fails to match.
        /// </summary>
        private static string GetAxisNameFromFields(int axisLogicalId, IAcfFieldCollectionProvider fields, IAcfVariable axisRefVar, string name)
        {
            foreach (IAcfField field in fields.Fields)
            {
                if (field.Name == AXIS_LOGICAL_ID_FIELD)
                {
                    if (GetAxisFromField(axisLogicalId, axisRefVar, out name, field))
                    {
                        break;
                    }
                }
            }

            return name;
        }

        /// <summary>
        /// Reads the element at the AxisNo field's index and compares its unsigned value with the
        /// requested id. On a miss it sets name to null and returns false.
        /// </summary>
        private static bool GetAxisFromField(int axisLogicalId, IAcfVariable axisRefVar, out string name, IAcfField field)
        {
            IAcfValueCollectionProvider ivcp = axisRefVar.InitialValue as IAcfValueCollectionProvider;

            if (ivcp != null && ivcp.Values.Count > field.Index)
            {
                IAcfElementaryValue eval = ivcp.Values[field.Index] as IAcfElementaryValue;

                if (eval != null && eval.UIntValue == axisLogicalId)
                {
                    name = axisRefVar.Name;
                    return true;
                }
            }

            name = null;
            return false;
        }

        #region Motion Engine Diag Variable Public Methods
        /// <summary>
        /// Creates a motion Engine Diag variable in the project
        /// </summary>
        public ZalveLia_RESULT CreateMotionEngineDiagVariable()
        {
            try
            {
                // Any existing variable of the MOTION_DIAG type counts as a duplicate, regardless
                // of its name.
                IAcfVariable motionEngineDiag = GetMotionEngineDiagVar();
                if (motionEngineDiag != null)
                {
                    // A variable already exists
                    return ZalveLia_RESULT.DUPLICATE_OBJECT;
                }

                // Get the MOTION_DIAG dataType
                IAcfDataType dataType = (Micro800Utility.GetMicro800CamProject() as IAcfDataTypeCollectionProvider)
                    .DataTypes.FirstOrDefault( (IAcfDataType dt) => dt.Name == MOTION_ENGINE_DIAG_DATATYPE_NAME);

                if (dataType == null)
                {
                    Logger.Error("CreateMotionEngineDiagVariable cannot create variable because MOTION_DIAG dataType is invalid!");
                    return ZalveLia_RESULT.INVALID_OBJECT_ERROR;
                }

                IAcfVariableCollectionProvider var = Micro800Utility.GetMicro800Resource()
                    as IAcfVariableCollectionProvider;

                // A new variable is created only when the resource exposes a variable collection;
                // otherwise the error is logged and INVALID_OBJECT_ERROR is returned.
                if (var != null)
                {
                    motionEngineDiag = var.CreateVariable();
                    motionEngineDiag.DataType = dataType;
                    motionEngineDiag.Name = MOTION_ENGINE_DIAG_VARIABLE_NAME;

                    // Make it a private variable
                    motionEngineDiag.AccessRights = AcfReadWriteAccess.ReadWrite;
                    motionEngineDiag.Kind = AcfVariableKind.Private;

                    // Same access configuration as SetAxisVariableAccessRight, applied inline.
                    if (motionEngineDiag is IAcfAttributes)
                        ((IAcfAttributes)motionEngineDiag).Attributes
                            = READONLY_ATTRIBUTE_CODE_SETTING | 1;

                    var.Variables.Add(motionEngineDiag);

                    return ZalveLia_RESULT.SUCCESS;
                }

                Logger.Error("CreateMotionEngineDiagVariable cannot get variable collection!");
                return ZalveLia_RESULT.INVALID_OBJECT_ERROR;
            }
            catch (Exception ex)
            {
                // Logged, then rethrown with the original stack.
                Logger.Error("CreateMotionEngineDiagVariable Exception: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Deletes the motion Engine Diag variable from the project
        /// </summary>
        public ZalveLia_RESULT DeleteMotionEngineDiagVariable()
        {
            // Locates the variable by type, as creation does, and passes the result, possibly
            // null, to DeleteVariable.
            IAcfVariable motionEngineDiag = GetMotionEngineDiagVar();
            return Micro800Utility.DeleteVariable(motionEngineDiag);
        }
        #endregion // Motion Engine Diag Variable Public Methods

        #region Axis Variable Public Methods
        /// <summary>
        /// Changes the name of an AX_REF variable
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public ZalveLia_RESULT ChangeAxisVariableName(string oldName, string newName)
        {
            try
            {
                // Only AXIS_REF variables are searched; a missing name yields VAR_NOT_FOUND and
                // nothing is changed.
                IAcfVariable variable = FindAxisVariable(oldName);
                if (variable != null)
                {
                    variable.Name = newName;
                }
                else
                {
                    return ZalveLia_RESULT.VAR_NOT_FOUND;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("ChangeAxisVariableName Exception: " + ex.Message);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Changes the name of a FB_AXIS_REF variable
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public ZalveLia_RESULT ChangeFBAxisVariableName(string oldName, string newName)
        {
            try
            {
                IAcfVariable variable = FindFeedbackAxisVariable(oldName);
                if (variable == null)
                {
                    return ZalveLia_RESULT.VAR_NOT_FOUND;
                }

                variable.Name = newName;
                return ZalveLia_RESULT.SUCCESS;
            }
            catch(Exception)
            {
                // Rethrows without logging, unlike ChangeAxisVariableName.
                throw;
            }
        }

        /// <summary>
        /// Gets the AxisRef variable name by its Logical ID
        /// </summary>
        /// <param name="axisLogicalID"></param>
        /// <returns></returns>
        public string GetAxisName(int axisLogicalID)
        {
            // Returns null when no AXIS_REF variable has this id in AxisNo.
            return GetAxisNameByLogicalId(axisLogicalID, AXIS_DATATYPE_NAME);
        }

        /// <summary>
        /// Gets the feedback AxisRef variable name by its Logical ID
        /// </summary>
        /// <param name="axisLogicalID"></param>
        /// <returns></returns>
        public string GetFBAxisName(int axisLogicalID)
        {
            return GetAxisNameByLogicalId(axisLogicalID, FEEDBACK_AXIS_DATATYPE_NAME);
        }

        /// <summary>
        /// Create an AX_REF variable
        /// </summary>
        /// <param name="name"></param>
        /// <param name="logicalId"></param>
        /// <returns></returns>
        public ZalveLia_RESULT CreateAxisVariable(
            string name,
            ushort logicalId)
        {
            // The duplicate check only looks at AXIS_REF variables with this name.
            if (FindAxisVariable(name) != null) // Duplicate Objects
            {
                return ZalveLia_RESULT.DUPLICATE_OBJECT;
            }

            return CreateVariable(AXIS_DATATYPE_NAME, name, logicalId);
        }

        /// <summary>
        /// Create a FB_AXIS_REF variable
        /// </summary>
        /// <param name="name"></param>
        /// <param name="logicalAxisId"></param>
        /// <returns></returns>
        public ZalveLia_RESULT CreateFeedbackAxisVariable(
            string name,
            ushort logicalAxisId)
        {
            // The duplicate check only looks at FB_AXIS_REF variables with this name.
            if (FindFeedbackAxisVariable(name) != null) // Duplicate Objects
            {
                return ZalveLia_RESULT.DUPLICATE_OBJECT;
            }

            return CreateVariable(FEEDBACK_AXIS_DATATYPE_NAME, name, logicalAxisId);
        }

        /// <summary>
        /// Deletes the AX_REF variable from the project
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ZalveLia_RESULT DeleteAxisVariable(string name)
        {
            // A name that is not found passes null to DeleteVariable.
            return Micro800Utility.DeleteVariable(FindAxisVariable(name));
        }

        /// <summary>
        /// Deletes the FB_AXIS_REF variable from the project
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ZalveLia_RESULT DeleteFeedbackAxisVariable(string name)
        {
            return Micro800Utility.DeleteVariable(FindFeedbackAxisVariable(name));
        }

        #region Constants
        #region Constants Exposure
        /// <summary>
        /// Exposes the private type and variable name constants through the interface.
        /// </summary>
        public string Axis_DataType_Name
        {
            get { return AXIS_DATATYPE_NAME; }
        }

        public string Motion_Engine_Diag_DataType_Name
        {
            get { return MOTION_ENGINE_DIAG_DATATYPE_NAME; }
        }

        public string Motion_Engine_Diag_Variable_Name
        {
            get { return MOTION_ENGINE_DIAG_VARIABLE_NAME; }
        }

        #endregion // Constants Exposure

        private const string AXIS_DATATYPE_NAME = "AXIS_REF";
        private const string FEEDBACK_AXIS_DATATYPE_NAME = "FB_AXIS_REF";
        /// <summary>
        /// Field name that holds the logical axis id inside both axis types.
        /// </summary>
        private const string AXIS_LOGICAL_ID_FIELD = "AxisNo";

        private const string MOTION_ENGINE_DIAG_DATATYPE_NAME = "MOTION_DIAG";
        private const string MOTION_ENGINE_DIAG_VARIABLE_NAME = "_MOTION_DIAG";
        #endregion
        #endregion // Axis Variable Public Methods

        #region Fields
        /// <summary>
        /// Shared by all instances and filled in on first use of Logger.
        /// </summary>
        private static CCWLogger logger;

        #endregion

        #region Private Properties
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected static CCWLogger Logger
        {
            get
            {
                // Created on first access; GetCurrentMethod().DeclaringType gives this class as
                // the logger's type.
                if (logger == null)
                {
                    logger = CCWLogger.GetLogger(
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }
        #endregion
    }
}
