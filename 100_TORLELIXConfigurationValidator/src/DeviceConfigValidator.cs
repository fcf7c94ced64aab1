/*
 * Validates the data types of a device configuration. Each type is checked either by its own
 * Validate method or by an external validator. The external validator is named by a
 * "DLL;Class;Method" string, and that class is loaded by reflection from an assembly in the
 * executing assembly's folder. The configuration overload walks every config object's data type
 * names and collects the non-blank messages, keyed by name. A lazily created logger is shared by
 * all the static methods.
 */
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace TORLELIX.ConfigurationValidator
{
    public static class DeviceConfigValidator
    {
        #region Logger

        /// <summary>
        /// Stays null until the Logger getter first runs; after that, every error in this class
        /// goes to the same instance.
        /// </summary>
        private static GSRLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        #endregion

        #region External Validator

        /// <summary>
        /// Splits on ';' and needs exactly three parts. For example, "Ext.dll;My.Ns.Checker;Check"
        /// gives the assembly "Ext.dll", the class "My.Ns.Checker" and the method "Check". Two or
        /// four parts return false and leave all three outputs empty.
        /// </summary>
        private static bool ParseExternalValidator(string externalValidator, out string assemblyName, out string className, out string methodName)
        {
            assemblyName = string.Empty;
            className = string.Empty;
            methodName = string.Empty;

            string[] parts = externalValidator.Split(';');
            if (parts.Length != 3)
            {
                return false;
            }

            assemblyName = parts[0];
            className = parts[1];
            methodName = parts[2];

            return true;
        }

        /// <summary>
        /// Parses the string, creates an instance of the class, and calls the named method on it
        /// with args. A non-null result becomes a string through Convert.ToString. A bad format or
        /// a failed creation is logged and thrown.
        /// </summary>
        private static string InvokeExternalValidator(string externalValidator, object[] args)
        {
            string assemblyName, className, methodName;
            bool ret = ParseExternalValidator(externalValidator, out assemblyName, out className, out methodName);
            if (!ret)
            {
                Exception ex = new Exception(string.Format("The specified external validator '{0}' is not valid (it should follow the format '[DLL_Name];[Class_Name_WithFullNamespace];[Method_Name]')", externalValidator));
                Logger.Error(ex);
                throw ex;
            }

            Type type = null;
            object externalValidatorObject = CreateExternalValidator(assemblyName, className, methodName, out type);
            if (externalValidatorObject == null)
            {
                Exception ex = new Exception(string.Format("Failed to create the external validator instance '{0}'.", externalValidator));
                Logger.Error(ex);
                throw ex;
            }

            // InvokeMember binds the instance method by name to the supplied arguments. An
            // exception raised inside the validator arrives wrapped in a
            // TargetInvocationException.
            object retObject = type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, externalValidatorObject, args);

            if (retObject == null)
                return null;
            return Convert.ToString(retObject);
        }

        /// <summary>
        /// Returns null, with type null or unresolved, when the path falls outside the folder or
        /// the class name is not found. Activator.CreateInstance needs a public parameterless
        /// constructor.
        /// </summary>
        private static object CreateExternalValidator(string assemblyName, string className, string methodName, out Type type)
        {
            string exeFullPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            string folder = Path.GetDirectoryName(exeFullPath);
            // GetFullPath collapses "..", so "..\other.dll" resolves to the parent folder and
            // fails the check below.
            string assemblyFullName = Path.GetFullPath(Path.Combine(folder, assemblyName));
            if (!IsInsideFolder(folder, assemblyFullName))
            {
                type = null;
                return null;
            }
            Assembly assemblyByFile = Assembly.LoadFrom(assemblyFullName);
            type = assemblyByFile.GetType(className);
            if (type == null)
                return null;
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Adding the separator keeps a sibling folder from matching. For example, "C:\app" becomes
        /// "C:\app\", so "C:\apps\x.dll" does not count as inside.
        /// </summary>
        private static bool IsInsideFolder(string folder, string fullPath)
        {
            string baseFolder = Path.GetFullPath(folder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        public static string Validate(ICIPDataType dataType)
        {
            if (dataType == null)
            {
                return null;
            }

            // A composed type throws here instead of returning a message.
            if (dataType.IsComposeType)
            {
                var ex = new ArgumentException("The data type to be validated is composed which cannot be validated directly.");
                Logger.Error(ex);
                throw ex;
            }

            string errorMessage = null;

            // When an external validator is set, it replaces the type's own Validate.
            if (string.IsNullOrEmpty(dataType.ExternalValidator))
            {
                errorMessage = CommonValidator.Validate(dataType);
            }
            else
            {
                errorMessage = InvokeExternalValidator(dataType.ExternalValidator, new object[] { dataType });
            }

            return errorMessage;
        }

        /// <summary>
        /// A composed data type makes Validate throw, which ends the whole walk. The same name
        /// coming from two config objects makes Add throw.
        /// </summary>
        public static Dictionary<string, string> Validate(IDeviceConfiguration config)
        {
            Dictionary<string, string> retDic = new Dictionary<string, string>();
            foreach (IConfigObject conf in config)
            {
                foreach (var dtName in conf.DataTypeFullNames)
                {
                    var dt = conf.GetCIPDataType(dtName);
                    string errorMessage = Validate(dt);

                    // A null, empty or whitespace-only message counts as valid, so that type is
                    // left out of the result.
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        retDic.Add(dtName, errorMessage);
                    }
                }
            }
            return retDic;
        }
    }
}
