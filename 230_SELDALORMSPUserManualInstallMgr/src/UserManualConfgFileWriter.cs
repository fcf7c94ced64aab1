/*
 * Adds and removes Manual entries in one user manual configuration file and saves the file after
 * each change. AppendNewManual builds one Manual element with a Language child per file info, each
 * holding MenuTexts, Title and FileName in that order. The menu texts come from a caption chosen
 * by culture and module type and split on semicolons. RemoveManual deletes by position, so the
 * index should come from the parser's GetNodeIndex against the same file. Both methods reload the
 * file first, so changes made on disk in between are kept.
 */
using System;
using System.Xml;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public class UserManualConfgFileWriter : UserManualConfgFileBase, IUserManualConfgFileWriter
    {
        /// <summary>
        /// Serves both as the separator between caption segments and as the caption returned when
        /// no specific one exists.
        /// </summary>
        private const string defaultCatalog = ";";

        public UserManualConfgFileWriter(string configFileName)
            : base(configFileName)
        {
        }

        public bool AppendNewManual(PackageUserManualFileInfoCollection newUserManual, ModuleType type)
        {
            if (!LoadConfigFile())
            {
                return false;
            }
            // An Invalid module type or null input leaves the file unchanged.
            if (null == newUserManual || type == ModuleType.Invalid)
            {
                return false;
            }
            XmlElement rootElement = Document.DocumentElement;
            XmlElement ManualSetElement = Document.CreateElement(xmlManualName);
            // The new manual goes after all existing ones, so existing indexes stay valid.
            rootElement.AppendChild(ManualSetElement);
            foreach (PackageUserManualFileInfo localManualFile in newUserManual.UserManualInfoList)
            {
                XmlElement localManualElement = GenerateLocalManualElement(localManualFile, type);
                ManualSetElement.AppendChild(localManualElement);
            }
            // The file is written back to the resolved path only after the whole element is built.
            Document.Save(SysUserManualConfigFile);
            return true;
        }

        /// <summary>
        /// Removes the root child at the given zero-based position. An empty root returns true
        /// because nothing is left to remove. An index past the end or a negative one, such as -1
        /// from GetNodeIndex, returns false and leaves the file untouched.
        /// </summary>
        public bool RemoveManual(int index)
        {
            LoadConfigFile();
            XmlElement rootElement = Document.DocumentElement;
            if (null == rootElement || !rootElement.HasChildNodes)
            {
                return true;
            }
            int removeIndex = 0;
            foreach (XmlNode manualNode in rootElement.ChildNodes)
            {
                if (removeIndex == index)
                {
                    // Saving and returning straight after the removal keeps the loop from
                    // continuing over the altered child list.
                    rootElement.RemoveChild(manualNode);
                    Document.Save(SysUserManualConfigFile);
                    return true;
                }
                ++removeIndex;
            }
            return false;
        }

        private XmlElement GenerateLocalManualElement(PackageUserManualFileInfo localManual, ModuleType type)
        {
            XmlElement localManualElement = Document.CreateElement(xmlLanguageName);
            // A blank culture is stored as "en", the culture under which the parser searches it.
            localManualElement.SetAttribute(xmlCultureName, string.IsNullOrWhiteSpace(localManual.CultureName) ? "en" : localManual.CultureName);

            XmlElement menuTextsElement = GenerateNewMenuTextsElement(localManual, type);
            localManualElement.AppendChild(menuTextsElement);

            XmlElement titleElement = GenerateNewTitleElement(localManual);
            localManualElement.AppendChild(titleElement);

            XmlElement fileElement = GenerateNewFileElement(localManual);
            localManualElement.AppendChild(fileElement);

            return localManualElement;
        }

        /// <summary>
        /// Splits the caption on ';' into one string element per segment. Example: "A;B;C" gives A,
        /// B and C. "A;B;" gives A and B, because an empty remainder is dropped. ";A" gives an
        /// empty string, then A. The exact caption ";" gives an empty MenuTexts.
        /// </summary>
        private XmlElement GenerateNewMenuTextsElement(PackageUserManualFileInfo localManualInfo, ModuleType type)
        {
            XmlElement menuTextsElement = Document.CreateElement(xmlMenuTextsName);
            // The raw culture is passed, so a blank culture gets the default caption and an empty
            // MenuTexts.
            string menuCatalog = GetCatalogCaption(localManualInfo.CultureName, type);
            if (menuCatalog.Equals(defaultCatalog))
            {
                return menuTextsElement;
            }
            int catalogSplitIndex = 0;
            while (true)
            {
                catalogSplitIndex = menuCatalog.IndexOf(defaultCatalog[0]);
                if (catalogSplitIndex == -1)
                {
                    break;
                }
                int textLenth = catalogSplitIndex;
                XmlElement stringElement = Document.CreateElement(xmlStringName);
                stringElement.InnerText = menuCatalog.Substring(0, textLenth);
                menuTextsElement.AppendChild(stringElement);

                // Drops the segment and its separator so the next search starts after them.
                menuCatalog = menuCatalog.Substring(catalogSplitIndex + 1);
            }
            // Text after the last separator becomes the final segment.
            if (!string.IsNullOrEmpty(menuCatalog))
            {
                XmlElement stringElement = Document.CreateElement(xmlStringName);
                stringElement.InnerText = menuCatalog;
                menuTextsElement.AppendChild(stringElement);
            }
            return menuTextsElement;
        }

        private XmlElement GenerateNewTitleElement(PackageUserManualFileInfo localManualInfo)
        {
            XmlElement titleElement = Document.CreateElement(xmlTitleName);
            titleElement.InnerText = localManualInfo.FileTitle;
            return titleElement;
        }

        private XmlElement GenerateNewFileElement(PackageUserManualFileInfo localManualInfo)
        {
            XmlElement fileElement = Document.CreateElement(xmlFileName);
            fileElement.InnerText = localManualInfo.FileName;
            return fileElement;
        }

        /// <summary>
        /// Cultures without a caption for the given type, such as pt-BR for Expansion, fall back
        /// to the default ";".
        /// </summary>
        private string GetCatalogCaption(string cultureName, ModuleType type)
        {
            // Starts at the default, so unlisted cultures and module types other than PlugIn and
            // Expansion keep it.
            string catalogName = defaultCatalog;
            if (string.IsNullOrWhiteSpace(cultureName))
            {
                return defaultCatalog;
            }
            if (type == ModuleType.PlugIn)
            {
                // Culture names are matched exactly, so "en" or "en-us" keep the default.
                switch (cultureName)
                {
                    case "en-US":
                        catalogName = UserManualCatalogResource.EnMenuCatalogPlugIn;
                        break;
                    case "de-DE":
                        catalogName = UserManualCatalogResource.DeMenuCatalogPlugIn;
                        break;
                    case "es-ES":
                        catalogName = UserManualCatalogResource.EsMenuCatalogPlugIn;
                        break;
                    case "it-IT":
                        catalogName = UserManualCatalogResource.ItMenuCatalogPlugIn;
                        break;
                    case "fr-FR":
                        catalogName = UserManualCatalogResource.FrMenuCatalogPlugIn;
                        break;
                    case "zh-CN":
                        catalogName = UserManualCatalogResource.ZhMenuCatalogPlugIn;
                        break;
                    case "pt-BR":
                        catalogName = UserManualCatalogResource.PtMenuCatalogPlugIn;
                        break;
                    default:
                        break;
                }
            }
            if (type == ModuleType.Expansion)
            {
                switch (cultureName)
                {
                    case "en-US":
                        catalogName = UserManualCatalogResource.EnMenuCatalogExp;
                        break;
                    case "de-DE":
                        catalogName = UserManualCatalogResource.DeMenuCatalogExp;
                        break;
                    case "es-ES":
                        catalogName = UserManualCatalogResource.EsMenuCatalogExp;
                        break;
                    case "it-IT":
                        catalogName = UserManualCatalogResource.ItMenuCatalogExp;
                        break;
                    case "fr-FR":
                        catalogName = UserManualCatalogResource.FrMenuCatalogExp;
                        break;
                    case "zh-CN":
                        catalogName = UserManualCatalogResource.ZhMenuCatalogExp;
                        break;
                    default:
                        break;
                }
            }
            return catalogName;
        }
    }
}
