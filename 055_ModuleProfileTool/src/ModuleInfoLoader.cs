/*
 * Finds module profile XML files under a folder tree and parses them into IGenericIOModule
 * objects. GetGenericModule collects every .xml file below the folder and, per distinct directory,
 * keeps the files whose root element is named ModuleTypes. Each kept file goes to
 * ModuleProfileXMLParser; a file that fails to load or parse is skipped rather than ending the
 * scan. A missing folder yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ModuleProfileToolBase;

namespace ModuleProfileTool
{
    public class ModuleInfoLoader
    {
        const string nodeName_ModuleTypes = "ModuleTypes";

        public static List<IGenericIOModule> GetGenericModule(string targetFolder)
        {
            List<IGenericIOModule> genericModuleList = new List<IGenericIOModule>();
            if (!Directory.Exists(targetFolder))
            {
                return genericModuleList;
            }

            List<string> modulePathList = GetValidXMLBaseModulePath(Directory.GetFiles(targetFolder, "*.xml", SearchOption.AllDirectories));
            if (modulePathList == null)
            {
                return genericModuleList;
            }

            foreach (string modulePath in modulePathList)
            {
                // Results from every kept file are concatenated in the order the files were found,
                // so one file can contribute several modules.
                List<IGenericIOModule> result = new List<IGenericIOModule>();
                try
                {
                    result = GetModules(modulePath);
                }
                catch (Exception)
                {
                    continue;
                }
              
                if (result.Count > 0)
                {
                    genericModuleList.AddRange(result);
                }

            }

            return genericModuleList;
        }

        //Filter the xml base module profile related xml
        private static List<string> GetValidXMLBaseModulePath(string[] modulePaths)
        {
            List<string> ret = new List<string>();
            List<string> filterHelper = new List<string>();
            // Each directory is examined once, however many XML files it holds: filterHelper
            // remembers the visited directories, and a matching directory contributes all of its
            // top-level profile files at once.
            foreach (var modulePath in modulePaths)
            {
                var moduleFolderPath = Path.GetDirectoryName(modulePath);
                if (!filterHelper.Contains(moduleFolderPath))
                {
                    var goodFiles = GetModuleProfileFile(moduleFolderPath);
                    if (goodFiles != null && goodFiles.Any())
                    {
                        ret.AddRange(goodFiles);
                    }

                    filterHelper.Add(moduleFolderPath);
                }
            }

            return ret;
        }

        /*Filter the xml of child folder module profile xml*/
        private static List<string> GetModuleProfileFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            List<string> ret = new List<string>();
            string[] fileInGenericModuleProfileFolder = Directory.GetFiles(filePath, "*.xml", SearchOption.TopDirectoryOnly);
            foreach (var file in fileInGenericModuleProfileFolder)
            {
                try
                {
                    // A file that cannot be read or is not well-formed XML is skipped by the
                    // catch.
                    var rootNode = XElement.Load(file);
                    if (!IsModuleProfile(rootNode))
                    {
                        continue;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
               
                ret.Add(file);
            }

            return ret;
        }

        private static bool IsModuleProfile(XElement rootNode)
        {
            // Only the local name is compared, ignoring case and namespace, so a root such as
            // <ns:moduletypes> also qualifies.
            return rootNode != null && string.Equals(rootNode.Name.LocalName, nodeName_ModuleTypes, StringComparison.OrdinalIgnoreCase);
        }

        private static List<IGenericIOModule> GetModules(string moduleProfilePath)
        {
            // Each kept file is loaded a second time here; load or parse errors propagate to
            // GetGenericModule, which skips that file.
            XElement rootNode = LoadModuleProfileRoot(moduleProfilePath);
            ModuleProfileXMLParser parser = new ModuleProfileXMLParser();
            return parser.GetModules(rootNode, moduleProfilePath);
        }

        private static XElement LoadModuleProfileRoot(string moduleProfilePath)
        {
            return XElement.Load(moduleProfilePath);
        }
    }
}
