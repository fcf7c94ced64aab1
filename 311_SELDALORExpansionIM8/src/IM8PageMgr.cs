/*
 * Configuration page manager for an expansion I/O module: both constructors fix the same module
 * instance Guid, and the overrides supply its resource manager, its module profile and its module
 * classification. InitializeModuleProfileMgr parses the XML profile held in the IM8 resource and
 * hands it, with the product code, product type, vendor ID and a DLL-based profile provider, to a
 * ModuleProfileManager stored in the inherited moduleProfileMgr field.
 */
namespace SELDALOR.Expansion.IM8
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml.Linq;

    using log4net;
    using SELDALOR.IOFramework;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

    /// <summary>
    /// IM8PageMgr loads the IM8 module profile from the IM8 DLL and
    /// performs module configuration.
    /// </summary>
    public class IM8PageMgr : ConfigPageMgrBase
    {
        /// <summary>
        /// Instantiate the IM8PageMgr class.
        /// </summary>
        public IM8PageMgr()
            : base(null, null, String.Empty)
        {
            this.moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        /// <summary>
        /// Instantiate the IM8PageMgr class.
        /// </summary>
        /// <param name="moduleMgr">The module manager.</param>
        /// <param name="module">The module which inherits from IO device.</param>
        public IM8PageMgr(IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, String.Empty)
        {
            this.moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        #region ConfigPageMgrBase member

        /// <summary>
        /// Creates a new IM8ResManager on each call, so no resource manager state is shared between
        /// calls.
        /// </summary>
        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new IM8ResManager();
        }

        protected override void InitializeModuleProfileMgr()
        {
            XElement profilePage;

            try
            {
                // XElement.Parse throws if the resource text is not well-formed XML, and that
                // exception is handled by the catch below like any other failure.
                profilePage = XElement.Parse(IM8Resources.IM8);
                IDllModuleProfileProvider profileProvider = this.GetProfileProvider();

                // The three constants below identify the module to the profile manager, and this
                // instance is passed as its owner.
                this.moduleProfileMgr = new ModuleProfileManager(
                    profilePage,
                    null, // instance guid
                    moduleProductCode,
                    moduleProductType,
                    moduleVendorID,
                    this,
                    profileProvider);
            }
            catch (Exception e)
            {
                // The error is logged first, then rethrown as a CCWException that keeps the
                // original as its inner exception, so callers see one exception type but keep the
                // cause.
                logger_.ErrorFormat(e.Message);
                throw new CCWException(IM8Resources.InitIM8MgrFailedMessage, e);
            }
        }
            
        /// <summary>
        /// Return the DLL profile provider.
        /// </summary>
        /// <returns>The module profile provider.</returns>
        private IDllModuleProfileProvider GetProfileProvider()
        {
            string dllLocation = Assembly.GetExecutingAssembly().Location;
            string dllDirectory = Path.GetDirectoryName(dllLocation);
            // ToString on the declaring type gives the full type name, here
            // "SELDALOR.Expansion.IM8.IM8PageMgr".
            string partialPathName = MethodBase.GetCurrentMethod().DeclaringType.ToString();

            return new DllModuleProfileProvider(dllDirectory, dllLocation, partialPathName);
        }

        /// <summary>
        /// IsUPModule and IsUPIOModule return false and IsExpansionModule returns true, so the
        /// module is reported only as an expansion module.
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

        #endregion

        /// <summary>
        /// IM8 private members.
        /// </summary>
        private const string moduleInstanceGuidStr = "a7632af5-d0a1-11e1-ba66-782bcbaafa49";
        private const ushort moduleProductCode = 1152;
        private const ushort moduleProductType = 7; // EA
        private const ushort moduleVendorID = 1;

        private static readonly ILog logger_ = LogManager.GetLogger(typeof(IM8PageMgr));
    }
}
