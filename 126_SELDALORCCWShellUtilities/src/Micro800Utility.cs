namespace SELDALOR.CCWShellUtilities
{
    #region using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Graphical;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.ProjectType.Concrete;
    using ZalveLia.JALRITO.Aam;
    using ZalveLia.JALRITO.ClientBase.Rmdd;
    using ZalveLia.JALRITO.RMD.Vsx;
    using ZalveLia.DataUploadDownload.Api;
    using ZalveLia.ObviFen;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.DeviceManagement;
    using ZalveLia.ObviFen.Internal.Control;
    using ZalveLia.ObviFen.Workbench.LCDDisplay.Aam;
    using ZalveLia.Workbench.Internal.LogicalValues;
    using SELDALOR.Framework.AutoRenamePackage;
    using SELDALOR.Framework.Types;
    using SELDALOR.Logger;
    using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.ShellUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.TextManager.Interop;

    #endregion using Directives

    /// <summary>
    /// Utility class needed to generate Micro800 specific code
    /// </summary>
    public static class Micro800Utility
    {
        public static string PackageName
        {
            get { return "AB_"; }
        }

        public static string DriverName
        {
            get { return "OPTIMUS_"; }
        }

        public static string Micro800ProjectPath
        {
            get
            {
                IAcfProject MicroProject = (Micro800Utility.GetMicro800Projects() ?? Enumerable.Empty<IAcfProject>()).Cast<IAcfProject>().FirstOrDefault();

                if (MicroProject != null)
                {
                    IIsa5Library ia = MicroProject.CamProject as IIsa5Library;

                    if (ia != null)
                    {
                        FileInfo fi = new FileInfo(ia.Moniker);
                        // The project path is the folder of the library moniker file; null when no
                        // project or library is found.
                        return fi.DirectoryName;
                    }
                }

                return null;
            }
        }

        public static IEnumerable<IAcfProject> GetMicro800Projects()
        {
            var computedresult = CCWBridgeManager.Instance.GetValue(CCWBridgeManagerConstants.Micro800CamLibraryType);
            object type = computedresult;

            IEnumerable<IAcfProject> res = null;

            IAcfSolution solution = SolutionItemsUtil.GetAcfSolution();

            if (solution != null)
            {
                // Returns null rather than an empty sequence when there is no solution, so callers
                // must check for null.
                res = solution.Projects.Where
                (
                    (IAcfProject prj) =>
                    prj.CamProject?.GetType().IsAssignableFrom(type as Type) == true
                );
            }

            return res;
        }

        private const uint RmcReserveLargeSpaceSize = 8192;
        private const int LargeMemoryControllerOnlineMemorySize = 0x000B_1800;
        private const int MediumMemoryControllerOnlineMemorySize = 0x0002_D000;

        private static readonly Guid LocalModuleGuid = new Guid("D7C41D92-03D1-4FFF-9F4F-F6FE1C6639EE");

        private static CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static bool wasCompilationUpToDate = false;

        /// <summary>
        /// Gets Micro800 current project's Cam Project.
        /// </summary>
        /// <returns>Returns the current Micro800 project's Cam Project.</returns>
        public static IAcfCamProject GetMicro800CamProject()
        {
            IAcfCamProject res = null;
            IEnumerable<IAcfProject> projs = Micro800Utility.GetMicro800Projects();

            if (projs != null)
            {
                IAcfProject proj = projs.FirstOrDefault();
                res = proj == null ? null : proj.CamProject;
            }

            return res;
        }

        /// <summary>
        /// Gets the IAcfDataType value based on the variable type ( eg Int, Real etc.)
        /// </summary>
        /// <param name="varDataType">variable Data Type</param>
        /// <returns>The IAcfDataType is returned.</returns>
        public static IAcfDataType GetAcfDataType(string varDataType)
        {
            IAcfDataType result = null;

            IAcfDataTypeCollectionProvider dictionary =
                Micro800Utility.GetMicro800CamProject() as IAcfDataTypeCollectionProvider;

            if (dictionary != null)
            {
                result =
                    dictionary.DataTypes.FirstOrDefault(
                        (IAcfDataType dt) => dt.Name.ToUpperInvariant() == varDataType.ToUpperInvariant());
            }

            return result;
        }

        /// <summary>
        /// Gets the micro800 Configuration.
        /// </summary>
        /// <returns>returns the configuration</returns>
        public static IEnumerable<IAcfConfiguration> GetMicro800Configurations()
        {
            var computedresult = CCWBridgeManager.Instance.GetValue(
                CCWBridgeManagerConstants.Micro800CamLibraryType);

            object type = computedresult;

            if (type != null)
            {
                IAcfCamProject prj = Micro800Utility.GetMicro800CamProject();

                if (prj != null)
                { 
                    return
                        prj.GetCollectionsItems<IAcfConfiguration>()
                                .Where((IAcfConfiguration el) => el.Document.GetType().IsAssignableFrom(type as Type));
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the micro800 device.
        /// </summary>
        /// <returns>returns the device as a IAcfConfiguration</returns>
        public static IAcfConfiguration GetMicro800Device()
        {
            IAcfConfiguration device = null;
            IEnumerable<IAcfConfiguration> configs = Micro800Utility.GetMicro800Configurations();

            if (configs != null)
            {
                device = configs.Where((IAcfConfiguration el) => el is IIsa5Configuration).FirstOrDefault();
            }

            return device;
        }

        /// <summary>
        /// Gets the micro800 resources.
        /// </summary>
        /// <returns>returns all the resources</returns>
        public static IEnumerable<IAcfResource> GetMicro800Resources()
        {
            IAcfConfiguration device = Micro800Utility.GetMicro800Device();

            if (device != null)
            {
                return device.GetCollectionsItems<IAcfResource>();
            }

            return null;
        }

        /// <summary>
        /// Gets the micro800 resource name
        /// </summary>
        /// <returns>returns the first resource name</returns>
        public static string GetMicro800ResourceName()
        {
            IEnumerable<IAcfResource> resources = Micro800Utility.GetMicro800Resources();

            if (resources != null)
            {
                IAcfResource resource = resources.FirstOrDefault();
                if (resource != null)
                {
                    return resource.Name;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the micro800 target.
        /// </summary>
        /// <returns>returns the target</returns>
        public static IIsa5Target GetMicro800Target()
        {
            return Micro800Utility.GetMicro800Target(Micro800Utility.GetMicro800Device() as IIsa5Configuration);
        }

        /// <summary>
        /// Gets the micro800 target.
        /// </summary>
        /// <param name='configuration'>In param configuration</param>
        /// <returns>
        /// returns the target
        /// </returns>
        public static IIsa5Target GetMicro800Target(IIsa5Configuration configuration)
        {
            if (configuration == null)
            {
                return null;
            }

            return (IIsa5Target)configuration.Info;
        }

        /// <summary>
        /// Gets the target custom field.
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="key">key</param>
        /// <returns>returns the field</returns>
        public static string GetTargetCustomField(IIsa5Target target, string key)
        {
            string str = null;

            if (target != null)
            {
                IIsa5TargetCustomField field =
                    target.CustomFields.FirstOrDefault((IIsa5TargetCustomField c) => c.Name == key);

                if (field != null)
                {
                    str = field.Value;
                }
            }

            return str;
        }

        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>CIPProductID info</returns>
        public static CIPProductID GetProductID(IIsa5Target target = null)
        {
            if (target == null)
            {
                target = Micro800Utility.GetMicro800Target();
            }

            try
            {
                // A missing field or bad number that raises ArgumentException is logged and yields
                // null; other exceptions propagate.
                ushort vendorID = Utility.UInt16Parse(Micro800Utility.GetTargetCustomField(target, "VendorID"));

                ushort deviceType = Utility.UInt16Parse(Micro800Utility.GetTargetCustomField(target, "DeviceType"));

                ushort productCode = Utility.UInt16Parse(Micro800Utility.GetTargetCustomField(target, "ProductCode"));

                MajorMinorRevision version = new MajorMinorRevision(Micro800Utility.GetTargetCustomField(target, "FWOSVersion"));

                string catalogId = Micro800Utility.GetTargetCustomField(target, "CatalogID");

                return new CIPProductID(vendorID, deviceType, productCode, version, catalogId);
            }
            catch (ArgumentException e)
            {
                Micro800Utility.logger_.Fatal("GetProductID failed:" + e.Message);
            }

            return null;
        }

        /// <summary>
        /// Gets the micro800 resource.
        /// </summary>
        /// <returns>returns the resource</returns>
        public static IAcfResource GetMicro800Resource()
        {
            IEnumerable<IAcfProject> projs = Micro800Utility.GetMicro800Projects();

            if (projs == null)
            {
                return null; 
            }

            IAcfProject proj = projs.FirstOrDefault();

            if (proj == null)
            { 
                return null;
            }

            return AcfUtil.GetResource(proj);
        }

        /// <summary>
        /// Gets the Micro800 Project's "Enable Embedded Project File" property value.
        /// </summary>
        /// <returns>
        ///   Returns true if the Project's "Enable Embedded Project File" property is enabled; false otherwise.
        /// </returns>
        /// <remarks>The default state for the "Enable Embedded Project File" property is enabled.</remarks>
        public static bool GetEmbeddedProjectGenerated()
        {
            Isa5Resource resource = Micro800Utility.GetMicro800Resource() as Isa5Resource;

            // default state for the embedded project generation property is enabled
            return resource == null || resource.IsEmbeddingSource;
        }
        
        /// <summary>
        /// Sets the Micro800 Project's "Enable Embedded Project File" property value.
        /// </summary>
        /// <returns>
        ///   Returns true the Project's "Enable Embedded Project File" property value was changed; 
        ///   false otherwise.
        /// </returns>
        public static bool SetEmbeddedProjectGenerated(bool isEmbeddedProjectGenerated)
        {
            bool res = false;

            Isa5Resource resource = Micro800Utility.GetMicro800Resource() as Isa5Resource;
            if (resource == null)
            {
                return res;
            }

            #region Guard Condition for current EmbeddedProjectGenerated setting.

            // The property is not written when the value is unchanged, so the return value reports
            // only a real change.
            if (Object.Equals(isEmbeddedProjectGenerated, resource.IsEmbeddingSource))
            {
                return res;
            }

            #endregion Guard Condition for current EmbeddedProjectGenerated setting.

            resource.IsEmbeddingSource = isEmbeddedProjectGenerated;
            res = true;

            return res;
        }

        /// <summary>
        /// Gets the acf pou.
        /// </summary>
        /// <param name="pouName">Name of the pou.</param>
        /// <returns>Retrieves the AcfPou for the specified POU name.</returns>
        public static IAcfPou GetAcfPou(string pouName)
        {
            if (string.IsNullOrWhiteSpace(pouName))
            {
                return null;
            }

            IEnumerable<IAcfPou> pous = AcfUtil.GetAllResourcePous(Micro800Utility.GetMicro800Resource());

            if (pous == null)
            {
                return null;
            }

            try
            {
                // Names are compared without case; the cast throws if a POU is not an IIsa5Pou,
                // and that case is swallowed and returns null.
                return pous.Cast<IIsa5Pou>().ToList().FirstOrDefault(
                    x => x.Name.Equals(pouName, StringComparison.OrdinalIgnoreCase));
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Gets the acf POU language.
        /// </summary>
        /// <param name="pouInstance">Pou Instance.</param>
        /// <returns>returns the acf pou language, default to invalid</returns>
        public static Isa5Language GetAcfPouLanguage(IAcfPou pouInstance)
        {
            if (pouInstance == null)
            {
                return Isa5Language.None;
            }

            IIsa5Pou isaPouInstance = pouInstance as IIsa5Pou;

            if (isaPouInstance != null)
            {
                return isaPouInstance.Language;
            }

            return Isa5Language.None;
        }

        /// <summary>
        /// Navigates to pou.
        /// </summary>
        /// <param name="pouInstance">Name of the pou.</param>
        /// <param name="stfLineRow">line number row</param>
        /// <param name="stfLineColumn">line number column</param>
        public static void NavigateToPou(IAcfPou pouInstance, uint stfLineRow, uint stfLineColumn)
        {
            try
            {
                // Reading the language containers can raise a password prompt; cancelling it ends
                // navigation quietly.
                if ((pouInstance == null) || (pouInstance.LangageContainers == null) ||
                 (!pouInstance.LangageContainers.Any()))
                {
                    return;
                }
            }
            catch (Isa5PasswordPromptCanceledByUserException)
            {
                return;
            }

            IAcfEditorDocument pouWindow = Micro800Utility.GetPouWindow(pouInstance);

            if (pouWindow == null)
            {
                return;
            }

            bool isStFunction = Micro800Utility.GetAcfPouLanguage(pouInstance) == Isa5Language.ST;

            // The cursor is placed in the first language container of the POU.
            pouWindow.Show(pouInstance.LangageContainers[0], stfLineRow, stfLineColumn, isStFunction);
        }

        /// <summary>
        /// Gets the pou window.
        /// </summary>
        /// <param name="pou">Name of the pou.</param>
        /// <returns>Retrieves the EditorPaneWindow for the specified POU name.</returns>
        public static IAcfEditorDocument GetPouWindow(IAcfPou pou)
        {
            IntPtr docData = IntPtr.Zero;
            IAcfEditorDocument window = null;

            try
            {
                bool isLoaded;
                uint rdtOptions;
                // The running document table returns an AddRef'd pointer, which is released in
                // finally after the managed wrapper is obtained.
                docData = ZalveLia.Acf.VsxBase.Utility.Utilities.GetRdtDocument(pou, true, out isLoaded, out rdtOptions);

                if (docData != IntPtr.Zero)
                {
                    window = Marshal.GetObjectForIUnknown(docData) as IAcfEditorDocument;
                }
            }
            finally
            {
                if (docData != IntPtr.Zero)
                {
                    Marshal.Release(docData);
                }
            }

            return window;
        }

        /// <summary>
        /// Gets the micro800 resources.
        /// </summary>
        /// <param name='sp'>In param sp</param>
        /// <returns>
        /// returns the resources as IEnumerable IAcfResource
        /// </returns>
        public static IEnumerable<IAcfResource> GetMicro800Resources(ServiceProvider sp)
        {
            IEnumerable<IAcfConfiguration> configs = Micro800Utility.GetMicro800Configurations(sp);
            IAcfConfiguration config = configs != null ? configs.FirstOrDefault() : null;

            if (config != null)
            {
                return config.GetCollectionsItems<IAcfResource>();
            }

            return null;
        }

        /// <summary>
        /// Gets the micro800 configurations.
        /// </summary>
        /// <param name='sp'>In param sp</param>
        /// <returns>
        /// returns the configurations in IEnumerable of IAcfConfiguration
        /// </returns>
        public static IEnumerable<IAcfConfiguration> GetMicro800Configurations(ServiceProvider sp)
        {
            var computedresult = 
                CCWBridgeManager.Instance.GetValue(
                    CCWBridgeManagerConstants.Micro800CamLibraryType);

            object microCamLibraryType = computedresult;

            if (microCamLibraryType != null)
            {
                IEnumerable<IAcfProject> projs = Micro800Utility.GetMicro800Projects(sp);

                // Any would throw on a null sequence, which GetMicro800Projects returns for a null
                // provider.
                IAcfProject proj = projs.Any() ? projs.FirstOrDefault() : null;

                IAcfCamProject camProj = proj != null ? proj.CamProject : null;

                if (camProj != null)
                {
                    return
                        camProj.GetCollectionsItems<IAcfConfiguration>()
                            .Where(
                                (IAcfConfiguration el) =>
                                    el.Document.GetType().IsAssignableFrom(microCamLibraryType as Type));
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the micro800 projects.
        /// </summary>
        /// <param name='sp'>
        /// In param sp
        /// </param>
        /// <returns>
        /// returns the projects in IEnumerable of IAcfProject
        /// </returns>
        public static IEnumerable<IAcfProject> GetMicro800Projects(ServiceProvider sp)
        {
            if (sp == null)
            {
                return null;
            }

            var computedresult = CCWBridgeManager.Instance.GetValue(
                CCWBridgeManagerConstants.Micro800CamLibraryType);
            object type = computedresult;
          
            // Projects are matched by whether their CAM project type is assignable from the
            // Micro800 library type held by the bridge manager.
            return ((IAcfSolution)sp.GetService(typeof(IAcfSolution))).Projects.Where(
                (IAcfProject prj) =>
                prj.CamProject?.GetType().IsAssignableFrom(type as Type) == true);
        }

        /// <summary>
        /// Evaluates the root type of a variable.
        /// </summary>
        /// <param name="variable">The variable name to evaluate.</param>
        /// <param name="parent">The parent IAcfVariable name of the variable (optional).</param>
        /// <returns>Returns the IAcfVariable representing the root type of the variable</returns>
        public static IAcfVariable GetRootIAcfVariable(string variable, string parent = null)
        {
            return VariableUtility.GetRootIAcfVariable(Micro800Utility.GetMicro800Resource(), variable, parent);
        }

        /// <summary>
        /// Gets local variable in current project.
        /// </summary>
        /// <returns>
        /// returns the local variables in current project
        /// </returns>
        public static IEnumerable<IAcfVariable> GetLocalVariableInCurrentProject()
        {
            IAcfResource resource = Micro800Utility.GetMicro800Resource();
            if (resource == null)
            {
                yield break;
            }

            IAcfPouCollectionProvider winfo = resource as IAcfPouCollectionProvider;
            if (winfo != null)
            {
                // Empty resources or POUs yield nothing; POUs that do not provide variables show
                // up as null here and are skipped.
                if (!winfo.Pous.Any())
                {
                    yield break;
                }

                foreach (IAcfVariableCollectionProvider wPou in winfo.Pous)
                {
                    if (wPou == null || !wPou.Variables.Any())
                    {
                        continue;
                    }

                    foreach (var variable in wPou.Variables)
                    {
                        yield return variable;
                    }
                }
            }
        }

        /// <summary>
        /// Gets all the channel variables.
        /// </summary>
        /// <param name="f">Channel variable Filter.</param>
        /// <param name="resource">The resource.</param>
        /// <returns>returns IAcfVariable enumerable</returns>
        public static IEnumerable<IAcfVariable> GetAllChannelVariables(Func<IAcfVariable, bool> f,
            IIsa5Resource resource = null)
        {
            if (resource == null)
            {
                resource = GetMicro800Resource() as IIsa5Resource;
            }

            return VariableUtility.GetAllChannelVariables(resource, f);
        }

        /// <summary>
        /// Gets all the global variables.
        /// </summary>
        /// <returns>returns IAcfVariable enumerable</returns>
        public static IEnumerable<IAcfVariable> GetGlobalVariables()
        {
            return VariableUtility.GetGlobalVariables((IAcfResource)(GetMicro800Resource() as IIsa5Resource));
        }

        /// <summary>
        /// Gets the global variable information.
        /// </summary>
        /// <returns>returns variables as VariableInfo enumerable</returns>
        public static IEnumerable<VariableInfo> GetGlobalVariableInfo()
        {
            // Assumes every global is an Isa5VariableProxy and an IIsa5Variable; any other kind
            // throws when the sequence is enumerated.
            return GetGlobalVariables()
                    .Select((IAcfVariable v) =>
                            new VariableInfo(
                                    v.Name,
                                    (v as Isa5VariableProxy).Alias,
                                    v.Comment,
                                    (v as IIsa5Variable).UserAddress));
        }

        /// <summary>
        /// Checks if the variable is user defined or not.
        /// </summary>
        /// <param name="varName">variable name</param>
        /// <param name="isUserDefined">boolean value which signifies type of variable</param>
        /// <returns>
        /// Returns result of the operation. returns ZalveLia_RESULT_OK if succeeds.
        /// False if variable is null or invalid. returns ZalveLia_RESULT_NOT_OK on exception.
        /// </returns>
        public static ZalveLia_RESULT VariableDatatypeIsUserDefined(string varName, out bool isUserDefined)
        {
            return VariableUtility.VariableDatatypeIsUserDefined(GetMicro800Resource() as IIsa5Resource, varName, out isUserDefined);
        }

        /// <summary>
        /// Checks if a variable is complex or user defined.
        /// </summary>
        /// <param name="varName">variable name</param>
        /// <param name="isComplex">boolean value which signifies type of variable</param>
        /// <returns>
        /// Returns result of the operation. returns ZalveLia_RESULT_OK if succeeds.
        /// False if variable is null or invalid. returns ZalveLia_RESULT_NOT_OK on exception.
        /// </returns>
        public static ZalveLia_RESULT VariableIsComplex(string varName, out bool isComplex)
        {
            return VariableUtility.VariableIsComplex(GetMicro800Resource() as IIsa5Resource, varName, out isComplex);
        }

        /// <summary>
        /// Checks if a variable is an element of structure.
        /// </summary>
        /// <param name="varName">variable name</param>
        /// <param name="isElementOfStructure">boolean value to determine if variable is element of structure</param>
        /// <returns>
        /// Returns result of the operation. returns ZalveLia_RESULT_OK if succeeds.
        /// False if variable is null or invalid. returns ZalveLia_RESULT_NOT_OK on exception.
        /// </returns>
        public static ZalveLia_RESULT VariableIsElementOfStructure(string varName, out bool isElementOfStructure)
        {
            return VariableUtility.VariableIsElementOfStructure(GetMicro800Resource() as IIsa5Resource, varName, out isElementOfStructure);
        }

        /// <summary>
        /// Gets the variable standard datatype enum.
        /// </summary>
        /// <param name="name">Name of the variable</param>
        /// <returns>
        /// returns the variable standard datatype enum
        /// </returns>
        public static int GetVariableStandardDatatypeEnum(string name)
        {
            return VariableUtility.GetVariableStandardDatatypeEnum(GetMicro800Resource() as IIsa5Resource, name);
        }

        /// <summary>
        /// Gets the variable access rights.
        /// </summary>
        /// <param name="varName">Name of the variable.</param>
        /// <param name="accessRights">The access rights.</param>
        /// <returns>
        /// returns Ok if succeeded 
        /// returns Not_OK if failure
        /// </returns>
        public static ZalveLia_RESULT GetVariableAccessRights(string varName, out ZalveLia_VariableReadWriteAccess accessRights)
        {
            return VariableUtility.GetVariableAccessRights(GetMicro800Resource() as IIsa5Resource, varName, out accessRights);
        }

        /// <summary>
        /// Gets the variable dimension.
        /// </summary>
        /// <param name="varName">Name of the variable.</param>
        /// <param name="dimension">The dimension.</param>
        /// <returns>
        /// returns the variable dimension 
        /// </returns>
        public static ZalveLia_RESULT GetVariableDimension(string varName, out int dimension)
        {
            return VariableUtility.GetVariableDimension(GetMicro800Resource() as IIsa5Resource, varName, out dimension);
        }

        /// <summary>
        /// Checks whether variable in file exist in resource for current setting.
        /// </summary>
        /// <param name="name">Variable name.</param>
        /// <returns>
        /// Returns if variable in file exist in resource for current setting.
        /// false if not
        /// </returns>
        public static bool VariableExistsInResource(string name)
        {
            return VariableUtility.VariableExistsInResource(GetMicro800Resource() as IIsa5Resource, name);
        }

        /// <summary>
        /// Show variables in TreeView for interactive select and return value.
        /// </summary>
        /// <param name="varName">Variable name.</param>
        /// <param name="acfVarType">CCW variable type.</param>
        /// <returns>Returns if select variable ok.</returns>
        public static ZalveLia_RESULT SelectVariableFromDictionary(out string varName, out string acfVarType)
        {
            return VariableUtility.SelectVariableFromDictionary(Micro800Utility.GetMicro800Resource(), out varName, out acfVarType);
        }

        /// <summary>
        /// Show variables in TreeView for interactive select and return value.
        /// </summary>
        /// <param name="varName">Variable name.</param>
        /// <param name="acfStandardDatatypeEnum">AcfStandardDatatype enum.</param>
        /// <param name="arrayDimension">Dimension.</param>
        /// <param name="isUserDefinedType">If variable is user defined type.</param>
        /// <param name="isComplex">If variable is complex data type (String function, Abs etc.,).</param>
        /// <returns>Returns if select variable ok.</returns>
        public static ZalveLia_RESULT SelectVariableFromDictionary(out string varName, out int acfStandardDatatypeEnum,
                                                         out int arrayDimension, out bool isUserDefinedType,
                                                         out bool isComplex)
        {
            return VariableUtility.SelectVariableFromDictionary(Micro800Utility.GetMicro800Resource(), out varName, out acfStandardDatatypeEnum, out arrayDimension, out isUserDefinedType, out isComplex);
        }

        /// <summary>
        /// Show variables in TreeView for interactive select and return value.
        /// </summary>
        /// <param name="varName">Variable name.</param>
        /// <param name="acfVarType">CCW variable type.</param>
        /// <param name="totalSize">Total size in bytes of variable.</param>
        /// <param name="isBasicType">Basic type.</param>
        /// <param name="dimension">Dimension.</param>
        /// <returns>Returns if select variable ok.</returns>
        public static ZalveLia_RESULT SelectVariableFromDictionary(out string varName, out string acfVarType, out uint totalSize,
                                                         out bool isBasicType, out int dimension)
        {
            return VariableUtility.SelectVariableFromDictionary(Micro800Utility.GetMicro800Resource(), out varName, out acfVarType, out totalSize, out isBasicType, out dimension);
        }

        /// <summary>
        /// Checks whether Variable name is Global or Local
        /// </summary>
        /// <param name="variableName">Variable name.</param>
        /// <returns>True/False.</returns>
        public static bool IsVariableGlobal(string variableName)
        {
            return VariableUtility.IsVariableGlobal(GetMicro800Resource() as IIsa5Resource, variableName);
        }

        /// <summary>
        /// Generates Variable Name.
        /// </summary>
        /// <param name="variableName">Variable name.</param>
        /// <returns>Variable Name containing the Pou name as prefix.</returns>
        /// <remarks>Prefixes the name of the pou to the variable if the variable doesn't exist in the project.</remarks>
        public static string GenerateVariableName(string variableName)
        {
            return VariableUtility.GenerateVariableName(GetMicro800Resource() as IIsa5Resource, variableName);
        }

        /// <summary>
        /// Get the variable details
        /// </summary>
        /// <param name="varName">Variable Name.</param>
        /// <param name="acfVarType">CCW Variable Type.</param>
        /// <param name="totalSize">Total size in bytes of variable.</param>
        /// <param name="isBasicType">Basic type.</param>
        /// <param name="dimension">Dimension.</param>
        /// <returns>Returns True if variable exists. returns ZalveLia_RESULT_OK if succeeds.
        /// returns ZalveLia_RESULT_INVALID_ARGUMENT if variable is not found.
        ///returns ZalveLia_RESULT_NOT_OK on exception.</returns>
        public static ZalveLia_RESULT GetVariableDetails(string varName, out string acfVarType, out uint totalSize, out bool isBasicType, out int dimension)
        {
            return VariableUtility.GetVariableDetails(GetMicro800Resource() as IIsa5Resource, varName, out acfVarType, out totalSize, out isBasicType, out dimension);
        }

        /// <summary>
        /// Gets the global variable.
        /// </summary>
        /// <param name="dataType">The data type.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// returns the variable as IAcfVariable
        /// </returns>
        public static IAcfVariable FindGlobalVariable(string dataType, string name)
        {
            return VariableUtility.FindGlobalVariable(Micro800Utility.GetMicro800Resource(), dataType, name);
        }

        /// <summary>
        /// Gets the array limit of each dimension of the array.
        /// </summary>
        /// <param name="varName">The name of the variable to query</param>
        /// <param name="totalLimit">
        /// A collection of ulongs representing the limit of each dimension of the variable
        /// </param>
        /// <returns>ZalveLia_RESULT.ZalveLia_RESULT_OK if successful, false otherwise</returns>
        public static ZalveLia_RESULT GetArrayLimitPerDimension(string varName, out List<long> totalLimit)
        {
            return VariableUtility.GetArrayLimitPerDimension(GetMicro800Resource() as IIsa5Resource, varName, out totalLimit);
        }

        /// <summary>
        /// Updates the global variables.
        /// </summary>
        /// <param name="srcVariables">The source variables.</param>
        /// <param name="removeLcdSupport">Whether to remove LCD support from the variables.</param>
        /// <param name="initializeCommunicationAccess">Whether to initialize communication access for the variables.</param>
        public static void UpdateGlobalVariables(
            IEnumerable<VariableInfo> srcVariables,
            bool removeLcdSupport,
            bool initializeCommunicationAccess)
        {
            IEnumerable<IAcfVariable> variableList = GetGlobalVariables();

            int c = 0;

            try
            {
                foreach (VariableInfo variable in srcVariables)
                {
                    c += 1;

                    // Source variables are matched to globals by exact name; unmatched ones are
                    // skipped silently.
                    IAcfVariable var = variableList.FirstOrDefault((IAcfVariable v) => v.Name == variable.Name);

                    if (var != null)
                    {
                        var.Comment = variable.Comment;

                        IIsa5Variable isa5Variable = var as IIsa5Variable;

                        isa5Variable.Alias = variable.Alias;

                        if (CCWSingleton.Instance.GetDeviceInfo() != null && variable.UserAddress != null)
                        {
                            // An empty address with initializeCommunicationAccess set turns on
                            // user address flag 0 instead of storing the empty address; a null
                            // address leaves the variable as it is.
                            if (String.IsNullOrEmpty(variable.UserAddress) && initializeCommunicationAccess)
                            {
                                isa5Variable.SetUserAddressFlag(0, true);
                            }
                            else
                            {
                                isa5Variable.UserAddress = variable.UserAddress;
                            }
                        }

                        // Flags 2 and 3 are cleared when LCD support is removed.
                        if (removeLcdSupport)
                        {
                            isa5Variable.SetUserAddressFlag(2, false);
                            isa5Variable.SetUserAddressFlag(3, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors only trigger a debug assertion, so in release builds a failure partway
                // leaves the earlier variables updated.
                System.Diagnostics.Debug.Fail("UpdateGlobalVariables" + e.ToString());
            }
        }

        /// <summary>
        /// Create the variable specified by <paramref name="typeName"/> and <paramref name="name"/>
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="name">Variable name</param>
        /// <returns>Returns the created variable.</returns>
        public static IAcfVariable CreateResourceVariable(string typeName, string name)
        {
            IIsa5Library cam = Micro800Utility.GetMicro800CamProject() as IIsa5Library;

            IIsa5Resource isa5Resource = Micro800Utility.GetMicro800Resource() as IIsa5Resource;

            return VariableUtility.CreateResourceVariable(cam, isa5Resource, typeName, name);
        }

        /// <summary>
        /// Deletes variable from resource.
        /// </summary>
        /// <param name="acfVar">IAcfVar object.</param>
        /// <returns>Returns true if OK else false.</returns>
        public static ZalveLia_RESULT DeleteVariable(IAcfVariable acfVar)
        {
            return VariableUtility.DeleteVariable(Micro800Utility.GetMicro800Resource(), acfVar);
        }

        /// <summary>
        /// The GetCompiledImageInfo API from ISA5 CESK
        /// </summary>
        /// <returns>IIsa5ResourceImageInfo complied image information</returns>
        public static IIsa5ResourceImageInfo GetCompiledImageInfo()
        {
            IIsa5CompiledImageInfoProvider imageProvider =
                Package.GetGlobalService(typeof(SIsa5CompiledImageInfoProvider))
                    as IIsa5CompiledImageInfoProvider;

            IAcfResource currentResource = Micro800Utility.GetMicro800Resource();
            if (imageProvider != null && currentResource != null)
            {
                return imageProvider.GetLocalCompiledImageInfo(currentResource);
            }

            return null;
        }

        /// <summary>
        /// The GetRunningImageInfo API from ISA5 CESK
        /// </summary>
        /// <returns>IIsa5ResourceImageInfo target image information</returns>
        public static IIsa5ResourceImageInfo GetRunningImageInfo()
        {
            IIsa5RunningImageInfoProvider imageProvider =
                Package.GetGlobalService(typeof(SIsa5RunningImageInfoProvider))
                    as IIsa5RunningImageInfoProvider;

            IAcfResource currentResource = Micro800Utility.GetMicro800Resource();

            if (imageProvider != null && currentResource != null)
            {
                return imageProvider.GetControllerRunningImageInfo(currentResource);
            }

            return null;
        }

        /// <summary>
        /// Gets Auto Rename Service as IAutoRenameService
        /// </summary>
        /// <returns>IAutoRenameService if present.</returns>
        public static IAutoRenameService GetAutoRenameService()
        {
            return Package.GetGlobalService(typeof(SAutoRenameService)) as IAutoRenameService;
        }

        /// <summary>
        /// The GetPreviousCompiledImageInfo API from ISA5 CESK
        /// </summary>
        /// <returns>IIsa5ResourceImageInfo previous image information</returns>
        public static IIsa5ResourceImageInfo GetPreviousCompiledImageInfo()
        {
            IIsa5CompiledImageInfoProvider imageProvider = Package.GetGlobalService(typeof(SIsa5CompiledImageInfoProvider))
                    as IIsa5CompiledImageInfoProvider;

            IAcfResource currentResource = Micro800Utility.GetMicro800Resource();

            if (imageProvider != null && currentResource != null)
            {
                return imageProvider.GetPreviousLocalCompiledImageInfo(currentResource);
            }

            return null;
        }

        /// <summary>
        /// The GetStoredImageInfo API from ISA5 CESK
        /// </summary>
        /// <returns>IIsa5ResourceImageInfo stored image information</returns>
        public static IIsa5ResourceImageInfo GetStoredImageInfo()
        {
            IIsa5StoredImageInfoProvider imageProvider =
                Package.GetGlobalService(typeof(SIsa5StoredImageInfoProvider))
                    as IIsa5StoredImageInfoProvider;

            IAcfResource currentResource = Micro800Utility.GetMicro800Resource();
            if (imageProvider != null && currentResource != null)
            {
                return imageProvider.GetControllerStoredImageInfo(currentResource);
            }

            return null;
        }

        /// <summary>
        /// Sets the code optimization enabled.
        /// </summary>
        /// <param name="optimize">if set to <c>true</c> [optimize].</param>
        public static void SetCodeOptimizationEnabled(bool optimize)
        {
            IIsa5Resource res = Micro800Utility.GetMicro800Resource() as IIsa5Resource;
            if (res != null)
            {
                res.CodeOptimizationEnabled = optimize;
            }
            else
            {
                Micro800Utility.logger_.Error("Failed to get IIsa5Resource in SetCodeOptimizationEnabled");
            }
        }

        /// <summary>
        /// Set TargetSupportsOptimizedTicCode in resource
        /// <param name="optimize">if set to <c>true</c> [optimize].</param>
        /// </summary>
        public static void SetTargetSupportsOptimizedTicCode(bool optimize)
        {
            IIsa5Resource res = Micro800Utility.GetMicro800Resource() as IIsa5Resource;
            if (res != null)
            {
                res.TargetSupportsOptimizedTicCode = optimize;
            }
            else
            {
                Micro800Utility.logger_.Error("Failed to get IIsa5Resource in SetCodeOptimizationEnabled");
            }
        }

        /// <summary>
        /// Checks if is project dirty.
        /// </summary>
        /// <returns>
        /// returns if project is dirty.
        /// </returns>
        public static bool IsProjectDirty()
        {
            var camProject = Micro800Utility.GetMicro800CamProject() as IAcfCamProject;

            if (camProject != null)
            {
                // Dirty state is taken from the solution's project entry, and inline POU documents
                // are checked too, since they may be dirty while the project is not.
                var solution = SolutionItemsUtil.GetAcfSolution() as AcfSolution;
                if (solution != null)
                {
                    var project = solution.FindProject(camProject as IAcfElement);
                    if (project != null)
                    {
                        if (project.IsDirty)
                        {
                            return true;
                        }
                    }
                }
            }

            // handle the case when inline POU is dirty
            if (ShellUtilities.IsAnyPouDocumentDirty())
            {
                return true;
            }

            return false;
        }

        public static void SetRecipeCompileStatus(bool isPassed)
        {
            var bridgeManager = CCWSingleton.Instance.GetCCWBridgeManager();
            if (bridgeManager != null)
            {
                bridgeManager.Commit(CCWBridgeManagerConstants.RecipeCompileStatus, isPassed ? CompileStatus.UpToDate : CompileStatus.NotUpToDate);
            }
        }
        
        public static void SetDatalogCompileStatus(bool isPassed)
        {
            var bridgeManager = CCWSingleton.Instance.GetCCWBridgeManager();
            if (bridgeManager != null)
            {
                bridgeManager.Commit(CCWBridgeManagerConstants.DatalogCompileStatus, isPassed ? CompileStatus.UpToDate : CompileStatus.NotUpToDate);
            }
        }
        
        public static void SetModbusCompileStatus(bool isPassed)
        {
            var bridgeManager = CCWSingleton.Instance.GetCCWBridgeManager();
            if (bridgeManager != null)
            {
                bridgeManager.Commit(CCWBridgeManagerConstants.ModbusCompileStatus, isPassed ? CompileStatus.UpToDate : CompileStatus.NotUpToDate);
            }
        }

        /// <summary>
        /// Checks if is compilation up to date.
        /// </summary>
        /// <returns>
        /// returns if compilation is up to date.
        /// </returns>
        public static bool IsCompilationUpToDate()
        {
            ICCWBridgeManager bridgeManager = CCWSingleton.Instance.GetCCWBridgeManager();

            if (bridgeManager == null)
            {
                return false;
            }

            // Null statuses mean that feature never reported a result and do not block; any status
            // other than Success makes compilation out of date before the resource is checked.
            Object buildResultsRaw = bridgeManager.GetValue(CCWBridgeManagerConstants.ModbusCompileStatus);
            if ( buildResultsRaw != null && (CompileStatus)buildResultsRaw != CompileStatus.UpToDate)
            {
                return false;
            }

            buildResultsRaw = bridgeManager.GetValue(CCWBridgeManagerConstants.DatalogCompileStatus);
            if (buildResultsRaw != null && (CompileStatus)buildResultsRaw != CompileStatus.UpToDate)
            {
                return false;
            }

            buildResultsRaw = bridgeManager.GetValue(CCWBridgeManagerConstants.RecipeCompileStatus);
            if (buildResultsRaw != null && (CompileStatus)buildResultsRaw != CompileStatus.UpToDate)
            {
                return false;
            }

            Isa5Resource resource = GetMicro800Resource() as Isa5Resource;

            // With no resource there is nothing to compile, so it counts as up to date.
            if (resource == null)
            {
                Micro800Utility.logger_.Debug("No ISA5Resource in project during IsCompilationUpToDate()");
                return true;
            }

            var result = resource.IsCompilationUpToDate();

            // The cached flag changes only when the state flips, so the log line is written once
            // per transition rather than on every poll.
            if (Micro800Utility.wasCompilationUpToDate != result)
            {
                Micro800Utility.logger_.DebugFormat("IsCompilationUpToDate - state has changed to {0}", result.ToString());
                Micro800Utility.wasCompilationUpToDate = result;
            }

            return Micro800Utility.wasCompilationUpToDate;
        }

        /// <summary>
        /// Sets the micro800 temporary var size.
        /// </summary>
        /// <param name="memUsage">Memory Usage.</param>
        public static void SetMicro800MemoryUsage(MemoryUsage memUsage)
        {
            IIsa5Target isa5Target = Micro800Utility.GetMicro800Target();
            if (isa5Target != null)
            { 
                // Stores the configured temporary variable size in the target's SM field, which
                // CalcMicro800MemoryUsage reads back.
                isa5Target.SM = (int)memUsage.TemporaryVariablesSize;
            }
        }

        /// <summary>
        /// Sets the Micro800 temporary var size in EmbeddedProject rules.
        /// </summary>
        /// <returns>
        /// returns the calculated memory value.
        /// </returns>
        /// <remarks>
        /// This rule is minimum 8k SM location. If blocks are used in program the maximum required is M + 2 blocks of 
        /// 2028 bytes + 8, except if the program includes REAL datatype, in that case  nuimber of REAL variables including
        /// table dimension + 4 + 8. Note that Type of variable will not matter, it is also applicable for USER Defined Data Type(array, struct)
        /// e.g.
        /// SetAllowedUserVarSize = 30000 (30 Kbytes)
        /// Numbers of Powerblocks =  2
        /// Algorithm
        /// 2000 * ( 2 + 2 )+ 8 = 8008 = 8192
        /// 200 * ( Blocks + 2 )+ 8 = 808 = 8192
        /// end
        /// rHead.SetAllowedSizeSM = 30000 ( 9.375 - Onboaard Embedded Space ) = 29250 bytes - 33816 Bytes 
        /// Blocks are taken separately only if Real is present.
        /// Algorithm
        /// 8 ( Real )* 4 Bytes = 32 + 4  = 36
        /// 36 ( Temp Real ) + 8 = 8192 - 36 + 8= 8164
        /// end
        /// rHead.SetAllowedSizeSM = 20000 ( 9.375 - Onboaard Embedded Space ) = 33816 Bytes
        /// </remarks>
        public static MemoryUsage CalcMicro800MemoryUsage()
        {
            IDeviceInfo devInfo = CCWSingleton.Instance.GetDeviceInfo();
            if (devInfo == null)
            {
                return new MemoryUsage();
            }

            IMicro800Controller currentController = devInfo.Controller;
            IIsa5Target isa5Target = Micro800Utility.GetMicro800Target();
            IAcfResource resource = Micro800Utility.GetMicro800Resource();
            ICcwRmddMemoryInfoProvider memoryInfoProvider =
                                Package.GetGlobalService(typeof(SCcwRmddMemoryInfoProvider))
                                    as ICcwRmddMemoryInfoProvider;

            return CalcMicro800MemoryUsage(currentController, isa5Target, resource, memoryInfoProvider);
        }

        /// <summary>
        /// calculates memory usage information
        /// </summary>
        /// <param name="currentController">controller device</param>
        /// <param name="isa5Target">target configuration</param>
        /// <param name="resource">Resource</param>
        /// <param name="memoryInfoProvider">memory info provider</param>
        /// <returns>MemoryUsage object containing memory usage information</returns>
        public static MemoryUsage CalcMicro800MemoryUsage(IMicro800Controller currentController, IIsa5Target isa5Target, IAcfResource resource, ICcwRmddMemoryInfoProvider memoryInfoProvider)
        {
            MemoryUsage memoryUsage = new MemoryUsage();

            // Any missing input yields a default MemoryUsage rather than an exception, so callers
            // must check the validity flags before trusting the sizes.
            if ( (currentController == null) || (isa5Target == null) || (resource == null) || (memoryInfoProvider == null))
            {
                return memoryUsage;
            }

            memoryUsage.MaxAvailableUserMemory = (uint)currentController.MaxUserMemory;
            memoryUsage.MaxAvailableMemoryForData = (uint)currentController.MaxUserDataMemory;
            memoryUsage.MaxAvailableEmbeddedFileSize = (uint)currentController.MaxEmbeddedFileSize;
            memoryUsage.MaxRententiveDataMemoryInBytes = currentController.MaxRententiveMemoryInBytes;
            memoryUsage.MaxRententiveDataMemoryInBlocks = currentController.MaxRententiveMemoryInBlocks;

            // Without compiled info only the controller maximums are filled and every usage figure
            // stays at its default.
            IIsa5ResourceCompiledInfo2 rci = resource as IIsa5ResourceCompiledInfo2;
            if (rci == null)
            {
                return memoryUsage;
            }

            // Get memory usage information from Proveance virtual memory space
            if (rci.MemoryUsageByCode != null)
            {
                memoryUsage.MemoryUsageByCode += (uint)(rci.MemoryUsageByCode ?? 0);
            }

            memoryUsage.IsMemoryUsageByCodeValid = rci.MemoryUsageByCode != null;

            if (rci.MemoryUsageByData != null)
            {
                memoryUsage.MemoryUsageByData += (uint)(rci.MemoryUsageByData ?? 0);
            }

            // Retentive usage is valid only when both the byte count and the block count are
            // present, even though each is copied on its own.
            memoryUsage.IsRetentiveMemoryValid = (rci.MemoryUsageByRetain != null) && (rci.MemoryUsageNumberOfRetainBlocks != null);

            if (rci.MemoryUsageByRetain != null)
            {
                memoryUsage.MemoryUsageByRetainBytes += (uint)(rci.MemoryUsageByRetain ?? 0);
            }

            if (rci.MemoryUsageNumberOfRetainBlocks != null)
            {
                memoryUsage.MemoryUsageByRetainBlocks += (uint)(rci.MemoryUsageNumberOfRetainBlocks ?? 0);
            }

            memoryUsage.IsMemoryUsageByDataValid = rci.MemoryUsageByData != null;

            if (rci.TemporaryVariablesSize != null)
            {
                memoryUsage.TemporaryVariablesUsage += (uint)(rci.TemporaryVariablesSize ?? 0);

                // Bytes are added only when some temporary variables exist, so an empty program
                // reports zero usage instead of a bare 4-byte end-of-stream marker; 100 bytes of
                // temporaries report 104.
                if (memoryUsage.TemporaryVariablesUsage > 0)
                {
                    memoryUsage.TemporaryVariablesUsage += 4; // add 4 bytes for end of stream.
                }
            }

            // Temporary usage counts as valid only when the data usage is valid as well, because
            // the two figures come from the same compiled data and a partial result would mislead
            // the caller.
            memoryUsage.IsTemporaryVariablesUsageValid = (rci.TemporaryVariablesSize != null) && memoryUsage.IsMemoryUsageByDataValid;

            // always take the setting from isa5Target
            memoryUsage.TemporaryVariablesSize = (uint)isa5Target.SM;

            // need to update the max for smResult
            memoryUsage.TemporaryVariablesAllocatedBytes = memoryUsage.TemporaryVariablesSize;

            memoryUsage.IsEmbeddedFileUsageValid = IsEmbeddedFileUsageValid(rci);

            if (memoryUsage.IsEmbeddedFileUsageValid)
            {
                memoryUsage.MemoryUsageByEmbeddedFileSize = GetEmbeddedFileUsage(rci);
            }

            // Get memory information from RMD cache
            ICcwRmddDataMemoryInfo memoryInfo = memoryInfoProvider.GetResourceDataMemoryInfo(resource);

            if (memoryInfo != null)
            {
                // Run mode change figures are valid only when temporary usage is valid and the
                // cache returned data; without cache data this flag keeps its default.
                memoryUsage.IsRunModeChangeUsageValid = memoryUsage.IsTemporaryVariablesUsageValid;
                memoryUsage.MemoryUsageByData = memoryInfo.DataSpaceAllocatedSize;
                memoryUsage.TemporaryVariablesUsage = memoryInfo.TemporaryDataSpaceUsage;
                memoryUsage.TemporaryVariablesAllocatedBytes = memoryInfo.MaxTemporaryVariablesSize;
                memoryUsage.RunModeChangeMaxVariableSize = memoryInfo.BiggestFreeContinuousUserVariableBlockSize;
                memoryUsage.RunModeChangeAllocationSize = memoryInfo.MaxUserVariablesSize;
                memoryUsage.RunModeChangeDataUsage = memoryInfo.DataSpaceUsage;
            }

            // Online memory variable
            IIsa5Resource isa5resource = (IIsa5Resource)resource;
            memoryUsage.RunModeChangeReservedSpaceSize = (uint)isa5resource.OnlineMemoryVariable;

            return memoryUsage;
        }

        /// <summary>
        /// Embedded file usage validator
        /// </summary>
        /// <param name="resourceCompiledInfo">resource compiled info</param>
        /// <returns>true if embedded file usage is valid</returns>
        private static bool IsEmbeddedFileUsageValid(IISa5ResourceCompiledInfo resourceCompiledInfo)
        {
            if (resourceCompiledInfo == null)
            {
                return false;
            }

            // Usage is valid when either the compressed file size or the symbol table map size is
            // known; both null means nothing was produced.
            if (resourceCompiledInfo.CompressedFileSize == null)
            {
                return resourceCompiledInfo.SymbolTableMapSize != null;
            }

            return true;
        }

        /// <summary>
        /// Embedded flash file usage calculator
        /// </summary>
        /// <param name="resourceCompiledInfo">the resource compiled info</param>
        /// <returns>usage in bytes</returns>
        private static uint GetEmbeddedFileUsage(IISa5ResourceCompiledInfo resourceCompiledInfo)
        {
            if (resourceCompiledInfo == null)
            {
                return 0;
            }

            uint embeddedFileSize = 0;

            // The total is the sum of whichever parts are present, e.g. a 12000-byte compressed
            // file plus a 3000-byte map gives 15000; a missing part counts as zero.
            if (resourceCompiledInfo.CompressedFileSize != null)
            {
                embeddedFileSize += (uint)resourceCompiledInfo.CompressedFileSize;
            }

            if (resourceCompiledInfo.SymbolTableMapSize != null)
            {
                embeddedFileSize += (uint)resourceCompiledInfo.SymbolTableMapSize;
            }

            return embeddedFileSize;
        }

        /// <summary>
        /// Peeks at the current project and determines if the project's target controller declares
        /// it will reduce the RMC Reserved Data section to 8K bytes or ~710KB bytes under certain circumstances.
        /// </summary>
        /// <param name="targetControllerCatalogId">Target controller identifier</param>
        /// <returns>
        ///   True if the current project's target controller representation's "OnlineMemory" 
        ///   (RMC reserved space in bytes) is greater than 8K bytes and the target controller is not a
        ///   large model controller; false otherwise
        /// </returns>
        public static bool IsRmcReservedDataReduced(string targetControllerCatalogId)
        {
            if (string.IsNullOrWhiteSpace(targetControllerCatalogId))
            {
                return false;
            }

            var resource = Micro800Utility.GetMicro800Resource() as IIsa5Resource;
            return resource != null && Micro800Utility.IsRmcReservedDataReduced(resource, targetControllerCatalogId);
        }

        /// <summary>
        /// Peeks at the current project and determines if the 
        /// project's target controller representation declares 
        /// the RMC Reserved Data section to a non-standard value.  Large model controllers declare
        /// a 710KB value while all other controllers declare a 180KB value
        /// </summary>
        /// <param name="targetControllerCatalogId">Target controller identifier</param>
        /// <returns>
        ///   True if the current project's target controller representation's "OnlineMemory" 
        /// </returns>
        public static bool IsOnlineMemorySizeChanged(string targetControllerCatalogId)
        {
            if (string.IsNullOrWhiteSpace(targetControllerCatalogId))
            {
                return false;
            }

            IIsa5Resource resource = Micro800Utility.GetMicro800Resource() as IIsa5Resource;
            if (resource == null)
            {
                return false;
            }

            // Large model controllers expect the large online memory size and all others the
            // medium one; any other stored value counts as changed.
            if (SuperTDB.Instance.IsLargeModelController(targetControllerCatalogId))
            {
                return resource.OnlineMemory != Micro800Utility.LargeMemoryControllerOnlineMemorySize;
            }

            return resource.OnlineMemory != Micro800Utility.MediumMemoryControllerOnlineMemorySize;
        }

        /// <summary>
        /// Adjusts the size of the online memory.
        /// </summary>
        /// <param name="targetControllerCatalogId">Target controller identifier</param>
        public static void AdjustOnlineMemorySize(string targetControllerCatalogId)
        {
            if (string.IsNullOrWhiteSpace(targetControllerCatalogId))
            {
                return;
            }

            IIsa5Resource resource = Micro800Utility.GetMicro800Resource() as IIsa5Resource;
            if (resource == null)
            {
                return;
            }

            // Keep this large-versus-medium choice in step with IsOnlineMemorySizeChanged, or the
            // project would be reported as changed right after adjusting.
            if (SuperTDB.Instance.IsLargeModelController(targetControllerCatalogId))
            {
                resource.OnlineMemory = Micro800Utility.LargeMemoryControllerOnlineMemorySize;
                return;
            }

            resource.OnlineMemory = Micro800Utility.MediumMemoryControllerOnlineMemorySize;
        }

        /// <summary>
        /// Peeks at the specific project resource and determines if the 
        /// project's target controller representation declares it will
        /// reduce the RMC Reserved Data section to 8K bytes or ~710KB bytes under certain circumstances
        /// </summary>
        /// <param name="resource">The isa5 representation of the project</param>
        /// <param name="targetControllerCatalogId">Target controller identifier</param>
        /// <returns>
        ///   True if the current project's resource 'OnlineMemory' (RMC reserved space in bytes) is
        ///   greater than 8K bytes and the target controller is not a large model controller; 
        ///   false otherwise
        /// </returns>
        private static bool IsRmcReservedDataReduced(IIsa5Resource resource, string targetControllerCatalogId)
        {
            if (resource == null || string.IsNullOrWhiteSpace(targetControllerCatalogId))
            {
                return false;
            }

            // Compares the raw OnlineMemoryVariable, not OnlineMemory, against 8192, and large
            // model controllers never count as reduced.
            return resource.OnlineMemoryVariable > Micro800Utility.RmcReserveLargeSpaceSize &&
                   !SuperTDB.Instance.IsLargeModelController(targetControllerCatalogId);
        }

        /// <summary>
        /// Raw online memory value from IIsa5Resource. This "OnlineMemoryVariable" prop
        /// is different from "OnlineMemory".
        /// </summary>
        /// <returns>
        /// Online Memory variable or -1 if not valid.
        /// </returns>
        public static int GetMicro800RmcReservedSpace()
        {
            IIsa5Resource resource = Micro800Utility.GetMicro800Resource() as IIsa5Resource;
            if (resource != null)
            {
                return resource.OnlineMemoryVariable;
            }

            return -1;
        }

        /// <summary>
        /// Sets the micro800 RMC reserved space.
        /// </summary>
        /// <param name="memUsage">Memory Usage.</param>
        public static void SetMicro800RMCReservedSpace(MemoryUsage memUsage)
        {
            IAcfConfiguration theDevice = Micro800Utility.GetMicro800Device();
            if (theDevice != null && memUsage != null)
            {
                IAcfResource resource =
                    theDevice.GetCollectionsItems<IAcfResource>().FirstOrDefault();
                if (resource != null)
                {
                    IIsa5Resource isa5Resource = (IIsa5Resource)resource;
                    int size = (int)memUsage.RunModeChangeReservedSpaceSize;
                    // The project is cleaned only when the reserved size really changes, so
                    // repeating the call with the same value does not force a rebuild.
                    if ( isa5Resource.OnlineMemoryVariable != size )
                    {
                        isa5Resource.OnlineMemoryVariable = size;
                        // A new reserved size makes the compiled image stale, so a rebuild is
                        // flagged here.
                        Micro800Utility.CleanMicro800Project();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the micro800 clean.
        /// </summary>
        /// <param name="waitCleanToFinish">if set to <c>true</c> [wait clean to finish].</param>
        public static void CleanMicro800Project(bool waitCleanToFinish = false)
        {
            IIsa5Library proj = Micro800Utility.GetMicro800CamProject() as IIsa5Library;
            if (proj != null)
            {
                IRmdManager transientCacheManager = ((System.IServiceProvider)proj).GetService(typeof(IRmdManager)) as IRmdManager;

                if (transientCacheManager != null)
                {
                    // Only marks the project as needing a rebuild; it does not wait, so
                    // waitCleanToFinish has no effect in this body.
                    transientCacheManager.SetNeedToRebuild(proj);
                }
            }
        }

        /// <summary>
        /// Sets the AAM interrupts information.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="data">The data.</param>
        public static void SetAamInterrupts(IAcfResource resource, Micro800InterruptData data)
        {
            IAcfConfiguration device = AcfUtil.GetParentOfType<IAcfConfiguration>(resource);

            IIsa5Resource isa5Resource = resource as IIsa5Resource;
            // Existing interrupt assignments and every program's interrupt flag are cleared first,
            // so the result reflects only the entries in data.
            isa5Resource.Interrupts.Clear();

            IEnumerable<IAcfPou> pous = AcfUtil.GetResourcePous(resource);

            foreach (IAcfPou pou in pous)
            {
                IIsa5Program isa5Pou = pou as IIsa5Program;

                if (isa5Pou != null)
                {
                    (isa5Pou as Isa5Pou).IsInterrupt = false;
                }
            }

            data.InterruptList.ForEach(intEntry =>
            {
                // POUs are matched by numeric id against PouNumber, not by name; AssignedPou
                // appears only in the log message.
                var pou = from c in pous
                          where c.Id.ToInt64() == intEntry.PouNumber
                          select c;

                var intVar = from c in ZalveLia.ObviFen.Utilities.Interrupts.GetDeviceInterrupts(resource)
                             where c.Number == intEntry.InterruptInstance
                             select c;

                // Both a matching POU and a matching target interrupt must exist; otherwise the
                // entry is skipped and logged, and the remaining entries still apply.
                if (pou.Count() > 0 && intVar.Count() > 0)
                {
                    var program = pou.First() as IIsa5Program;

                    (program as Isa5Pou).IsInterrupt = true;

                    ZalveLia.ObviFen.Utilities.Interrupts.AddInterruptToResource(program, intVar.First(), isa5Resource);
                }
                else if (pou.Count() <= 0)
                {
                    string msg = "Unable to find even one POU named" + intEntry.AssignedPou;
                    Micro800Utility.logger_.Fatal(msg);
                }
                else if (intVar.Count() <= 0)
                {
                    string msg = "Interrupt instance doesn't match any of the internal instances : " + intEntry.InterruptInstance.ToString();
                    Micro800Utility.logger_.Fatal(msg);
                }
            });
        }

        /// <summary>
        /// Lists the interrupt types that the resource's controller offers, by number and name;
        /// none where the resource is on no device.
        /// </summary>
        /// <param name="resource">the resource.</param>
        /// <param name="intData">int data.</param>
        public static void GetAamInterruptTypeInfo(IAcfResource resource, Micro800InterruptData intData)
        {
            var interrupts = ZalveLia.ObviFen.Utilities.Interrupts.GetDeviceInterrupts(resource);
            if (interrupts == null)
            {
                return;
            }

            foreach (IIsa5TargetInterrupt interrupt in interrupts)
            {
                intData.InterruptTypes.Add(new Micro800InterruptData.InterruptType { Number = interrupt.Number, Name = interrupt.Name });
            }
        }

        /// <summary>
        /// Gets the AAM interrupt instances.
        /// </summary>
        /// <param name="resource">the resource.</param>
        /// <param name="intData">int data.</param>
        public static void GetAamInterruptInstances(IAcfResource resource, Micro800InterruptData intData)
        {
            foreach (IAcfVariable interrupt in ((IIsa5Resource)resource).Interrupts)
            {
                try
                {
                    Micro800InterruptData.InterruptEntry entry = new Micro800InterruptData.InterruptEntry();

                    IIsa5ResourceInterrupt var;
                    // A proxy is unwrapped to reach the underlying interrupt variable.
                    if (interrupt is Isa5VariableProxy)
                    {
                        var = (interrupt as Isa5VariableProxy).GetVariable() as IIsa5ResourceInterrupt;
                    }
                    else
                    {
                        var = interrupt as IIsa5ResourceInterrupt;
                    }
                    
                    entry.InterruptInstance = var.Interrupt.Number;

                    entry.InterruptType = var.Interrupt.Name;

                    entry.AssignedPou = var.Program.Name;

                    entry.PouNumber = var.Program.Id.ToInt64();

                    entry.Value = var.InitialValue.ToString();

                    intData.InterruptList.Add(entry);
                }
                catch (Exception e)
                {
                    Micro800Utility.logger_.Debug("GetAamInterruptInstances " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Enables or disables the data value upload/download feature.
        /// </summary>
        /// <param name="enabled">True if the DataValue Upload/Download feature is to be enabled
        /// False otherwise</param>
        /// <exception cref="Exception">
        /// Throws if an exception is encountered enabling/disabling the DataValue Upload/Download feature.
        /// </exception>
        public static void EnableDataValueUploadDownload(bool enabled)
        {
            try
            { 
                using (ServiceProvider sp =
                    new Microsoft.VisualStudio.Shell.ServiceProvider(
                        (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)(Package.GetGlobalService(typeof(SDTE)) as EnvDTE80.DTE2)))
                {
                    IAcfFeatureMatrix matrix = sp.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;

                    if (matrix != null)
                    {
                        IAcfGlobalFeatureMatrix gf = matrix.GetGlobalFeatureMatrix();

                        if (gf != null)
                        {
                            IAcfLocalFeatureMatrix local = gf.GetLocalFeatureMatrix(gf.New(Micro800Utility.LocalModuleGuid));
                            if (local != null)
                            {
                                Guid exposedByPackageGuid = Consts.GuidCCWPkg;
                                var permission =
                                    local.New(
                                        local.New(
                                            exposedByPackageGuid,
                                            "Support for Data Value Upload/Download"));

                                // Enabling grants read-only access and disabling sets no access; the
                                // feature is tied to the package guid and this local module guid.
                                permission.FeaturePermissionAccess = enabled ? AcfFeaturePermissionAccess.ReadOnly : AcfFeaturePermissionAccess.NoAccess;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Micro800Utility.logger_.Error(e);
                // The error is logged and then rethrown, so callers still see the failure.
                throw;
            }

            return;
        }

        /// <summary>
        /// Register to event listener
        /// </summary>
        /// <param name="owner">The INotifyPropertyChanged object</param>
        /// <returns>true if register to event listener is successful</returns>
        /// <remarks>This method leverage the OnPropertyChanged event of INotifyPropertyChanged
        /// to publish event</remarks>
        public static bool RegisterToEventListener(INotifyPropertyChanged owner)
        {
            if (owner == null)
            {
                return false;
            }

            SELDALOR.EventListener.IEventListener objEvtLstr = SELDALOR.EventListener.EventListener.Instance;
            if (objEvtLstr == null)
            {
                return false;
            }

            return objEvtLstr.Register(owner);
        }

        /// <summary>
        /// Unregister from  event listener
        /// </summary>
        /// <param name="owner">The INotifyPropertyChanged object</param>
        /// <returns>true if unregister to event listener is successful</returns>
        public static bool UnregisterFromEventListener(INotifyPropertyChanged owner)
        {
            if (owner == null)
            {
                return false;
            }

            SELDALOR.EventListener.IEventListener objEvtLstr = SELDALOR.EventListener.EventListener.Instance;
            if (objEvtLstr == null)
            {
                return false;
            }

            return objEvtLstr.Unregister(owner);
        }
        #region DTE Commands

        private static readonly string GuidTargetExecutionCmdSetString = "{827ABD9B-ACBC-4d4f-935F-8CAF96EB6B9C}";
        private static readonly int CmdUpload = 0x6002;
        private static readonly int CmdStartResource = 0x6006;
        private static readonly int CmdDownload = 0x6001;

        /// <summary>
        /// Execute upload command
        /// </summary>
        public static void ExecuteUpload(bool discoverModule = false)
        {
            // select M800 node in device tree view i.e update it throught track selection, this is needed 
            // for M800 module to support DTE commands.
            SelectMicro800DeviceInTreeview();

            object input = null;
            if (discoverModule)
            {
                // A "Discover" input asks the upload command to discover the module; null runs a
                // plain upload.
                input = "Discover";
            }

            object output = null;
            DTECommandsUtility.ExecuteShellMenuCommand(GuidTargetExecutionCmdSetString, CmdUpload, ref input, ref output);
        }

        /// <summary>
        /// Execute debug command
        /// </summary>
        public static void ExecuteDebug()
        {
            SelectMicro800DeviceInTreeview();
            object input = null;
            object output = null;
            DTECommandsUtility.ExecuteShellMenuCommand(GuidTargetExecutionCmdSetString, CmdStartResource, ref input, ref output);
        }

        /// <summary>
        /// Select Micro800 device in TreeView
        /// </summary>
        public static void SelectMicro800DeviceInTreeview()
        {
            AcfTreeNode ccwTreeViewNode =
                CCWSingleton.Instance.GetCCWBridgeManager().GetValue(CCWBridgeManagerConstants.ConfigNode) as AcfTreeNode;

            ITrackSelection trackSelection =
                CCWSingleton.Instance.GetCCWBridgeManager().GetValue(CCWBridgeManagerConstants.DeviceWindowTrackSelection) as ITrackSelection;

            if (ccwTreeViewNode != null && trackSelection != null)
            {
                SelectionContainer container = new SelectionContainer();
                ArrayList list = new ArrayList();

                // The node's property object is both the selected and the only selectable object,
                // so the device window tracks exactly this node.
                list.Add(ccwTreeViewNode.GetPropertyObject());

                container.SelectedObjects = list;
                container.SelectableObjects = list;

                trackSelection.OnSelectChange(container);
            }
        }

        /// <summary>
        /// Execute download command
        /// </summary>
        public static void ExecuteDownload()
        {
            SelectMicro800DeviceInTreeview();

            object input = null;
            object output = null;
            DTECommandsUtility.ExecuteShellMenuCommand(GuidTargetExecutionCmdSetString, CmdDownload, ref input, ref output);
        }

        /// <summary>
        /// Execute Change Controller command
        /// </summary>
        public static void ExecuteControllerChange()
        {
            string guidPkgCmdSetString = "39D28AF3-E975-4B34-BBE0-7F6FB0E9149A";
            uint cmdID = 0x1206;
            object input = null;
            object output = null;
            DTECommandsUtility.ExecuteShellMenuCommand("{" + guidPkgCmdSetString + "}", (int)cmdID, ref input, ref output);
        }
        #endregion

        private static readonly string LCDVariableColumnName = "LCDDisplay";
        private static readonly string CommAccessColumnName = "CommunicationAccess";

        private static readonly string CommunicationAccessHelpTopic = "CCW_CommunicationAccess";
        private static readonly string LCDVariablesHelpTopic810 = "CCW_Micro810_LCD_Variables";
        private static readonly string LCDVariablesHelpTopic820 = "LCDVariables";

        /// <summary>
        /// Display Tool Window with variables marked as LCD Display and Communication Access
        /// supporting "set to off" option.
        /// No action needed if the variable window is already on.
        /// </summary>
        /// <param name="bShowCommunicationAccessColumn">
        /// The setting to show the communication access column. In
        /// the dialog.
        /// </param>
        /// <param name="bShowLCDColumn">
        /// The setting to show the LCD access column in the dialog.
        /// </param>
        /// <param name="isMicro810">True if the TargetController is a Micro810</param>
        public static void ShowLCDDisplayToolWindow(bool bShowCommunicationAccessColumn, bool bShowLCDColumn, bool isMicro810 = false)
        {
            // The help topic depends on the controller family, chosen by the isMicro810 flag.
            var helpTopic = isMicro810 ? Micro800Utility.LCDVariablesHelpTopic810 : Micro800Utility.LCDVariablesHelpTopic820;
            Micro800Utility.ShowVariableWindow(ToolWindowKind.LCDDisplayWindow, helpTopic, bShowCommunicationAccessColumn, bShowLCDColumn);
        }

        /// <summary>
        /// Show Communication Access Variable Window
        /// </summary>
        /// <param name="bShowCommunicationAccessColumn">Flag to show Communication Access Column</param>
        /// <param name="bShowLCDColumn">Flag to show LCD Display Column</param>
        public static void ShowCommunicationAccessWindow(bool bShowCommunicationAccessColumn, bool bShowLCDColumn)
        {
            var helpTopic = Micro800Utility.CommunicationAccessHelpTopic;
            Micro800Utility.ShowVariableWindow(ToolWindowKind.CommunicationAccessWindow, helpTopic, bShowCommunicationAccessColumn, bShowLCDColumn);
        }

        /// <summary>
        /// Shows the variable tool window of the given kind and hides the columns that are not wanted.
        /// </summary>
        /// <param name="windowType">Kind of the tool window.</param>
        /// <param name="helpTopic">F1 help topic of the tool window.</param>
        /// <param name="bShowCommunicationAccessColumn">Flag to show Communication Access Column</param>
        /// <param name="bShowLCDColumn">Flag to show LCD Display Column</param>
        private static void ShowVariableWindow(ToolWindowKind windowType, string helpTopic, bool bShowCommunicationAccessColumn, bool bShowLCDColumn)
        {
            IWbLCDDisplayToolWindowService toolWindowService =
                Package.GetGlobalService(typeof(IWbLCDDisplayToolWindowService)) as IWbLCDDisplayToolWindowService;

            if (toolWindowService != null)
            {
                toolWindowService.SetF1Keyword(windowType, helpTopic);
                toolWindowService.ShowToolWindow(windowType);

                // Columns are only ever hidden here, never shown again, so a column hidden by an
                // earlier call stays hidden.
                if (!bShowCommunicationAccessColumn)
                {
                    toolWindowService.SetToolWindowColumnVisibility(windowType, false, Micro800Utility.CommAccessColumnName);
                }

                if (!bShowLCDColumn)
                {
                    toolWindowService.SetToolWindowColumnVisibility(windowType, false, Micro800Utility.LCDVariableColumnName);
                }
            }
        }

        /// <summary>
        /// Executes upload/download command for logical values. This calls into the data
        /// values upload/download backend, responsible for reading/updating the user-defined
        /// address table
        /// </summary>
        /// <param name="isUpload">True if upload, false for download</param>
        /// <returns>Operation success indicator</returns>
        public static ZalveLia_RESULT ExecuteLogicalValueUploadDownload(bool isUpload)
        {
            IIsa5Resource res = Micro800Utility.GetMicro800Resource() as IIsa5Resource;

            bool operationSucceeded = false;

            if (res != null)
            {
                var dataValueManager = SolutionItemsUtil.GetServiceProvider().GetService(
                    typeof(SDataValueManager)) as IDataValueManager;

                if (dataValueManager != null)
                {
                    // The data value manager is initialized for this resource before each
                    // transfer.
                    dataValueManager.Initialize((IAcfResource)res);

                    operationSucceeded = isUpload ? dataValueManager.ExecuteDataUpload() : dataValueManager.ExecuteDataDownload();
                }
            }
            else
            {
                // A missing resource is reported as INVALID_ARGUMENT, while a missing data value
                // manager ends in NOT_OK.
                return ZalveLia_RESULT.INVALID_ARGUMENT;
            }

            return !operationSucceeded ?
                ZalveLia_RESULT.FAIL : ZalveLia_RESULT.SUCCESS;
        }

        public static object SaveLogicalValue()
        {
            var provider = SolutionItemsUtil.GetServiceProvider().GetService(typeof(SLogicalValues)) as ILogicalValueProvider;
            if (provider == null)
            {
                return null;
            }

            var results = new List<LogicalValueAccess>();

            foreach (var n in provider.GetAllVariableAccess())
            {
                var entry = new LogicalValueAccess();
                entry.FullName = n.Variable.FullName;
                entry.LogicalValue = n.LogicalValue;
                results.Add(entry);
            }

            return results;
        }

        public static bool RestoreLogicalValue(object logicalValueInfo, string oldscope, string newscope)
        {
            var provider = SolutionItemsUtil.GetServiceProvider().GetService(typeof(SLogicalValues)) as ILogicalValueProvider;
            if (logicalValueInfo == null || provider == null)
            {
                return false;
            }

            // The object must be the list that SaveLogicalValue returns.
            var results = logicalValueInfo as List<LogicalValueAccess>;

            foreach (var n in results)
            {
                string name = n.FullName;
                if (oldscope != newscope)
                {
                    // Replace swaps every occurrence of oldscope in the full name, not just a
                    // leading scope.
                    name = n.FullName.Replace(oldscope, newscope);
                }
                provider.SetLogicalValue(name, n.LogicalValue);
            }

            return true;
        }

        /// <summary>
        /// Gets allOutput & allInput channels from all microSenderIO Modules
        /// </summary>
        /// <param name="allInputChannels">All microSenderIO modules' Input channel number.</param>
        /// <param name="allOutputChannels">All microSenderIO modules' Output channel number.</param>
        /// <returns>Returns ZalveLia_RESULT ZALVELIA_RESULT_OK if succeeds.</returns>
        public static ZalveLia_RESULT GetEmbeddedIOPorts(out UInt16[] allInputChannels, out UInt16[] allOutputChannels)
        {
            allInputChannels = null;
            allOutputChannels = null;
            try
            {
                // Get all the dynamic channel variables
                IEnumerable<IAcfVariable> microInputVarList =
                    Micro800Utility.GetAllChannelVariables(
                        (IAcfVariable c) =>
                            {
                                bool isInputRegister = false;
                                // Only Word input channels on the device named "digitIn_Base" are
                                // treated as embedded input ports.
                                isInputRegister = c.DataType.StandardDataType == AcfStandardDataType.Word &&
                                                  c.Channel.Location == AcfDirectVariableLocation.I;
                                if (isInputRegister)
                                {
                                    isInputRegister = false;
                                    if (c.Channel is IIsa5IOSymbol)
                                    {
                                        IIsa5IODevice microDevice = ((IIsa5IOSymbol)(c.Channel)).IODevice;
                                        if (microDevice != null)
                                        {
                                            isInputRegister = (microDevice.Name == "digitIn_Base");
                                        }
                                    }
                                }

                                return isInputRegister;
                            });

                IEnumerable<IAcfVariable> microOutputVarList =
                    Micro800Utility.GetAllChannelVariables(
                        (IAcfVariable c) =>
                            {
                                bool isOutputRegister = false;

                                // Only Word output channels on the device named "digitOut_Base"
                                // are treated as embedded output ports.
                                isOutputRegister = c.DataType.StandardDataType == AcfStandardDataType.Word &&
                                                   c.Channel.Location == AcfDirectVariableLocation.Output;
                                if (isOutputRegister)
                                {
                                    isOutputRegister = false;
                                    if (c.Channel is IIsa5IOSymbol)
                                    {
                                        IIsa5IODevice microDevice = ((IIsa5IOSymbol)(c.Channel)).IODevice;
                                        if (microDevice != null)
                                        {
                                            isOutputRegister = (microDevice.Name == "digitOut_Base");
                                        }
                                    }
                                }

                                return isOutputRegister;
                            });

                // The channel number is the text after the last dot, e.g. "X.Y.3" gives 3; a
                // non-numeric suffix throws and both outputs are reset to null.
                allOutputChannels =
                    microOutputVarList.Select(
                        (IAcfVariable var) => UInt16.Parse(var.Channel.Name.Substring(var.Channel.Name.LastIndexOf('.') + 1))).
                        OrderBy((ushort v) => v).ToArray();

                allInputChannels =
                    microInputVarList.Select(
                        (IAcfVariable var) => UInt16.Parse(var.Channel.Name.Substring(var.Channel.Name.LastIndexOf('.') + 1))).
                        OrderBy((ushort v) => v).ToArray();
            }
            catch (Exception e)
            {
                allInputChannels = null;
                allOutputChannels = null;

                Micro800Utility.logger_.Error(e);

                // Both outputs are nulled and the error logged before rethrowing, so callers never
                // see half-filled arrays.
                throw;
            }

            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Validates the variable creation.
        /// </summary>
        /// <param name="varName">Name of the var.</param>
        /// <param name="varDataType">Type of the var data.</param>
        /// <param name="errorStr">The error STR.</param>
        /// <returns>
        /// returns Ok if succeeded 
        /// returns NotOK if failure
        /// </returns>
        public static ZalveLia_RESULT ValidateVariableCreation(string varName, string varDataType, out string errorStr)
        {
            try
            {
                errorStr = null;

                IAcfDataType dataType = Micro800Utility.GetAcfDataType(varDataType);

                if (dataType == null)
                {
                    Micro800Utility.logger_.Error("ValidateVariableCreation has invalid datatype " + varDataType);
                    errorStr = "Invalid DataType!";
                    // Validation problems return OK together with an error message; NOT_OK is
                    // reserved for a missing variable resource, so callers must check errorStr.
                    return ZalveLia_RESULT.SUCCESS;
                }

                IAcfDataType dataT =
                    ((IAcfDataTypeCollectionProvider)Micro800Utility.GetMicro800Target()).DataTypes.FirstOrDefault(
                        (IAcfDataType dt) => dt.Name.ToUpperInvariant() == varName.ToUpperInvariant());

                if (dataT != null)
                {
                    Micro800Utility.logger_.Error("ValidateVariableCreation has invalid name " + varName);
                    errorStr = "Variable name cannot be a DataType!";
                    return ZalveLia_RESULT.SUCCESS;
                }

                IAcfVariableCollectionProvider resourceAsIAcfVariableCollectionProvider =
                    Micro800Utility.GetMicro800Resource() as IAcfVariableCollectionProvider;

                if (resourceAsIAcfVariableCollectionProvider != null)
                {
                    // A variable is created only to run the validator and is not added by this
                    // code; validation messages are joined with no separator.
                    IAcfVariable var = resourceAsIAcfVariableCollectionProvider.CreateVariable();
                    var.DataType = dataType;

                    var.Name = varName;
                    ICollection<IAcfValidationResult> res =
                        var.Validator.Validate(var, Micro800Utility.GetMicro800Resource());

                    if (res.Count > 0)
                    {
                        string errors = String.Empty;
                        foreach (IAcfValidationResult r in res)
                        {
                            errors += r.Message;
                        }

                        errorStr = errors;

                        return ZalveLia_RESULT.SUCCESS;
                    }
                }
                else
                {
                    Micro800Utility.logger_.Error("ValidateVariableCreation has no variable resource!");
                    errorStr = "No variable resource!";
                    return ZalveLia_RESULT.FAIL;
                }
            }
            catch (Exception e)
            {
                Micro800Utility.logger_.Error(e);
                throw;
            }

            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Gets the controller config hierarchy.
        /// </summary>
        /// <returns>returns IVsHierarchy</returns>
        public static IVsHierarchy GetControllerConfigHierarchy()
        {
            var computedresult = 
                CCWSingleton.Instance.GetCCWBridgeManager().GetValue(
                    CCWBridgeManagerConstants.ConfigNode);

            object configNode = computedresult;

            AcfTreeNode ccwTreeViewNode = configNode as AcfTreeNode;
            IVsHierarchy hierarchy = null;
            if (ccwTreeViewNode != null)
            {
                hierarchy = ccwTreeViewNode.Hierarchy as IVsHierarchy;
            }

            return hierarchy;
        }

        /// <summary>
        /// Get the current device context: controller or ranger etc
        /// </summary>
        /// <returns>device context: controller or ranger etc</returns>
        public static DeviceContext GetCurrentDeviceContext()
        {
            IAcfCamProject cam = AcfUtil.GetSelectedCamProject();
            if (cam == null)
            {
                return DeviceContext.Unknown;
            }

            IAcfProject proj = AcfUtil.GetCurrentSelectedProject();

            // The project name is used when a project is selected, otherwise the CAM project's
            // type name, so both forms are listed for each device kind.
            string selectedProject = proj != null ? proj.Name : cam.GetType().ToString();
            if (selectedProject.Equals("Controller", StringComparison.OrdinalIgnoreCase) ||
                selectedProject.Equals("SELDALOR.Micro800CamLibrary.Micro800CamLibrary", StringComparison.OrdinalIgnoreCase))
            {
                return DeviceContext.Micro800;
            }
            if (selectedProject.Equals("PVc Project", StringComparison.OrdinalIgnoreCase) ||
                selectedProject.Equals("SELDALOR.PVC.vsx.PvcLibrary", StringComparison.OrdinalIgnoreCase))
            {
                return DeviceContext.PVc;
            }
            if (selectedProject.Equals("UDCProject", StringComparison.OrdinalIgnoreCase) ||
                selectedProject.Equals("SELDALOR.DeviceManager.IdfCamLibrary", StringComparison.OrdinalIgnoreCase))
            {
                return DeviceContext.UDC;
            }
            if (selectedProject.Equals("440C_CR30", StringComparison.OrdinalIgnoreCase) ||
                selectedProject.Equals("TORLELIX.Vsx.GSRLibrary", StringComparison.OrdinalIgnoreCase))
            {
                return DeviceContext.GSR;
            }
            return DeviceContext.Unknown;
        }

        /// <summary>
        /// Open Programs Editor
        /// </summary>
        public static void OpenProgramsEditor(string pouName, bool debug)
        {
            OpenSolutionItem(eType.Pou);
        }

        /// <summary>
        /// Open Variables Editor
        /// </summary>
        public static void OpenVariableEditor(string pouName, bool debug)
        {
            OpenSolutionItem(eType.Dictionary);
        }

        private static void OpenSolutionItem(eType pouOrDictionary)
        {
            List<string> pathName = new List<string>();

            var computedresult = SolutionItemsUtil.GetServiceProvider().GetService(typeof(SVsSolution));
            object svsSolutionRaw = computedresult;

            IVsSolution solution = (IVsSolution)svsSolutionRaw;

            if (solution != null)
            {
                IVsHierarchy hierarchy = solution as IVsHierarchy;

                if (hierarchy != null)
                {
                    // Only the first matching item is opened; when none is found the user gets a
                    // warning that no dictionary or program is available.
                    CCWShellUtilities.EnumHierarchyItems(hierarchy, Microsoft.VisualStudio.VSConstants.VSITEMID_ROOT, 0, true, true, pathName, string.Empty, pouOrDictionary);

                    if (pathName.Count > 0)
                    {
                        CCWShellUtilities.OpenEditorPaneDocument(pathName[0]);
                    }
                    else
                    {
                        string captionName = string.Empty;
                        if (pouOrDictionary == eType.Dictionary)
                        {
                            captionName = SELDALOR.Micro800.Globalization.GeneralUtilitesRes.GeneralUtilitesOpenDictionaryCaption;
                            System.Windows.Forms.MessageBox.Show(SELDALOR.Micro800.Globalization.GeneralUtilitesRes.GeneralUtilitesNoDictionaryAvailableMessage,
                                            captionName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            captionName = SELDALOR.Micro800.Globalization.GeneralUtilitesRes.GeneralUtilitesOpenProgramsCaption;
                            System.Windows.Forms.MessageBox.Show(SELDALOR.Micro800.Globalization.GeneralUtilitesRes.GeneralUtilitesNoProgramAvailableMessage,
                                            captionName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Show output pane
        /// </summary>
        /// <param name="OutputPaneTitle">The output pane title.</param>
        /// <param name="outputmessage">The output message.</param>
        /// <param name="clearWindow">default is not to clear.</param>
        public static void ShowOutputPane(string OutputPaneTitle, OutputMessage outputmessage, bool clearWindow)
        {
            // Information messages show only their text, while other types use ToString, which may
            // add type details.
            if (MessageType.Information == outputmessage.GetMessageType())
            {
                OutputWindowUtility.WriteToOutputWindow(OutputPaneTitle, outputmessage.GetMessage(),
                                                        clearWindow, false);
                return;
            }

            OutputWindowUtility.WriteToOutputWindow(OutputPaneTitle, outputmessage.ToString(),
                                                    clearWindow, false);
        }

        /// <summary>
        /// Generate output
        /// </summary>
        /// <param name="OutputPaneTitle">The output pane title.</param>
        /// <param name="Messages">The messages.</param>
        /// <param name="ClearOutputPane">if set to <c>true</c> [clear output pane].</param>
        /// <param name="LogFilePath">The log file path.</param>
        /// <param name="errorListShown">if set to <c>true</c> [error list shown].</param>
        public static void GenerateOutput(string OutputPaneTitle, IEnumerable<OutputMessage> Messages, bool ClearOutputPane, string LogFilePath, bool errorListShown)
        {
            foreach (OutputMessage message in Messages)
            {
                ShowOutputPane(OutputPaneTitle, message, ClearOutputPane);
                // The error list receives non-information messages only when errorListShown is
                // set.
                if (message.GetMessageType() != MessageType.Information && errorListShown)
                {
                    ErrorListOutputUtility.Show(message);
                }
            }

            if (!string.IsNullOrEmpty(LogFilePath))
            {
                LogOutputText(LogFilePath);
            }
        }

        /// <summary>
        /// Log Output text
        /// </summary>
        /// <param name="LogFilePath">The log file path.</param>
        private static void LogOutputText(string LogFilePath)
        {
            int noOfLines = 0;
            int textSize = 0;
            string OutputPaneText = string.Empty;

            IVsTextView objIVsTextView = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsTextView;

            // This is needed to receive atleast one Rdt Document Notification.
            System.Windows.Forms.Application.DoEvents();

            IVsTextLines objBuffer;
            objIVsTextView.GetBuffer(out objBuffer);

            // Get the total No. of lines.
            objBuffer.GetLineCount(out noOfLines);

            // Get the length of the last line.
            objBuffer.GetLengthOfLine(noOfLines - 1, out textSize);

            // Get the entire the Output window.
            objBuffer.GetLineText(0, 0, noOfLines - 1, textSize, out OutputPaneText);

            // WriteAllText overwrites any existing log file.
            System.IO.File.WriteAllText(LogFilePath, OutputPaneText);
        }

        /// <summary>
        /// Resets the download mode.
        /// </summary>
        /// <returns>returns Ok if succeeded</returns>
        public static ZalveLia_RESULT ResetDownloadMode()
        {
            ZalveLia_RESULT result = ZalveLia_RESULT.FAIL;

            try
            {
                var camProject = Micro800Utility.GetMicro800CamProject() as IIsa5Library;

                if (camProject != null)
                {
                    var customCommandWriter = ((System.IServiceProvider)camProject).GetService(
                        typeof(IIsa5CustomCommandWriter)) as IIsa5CustomCommandWriter;

                    if (customCommandWriter != null)
                    {
                        // Command 27 goes to the resource through the custom command writer; any
                        // exception is logged and reported as NOT_OK.
                        customCommandWriter.WriteCustomCommand(27, (IAcfSymbolicElement)Micro800Utility.GetMicro800Resource());
                        result = ZalveLia_RESULT.SUCCESS;
                    }
                }
            }
            catch (Exception)
            {
                Micro800Utility.logger_.Error("ResetDownloadMode failed");
            }

            return result;
        }

        /// <summary>
        /// Update UI based on state
        /// </summary>
        /// <param name="fImmediateUpdate">if set to <c>true</c> [f immediate update].</param>
        public static void UpdateCommandUI(bool fImmediateUpdate = false)
        {
            IVsUIShell shell = Package.GetGlobalService(typeof(IVsUIShell)) as IVsUIShell;
            if (shell != null)
            {
                shell.UpdateCommandUI(fImmediateUpdate ? 1 : 0);
            }
        }
    }
}
