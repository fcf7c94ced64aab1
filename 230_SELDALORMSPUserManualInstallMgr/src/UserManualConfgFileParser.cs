/*
 * Queries one user manual configuration file: whether a manual with a given title in a culture is
 * registered, and at which position a package's manual set sits. Each query reloads the file
 * through the base class, so results reflect the disk at call time. Matching reads each Manual
 * element into parallel lists of culture and title pairs and checks every pair against the
 * package's file infos. The returned position counts the root's child nodes the same way
 * UserManualConfgFileWriter.RemoveManual does, so the two can be paired to delete an entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public class UserManualConfgFileParser : UserManualConfgFileBase, IUserManualConfgFileParser
    {
        public UserManualConfgFileParser(string configFileName)
            : base(configFileName)
        {
        }

        /// <summary>
        /// Resolves the path only when none is cached, and returns null if the registry value is
        /// missing.
        /// </summary>
        public string ConfigFileName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SysUserManualConfigFile))
                {
                    SetSysManualConfgFilePath();
                }
                return SysUserManualConfigFile;
            }
        }

        public bool HasTitle(string title, string culture)
        {
            // A blank culture is looked up as "en", which is how the writer stores it. The
            // comparison is exact, so "en" does not match "en-US".
            string countCulture = string.IsNullOrWhiteSpace(culture) ? "en" : culture;
            if (!LoadConfigFile())
            {
                return false;
            }
            XmlElement rootElement = Document.DocumentElement;
            if (null == rootElement || !rootElement.HasChildNodes)
            {
                return false;
            }
            foreach (XmlNode childNode in rootElement.ChildNodes)
            {
                string localManualTitle = GetUserManualTitle(childNode as XmlElement, countCulture);
                // A manual with no Title in that culture yields an empty string, which matches
                // only an empty title.
                if (localManualTitle.Equals(title))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the zero-based position of the first Manual node whose pairs all appear in
        /// manualInfo. It returns -1 when the file can't load, the input is null, the root is empty
        /// or nothing matches.
        /// </summary>
        public int GetNodeIndex(PackageUserManualFileInfoCollection manualInfo)
        {
            if (!LoadConfigFile())
            {
                return -1;
            }
            if (null == manualInfo || null == manualInfo.UserManualInfoList)
            {
                return -1;
            }
            XmlElement rootElement = Document.DocumentElement;
            if (null == rootElement || !rootElement.HasChildNodes)
            {
                return -1;
            }
            // Every child node of the root is counted, matched or not, so the index lines up with
            // RemoveManual's count.
            int nodeIndex = 0;
            foreach (XmlNode childNode in rootElement.ChildNodes)
            {
                List<string> manualCultures = new List<string>();
                List<string> manualTitles = new List<string>();
                ParseCulturesAndTitles(childNode as XmlElement, out manualCultures, out manualTitles);
                if (CompareWithUserManualInfo(manualInfo, manualCultures, manualTitles))
                {
                    return nodeIndex;
                }
                ++nodeIndex;
            }
            return -1;
        }

        public bool ConfigurationFileExist()
        {
            // Resolves the path afresh on each call; unlike LoadConfigFile, this does not create
            // the file.
            SetSysManualConfgFilePath();
            if(SysUserManualConfigFile != null && MspIOSystem.FileExists(SysUserManualConfigFile))
            {
                return true;
            }
            return false;
        }

        private string GetUserManualTitle(XmlElement element, string culture)
        {
            if (null == element || !element.HasChildNodes)
            {
                return string.Empty;
            }
            // Takes the first Language child whose CultureName matches and that holds a Title.
            foreach (XmlNode langNode in element.ChildNodes)
            {
                if ((langNode as XmlElement).HasAttribute(xmlCultureName) && (langNode as XmlElement).GetAttribute(xmlCultureName).Equals(culture)
                    && langNode.HasChildNodes)
                {
                    foreach (XmlNode subNode in langNode.ChildNodes)
                    {
                        if (subNode.Name.Equals(xmlTitleName))
                        {
                            return subNode.InnerText;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills two parallel lists with one entry per Title found. Only Language elements with a
        /// CultureName count, and a Language with two Title children adds its culture twice.
        /// </summary>
        private void ParseCulturesAndTitles(XmlElement element, out List<string> cultures, out List<string> titles)
        {
            cultures = new List<string>();
            titles = new List<string>();
            if (null == element || !element.HasChildNodes)
            {
                return;
            }
            foreach (XmlNode languageNode in element.ChildNodes)
            {
                string cultureName = string.Empty;
                string title = string.Empty;

                if (languageNode.Name.Equals(xmlLanguageName) && (languageNode as XmlElement).HasAttribute(xmlCultureName))
                {
                    cultureName = (languageNode as XmlElement).GetAttribute(xmlCultureName);
                    if (languageNode.HasChildNodes)
                    {
                        foreach (XmlNode subNode in languageNode.ChildNodes)
                        {
                            if (subNode.Name.Equals(xmlTitleName))
                            {
                                title = subNode.InnerText;
                                cultures.Add(cultureName);
                                titles.Add(title);
                            }
                        }
                    }
                    
                }
            }
        }

        private bool CompareWithUserManualInfo(PackageUserManualFileInfoCollection manualInfo, List<string> cultures, List<string> titles)
        {
            // A Manual node with no culture and title pairs never matches.
            if (cultures.Count == 0)
            {
                return false;
            }
            bool isMatch = true;
            // Every stored pair must be found in manualInfo; extra entries in manualInfo are
            // ignored. Example: stored (en-US, A) and (de-DE, B) match a package listing (en-US,
            // A), (de-DE, B) and (fr-FR, C), but not one listing only (en-US, A).
            for (int i = 0; i < cultures.Count; ++i)
            {
                if (!IsManualMatchLocalTitle(manualInfo, cultures[i], titles[i]))
                {
                    isMatch = false;
                    break;
                }
            }
            return isMatch;
        }

        private bool IsManualMatchLocalTitle(PackageUserManualFileInfoCollection manualInfo, string cultureName, string title)
        {
            // A stored pair with a blank culture or title makes the whole node fail to match.
            if (string.IsNullOrWhiteSpace(cultureName) || string.IsNullOrWhiteSpace(title))
            {
                return false;
            }
            if (null == manualInfo.UserManualInfoList)
            {
                return false;
            }
            foreach (PackageUserManualFileInfo localManual in manualInfo.UserManualInfoList)
            {
                // Culture and title are both compared exactly and case-sensitively.
                if (localManual.CultureName.Equals(cultureName) && localManual.FileTitle.Equals(title))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
