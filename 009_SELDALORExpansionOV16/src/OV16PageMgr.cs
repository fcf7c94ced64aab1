/*
 * Supplies a configuration page manager for an expansion module by overriding hooks of
 * ConfigPageMgrBase. It hands the base an OV16ResManager and builds the module profile manager
 * from an embedded XML profile, a fixed product code, product type and vendor ID, and a DLL
 * profile provider for this assembly. Both constructors set the same module instance GUID once the
 * base constructor has run. Any failure while loading the profile is logged and rethrown as a
 * CCWException.
 */
using System;
using System.Linq;
using SELDALOR.IOFramework;
using System.Xml.Linq;
using System.Reflection;
using System.IO;
using log4net;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Expansion.OV16
{
    /// <summary>
    /// OV16 config page manager
    /// </summary>
    public class OV16PageMgr : ConfigPageMgrBase
    {
        /// <summary>
        /// Passes a null manager and a null module to the base but still sets the same instance
        /// GUID, so both constructors produce an identical key.
        /// </summary>
        public OV16PageMgr()
            : base(null, null, "")
        {
            //construct different constant key based on the module
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        public OV16PageMgr(IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, "")
        {
            //construct different constant key based on the module
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        protected override IModuleResourceMgr InitializeResourceManager()
        {
            // A new resource manager is created on every call, so calls share no state.
            IModuleResourceMgr resourceMgr = new OV16ResManager();
            return resourceMgr;
        }

        /// <summary>
        /// Initializes module profile manager.
        /// </summary>
        protected override void InitializeModuleProfileMgr()
        {
            try
            {
                //Xml.Linq element from profile markup string
                XElement rootXmlElement = XElement.Parse(OV16Resources.OV16);
                // The provider is built before the manager because it is the manager's last
                // argument, and a failure here lands in the same catch.
                IDllModuleProfileProvider profileProvider = GetProfileProvider();
                moduleProfileMgr =
                    new ModuleProfileManager(
                    rootXmlElement,
                    null, // No data version mismatch supporting for DLL version
                    moduleProductCode,
                    moduleProductType,
                    moduleVendorID,
                    this,
                    profileProvider);
            }
            catch (System.Exception ex)
            {
                logger_.ErrorFormat(ex.Message);
                // The original exception becomes the inner exception, so callers get a
                // CCWException whether parsing, provider creation or manager creation failed.
                throw new CCWException(OV16Resources.InitOV16MgrFailedMessage, ex);
            }
        }

        private IDllModuleProfileProvider GetProfileProvider()
        {
            // Construst the module profile factory object
            string dllPath = Assembly.GetExecutingAssembly().Location;
            string dllFolder = Path.GetDirectoryName(dllPath);
            // Because GetCurrentMethod here is GetProfileProvider, this yields
            // "SELDALOR.Expansion.OV16.OV16PageMgr". Renaming or moving the class changes the
            // factory name that is passed on.
            string dllFactoryName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString();
            return new DllModuleProfileProvider(dllFolder, dllPath, dllFactoryName);
        }

        /// <summary>
        /// Of the three classification flags, only IsExpansionModule returns true.
        /// </summary>
        public override bool IsUPModule()
        {
            return false;
        }

        public override bool IsUPIOModule()
        {
            return false;
        }
        public override bool IsExpansionModule()
        {
            return true;
        }
        private static readonly ILog logger_ = LogManager.GetLogger(typeof(OV16PageMgr));
        /// <summary>
        /// Both constructors parse this with new Guid, so a malformed value would throw during
        /// construction.
        /// </summary>
        private const String moduleInstanceGuidStr = "a7632afb-d0a1-11e1-ba66-782bcbaafa49";
        private const UInt16 moduleProductCode = 1147;
        private const UInt16 moduleProductType = 7;
        private const UInt16 moduleVendorID = 1;
    }

}
