/*
 * Carries the options and result collections of a port operation: flags such as PreserveName,
 * PreserveIdentity, Recursive and ValidateVersion; lists for dependent, modified and missing files
 * and for messages; root elements; a content filter callback; and name strings for filter
 * categories. A new instance starts with empty lists and with name preservation and element
 * creation on. The second constructor instead copies the matching properties of another arguments
 * object and sets a new file path.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Internal.Core.DistributedComponents;
using System.Reflection;

namespace ZalveLia.Acf.Core
{
    public class AcfCorePortArguments : IAcfCorePortArguments2, IAcfCorePortArguments
    {
        /// <summary>
        /// Backs ValidateVersion so it defaults to true; the bool auto-properties start false.
        /// </summary>
        private bool validateVersion = true;

        #region Constructors
        /// <summary>
        /// Lists start empty rather than null, and names are preserved and missing elements
        /// created.
        /// </summary>
        public AcfCorePortArguments()
        {            
            PreserveName = true;
            CreateMissingElements = true;
            DependentFiles = new List<string>();
            ModifiedFiles = new List<string>();
            Messages = new List<string>();
            MissingFiles = new List<string>();
            RootElements = new List<IAcfSymbolicElement>();
        }

        /// <summary>
        /// Copies, by reflection, each public property of the clone's runtime type for which this
        /// class has a property of the same name; names with no counterpart here are skipped.
        /// Values are assigned as returned, so list properties end up holding the same collection
        /// objects as the clone.
        /// </summary>
        public AcfCorePortArguments(string filePath, IAcfCorePortArguments clone)
        {            
            // Set before the copy loop, so the clone's PreserveName value replaces it when the
            // clone's type exposes one.
            PreserveName = true;

            foreach (PropertyInfo p in clone.GetType().GetProperties())
            {
                PropertyInfo myProp = this.GetType().GetProperty(p.Name);
                if (myProp != null)
                {
                    object value = p.GetValue(clone, null);
                    myProp.SetValue(this, value, null);
                }
            }
            // Applied after the loop, so the given path wins over the clone's and RootElements
            // starts empty instead of holding the clone's roots.
            this.FilePath = filePath;
            RootElements = new List<IAcfSymbolicElement>();
        }

        #endregion

        public string FilePath { get; set; }
        public bool IsIncludingAnnex { get; set; }
        public IList<string> DependentFiles { get; set; }
        public IList<string> ModifiedFiles { get; set; }
        public IList<string> MissingFiles { get; set; }
        public bool Recursive { get; set; }
        public IList<string> Messages { get; set; }
        public bool PreserveIdentity { get; set; }
        public bool PreserveName { get; set; }
        public bool CreateMissingElements { get; set; }
        /// <summary>
        /// Only this class replaces the list; callers add to the list itself.
        /// </summary>
        public List<IAcfSymbolicElement> RootElements { get; private set; }
        public bool IsAppend { get; set; }
        public AcfCorePortFilter ContentFilterCallback { get; set; }
        public string ProjectFilePath { get; set; }
        public bool SuspendPasswordForVariablesOnly { get; set; }
        public bool ValidateVersion
        {
            get { return validateVersion; }
            set { validateVersion = value; }
        }

        public static string FilterProtectedGlobalVariable = "ProtectedGlobalVariable";
        public static string FilterVariable = "Variable";
        public static string FilterPouBody = "PouBody";
        public static string FilterAnnex = "Annex";
        public static string FilterChildPou = "ChildPou";
        public static string FilterNetwork = "Network";
        public static string FilterIODevices = "IODevices";
        public static string FilterBinding = "Binding";
        public static string FilterDefinition = "Definition";
        public static string FilterTarget = "Target";
        public static string FilterCleanDataTypes = "CleanDataTypes";
        public static string FilterTargetCodeTypes = "TargetCodeTypes";
        public static string FilterTargetNetworks = "TargetNetworks";
        public static string FilterTargetCustomFields = "TargetCustomFields";
        public static string FilterTargetExtendedParameters = "TargetExtendedParameters";
        public static string FilterTargetFeatures = "TargetFeatures";
        public static string FilterTargetLanguagesSupport = "TargetLanguagesSupport";
        public static string FilterTargetDataTypesSupport = "TargetDataTypesSupport";
        public static string FilterTargetSystemVariables = "TargetSystemVariables";
        public static string FilterTargetInterrupts = "TargetInterrupts";
        public static string FilterTargetStdPousSupport = "TargetStdPousSupport";
        public static string FilterTargetPous = "TargetPous";
        public static string FilterTargetIODevices = "TargetIODevices";
    }
}
