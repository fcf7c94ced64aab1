using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using LORLEVEX.Utilities;

namespace SELDALOR.UserManual
{
    /// <summary>
    /// Holds every manual read from the Manual*.xml files next to this assembly. Each entry maps a
    /// culture name to that culture's version of one manual.
    /// </summary>
    internal class ManualList
    {
        /// <summary>
        /// Gets filepaths for all help files that exist.
        /// </summary>
        /// <param name="cultureNames">UI culture names.  If multiple cultures are provided, the most specific culture available is returned for each file.</param>
        /// <returns>Collection of file paths for manuals that exist on the system.</returns>
        public static ReadOnlyCollection<string> GetManualPathsForCultureName(string[] cultureNames)
        {
            // A new list is loaded on each call, so the result reflects the XML files present now.
            ManualList manualList = new ManualList();
            manualList.LoadManuals();

            List<string> fileList = new List<string>();
            for (int itemNumber = 0; itemNumber < manualList.NumberOfManuals; itemNumber++)
            {
                // Each requested culture that a manual lists adds its path, whether or not the
                // file exists on disk.
                foreach (string cultureName in cultureNames)
                {
                    string[] filePaths = manualList.GetAllFilePaths(itemNumber, cultureName);
                    if (filePaths != null)
                    {
                        fileList.AddRange(filePaths);
                    }
                }
            }
            // Drops duplicates while keeping first-seen order; e.g. two cultures naming the same
            // file give one path.
            List<string> returnList = new List<string>();
            foreach (string filePath in fileList)
            {
                if (!returnList.Contains(filePath))
                {
                    returnList.Add(filePath);
                }
            }

            return new ReadOnlyCollection<string>(returnList);
        }

        /// <summary>
        /// One dictionary per manual, keyed by culture name such as "en-US" or "de".
        /// </summary>
        readonly List<Dictionary<string, Manual>> _manualList = new List<Dictionary<string, Manual>>();

        #region Constructor

        public ManualList()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the manuals from the directory where this assemnbly is.
        ///  
        /// Important: All files in this directory named "Manual3*.xml" and then
        /// "Manual2*.xml" are searched and added to the list.
        /// </summary>
        public void LoadManuals()
        {
            //There should be manual files in the same directory as this dll.
            string manualPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            //If we have a path find all manual version 3 files
            if (manualPath != null)
            {
                // Version 3 files are read before version 2; the sort below then reorders all
                // entries.
                string[] files = Directory.GetFiles(manualPath, "Manual3*.xml");

                foreach (string file in files)
                {
                    LoadManuals(file);
                }

                files = Directory.GetFiles(manualPath, "Manual2*.xml");

                foreach (string file in files)
                {
                    LoadManuals(file);
                }
            }

            // Sorted by localized menu path, then title, so sibling order in the tree follows this
            // list.
            _manualList.Sort(CompareManuals);
        }

        /// <summary>
        /// Returns the number of manuals loaded.
        /// </summary>
        public int NumberOfManuals
        {
            get { return _manualList.Count; }
        }

        /// <summary>
        /// Returns the collection of menu texts for the specified manual.
        /// </summary>
        /// <param name="manualNumber">Index in _manualList to the manual</param>
        public string[] GetMenuText(int manualNumber)
        {
            // manualNumber must be from 0 to NumberOfManuals - 1, or the list indexer throws.
            return GetMenuText(_manualList[manualNumber]);
        }

        /// <summary>
        /// Returns the title for the specified manual.
        /// </summary>
        /// <param name="manualNumber">Index in _manualList to the manual</param>
        public string GetTitle(int manualNumber)
        {
            return GetTitle(_manualList[manualNumber]);
        }

        /// <summary>
        /// Returns the file path for the specified manual.
        /// </summary>
        /// <param name="manualNumber">Index in _manualList to the manual</param>
        public string GetFilePath(int manualNumber)
        {
            return GetFilePath(_manualList[manualNumber]);
        }

        /// <summary>
        /// Returns collection of file pathsfor the specified manual.
        /// </summary>
        /// <param name="manualNumber">Index in _manualList to the manual</param>
        /// <param name="cultureName">Culture for file path.  If null, returns all LCIDs for the filepath.</param>
        /// <returns>File paths that exist on this system</returns>
        private string[] GetAllFilePaths(int manualNumber, string cultureName = "")
        {
            // Paths are built in the shared help folder under Common Program Files. An empty or
            // null cultureName matches every culture.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\Fenlevio\\Help\\";
            Manual[] manuals = new Manual[_manualList[manualNumber].Values.Count];
            _manualList[manualNumber].Values.CopyTo(manuals, 0);

            List<string> paths = new List<string>();
            foreach (Manual manual in manuals)
            {
                if (string.IsNullOrEmpty(cultureName) || cultureName == manual.CultureName)
                {
                    paths.Add(Path.Combine(path,manual.FileName));
                }
            }

            if (paths.Count > 0)
            {
                return paths.ToArray();
            }

            // Null, not an empty array, when no culture matches; the caller checks for null.
            return null;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Null dictionaries sort first, then empty ones, then the rest by localized menu texts
        /// level by level.
        /// </summary>
        private static int CompareManuals(Dictionary<string, Manual> firstManual,
            Dictionary<string, Manual> secondManual)
        {
            //Compare Nulls
            if (firstManual == null)
            {
                if (secondManual == null)
                {
                    return 0;
                }
                return -1;
            }

            if (secondManual == null)
            {
                return 1;
            }

            //Compare empty dictionaries
            if (firstManual.Count == 0)
            {
                if (secondManual.Count == 0)
                {
                    return 0;
                }
                return -1;
            }

            if (secondManual.Count == 0)
            {
                return 1;
            }

            string[] manualText1 = GetMenuText(firstManual) ?? new string[0];
            string[] manualText2 = GetMenuText(secondManual) ?? new string[0];

            //Go through each menu item for first menu, sorting:
            int stopingPoint = Math.Min(manualText1.Length, manualText2.Length);

            for (int index = 0; index < stopingPoint; index++)
            {
                // Culture-sensitive, so ordering follows the current UI language's rules.
                int compare = String.Compare(manualText1[index], manualText2[index], StringComparison.CurrentCulture);

                if (compare != 0)
                {
                    return compare;
                }
            }

            // After an equal prefix the longer menu path sorts first; when both paths have the
            // same length the titles decide.
            if (manualText1.Length > manualText2.Length)
            {
                return -1;
            }

            if (manualText2.Length > manualText1.Length)
            {
                return 1;
            }

            int textCompare = string.Compare(GetTitle(firstManual), GetTitle(secondManual), StringComparison.CurrentCulture);
            return textCompare;
        }

        /// <summary>
        /// Fallback order is the exact UI culture, the neutral culture, "en-US", then "en"; e.g.
        /// "de-AT" tries "de-AT", "de", "en-US", "en". Null when none is present.
        /// </summary>
        private static string[] GetMenuText(Dictionary<string, Manual> manualDictionary)
        {
            string neutralCultureName = GetNeutralCultureName();

            if (manualDictionary.ContainsKey(CultureInfo.CurrentUICulture.Name))
            {
                return manualDictionary[CultureInfo.CurrentUICulture.Name].MenuTexts.ToArray();
            }
            if (manualDictionary.ContainsKey(neutralCultureName))
            {
                return manualDictionary[neutralCultureName].MenuTexts.ToArray();
            }
            if (manualDictionary.ContainsKey("en-US"))
            {
                return manualDictionary["en-US"].MenuTexts.ToArray();
            }
            if (manualDictionary.ContainsKey("en"))
            {
                return manualDictionary["en"].MenuTexts.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Same fallback order as GetMenuText; null when no culture matches.
        /// </summary>
        private static string GetTitle(Dictionary<string, Manual> manualDictionary)
        {
            string neutralCultureName = GetNeutralCultureName();

            if (manualDictionary.ContainsKey(CultureInfo.CurrentUICulture.Name))
            {
                return manualDictionary[CultureInfo.CurrentUICulture.Name].Title;
            }
            if (manualDictionary.ContainsKey(neutralCultureName))
            {
                return manualDictionary[neutralCultureName].Title;
            }
            if (manualDictionary.ContainsKey("en-US"))
            {
                return manualDictionary["en-US"].Title;
            }
            if (manualDictionary.ContainsKey("en"))
            {
                return manualDictionary["en"].Title;
            }

            return null;
        }

        /// <summary>
        /// Same fallback order, but a culture is passed over when its file is missing from the
        /// shared help folder. Returns an empty string, not null, when no file exists, and
        /// LoadTreeView then skips the manual.
        /// </summary>
        private static string GetFilePath(Dictionary<string, Manual> manualDictionary)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\Fenlevio\\Help\\";
            string neutralCultureName = GetNeutralCultureName();
            string filePath;

            if (manualDictionary.ContainsKey(CultureInfo.CurrentUICulture.Name))
            {
                filePath = path + manualDictionary[CultureInfo.CurrentUICulture.Name].FileName;
                if (File.Exists(filePath))
                {
                    return filePath;
                }
            }

            if (manualDictionary.ContainsKey(neutralCultureName))
            {
                filePath = path + manualDictionary[neutralCultureName].FileName;
                if (File.Exists(filePath))
                {
                    return filePath;
                }
            }

            if (manualDictionary.ContainsKey("en-US"))
            {
                filePath = path + manualDictionary["en-US"].FileName;
                if (File.Exists(filePath))
                {
                    return filePath;
                }
            }

            if (manualDictionary.ContainsKey("en"))
            {
                filePath = path + manualDictionary["en"].FileName;
                if (File.Exists(filePath))
                {
                    return filePath;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the neutral culture that corresponds to the current UI culture
        /// </summary>
        /// <returns>A neutral culture name string</returns>
        private static string GetNeutralCultureName()
        {
            CultureInfo uiCulture = CultureInfo.CurrentUICulture.GetNeutralCulture();

            string neutralCultureName;
            // Falls back to "en" when the result is not a neutral culture.
            if (uiCulture.IsNeutralCulture)
            {
                neutralCultureName = uiCulture.Name;
            }
            else
            {
                neutralCultureName = "en";
            }
            return neutralCultureName;
        }


        /// <summary>
        /// Loads the manuals from the specified file.
        /// </summary>
        /// <param name="path">manual file path</param>
        private void LoadManuals(string path)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched during Load.
            document.XmlResolver = null;
            document.Load(path);

            //Chilren of the xml file is a list of manuals, each manual has cultures
            foreach (XmlNode manualNode in document.ChildNodes[1].ChildNodes)
            {
                Dictionary<string, Manual> manualDictionary = new Dictionary<string, Manual>();

                string title = string.Empty;
                List<string> menuTexts = new List<string>();
                string fileName = string.Empty;

                foreach (XmlNode cultureNode in manualNode)
                {
                    // Text and comment nodes have no Attributes collection and are skipped.
                    if (cultureNode.Attributes == null)
                    {
                        continue;
                    }

                    //Clear/Reset all values for each culture.
                    menuTexts.Clear();

                    //Get the culture name
                    string cultureName = cultureNode.Attributes["CultureName"].Value;

                    foreach (XmlNode node in cultureNode.ChildNodes)
                    {
                        if (node.Name == "Title")
                        {
                            title = node.InnerText;
                        }

                        if (node.Name == "MenuTexts")
                        {
                            foreach (XmlNode menuEntry in node.ChildNodes)
                            {
                                menuTexts.Add(menuEntry.InnerText);
                            }
                        }

                        if (node.Name == "FileName")
                        {
                            fileName = node.InnerText;
                        }
                    }

                    // Get properties from string name
                    Manual manualFound = new Manual(cultureName, menuTexts.ToArray(), title, fileName);
                    // Dictionary.Add throws ArgumentException if one manual lists the same culture
                    // twice.
                    manualDictionary.Add(manualFound.CultureName, manualFound);
                }

                // Added even when empty; CompareManuals sorts empty entries before the rest.
                _manualList.Add(manualDictionary);
            }
        }

        #endregion
    }
}
