using System;
using System.Reflection;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using log4net;
using System.Xml.Linq;

namespace SELDALOR.Expansion.IA8
{
    /// <summary>
    /// UI Manager for the module.
    /// </summary>
    public class IA8PageMgr : ConfigPageMgrBase
    {
        #region Constructors

        public IA8PageMgr()
            : base(null, null, "")
        {
            // Every instance of this manager gets the same fixed GUID, so all IA8 modules share
            // one instance identity rather than a per-object value.
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        public IA8PageMgr(IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, "")
        {
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

       #endregion

        #region Overriden Methods from ConfigPageMgrBase

        /// <summary>
        /// Initializing resource manager for the module to access resources corresponding to the module
        /// like Module Description for the module, Profile data etc.
        /// </summary>
        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new IA8ResManager();
        }

        /// <summary>
        /// Initializing the local instance of IModuleProfileManager with module profile corresponding to the module.
        /// </summary>
        protected override void InitializeModuleProfileMgr()
        {
            try
            {
                // The embedded IA8 resource must be well-formed XML; a parse failure falls into
                // the catch below and stops initialization.
                XElement docRoot = XElement.Parse(IA8Resources.IA8);
                IDllModuleProfileProvider profileProvider = GetProfileProvider();
                // Product code, product type and vendor ID identify this module to the profile
                // manager; changing any of them changes which module the profile is matched to.
                moduleProfileMgr = new ModuleProfileManager(docRoot, null, moduleProductCode, moduleProductType, moduleVendorID, this, profileProvider);
            }
            catch (Exception ex)
            {
                // The message is passed as the format string, so braces in an exception message
                // could make this logging call fail.
                logger_.ErrorFormat(ex.Message);
                // Failures are rethrown wrapped with a localized message, keeping the original
                // exception as the inner exception.
                throw new CCWException(IA8Resources.InitIA8MgrFailedMessage, ex);
            }
        }

        /// <summary>
        /// Creates a DLL module profile provider for the module using module profile DLLs
        /// </summary>
        private IDllModuleProfileProvider GetProfileProvider()
        {
            string executingAssemblyPath = Assembly.GetExecutingAssembly().Location;
            // Profile libraries are looked up in the same directory as this assembly, so they must
            // be deployed beside it.
            string profilesDir = System.IO.Path.GetDirectoryName(executingAssemblyPath);
            // The declaring type resolves to IA8PageMgr, giving the provider the fully qualified
            // name of this manager.
            string namespaceQualifiedTypeName = MethodBase.GetCurrentMethod().DeclaringType.ToString();
            IDllModuleProfileProvider profileProvider = new DllModuleProfileProvider(profilesDir, executingAssemblyPath, namespaceQualifiedTypeName);
            return profileProvider;
        }

        /// <summary>
        /// Is UP module.
        /// </summary>
        public override bool IsUPModule()
        {
            return false;
        }

        /// <summary>
        /// Is UPIO Module.
        /// </summary>
        public override bool IsUPIOModule()
        {
            return false;
        }

        /// <summary>
        /// Is Expansion module.
        /// </summary>
        public override bool IsExpansionModule()
        {
            // IA8 is classified only as an expansion module; the UP and UPIO checks above both
            // return false.
            return true;
        }

        #endregion

        #region Private Data Members
        private const string moduleInstanceGuidStr = "a7632af2-d0a1-11e1-ba66-782bcbaafa49";
        private const ushort moduleProductCode = 1148;
        private const ushort moduleProductType = 7;
        private const ushort moduleVendorID = 1;

        private static readonly ILog logger_ = LogManager.GetLogger(typeof(IA8PageMgr));
        #endregion
    }
}
