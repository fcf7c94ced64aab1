/*
 * Loads a text table that maps bit fields of a 32-bit event code to display names, and answers
 * name lookups for each field. The constructor picks a directory from the culture code, then reads
 * hdtsmsgen.err there; each section supplies a hex mask and a list of hex value/name pairs. A
 * lookup ANDs the event code with one or more masks and returns the first entry whose stored value
 * equals the result. FileOK reports whether loading got through, and the MaxSize properties give
 * the longest name in each section.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal class EventDescriptorFile
    {
        /// <summary>
        /// For each section this holds the mask applied to the event code, the length of the
        /// longest name and the parsed Str_section_value entries; only ReadFileSection fills these.
        /// </summary>
        private uint levelMask;
        private int levelMaxSize;
        private ArrayList levelValues;

        private uint moduleMask;
        private int moduleMaxSize;
        private ArrayList moduleValues;

        private uint submoduleMask;
        private int submoduleMaxSize;
        private ArrayList submoduleValues;

        private uint errorMask;
        private int errorMaxSize;
        private ArrayList errorValues;

        private bool fileOK;

        public int LevelMaxSize
        {
            get { return levelMaxSize; }
        }

        public int ModuleMaxSize
        {
            get { return moduleMaxSize; }
        }

        public int SubmoduleMaxSize
        {
            get { return submoduleMaxSize; }
        }

        public int ErrorMaxSize
        {
            get { return errorMaxSize; }
        }

        public bool FileOK
        {
            get { return fileOK; }
        }

        /// <summary>
        /// Loading happens only here, once per instance. FileOK is false if the path could not be
        /// built, if the file is missing or if reading threw.
        /// </summary>
        public EventDescriptorFile(int theCultureCode)
        {
            string descriptionPath = GetDescriptorFilePath(theCultureCode);
            fileOK = ReadDescriptorFile(descriptionPath, theCultureCode);
        }

        /// <summary>
        /// Returns an empty string when no entry matches; when values repeat, the earlier line in
        /// the file wins.
        /// </summary>
        public string GetLevel(uint theEventNumeric)
        {
            uint levelValue = theEventNumeric & levelMask;

            foreach (Str_section_value theSra in levelValues)
            {
                if (theSra.sectionValue == levelValue)
                {
                    return (theSra.sectionName);
                }
            }

            return "";
        }

        public string GetModule(uint theEventNumeric)
        {
            uint moduleValue = theEventNumeric & moduleMask;

            foreach (Str_section_value theSra in moduleValues)
            {
                if (theSra.sectionValue == moduleValue)
                {
                    return (theSra.sectionName);
                }
            }

            return "";
        }

        public string GetSubmodule(uint theEventNumeric)
        {
            // Submodule entries must store the module bits as well: with module mask 0x00FF0000
            // and submodule mask 0x0000FF00, event 0x8012340A is looked up as 0x00123400.
            uint subModuleMask = moduleMask | submoduleMask;
            uint subModuleValue = theEventNumeric & subModuleMask;

            foreach (Str_section_value theSra in submoduleValues)
            {
                if (theSra.sectionValue == subModuleValue)
                {
                    return (theSra.sectionName);
                }
            }

            return "";
        }

        public string GetError(uint theEventNumeric)
        {
            // The error key joins the module, submodule and error bits but leaves out the level
            // bits, so error entries are stored with their module and submodule bits included.
            uint errorsMask = moduleMask | submoduleMask | errorMask;
            uint errorValue = theEventNumeric & errorsMask;

            foreach (Str_section_value theSra in errorValues)
            {
                if (theSra.sectionValue == errorValue)
                {
                    return (theSra.sectionName);
                }
            }

            return "";
        }

        private string GetDescriptorFilePath(int theCultureCode)
        {
            try
            {
                // Takes the directory of the running executable and appends a subdirectory named
                // by the culture code in decimal, so code 0x0409 gives "1033". If that
                // subdirectory is missing, the executable's own directory is used instead.
                Process currentProcess = Process.GetCurrentProcess();
                string fullPath = currentProcess.MainModule.FileName;

                // Everything from the last backslash on is removed, so this relies on a
                // Windows-style path.
                int indexOfLastSlash = fullPath.LastIndexOf('\\');
                fullPath = fullPath.Remove(indexOfLastSlash);
                string eventFullPath = fullPath + "\\" + theCultureCode.ToString(CultureInfo.InvariantCulture);
				if (!Directory.Exists(eventFullPath))
                {
                    Form1.OPCLog.Warn("GetDescriptorFilePath : Culture directory not found : " + eventFullPath);
                    return (fullPath);
                }

                return (eventFullPath);
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("GetDescriptorFilePath : Exception : " + e.ToString());
                // ReadDescriptorFile treats an empty result as failure and opens nothing.
                return ("");
            }
        }

        private bool ReadDescriptorFile(string systemEventPath, int theCultureCode)
        {
            if (systemEventPath.Length == 0)
            {
                return (false);
            }

            try
            {
                string fullPath = systemEventPath + "\\hdtsmsgen.err";
                var eventFile = new FileInfo(fullPath);
                if (!eventFile.Exists)
                {
                    Form1.OPCLog.Error("EventDescriptorFile:, File not found:" + fullPath);
                    return (false);
                }

                LogTheCultureCode(theCultureCode, fullPath);
                using (StreamReader reader = eventFile.OpenText())
                {
                    string line = reader.ReadLine();
                    // Reading stops at end of file or at the first empty line met here. Each
                    // section reader consumes its own lines up to the blank line after it, so a
                    // single blank line separates sections and a second one ends the read. Lines
                    // that name no section are skipped, and a repeated header replaces the earlier
                    // list.
                    while (line != null && line.Length > 0)
                    {
                        if (line.Contains("[LEVEL]"))
                        {
                            levelValues = new ArrayList();
                            ReadFileSection(reader, ref levelMask, ref levelMaxSize, levelValues);
                        }
                        else if (line.Contains("[MODULE]"))
                        {
                            moduleValues = new ArrayList();
                            ReadFileSection(reader, ref moduleMask, ref moduleMaxSize, moduleValues);
                        }
                        else if (line.Contains("[SUBMODULE]"))
                        {
                            submoduleValues = new ArrayList();
                            ReadFileSection(reader, ref submoduleMask, ref submoduleMaxSize, submoduleValues);
                        }
                        else if (line.Contains("[ERRORS]"))
                        {
                            errorValues = new ArrayList();
                            ReadFileSection(reader, ref errorMask, ref errorMaxSize, errorValues);
                        }

                        line = reader.ReadLine();
                    }
                }
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("EventDescriptorFile: Generic Exception :" + e.ToString());
                OpcCrashDump.CreateMiniDump(this.ToString());
                return (false);
            }

            return (true);
        }

        private void ReadFileSection(StreamReader theReader, ref uint theMask, ref int theMaxSize,
            ArrayList theValues)
        {
            string line = theReader.ReadLine();
            // The line after a header must contain "Mask", or the section is left empty. Its first
            // 10 characters are parsed as base 16, which accepts a leading "0x", e.g.
            // "0x00FF0000". The longest-name count restarts at 0 for each section.
            if (line.Contains("Mask"))
            {
                string maskString = line.Substring(0, 10);
                theMask = Convert.ToUInt32(maskString, 16);
                theMaxSize = 0;

                line = theReader.ReadLine();
                while (line != null && line.Length > 0)
                {
                    // Each entry has a 10-character hex value, one separator character, then the
                    // name up to the end of the line: "0x00010000 Core" gives value 0x10000 and
                    // name "Core".
                    string valueString = line.Substring(0, 10);
                    uint valueInt = Convert.ToUInt32(valueString, 16);

                    int s = line.Length - 11;
                    string section_name = line.Substring(11, s);
                    var theValue = new Str_section_value {sectionValue = valueInt, sectionName = section_name};

                    theValues.Add(theValue);
                    line = theReader.ReadLine();

                    if (section_name.Length > theMaxSize)
                    {
                        theMaxSize = section_name.Length;
                    }
                }
            }
        }

        private static void LogTheCultureCode(int theCultureCode, string theDescriptorFile)
        {
            string msg = "EventDescriptorFile: Reading localised events in ";

            // Codes outside these cases add no language name, but the message still carries the
            // file path.
            switch (theCultureCode)
            {
                case 0x0004:
                    msg += "Chinese Simplified";
                    break;
                case 0x0407:
                    msg += "German (Germany)";
                    break;
                case 0x0409:
                    msg += "English (USA)";
                    break;
                case 0x040c:
                    msg += "French (France)";
                    break;
                case 0x040e:
                    msg += "Hungarian (Hungary)";
                    break;
                case 0x0410:
                    msg += "Italian (Italy)";
                    break;
                case 0x0411:
                    msg += "Japanese (Japan)";
                    break;
                case 0x0412:
                    msg += "Korean (Korea)";
                    break;
                case 0x0415:
                    msg += "Polish (Poland)";
                    break;
                case 0x0419:
                    msg += "Russian (Russia)";
                    break;
                case 0x0816:
                    msg += "Portuguese (Portugal)";
                    break;
                case 0x0C0A:
                    msg += "Spanish (Spain)";
                    break;
                case 0x7C04:
                    msg += "Chinese Traditional";
                    break;
            }
            msg += ", File : ";
            msg += theDescriptorFile;

            Form1.OPCLog.Info(msg);
        }
    }
}
