/*
 * Keeps the OPC server's settings in an XML file whose Config root holds one flat child element
 * per setting, and moves values between that file and a ParamContainer by matching element names
 * against the tag constants. Reading copies each found element onto the container, writing patches
 * existing elements in place, and creation builds a whole file from the container and stamps its
 * version elements. The two update methods chain these calls: they read or compare, decide whether
 * the file is out of date, then delete it and call the creation method, which builds only when
 * loading reports the file missing. The only shared state is the file path, every method that
 * touches the file reloads it from disk, and failures come back as message strings instead of
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ZalveLia.OPC.Globalization
{
    /// <summary>
    /// Holds no state but the path given to the constructor, so one instance can serve repeated
    /// reads and writes of the same file, and an edit made on disk is seen by the next call because
    /// nothing is cached. The element names below are shared by reading, writing, creation and the
    /// default-value update, so renaming one changes what every method looks for and emits, and
    /// files written with the old name stop matching.
    /// </summary>
    public class XmlReadWrite
    {
        /// <summary>
        /// Config XML file element containing Parameter Major version.
        /// </summary>
        public const string DXML_TAG_PARAM_MAJOR_VERSION = "ParamMajorVersion";
        /// <summary>
        /// Config XML file element containing Parameter Minor version.
        /// </summary>
        public const string DXML_TAG_PARAM_MINOR_VERSION = "ParamMinorVersion";
        /// <summary>
        /// Config XML file element containing ZalveLia project path to open.
        /// </summary>
        public const string DXML_TAG_PROJECT_PATH = "ProjectPath";
        /// <summary>
        /// Config XML file element containing ZalveLia multi project root path to begin downloads search.
        /// </summary>
        public const string DXML_TAG_MULTI_PROJ_ROOT_PATH = "MultipleProjectRootPath";
        /// <summary>
        /// Config XML file element containing ZalveLia multi project max depth to scan from root path.
        /// </summary>
        public const string DXML_TAG_MULTI_PROJ_MAX_DEPTH = "MultipleProjectMaxDepth";
        /// <summary>
        /// Config XML file element containing ZalveLia project type expected when a project is opened.
        /// </summary>
        public const string DXML_TAG_PROJECT_TYPE = "ProjectType";
        /// <summary>
        /// Config XML file element containing ZalveLia target type selection for the OPC server.
        /// </summary>
        public const string DXML_TAG_TARGET_TYPE = "TargetType";
        /// <summary>
        /// Config XML file element containing ZalveLia target network type selection (ETCP, ISARSI, other) to use for downloads.
        /// </summary>
        public const string DXML_TAG_DOWNLOAD_NETWORK = "DownloadNetwork";
        /// <summary>
        /// Config XML file element containing ZalveLia target network TCP port number.
        /// </summary>
        public const string DXML_TAG_TARGET_PORT_NUMBER = "TargetPortNumber";
        /// <summary>
        /// Config XML file element containing IXL messages time-out multiplication factor.
        /// </summary>
        public const string DXML_TAG_IXL_TIMEOUT_MULTI_FACTOR = "IxlTimeoutMultiFactor";
        /// <summary>
        /// Config XML file element containing connect retry time interval in milliseconds.
        /// </summary>
        public const string DXML_TAG_CONNECT_RETRY_TIME_INTERVAL = "ConnectRetryTimeInterval";
        /// <summary>
        /// Config XML file element containing connect no response time-out in milliseconds.
        /// </summary>
        public const string DXML_TAG_CONNECT_NO_RESPONSE_TIMEOUT = "ConnectNoResponseTimeOut";
        /// <summary>
        /// Config XML file element containing resource V4 start dialog delay in milliseconds.
        /// </summary>
        public const string DXML_TAG_RESOURCE_STARTDIALOG_DELAY = "ResourceStartDialogDelay";
        /// <summary>
        /// Config XML file element containing IP address maximum value to try on local PC's network.
        /// </summary>
        public const string DXML_TAG_IP_ADDRESS_MAX_COUNT = "IpAddressesMaxCount";
        /// <summary>
        /// Config XML file element containing OPC server events messages Country-language code.
        /// </summary>
        public const string DXML_TAG_IP_CULTURE_CODE = "CultureCode";
        /// <summary>
        /// Config XML file element containing OPC server access to multiple projects flag.
        /// </summary>
        public const string DXML_TAG_MULTIPLE_PROJECT = "MultipleProject";
        /// <summary>
        /// Config XML file element containing OPC server messages display in Windows message flag.
        /// </summary>
        public const string DXML_TAG_HIDE_MESSAGE_BOX = "HideMessageBox";
        /// <summary>
        /// Config XML file element containing OPC server management variable creation/update flag.
        /// </summary>
        public const string DXML_TAG_MANAGEMENT_VARIABLE = "ManagementVariable";
        /// <summary>
        /// Config XML file element containing OPC server target variables locking flag.
        /// </summary>
        public const string DXML_TAG_LOCKING_SINGLE_MEMBER = "LockingSingleMember";
        /// <summary>
        /// Config XML file element containing OPC server restricted access lock automatic behavior flag for all but write messages.
        /// </summary>
        public const string DXML_TAG_AUTO_RESTACCESS_GETONALLBUTWRITE = "AutoRestAccessGetOnAllButWrite";
        /// <summary>
        /// Config XML file element containing OPC server restricted access lock automatic behavior flag for all write messages.
        /// </summary>
        public const string DXML_TAG_AUTO_RESTACCESS_GETONWRITE = "AutoRestAccessGetOnWrite";
        /// <summary>
        /// Config XML file element containing OPC server download progress report style flag.
        /// </summary>
        public const string DXML_TAG_DOWNLOADPROGRESS_BY_FILE = "DownloadProgressByFile";
        /// <summary>
        /// Config XML file element containing OPC server download progress minimum size threshold.
        /// </summary>
        public const string DXML_TAG_DOWNLOADPROGRESS_DISP_THRES = "DownloadProgressDisplayThreshHold";
        /// <summary>
        /// Config XML file element containing OPC server loading project variables mode.
        /// </summary>
        public const string DXML_TAG_LOADING_MODE = "LoadingMode";

        /// <summary>
        /// Path used by every method. The placeholder is always replaced by the constructor. A path
        /// to a missing file makes reading and writing report "XML file not found", while creation
        /// builds the file there.
        /// </summary>
        private string myXmlFilePath = "NO_FILE";

        /// <summary>
        /// Access to the OPC Server configuration XML parameters file.
        /// </summary>
        /// <param name="theXmlFile">XML parameters file full path and name.</param>
        public XmlReadWrite(string theXmlFile)
        {
            // Only the path is stored; the file is neither checked nor opened here, so a bad path
            // shows up later as a message from the first method that touches it.
            myXmlFilePath = theXmlFile;
        }
        /// <summary>
        /// Read the parameters file version number from the configuration file.
        /// </summary>
        /// <returns>Parameter version number read for OPC configuration file.</returns>
        public ParamContainer.ParamVersion ReadOPCConfigurationFileVersion()
        {
            // Every failure inside, such as malformed XML or a version element whose text is not a
            // number from 0 to 255, lands in the catch and yields V10, the same result a genuine
            // 1.0 file gives.
            try
            {
				// A missing file skips the parsing and falls through to the final V10 return.
				if (File.Exists(myXmlFilePath))
				{
                    XmlDocument doc = new XmlDocument();
                    // With no resolver set, references in the file to external DTDs or entities
                    // are not fetched while loading; every other load in this class does the same.
                    doc.XmlResolver = null;
                    doc.Load(myXmlFilePath);
                    // These are the values used when an element is absent, so a file with neither
                    // version element reads as 1.0, and one holding only ParamMajorVersion 1 is
                    // also 1.0.
                    byte majorVersion = 1;
                    byte minorVersion = 0;
                    XmlNode node;
                    // The bare element name is an XPath relative to the Config root, so only a
                    // direct child matches, and if the name occurs twice the first occurrence
                    // wins.
                    node = doc.DocumentElement.SelectSingleNode(DXML_TAG_PARAM_MAJOR_VERSION);
                    if (node != null)
                    {
                        // Convert.ToByte turns "1" into 1, while text such as "x" or "256" throws
                        // and the catch returns V10.
                        majorVersion = Convert.ToByte(node.InnerText);
                    }
                    node = doc.DocumentElement.SelectSingleNode(DXML_TAG_PARAM_MINOR_VERSION);
                    if (node != null)
                    {
                        minorVersion = Convert.ToByte(node.InnerText);
                    }
                    // Only major version 1 with a minor version from 1 to 5 maps to its own enum
                    // value; for example 1.3 returns V13, while 1.6, 2.0 or 0.5 all drop to the
                    // V10 return below.
                    if ((majorVersion == 1) && (minorVersion == 5))
                    {
                        return ParamContainer.ParamVersion.V15;
                    }
                    else if ((majorVersion == 1) && (minorVersion == 4))
                    {
                        return ParamContainer.ParamVersion.V14;
                    }
                    else if ((majorVersion == 1) && (minorVersion == 3))
                    {
                        return ParamContainer.ParamVersion.V13;
                    }
                    else if ((majorVersion == 1) && (minorVersion == 2))
                    {
                        return ParamContainer.ParamVersion.V12;
                    }
                    else if ((majorVersion == 1) && (minorVersion == 1))
                    {
                        return ParamContainer.ParamVersion.V11;
                    }
                    // Reached for 1.0 and for every major/minor pair the chain above does not
                    // match.
                    return ParamContainer.ParamVersion.V10;
                }
            }
            catch (Exception er)
            {
                er.GetHashCode();
                // Any load or parse failure maps to V10, so UpdateOPCConfigurationFile treats a
                // damaged file as out of date and rebuilds it.
                return ParamContainer.ParamVersion.V10;
            }

           // Reached only when the file does not exist, since the branch above returns on every
           // path.
           return ParamContainer.ParamVersion.V10;
        }

        /// <summary>
        /// Read the OPC configuration file, values are assign to the theParam member,
        /// and a list of versus users parameters values is provided.
        /// </summary>
        /// <param name="theParam">Parameters container structure passed as reference.</param>
        /// <returns>A list of the parameters file version versus user's defined values.</returns>
        public ArrayList ReadOPCConfigurationFile(ParamContainer theParam)
        {
            // Collects problems; an empty list after the call means the file was found and every
            // element present parsed. UpdateOPCConfigurationFile treats a non-empty list as a
            // reason to rebuild the file.
            ArrayList returnList = new ArrayList();
            try {
                // A missing file leaves theParam untouched and returns a single message, which is
                // what makes UpdateOPCConfigurationFile create the file on a first run.
                if (!File.Exists(myXmlFilePath))
                {
                    returnList.Add("XML file not found");
                    return returnList;
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(myXmlFilePath);

                XmlNode node;
                // Every setting follows the same pattern: an absent element keeps whatever value
                // theParam already held, so missing entries fall back to the container's values
                // instead of being reset. The two version elements are not read here;
                // ReadOPCConfigurationFileVersion handles them.
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_PROJECT_PATH);
                if (node != null)
                {
                    string theValue = node.InnerText;
                    // Double quotes, apostrophes and spaces are stripped from the two ends only,
                    // so a path typed with surrounding quotes and a trailing space, such as
                    // "C:\Proj A" followed by a blank, is stored as C:\Proj A, keeping the inner
                    // space of the folder name.
                    char[] del = { '"', ' ', '\'' };
                    theValue = theValue.Trim(del);
                    theParam.ProjectPath = theValue;
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_MULTI_PROJ_ROOT_PATH);
                if (node != null)
                {
                    string theValue = node.InnerText;
                    char[] del = { '"', ' ', '\'' };
                    theValue = theValue.Trim(del);
                    theParam.MultipleProjectRootPath = theValue;
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_MULTI_PROJ_MAX_DEPTH);
                if (node != null)
                {
                    // Numeric elements go through Convert.ToInt32; empty text or a value such as
                    // 12.5 throws FormatException, which stops the read at this element and leaves
                    // every later setting unread.
                    theParam.MultipleProjectMaxDepth = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_PROJECT_TYPE);
                if (node != null)
                {
                    theParam.ProjectType = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_TARGET_TYPE);
                if (node != null)
                {
                    theParam.TargetType = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_DOWNLOAD_NETWORK);
                if (node != null)
                {
                    // DownloadNetwork is taken exactly as written, without the quote and space
                    // trimming applied to the two paths.
                    theParam.DownloadNetwork = node.InnerText;
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_TARGET_PORT_NUMBER);
                if (node != null)
                {
                    // A port written with spaces around the digits still parses, but one with a
                    // unit or other letters throws and ends the read here.
                    theParam.TargetTcpPort = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_IXL_TIMEOUT_MULTI_FACTOR);
                if (node != null)
                {
                    theParam.IxlTimeoutMultiFactor = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_CONNECT_RETRY_TIME_INTERVAL);
                if (node != null)
                {
                    theParam.ConnectRetryTimeInterval = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_CONNECT_NO_RESPONSE_TIMEOUT);
                if (node != null)
                {
                    theParam.ConnectNoResponseTimeOut = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_RESOURCE_STARTDIALOG_DELAY);
                if (node != null)
                {
                    theParam.ResourceStartDialogDelay = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_IP_ADDRESS_MAX_COUNT);
                if (node != null)
                {
                    theParam.IpAddressesMaxCount = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_IP_CULTURE_CODE);
                if (node != null)
                {
                    // CultureCode is parsed as an integer code, so a culture name such as en-US in
                    // this element throws FormatException.
                    theParam.CultureCode = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_MULTIPLE_PROJECT);
                if (node != null)
                {
                    // Convert.ToBoolean accepts True or False in any letter case; a digit such as
                    // 1 or 0 throws FormatException and ends the read at this element.
                    theParam.MultipleProject = Convert.ToBoolean(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_HIDE_MESSAGE_BOX);
                if (node != null)
                {
                    theParam.HideMessageBox = Convert.ToBoolean(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_MANAGEMENT_VARIABLE);
                if (node != null)
                {
                    theParam.ManagementVariable = Convert.ToBoolean(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_LOCKING_SINGLE_MEMBER);
                if (node != null)
                {
                    theParam.LockingSingleMember = Convert.ToBoolean(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_AUTO_RESTACCESS_GETONALLBUTWRITE);
                if (node != null)
                {
                    theParam.AutoRestAccessGetOnAllButWrite = Convert.ToBoolean(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_AUTO_RESTACCESS_GETONWRITE);
                if (node != null)
                {
                    theParam.AutoRestAccessGetOnWrite = Convert.ToBoolean(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_DOWNLOADPROGRESS_BY_FILE);
                if (node != null)
                {
                    theParam.DownloadProgressByFile = Convert.ToBoolean(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_DOWNLOADPROGRESS_DISP_THRES);
                if (node != null)
                {
                    // The threshold is parsed as Int32, so a value above 2147483647 throws
                    // OverflowException and ends the read.
                    theParam.DownloadProgressDisplayThreshold = Convert.ToInt32(node.InnerText);
                }
                node = doc.DocumentElement.SelectSingleNode(DXML_TAG_LOADING_MODE);
                if (node != null)
                {
                    theParam.LoadingMode = Convert.ToInt32(node.InnerText);
                }
            }
            catch (Exception er)
            {
                // Values assigned before the failing element stay in theParam, so after an
                // exception the container holds a mix of file values and its earlier values; this
                // message is the only sign of where the read stopped.
                returnList.Add("Exception : " + er.Message);
                return returnList;
            }
            return returnList;
        }

        // Get a list of parameters' values read from the configuration file.
        /// <summary>
        /// Get a list of parameters' values read from the configuration file.
        /// </summary>
        /// <param name="theParam">Parameters container structure passed as reference.</param>
        /// <returns>List of parameters' values as strings user {last read} value.</returns>
        public List<string> GetParamValueList(ParamContainer theParam)
        {
            // Returns one line per setting, 22 in all, in the same order as the setting elements
            // CreateOPCConfigurationFile writes; the file version is not listed.
            List<string> paramList = new List<string>();
            try
            {
                // Labels use the XML element names, not the property names, so each line can be
                // matched to its file entry; a port of 5, for instance, gives "User Parameter :
                // TargetPortNumber = 5", and booleans appear as True or False.
                string txt = "User Parameter : ";
                txt += DXML_TAG_PROJECT_PATH; txt += " = ";
                txt += theParam.ProjectPath;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_MULTI_PROJ_ROOT_PATH; txt += " = ";
                txt += theParam.MultipleProjectRootPath;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_MULTI_PROJ_MAX_DEPTH; txt += " = ";
                txt += theParam.MultipleProjectMaxDepth;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_PROJECT_TYPE; txt += " = ";
                txt += theParam.ProjectType;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_TARGET_TYPE; txt += " = ";
                txt += theParam.TargetType;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_DOWNLOAD_NETWORK; txt += " = ";
                txt += theParam.DownloadNetwork;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_TARGET_PORT_NUMBER; txt += " = ";
                txt += theParam.TargetTcpPort;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_IXL_TIMEOUT_MULTI_FACTOR; txt += " = ";
                txt += theParam.IxlTimeoutMultiFactor;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_CONNECT_RETRY_TIME_INTERVAL; txt += " = ";
                txt += theParam.ConnectRetryTimeInterval;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_CONNECT_NO_RESPONSE_TIMEOUT; txt += " = ";
                txt += theParam.ConnectNoResponseTimeOut;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_RESOURCE_STARTDIALOG_DELAY; txt += " = ";
                txt += theParam.ResourceStartDialogDelay;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_IP_ADDRESS_MAX_COUNT; txt += " = ";
                txt += theParam.IpAddressesMaxCount;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_IP_CULTURE_CODE; txt += " = ";
                txt += theParam.CultureCode;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_MULTIPLE_PROJECT; txt += " = ";
                txt += theParam.MultipleProject;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_HIDE_MESSAGE_BOX; txt += " = ";
                txt += theParam.HideMessageBox;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_MANAGEMENT_VARIABLE; txt += " = ";
                txt += theParam.ManagementVariable;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_LOCKING_SINGLE_MEMBER; txt += " = ";
                txt += theParam.LockingSingleMember;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_AUTO_RESTACCESS_GETONALLBUTWRITE; txt += " = ";
                txt += theParam.AutoRestAccessGetOnAllButWrite;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_AUTO_RESTACCESS_GETONWRITE; txt += " = ";
                txt += theParam.AutoRestAccessGetOnWrite;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_DOWNLOADPROGRESS_BY_FILE; txt += " = ";
                txt += theParam.DownloadProgressByFile;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_DOWNLOADPROGRESS_DISP_THRES; txt += " = ";
                txt += theParam.DownloadProgressDisplayThreshold;
                paramList.Add(txt);
                txt = "User Parameter : ";
                txt += DXML_TAG_LOADING_MODE; txt += " = ";
                txt += theParam.LoadingMode;
                paramList.Add(txt);
            }
            catch (Exception er)
            {
                // Reached by a failure reading theParam, such as a null container; lines already
                // added are kept and this message follows them.
                paramList.Add("Exception : " + er.Message);
                return paramList;
            }
            return paramList;
        }

        // Call this to update an existing file
        /// <summary>
        /// Write a configuration XML file with given parameters values.
        /// The configuration file must exist or this function will fail.
        /// </summary>
        /// <param name="theParam">The configuration parameters values.</param>
        /// <returns>Error messages if any.</returns>
        public ArrayList WriteOPCConfigurationFile(ParamContainer theParam)
        {
            // Patches values into an existing file and never adds elements: a setting with no
            // element in the file is not written, and the version elements keep whatever they
            // held.
            ArrayList returnList = new ArrayList();
            try {
                // A missing file yields a message and nothing is created; building a new file is
                // done by CreateOPCConfigurationFile.
                if (File.Exists(myXmlFilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(myXmlFilePath);

                    // The leading slash makes this an absolute path, so it matches only when the
                    // document's root element itself is named Config; any other root name returns
                    // the message below without saving.
                    XmlNodeList nodeList = doc.DocumentElement.SelectNodes("/Config");
                    if (nodeList.Count == 0)
                    {
                        returnList.Add("XML file contains no root node named Config");
                        return returnList;
                    }

                    // Only direct children of Config are visited. Comment nodes, such as those
                    // CreateOPCConfigurationFile writes above each element, are named #comment, so
                    // they match no tag and stay as they are.
                    XmlNodeList nodeList2 = nodeList[0].ChildNodes;
                    foreach (XmlNode node in nodeList2)
                    {
                        // Names are compared exactly and case-sensitively; if a name appears
                        // twice, every copy gets the same value, unlike reading, where only the
                        // first occurrence counts.
                        if (node.Name == DXML_TAG_PROJECT_PATH)
                        {
                            // Text values go through InnerText, which escapes characters such as &
                            // and < so a path containing them still saves as well-formed XML.
                            node.InnerText = theParam.ProjectPath;
                        }
                        else if (node.Name == DXML_TAG_MULTI_PROJ_ROOT_PATH)
                        {
                            node.InnerText = theParam.MultipleProjectRootPath;
                        }
                        else if (node.Name == DXML_TAG_MULTI_PROJ_MAX_DEPTH)
                        {
                            // Numbers and booleans go through InnerXml, which parses the text as
                            // markup; the converted digits, True and False hold no markup
                            // characters, so the element ends up with that text alone.
                            node.InnerXml = Convert.ToString(theParam.MultipleProjectMaxDepth);
                        }
                        else if (node.Name == DXML_TAG_PROJECT_TYPE)
                        {
                            node.InnerXml = Convert.ToString(theParam.ProjectType);
                        }
                        else if (node.Name == DXML_TAG_TARGET_TYPE)
                        {
                            node.InnerXml = Convert.ToString(theParam.TargetType);
                        }
                        else if (node.Name == DXML_TAG_DOWNLOAD_NETWORK)
                        {
                            // DownloadNetwork is free text, so it is escaped through InnerText
                            // like the two paths.
                            node.InnerText = theParam.DownloadNetwork;
                        }
                        else if (node.Name == DXML_TAG_TARGET_PORT_NUMBER)
                        {
                            node.InnerXml = Convert.ToString(theParam.TargetTcpPort);
                        }
                        else if (node.Name == DXML_TAG_IXL_TIMEOUT_MULTI_FACTOR)
                        {
                            node.InnerXml = Convert.ToString(theParam.IxlTimeoutMultiFactor);
                        }
                        else if (node.Name == DXML_TAG_CONNECT_RETRY_TIME_INTERVAL)
                        {
                            node.InnerXml = Convert.ToString(theParam.ConnectRetryTimeInterval);
                        }
                        else if (node.Name == DXML_TAG_CONNECT_NO_RESPONSE_TIMEOUT)
                        {
                            node.InnerXml = Convert.ToString(theParam.ConnectNoResponseTimeOut);
                        }
                        else if (node.Name == DXML_TAG_RESOURCE_STARTDIALOG_DELAY)
                        {
                            node.InnerXml = Convert.ToString(theParam.ResourceStartDialogDelay);
                        }
                        else if (node.Name == DXML_TAG_IP_ADDRESS_MAX_COUNT)
                        {
                            node.InnerXml = Convert.ToString(theParam.IpAddressesMaxCount);
                        }
                        else if (node.Name == DXML_TAG_IP_CULTURE_CODE)
                        {
                            node.InnerXml = Convert.ToString(theParam.CultureCode);
                        }
                        else if (node.Name == DXML_TAG_MULTIPLE_PROJECT)
                        {
                            // Booleans are written as True or False, the form Convert.ToBoolean
                            // reads back in ReadOPCConfigurationFile.
                            node.InnerXml = Convert.ToString(theParam.MultipleProject);
                        }
                        else if (node.Name == DXML_TAG_HIDE_MESSAGE_BOX)
                        {
                            node.InnerXml = Convert.ToString(theParam.HideMessageBox);
                        }
                        else if (node.Name == DXML_TAG_MANAGEMENT_VARIABLE)
                        {
                            node.InnerXml = Convert.ToString(theParam.ManagementVariable);
                        }
                        else if (node.Name == DXML_TAG_LOCKING_SINGLE_MEMBER)
                        {
                            node.InnerXml = Convert.ToString(theParam.LockingSingleMember);
                        }
                        else if (node.Name == DXML_TAG_AUTO_RESTACCESS_GETONALLBUTWRITE)
                        {
                            node.InnerXml = Convert.ToString(theParam.AutoRestAccessGetOnAllButWrite);
                        }
                        else if (node.Name == DXML_TAG_AUTO_RESTACCESS_GETONWRITE)
                        {
                            node.InnerXml = Convert.ToString(theParam.AutoRestAccessGetOnWrite);
                        }
                        else if (node.Name == DXML_TAG_DOWNLOADPROGRESS_BY_FILE)
                        {
                            node.InnerXml = Convert.ToString(theParam.DownloadProgressByFile);
                        }
                        else if (node.Name == DXML_TAG_DOWNLOADPROGRESS_DISP_THRES)
                        {
                            node.InnerXml = Convert.ToString(theParam.DownloadProgressDisplayThreshold);
                        }
                        else if (node.Name == DXML_TAG_LOADING_MODE)
                        {
                            node.InnerXml = Convert.ToString(theParam.LoadingMode);
                        }
                    }
                    // The whole document is written back over the same path; comments, element
                    // order and the version elements are kept because only the contents of
                    // matching elements changed.
                    doc.Save(myXmlFilePath);
                }
                else
                {
                    // Nothing is written when the file is missing, and the list holds just this
                    // message.
                    returnList.Add("XML file not found");
                }
            }
            catch (Exception er)
            {
                // A load, XPath or save failure lands here; because saving is the last step, an
                // exception before it leaves the file on disk unchanged.
                returnList.Add("Exception : " + er.Message);
                return returnList;
            }
            return returnList;
        }

        /// <summary>
        /// Create a full configuration XML file with given parameters values.
        /// </summary>
        /// <param name="theParam">The configuration parameters values.</param>
        /// <returns>Error messages if any.</returns>
        public ArrayList CreateOPCConfigurationFile(ParamContainer theParam)
        {
            // Builds a file only when loading reports it missing; an existing readable file is
            // left alone and an empty list is returned, which is why both update methods delete
            // the file before calling this.
            ArrayList returnList = new ArrayList();
            try {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    // A successful load means a usable file already exists, so nothing is
                    // appended. An existing but malformed file throws XmlException, and a missing
                    // folder throws DirectoryNotFoundException; neither enters the creation
                    // branch, and both are reported by the outer catch.
                    doc.Load(myXmlFilePath);
                    return returnList;
                }
                catch (FileNotFoundException)
                {
                    // The local users who run the server and its configuration read, save, delete and
                    // recreate the file; they may not change its permissions or take its ownership.
                    FileSecurity fileSecurity = new FileSecurity();
                    // The well-known SID identifies the local Users group independently of its
                    // localized display name.
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                    fileSecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Modify, AccessControlType.Allow));
                    // FileMode.Create makes an empty file that carries the access rule before any
                    // content exists; the stream is closed at once so the writer below can open
                    // the same path.
                    FileStream fs1 = new FileStream(myXmlFilePath, FileMode.Create, FileSystemRights.Modify, FileShare.None, 8, FileOptions.None, fileSecurity);
                    fs1.Close();
                    // The writer replaces the empty content with an XML declaration and an opened
                    // Config element; closing it ends the open element, leaving a document whose
                    // root is an empty Config.
                    XmlTextWriter textWriter = new XmlTextWriter(myXmlFilePath, Encoding.UTF8);
                    textWriter.Formatting = Formatting.Indented;
                    textWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    textWriter.WriteStartElement("Config");
                    textWriter.Close();
                    // Reloading from disk gives doc that Config element as its DocumentElement,
                    // which every append below relies on.
                    doc.Load(myXmlFilePath);
                }

                // In this part root is always the freshly written empty Config, so the elements
                // appear in exactly the order appended, each preceded by an XML comment, with the
                // two version elements first.
                XmlNode root = doc.DocumentElement;
                XmlComment comment;
                XmlElement elem;
                XmlText txt;

                // The version elements are written from theParam's own version fields, so the
                // stamp comes from the container; ReadOPCConfigurationFileVersion reads these two
                // back and decides whether the file is current.
                comment = doc.CreateComment("Parameter Major Version");
                elem = doc.CreateElement(DXML_TAG_PARAM_MAJOR_VERSION);
                txt = doc.CreateTextNode(Convert.ToString(theParam.ParamMajorVersion));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Parameter Minor Version");
                elem = doc.CreateElement(DXML_TAG_PARAM_MINOR_VERSION);
                txt = doc.CreateTextNode(Convert.ToString(theParam.ParamMinorVersion));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);

                comment = doc.CreateComment("ZalveLia Project Path to open");
                elem = doc.CreateElement(DXML_TAG_PROJECT_PATH);
                // The text node is escaped on save, so paths are stored verbatim; no quotes are
                // added, and none need trimming when the file is read back.
                txt = doc.CreateTextNode(theParam.ProjectPath);
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Multiple ZalveLia Projects Root Path to begin search");
                elem = doc.CreateElement(DXML_TAG_MULTI_PROJ_ROOT_PATH);
                txt = doc.CreateTextNode(theParam.MultipleProjectRootPath);
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Multiple ZalveLia Projects max nested sub-folders search");
                elem = doc.CreateElement(DXML_TAG_MULTI_PROJ_MAX_DEPTH);
                txt = doc.CreateTextNode(Convert.ToString(theParam.MultipleProjectMaxDepth));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("ZalveLia Project Type: 0=ZalveLia 3, 1=ZalveLia 5");
                elem = doc.CreateElement(DXML_TAG_PROJECT_TYPE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.ProjectType));
                elem.AppendChild(txt);
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("ZalveLia Target Type: 0=Simulator, 1=VM TIC, 2=C code");
                elem = doc.CreateElement(DXML_TAG_TARGET_TYPE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.TargetType));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Download Network when multiple network on a resource : ETCP, ISARSI, yours");
                elem = doc.CreateElement(DXML_TAG_DOWNLOAD_NETWORK);
                txt = doc.CreateTextNode(Convert.ToString(theParam.DownloadNetwork));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("ZalveLia Target TCP Port number");
                elem = doc.CreateElement(DXML_TAG_TARGET_PORT_NUMBER);
                txt = doc.CreateTextNode(Convert.ToString(theParam.TargetTcpPort));
                elem.AppendChild(txt);
                root.AppendChild(comment); 
                root.AppendChild(elem);
                comment = doc.CreateComment("IXL Tx (10 sec.), Rx (4 sec.) time-out multiplication factor");
                elem = doc.CreateElement(DXML_TAG_IXL_TIMEOUT_MULTI_FACTOR);
                txt = doc.CreateTextNode(Convert.ToString(theParam.IxlTimeoutMultiFactor));
                elem.AppendChild(txt);
                root.AppendChild(comment); 
                root.AppendChild(elem);
                comment = doc.CreateComment("Interval in milliseconds between connection retries");
                elem = doc.CreateElement(DXML_TAG_CONNECT_RETRY_TIME_INTERVAL);
                txt = doc.CreateTextNode(Convert.ToString(theParam.ConnectRetryTimeInterval));
                elem.AppendChild(txt);
                root.AppendChild(comment); 
                root.AppendChild(elem);
                comment = doc.CreateComment("Time-out in milliseconds to declare connection failure");
                elem = doc.CreateElement(DXML_TAG_CONNECT_NO_RESPONSE_TIMEOUT);
                txt = doc.CreateTextNode(Convert.ToString(theParam.ConnectNoResponseTimeOut));
                elem.AppendChild(txt);
                root.AppendChild(comment); 
                root.AppendChild(elem);
                comment = doc.CreateComment("Delay in milliseconds before and after a target V4 resource start dialog");
                elem = doc.CreateElement(DXML_TAG_RESOURCE_STARTDIALOG_DELAY);
                txt = doc.CreateTextNode(Convert.ToString(theParam.ResourceStartDialogDelay));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("IP address maximum value to try on local PC's network");
                elem = doc.CreateElement(DXML_TAG_IP_ADDRESS_MAX_COUNT);
                txt = doc.CreateTextNode(Convert.ToString(theParam.IpAddressesMaxCount));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Country-Language code to use for events strings");
                elem = doc.CreateElement(DXML_TAG_IP_CULTURE_CODE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.CultureCode));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Multiple Projects Flag: 0=Single Project, 1=Multiple Project");
                elem = doc.CreateElement(DXML_TAG_MULTIPLE_PROJECT);
                // Convert.ToString on a bool gives True or False, the text Convert.ToBoolean
                // expects when ReadOPCConfigurationFile reads the file back.
                txt = doc.CreateTextNode(Convert.ToString(theParam.MultipleProject));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Windows Message Box Display Flag: False=Do not display, True=Display");
                elem = doc.CreateElement(DXML_TAG_HIDE_MESSAGE_BOX);
                txt = doc.CreateTextNode(Convert.ToString(theParam.HideMessageBox));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Management variable in OPC tree Flag: False=No, True=Yes");
                elem = doc.CreateElement(DXML_TAG_MANAGEMENT_VARIABLE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.ManagementVariable));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Structure/Array block locking Flag: False=Lock all elements, True=Lock by element, does not apply to I/O");
                elem = doc.CreateElement(DXML_TAG_LOCKING_SINGLE_MEMBER);
                txt = doc.CreateTextNode(Convert.ToString(theParam.LockingSingleMember));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Restricted access lock is automatically get from target before all messages (except write) requiring it");
                elem = doc.CreateElement(DXML_TAG_AUTO_RESTACCESS_GETONALLBUTWRITE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.AutoRestAccessGetOnAllButWrite));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Restricted access lock is automatically get from target before a write message");
                elem = doc.CreateElement(DXML_TAG_AUTO_RESTACCESS_GETONWRITE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.AutoRestAccessGetOnWrite));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Report download progress for individual files if TRUE, if FALSE progress is on entire download size");
                elem = doc.CreateElement(DXML_TAG_DOWNLOADPROGRESS_BY_FILE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.DownloadProgressByFile));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Report download progress if total size is above this threshold size (in bytes)");
                elem = doc.CreateElement(DXML_TAG_DOWNLOADPROGRESS_DISP_THRES);
                txt = doc.CreateTextNode(Convert.ToString(theParam.DownloadProgressDisplayThreshold));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);
                comment = doc.CreateComment("Variables Loading Mode: 0=Full, 1=NoVar, 2=SysVar, 3=Sys_IOnamedVar");
                elem = doc.CreateElement(DXML_TAG_LOADING_MODE);
                txt = doc.CreateTextNode(Convert.ToString(theParam.LoadingMode));
                elem.AppendChild(txt);
                root.AppendChild(comment);
                root.AppendChild(elem);

                // Saves the declaration, comments and all elements to the path, replacing the
                // skeleton written earlier.
                doc.Save(myXmlFilePath);
            }
            catch (FileLoadException er)
            {
                // Caught before the general handler because it is the more specific type. If a
                // failure happens after the skeleton was written, that skeleton or an empty file
                // stays on disk.
                returnList.Add("FileLoadException : " + er.Message);
                return returnList;
            }
            catch (Exception er)
            {
                returnList.Add("Exception : " + er.Message);
                return returnList;
            }
            return returnList;
        }

        /// <summary>
        /// Update the XML file with given parameters
        /// when the configuration file was not V1.5 version at OPC start.
        /// </summary>
        /// <param name="myParam">Parameters container structure passed as reference.</param>
        /// <returns>List of actions performed and error messages if any.</returns>
        public ArrayList UpdateOPCConfigurationFile(ParamContainer myParam)
        {
            // retList gathers the messages from reading, retList2 those from recreation plus the
            // final note; the reading messages come first in the result.
            ArrayList retList = new ArrayList();
            ArrayList retList2 = new ArrayList();
            ParamContainer.ParamVersion confVer;
            // The version is read before the values; both calls load the file on their own, and
            // reading the values also copies every found setting into myParam, so the rebuilt file
            // keeps them.
            confVer = ReadOPCConfigurationFileVersion();
            retList = ReadOPCConfigurationFile(myParam);
            // File written version does not match current or read error ?
            if ((confVer != ParamContainer.ParamVersion.V15) || (retList.Count != 0))
            {
                try
                {
                    // File.Delete does not throw for a missing file, so a first run goes straight
                    // to creation. Because CreateOPCConfigurationFile builds only when loading
                    // reports the file missing, this delete is what makes it rewrite the file. For
                    // example, a file stamped 1.3 with a valid TargetPortNumber is rebuilt with
                    // that port, with settings it lacked filled from myParam's existing values.
                    File.Delete(myXmlFilePath);
                    retList2 = CreateOPCConfigurationFile(myParam);
                }
                catch (UnauthorizedAccessException er)
                {
                    // A delete blocked by permissions lands here and the old file stays as it was;
                    // the version note below is still added.
                    retList.Add("UpdateOPCConfigurationFile : UnauthorizedAccessException : " + er.Message);
                }
                catch (Exception er)
                {
                    retList.Add("UpdateOPCConfigurationFile : Exception : " + er.Message);
                }
                // Added whenever this branch runs, whether or not the rebuild succeeded; the enum
                // value formats as its name, so the note ends in V15.
                retList2.Add("Updated XML configuration file to version " + ParamContainer.ParamVersion.V15);
            }
            // Nothing is written when the version is V15 and reading reported no problem; the
            // result is then the empty read list.
            retList.AddRange(retList2);
            return retList;
        }

        /// <summary>
        /// Update the OPC configuration XML file to new default value,
        /// if the actual parameter value is still on previous default.
        /// </summary>
        /// <param name="theParam">Parameters container structure passed as reference.</param>
        /// <returns>List of actions performed and error messages if any.</returns>
        public ArrayList UpdateDefaultValues(ParamContainer theParam)
        {
            // Compares each setting against two defaults: the one carried by its descriptor in
            // theParam.ParamList and the matching DEFAULT_ constant on ParamContainer.
            ArrayList retList = new ArrayList();
            // Collect all parameters and check for change of default value.
            try 
            {
                // Each descriptor is dispatched by its ParamName; names matching no tag, including
                // the two version tags, are skipped, and a setting is checked once for every
                // descriptor bearing its name.
                ParamContainer.ParamDescriptor[] param_all = theParam.ParamList;
                bool updateXml = false;
                foreach (ParamContainer.ParamDescriptor param_ in param_all)
                {
                    if (param_.ParamName == DXML_TAG_PROJECT_PATH)
                    {
                        // A value is replaced only when it still equals the descriptor's
                        // DefaultValue and that value differs from the DEFAULT_ constant. With a
                        // descriptor default of 5 and a constant of 10, a stored 5 becomes 10, a
                        // stored 7 is left alone, and a descriptor default already equal to 10
                        // changes nothing. Strings compare by content.
                        if ((theParam.ProjectPath == (string) param_.DefaultValue) &&
                            (theParam.ProjectPath != ParamContainer.DEFAULT_ProjectPath))
                        {
                            theParam.ProjectPath = ParamContainer.DEFAULT_ProjectPath;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_MULTI_PROJ_ROOT_PATH)
                    {
                        if ((theParam.MultipleProjectRootPath == (string) param_.DefaultValue) &&
                            (theParam.MultipleProjectRootPath != ParamContainer.DEFAULT_MultipleProjectRootPath))
                        {
                            theParam.MultipleProjectRootPath = ParamContainer.DEFAULT_MultipleProjectRootPath;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_MULTI_PROJ_MAX_DEPTH)
                    {
                        // The cast unboxes DefaultValue and throws InvalidCastException if the
                        // descriptor holds another type, such as a long or a string, for this int
                        // setting; the outer catch then reports it and the file is not rebuilt,
                        // even for settings already changed in theParam.
                        if ((theParam.MultipleProjectMaxDepth == (int) param_.DefaultValue) &&
                            (theParam.MultipleProjectMaxDepth != ParamContainer.DEFAULT_multipleProjectMaxDepth))
                        {
                            theParam.MultipleProjectMaxDepth = ParamContainer.DEFAULT_multipleProjectMaxDepth;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_PROJECT_TYPE)
                    {
                        if ((theParam.ProjectType == (int) param_.DefaultValue) &&
                            (theParam.ProjectType != ParamContainer.DEFAULT_projectType))
                        {
                            theParam.ProjectType = ParamContainer.DEFAULT_projectType;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_TARGET_TYPE)
                    {
                        if ((theParam.TargetType == (int) param_.DefaultValue) &&
                            (theParam.TargetType != ParamContainer.DEFAULT_targetType))
                        {
                            theParam.TargetType = ParamContainer.DEFAULT_targetType;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_DOWNLOAD_NETWORK)
                    {
                        if ((theParam.DownloadNetwork == (string) param_.DefaultValue) &&
                            (theParam.DownloadNetwork != ParamContainer.DEFAULT_downloadNetwork))
                        {
                            theParam.DownloadNetwork = ParamContainer.DEFAULT_downloadNetwork;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_TARGET_PORT_NUMBER)
                    {
                        if ((theParam.TargetTcpPort == (int) param_.DefaultValue) &&
                            (theParam.TargetTcpPort != ParamContainer.DEFAULT_targetTcpPort))
                        {
                            theParam.TargetTcpPort = ParamContainer.DEFAULT_targetTcpPort;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_IXL_TIMEOUT_MULTI_FACTOR)
                    {
                        if ((theParam.IxlTimeoutMultiFactor == (int) param_.DefaultValue) &&
                            (theParam.IxlTimeoutMultiFactor != ParamContainer.DEFAULT_ixlTimeoutMultiFactor))
                        {
                            theParam.IxlTimeoutMultiFactor = ParamContainer.DEFAULT_ixlTimeoutMultiFactor;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_CONNECT_RETRY_TIME_INTERVAL)
                    {
                        if ((theParam.ConnectRetryTimeInterval == (int) param_.DefaultValue) &&
                            (theParam.ConnectRetryTimeInterval != ParamContainer.DEFAULT_connectRetryTimeInterval))
                        {
                            theParam.ConnectRetryTimeInterval = ParamContainer.DEFAULT_connectRetryTimeInterval;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_CONNECT_NO_RESPONSE_TIMEOUT)
                    {
                        if ((theParam.ConnectNoResponseTimeOut == (int) param_.DefaultValue) &&
                            (theParam.ConnectNoResponseTimeOut != ParamContainer.DEFAULT_connectNoResponseTimeOut))
                        {
                            theParam.ConnectNoResponseTimeOut = ParamContainer.DEFAULT_connectNoResponseTimeOut;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_RESOURCE_STARTDIALOG_DELAY)
                    {
                        if ((theParam.ResourceStartDialogDelay == (int) param_.DefaultValue) &&
                            (theParam.ResourceStartDialogDelay != ParamContainer.DEFAULT_resourceStartDialogDelay))
                        {
                            theParam.ResourceStartDialogDelay = ParamContainer.DEFAULT_resourceStartDialogDelay;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_IP_ADDRESS_MAX_COUNT)
                    {
                        if ((theParam.IpAddressesMaxCount == (int) param_.DefaultValue) &&
                            (theParam.IpAddressesMaxCount != ParamContainer.DEFAULT_IpAddressesMaxCount))
                        {
                            theParam.IpAddressesMaxCount = ParamContainer.DEFAULT_IpAddressesMaxCount;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_IP_CULTURE_CODE)
                    {
                        if ((theParam.CultureCode == (int) param_.DefaultValue) &&
                            (theParam.CultureCode != ParamContainer.DEFAULT_cultureCode))
                        {
                            theParam.CultureCode = ParamContainer.DEFAULT_cultureCode;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_MULTIPLE_PROJECT)
                    {
                        // Bool settings follow the same rule; a bool has only two values, so one
                        // changes only when the descriptor default and the constant disagree and
                        // the current value matches the descriptor's.
                        if ((theParam.MultipleProject == (bool) param_.DefaultValue) &&
                            (theParam.MultipleProject != ParamContainer.DEFAULT_multipleProject))
                        {
                            theParam.MultipleProject = ParamContainer.DEFAULT_multipleProject;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_HIDE_MESSAGE_BOX)
                    {
                        if ((theParam.HideMessageBox == (bool) param_.DefaultValue) &&
                            (theParam.HideMessageBox != ParamContainer.DEFAULT_HideMessageBox))
                        {
                            theParam.HideMessageBox = ParamContainer.DEFAULT_HideMessageBox;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_MANAGEMENT_VARIABLE)
                    {
                        if ((theParam.ManagementVariable == (bool) param_.DefaultValue) &&
                            (theParam.ManagementVariable != ParamContainer.DEFAULT_ManagementVariable))
                        {
                            theParam.ManagementVariable = ParamContainer.DEFAULT_ManagementVariable;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_LOCKING_SINGLE_MEMBER)
                    {
                        if ((theParam.LockingSingleMember == (bool) param_.DefaultValue) &&
                            (theParam.LockingSingleMember != ParamContainer.DEFAULT_LockingSingleMember))
                        {
                            theParam.LockingSingleMember = ParamContainer.DEFAULT_LockingSingleMember;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_AUTO_RESTACCESS_GETONALLBUTWRITE)
                    {
                        if ((theParam.AutoRestAccessGetOnAllButWrite == (bool) param_.DefaultValue) &&
                            (theParam.AutoRestAccessGetOnAllButWrite != ParamContainer.DEFAULT_autoRestAccessGetOnAllButWrite))
                        {
                            theParam.AutoRestAccessGetOnAllButWrite = ParamContainer.DEFAULT_autoRestAccessGetOnAllButWrite;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_AUTO_RESTACCESS_GETONWRITE)
                    {
                        if ((theParam.AutoRestAccessGetOnWrite == (bool) param_.DefaultValue) &&
                            (theParam.AutoRestAccessGetOnWrite != ParamContainer.DEFAULT_autoRestAccessGetOnWrite))
                        {
                            theParam.AutoRestAccessGetOnWrite = ParamContainer.DEFAULT_autoRestAccessGetOnWrite;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_DOWNLOADPROGRESS_BY_FILE)
                    {
                        if ((theParam.DownloadProgressByFile == (bool) param_.DefaultValue) &&
                            (theParam.DownloadProgressByFile != ParamContainer.DEFAULT_downloadProgressByFile))
                        {
                            theParam.DownloadProgressByFile = ParamContainer.DEFAULT_downloadProgressByFile;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_DOWNLOADPROGRESS_DISP_THRES)
                    {
                        if ((theParam.DownloadProgressDisplayThreshold == (int) param_.DefaultValue) &&
                            (theParam.DownloadProgressDisplayThreshold != ParamContainer.DEFAULT_downloadProgressDisplayThreshold))
                        {
                            theParam.DownloadProgressDisplayThreshold = ParamContainer.DEFAULT_downloadProgressDisplayThreshold;
                            updateXml = true;
                        }
                    }
                    else if (param_.ParamName == DXML_TAG_LOADING_MODE)
                    {
                        if ((theParam.LoadingMode == (int) param_.DefaultValue) &&
                            (theParam.LoadingMode != ParamContainer.DEFAULT_loadingMode))
                        {
                            theParam.LoadingMode = ParamContainer.DEFAULT_loadingMode;
                            updateXml = true;
                        }
                    }
                }
                // Recreate the file if a default changed.
                if (updateXml)
                {
                    // Any single changed default rewrites the whole file from theParam, so every
                    // setting, changed or not, is written from the container. As in
                    // UpdateOPCConfigurationFile, the delete is needed because
                    // CreateOPCConfigurationFile leaves an existing file alone.
                    try
                    {
                        ArrayList retList2 = new ArrayList();
                        File.Delete(myXmlFilePath);
                        retList2 = CreateOPCConfigurationFile(theParam);
                        retList.AddRange(retList2);
                    }
                    catch (UnauthorizedAccessException er)
                    {
                        // A failed delete leaves the old file in place while theParam keeps its
                        // new values, so the running settings and the file differ until a later
                        // rebuild succeeds.
                        retList.Add("UpdateDefaultValues : UnauthorizedAccessException : " + er.Message);
                    }
                    catch (Exception er)
                    {
                        retList.Add("UpdateDefaultValues : Exception : " + er.Message);
                    }
                    // Added whenever a change was found, even if the rebuild above reported an
                    // error.
                    retList.Add("Updated XML configuration file with new default values");
                }
            }
            catch (Exception er)
            {
                // Reached by a cast failure or a null ParamList during the scan; settings already
                // updated in theParam stay updated, and the file is not rebuilt.
                retList.Add("Exception : " + er.Message);
                return retList;
            }
            // An empty list means no setting was still on an old default and the file was not
            // touched.
            return retList;
        }
   }
}
