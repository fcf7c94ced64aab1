/*
 * Provides the configuration page manager for an expansion module on top of ConfigPageMgrBase.
 * Both constructors stamp the same fixed module instance GUID. The resource manager override hands
 * back an EP24VDCResManager. The profile override parses the embedded XML profile and builds a
 * ModuleProfileManager from it, using fixed product code, product type and vendor values and a
 * provider rooted next to this assembly. Of the three module-kind queries, only the expansion one
 * answers true.
 */
using log4net;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace SELDALOR.Expansion.EP24VDC
{
    public class EP24VDCPageMgr : ConfigPageMgrBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(EP24VDCPageMgr));
        private const string ModuleInstanceGuidStr = "2020A586-17F0-4CEB-8736-68BC3A4F4A38";
        private const ushort ModuleProductCode = 1;
        private const ushort ModuleProductType = 161;
        private const ushort ModuleVendorID = 1;

         /// <summary>
         /// Builds a manager with no module manager or module attached; the instance GUID matches
         /// the other constructor.
         /// </summary>
         public EP24VDCPageMgr():base(null, null, string.Empty)
        {
            moduleInstance = new Guid(ModuleInstanceGuidStr);
        }

        public EP24VDCPageMgr(IIOModuleManager moduleMgr, IIOModule module) : base(moduleMgr, module, string.Empty)
        {
            moduleInstance = new Guid(ModuleInstanceGuidStr);
        }

        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new EP24VDCResManager();
        }

        protected override void InitializeModuleProfileMgr()
        {
            try
            {
                // Malformed XML throws here and ends up in the catch below.
                XElement element = XElement.Parse(EP24VDCResources.EP24VDC);

                IDllModuleProfileProvider profileProvider = GetProfileProvider();

                // The three constants give the module's identity: product code 1, product type
                // 161, vendor 1.
                moduleProfileMgr = new ModuleProfileManager(element, null, ModuleProductCode, ModuleProductType,
                        ModuleVendorID, this, profileProvider);

            }
            catch (Exception e)
            {
                Logger.ErrorFormat(e.Message);
                // The original exception is kept as the inner exception, so callers only need to
                // catch CCWException.
                throw new CCWException(EP24VDCResources.InitEP24VDCMgrFailedMessage, e);
            }
        }

        private IDllModuleProfileProvider GetProfileProvider()
        {
            string dllLocation = Assembly.GetExecutingAssembly().Location;
            // The directory holding the running assembly is passed as the provider's dictionary
            // path.
            string dictionaryPath = System.IO.Path.GetDirectoryName(dllLocation);
            var method = System.Reflection.MethodBase.GetCurrentMethod();
            string referenceType = string.Empty;
            // When reflection gives a declaring type, referenceType becomes its full name, e.g.
            // "SELDALOR.Expansion.EP24VDC.EP24VDCPageMgr"; otherwise it stays empty.
            if(method != null && method.DeclaringType != null)
            {
                referenceType = method.DeclaringType.ToString();
            }
            return new DllModuleProfileProvider(dictionaryPath, dllLocation, referenceType);
       }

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
    }


}
