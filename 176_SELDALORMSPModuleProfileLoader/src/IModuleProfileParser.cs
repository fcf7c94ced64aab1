/*
 * Declares an internal contract for reading module profiles from LINQ to XML element trees, with
 * no implementation of its own. The signatures chain together: the instance root feeds the
 * instance list, and each instance element goes to LoadModuleInstance. The layout, config-data and
 * help-topic sequences are gathered once per profile root and then passed to GetFeaturePageDefs.
 * Loaders report success as a bool and hand back their values through out parameters.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    interface IModuleProfileParser
    {
        IEnumerable<XElement> InitModuleDesList(XElement moduleRoot);

        bool LoadVersionInfo(XElement moduleProfile, out Version moduleProfileVer, out Version minFWOSVer, out Version minCCWVer);

        /// <summary>
        /// The upstream module ID is the only nullable identity value, so an implementation can
        /// report it as absent while every other identity field is a plain ushort.
        /// </summary>
        bool LoadIdentity(XElement moduleProfile, out ushort? upModuleID, out ushort vendorID, out ushort prodType, out ushort prodCode, out ushort moduleType, out string catalogName, out string vendorName);
        ICompanyInfo GetCompanyInfo(XElement moduleProfileNode);
        string GetModuleDescription(XElement elementRoot, IEnumerable<XElement> moduleProfileDes);

        XElement GetIdentityNode(XElement moduleProfileNode);
        
        XElement GetInstanceRoot(XElement moduleInfoRoot);
        /// <summary>
        /// The formatRev flag is passed straight through to the implementation, and the parsed
        /// instance comes back only through the out parameter.
        /// </summary>
        bool LoadModuleInstance(XElement moduleInfoRoot, XElement instance, bool formatRev, out ModuleInstance moduleInstance);
        IEnumerable<XElement> GetInstances(XElement instanceRoot);

        IEnumerable<XElement> GetFeaturePageLayouts(XElement moduleInfoRoot);
        IEnumerable<XElement> GetConfigDataDef(XElement moduleInfoRoot);
        IEnumerable<XElement> GetHelpTopics(XElement moduleInfoRoot);

        /// <summary>
        /// The helpTopicIds parameter has the same type as GetHelpTopics returns, so that sequence
        /// can be passed in directly.
        /// </summary>
        string GetHelpTopic(string helpId, IEnumerable<XElement> helpTopicIds);
        /// <summary>
        /// Takes the three sequences from GetFeaturePageLayouts, GetConfigDataDef and GetHelpTopics
        /// as separate arguments, so callers can read them once and reuse them.
        /// </summary>
        List<IFeaturePageDef> GetFeaturePageDefs(XElement moduleInstanceRoot, IEnumerable<XElement> moduleFeaturePageLayouts, IEnumerable<XElement> configDataDefinitions, IEnumerable<XElement> helpTopics);
        string GetModuleDescriptionID(XElement elementRoot);

        IEnumerable<XElement> GetModuleTypes(XElement moduleInfoRoot);

        string GetProfileFileVersion(XElement moduleInfoRoot);

        /// <summary>
        /// Check if rootNode is a valid module profile's root.
        /// </summary>
        bool IsModuleProfile(XElement rootNode);

        List<string> GetFeaturePageDefIDs(XElement moduleInfoRoot);
        List<string> GetConfigDataDefIDs(XElement moduleInfoRoot);
        List<string> GetHelpTopicIDs(XElement moduleInfoRoot);

        bool IsGenericModuleProfile(XElement rootNode);

        string GetModuleHelpFileName(XElement moduleInstanceEle);
    }
}
