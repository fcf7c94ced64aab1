using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using SELDALOR.Logger;
using SELDALOR.IOFramework.Properties;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Validates module package instance GUIDs against the list of installed module packages
    /// </summary>
    class ModulePackageValidator : IMSPValidator
    {
        static CCWLogger logger;

        #region Discretionary Definitions
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                    logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                return logger;
            }
        }
        #endregion

        #region Member variables
        private const string MSPGuidNode = "MSPGuid";
        private const string GuidAttribute = "guid";

        private List<Guid> validMSPGuidList = null;

        /// <summary>
        /// Shared across all validator instances, so a GUID accepted by one validator is refused by
        /// every other one for the rest of the process.
        /// </summary>
        private static List<Guid> registeredGuids = null;
        #endregion

        #region Properties
        /// <summary>
        /// The installed list is parsed from the resource on first use and cached per instance.
        /// </summary>
        private List<Guid> ValidMSPGuidList
        {
            get
            {
                if (null == validMSPGuidList)
                {
                    validMSPGuidList = LoadModulePackageGuids();
                }
                return validMSPGuidList;
            }
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Load guid of all module packages installed with current installation.
        /// </summary>
        /// <returns>List of package guids</returns>
        /// 
        private List<Guid> LoadModulePackageGuids()
        {
            List<Guid> guidList = new List<Guid>();
            List<string> guidStrList = LoadGuidStrings();

            if (null != guidStrList
                && 0 < guidStrList.Count)
            {
                foreach (string guidStr in guidStrList)
                {
                    // A malformed GUID string throws here and aborts the whole load.
                    Guid newValue = new Guid(guidStr);
                    guidList.Add(newValue);
                }
            }

            return guidList;
        }

        /// <summary>
        /// Load Module Package Xml, build the Guid candidate list
        /// </summary>
        /// <returns>List of guid strings</returns>
        private List<string> LoadGuidStrings()
        {
            List<string> GuidsInStr = new List<string>();

            IEnumerable<XElement> mspGuids = GetGuidElemensFromXml();
            BuildGuidStringList(out GuidsInStr, mspGuids);

            return GuidsInStr;
        }

        /// <summary>
        /// Collect Guid from Xml
        /// </summary>
        /// <param name="GuidsInStr">Guids to be collected</param>
        /// <param name="mspGuids">List of XElement from Xml</param>
        private static void BuildGuidStringList(out List<string> GuidsInStr, IEnumerable<XElement> mspGuids)
        {
            GuidsInStr = new List<string>();

            if (null != mspGuids)
            {
                foreach  (XElement guidNode in mspGuids)
                {
                    // MSPGuid elements without a non-empty guid attribute are skipped instead of
                    // failing.
                    XAttribute guidAtt = guidNode.Attribute(GuidAttribute);
                    if (null != guidAtt
                        && !String.IsNullOrEmpty(guidAtt.Value))
                    {
                        GuidsInStr.Add(guidAtt.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Get the MSPGuid nodes from the package guid Xml
        /// </summary>
        /// <returns>All MSPGuid nodes, null if invalid</returns>
        private static IEnumerable<XElement> GetGuidElemensFromXml()
        {
            XElement packageGuids = InitXMLObj();
            if (null == packageGuids)
            {
                return null;
            }

            // Only direct children of the root are read; nested MSPGuid elements are ignored.
            IEnumerable<XElement> mspGuid = packageGuids.Elements(MSPGuidNode);
            return mspGuid;
        }

        /// <summary>
        /// InitXMLObj parses the ModulePackageGuids resource into a XElement object
        /// </summary>
        /// <returns>A instance of XElement which could be used to gather Module Package Guid by Xml</returns>
        private static XElement InitXMLObj()
        {
            // Malformed resource XML throws here rather than returning null.
            return XElement.Parse(Resources.ModulePackageGuids);
        }
        #endregion

        #region Public toolby functions

        /// <summary>
        /// Register Guid if it is not exist in registeredGuids, 
        /// </summary>
        /// <param name="guid">Guid to be validated and added.</param>
        /// <returns>false while guid exist, true while suceeded</returns>
        private bool RegisterGuid(Guid guid)
        {
            if (null == registeredGuids)
            {
                registeredGuids = new List<Guid>();
            }

            // The all-zero GUID is never registered.
            if (new Guid() == guid)
            {
                return false;
            }

            // A duplicate is logged at info level and refused, so each package GUID can pass
            // validation only once.
            if (registeredGuids.Exists(x => x == guid))
            {
                Logger.InfoFormat("Package GUID {0} has been registered", guid.ToString());
                return false;
            }
            else
            {
                registeredGuids.Add(guid);
            }

            return true;
        }

        /// <summary>
        /// Validate ModulePackage Instance ID
        /// 
        /// A Module Package is suppose to has a GUID attribute, this GUID should be
        /// listed in the module package guid list installed with current CCW installation
        /// and must not have been registered before.
        /// </summary>
        /// <param name="obj">Instance of a class inheriting IModuleConfigPageMgr</param>
        /// <returns>validation passed or not</returns>
        public bool Validate(object obj)
        {
            IModuleConfigPageMgr ConfigPageMgr = obj as IModuleConfigPageMgr;
            if (null == ConfigPageMgr)
            {
                return false;
            }

            Guid guid = ConfigPageMgr.ModuleInstanceID;
            if (Guid.Empty == guid)
            {
                return false;
            }

            // Membership is checked before registering, so an unlisted GUID never enters the
            // registered set.
            if (!ValidMSPGuidList.Exists(x => x == guid))
            {
                return false;
            }

            if (!RegisterGuid(guid))
            {
                return false;
            }

            return true;
        }
        #endregion

    }
}
