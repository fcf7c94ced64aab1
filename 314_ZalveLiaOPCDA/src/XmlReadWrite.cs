/*
 * Maps a ParamContainer to and from a flat XML settings file whose root element holds one child
 * element per parameter. Reads go through three typed helpers that fall back to ParamContainer
 * defaults when a tag is missing. Writes either rewrite the text of tags already in the file or
 * build the whole file from scratch, with an explanatory comment before each element.
 * UpdateOPCConfigurationFile ties these together: it reads the stored version and values into the
 * container first, then deletes and recreates the file from that container when the version is not
 * V110 or the read reported errors. Except for a null container given to the read, directly or
 * through the update, failures come back as message strings in the returned lists, or as the V10
 * fallback of the version read, not as exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Xml;

namespace ZalveLia.OPC.DA
{
  /// <summary>
  /// Holds only the file path; every method creates its own XmlDocument, parses and saves the file
  /// anew, so no XML state is kept between calls and each call sees what is on disk at that moment.
  /// </summary>
  public class XmlReadWrite
  {
    #region Public Constants

    /// <summary>
    /// The Xml File Tags
    /// </summary>
    public const string
      TagParameterMajorVersion = "ParamMajorVersion",
      TagParameterMinorVersion = "ParamMinorVersion",
      TagProjectPath = "ProjectPath",
      TagMultipleProjectRootPath = "MultipleProjectRootPath",
      TagMultipleProjectMaxDepth = "MultipleProjectMaxDepth",
      TagProjectType = "ProjectType",
      TagTargetType = "TargetType",
      TagDownloadNetwork = "DownloadNetwork",
      TagTargetPortNumber = "TargetPortNumber",
      TagTimeoutMultiplicationFactor = "IxlTimeoutMultiFactor",
      TagConnectRetryTimeInterval = "ConnectRetryTimeInterval",
      TagConnectNoResponseTimeout = "ConnectNoResponseTimeOut",
      TagResourceStartDialogDelay = "ResourceStartDialogDelay",
      TagIPAddressMaxCount = "IpAddressesMaxCount",
      TagCultureCode = "CultureCode",
      TagMultipleProject = "MultipleProject",
      TagHideMessageBox = "HideMessageBox",
      TagManagementVariable = "ManagementVariable",
      TagLockingSingleMember = "LockingSingleMember",
      TagAutoRestAccessGetOnAllButWrite = "AutoRestAccessGetOnAllButWrite",
      TagAutoRestAccessGetOnWrite = "AutoRestAccessGetOnWrite",
      TagDownloadProgressByFile = "DownloadProgressByFile",
      TagDownloadProgressDisplayThreshold = "DownloadProgressDisplayThreshHold",
      TagLogTheLoadedElements = "LogTheLoadedElements",
      TagIntervalForLoggingLoadedElements = "IntervalForLoggingLoadedElements",
      TagPingRetries = "PingRetries",
      TagConnectMaxRetries = "ConnectMaxRetries";

    #endregion //Public Constants

    private string myXmlFilePath = "NO_FILE";

    /// <summary>
    /// Only stores the path; nothing touches the file until a method is called, so a wrong path
    /// shows up later as a "not found" message or a caught exception.
    /// </summary>
    public XmlReadWrite(string theXmlFile)
    {
      this.myXmlFilePath = theXmlFile;
    }

    #region OPC Configuration File

    /// <summary>
    /// <para>This method is use to read the OPC configuration file.</para>
    /// </summary>
    /// <returns>OPC Configuration file version.</returns>
    public ParamVersion ReadOPCConfigurationFileVersion()
    {
      // Any failure, such as unparseable XML or a version text that is not a whole number from 0
      // to 255 (Convert.ToByte throws for it), ends in the catch and yields V10.
      try
      {
        if (File.Exists(this.myXmlFilePath))
        {
          //The returned Xml object
          XmlDocument
            myXmlDocument = new XmlDocument();
          // With no resolver, Load does not fetch external DTDs or entities that the file may
          // refer to.
          myXmlDocument.XmlResolver = null;
          //Get Xml Infomation
          myXmlDocument.Load(this.myXmlFilePath);

          // Defaults for absent tags: a file with no version elements at all reads as version 1.0,
          // which maps to V10.
          byte
            paramMajorVersion = 0x01,
            paramMinorVersion = 0x00;

          // SelectSingleNode with a bare name matches only direct children of the root element, so
          // a version tag nested deeper is not found.
          XmlNode paramMajorVersionNode = myXmlDocument.DocumentElement.SelectSingleNode(TagParameterMajorVersion);
          if (paramMajorVersionNode != null)
          {
            paramMajorVersion = Convert.ToByte(paramMajorVersionNode.InnerText);
          }

          // The same variable is reused to hold the minor-version node.
          paramMajorVersionNode = myXmlDocument.DocumentElement.SelectSingleNode(TagParameterMinorVersion);
          if (paramMajorVersionNode != null)
          {
            paramMinorVersion = Convert.ToByte(paramMajorVersionNode.InnerText);
          }

          ParamVersion
            paramVersion;

          // The enum name is built by plain concatenation: major 1 and minor 10 give "V110", major
          // 1 and minor 0 give "V10"; case is ignored, and text with no matching member falls back
          // to V10.
          if (!Enum.TryParse<ParamVersion>("V" + paramMajorVersion + paramMinorVersion, true, out paramVersion))
          {
            paramVersion = ParamVersion.V10;
          }
          return paramVersion;
        }
      }
      catch (Exception ex)
      {
        ex.GetHashCode();
        return ParamVersion.V10;
      }

      // Reached only when the file does not exist.
      return ParamVersion.V10;
    }

    /// <summary>
    /// <para>This method is used to read the ZalveLia project information file</para>
    /// <para>Examples:</para>
    /// <para>&lt;?xml version='1.0' encoding='UTF-8'?&gt;</para>
    /// <para>&lt;Config&gt;</para>
    /// <para>&lt;ProjectType&gt;1&lt;/ProjectType&gt;</para>
    /// <para>&lt;DownloadNetwork&gt;UDP&lt;/DownloadNetwork&gt;</para>
    /// <para>&lt;TargetPortNumber&gt;1131&lt;/TargetPortNumber&gt;</para>
    /// <para>&lt;IPAddress_1&gt;127.0.0.1&lt;/IPAddress_1&gt;</para>
    /// <para>&lt;/Config&gt;</para>
    /// </summary>
    /// <param name="theParam">the paramContainer to load with the XML file content</param>
    /// <returns>ArrayList empty if there is no error</returns>
    public ArrayList ReadOPCConfigurationFile(ParamContainer theParam)
    {
      // A null container is the one input that throws here instead of being reported in the
      // returned list.
      if (theParam == null)
      {
        throw new ArgumentNullException("theParam");
      }

      // Stays empty on success; a failure adds a single message string and ends the read.
      ArrayList resultArrayList = new ArrayList();

      try
      {
        // A missing file leaves the container untouched and reports one message, which
        // UpdateOPCConfigurationFile treats as a reason to recreate the file.
        if (!File.Exists(this.myXmlFilePath))
        {
          resultArrayList.Add("XML file not found");
          return resultArrayList;
        }

        //The returned Xml object
        XmlDocument
          myXmlDocument = new XmlDocument();
        myXmlDocument.XmlResolver = null;
        //Get Xml Infomation
        myXmlDocument.Load(this.myXmlFilePath);

        // Each value comes from a direct child of the root named by its tag, or the ParamContainer
        // default when that tag is absent; string values also lose surrounding quotes and spaces.
        theParam.ProjectPath = ReadXmlStringValue(myXmlDocument, XmlReadWrite.TagProjectPath, ParamContainer.DefaultProjectPath);
        theParam.MultipleProjectRootPath = ReadXmlStringValue(myXmlDocument, XmlReadWrite.TagMultipleProjectRootPath, ParamContainer.DefaultMultipleProjectRootPath);
        theParam.DownloadNetwork = ReadXmlStringValue(myXmlDocument, XmlReadWrite.TagDownloadNetwork, ParamContainer.DefaultDownloadNetwork);
        // Integer text goes through Convert.ToInt32, so empty or non-numeric text throws; the
        // catch then reports it and every assignment after that one is skipped, leaving those
        // fields with whatever the container held before.
        theParam.MultipleProjectMaxDepth = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagMultipleProjectMaxDepth, ParamContainer.DefaultMultipleProjectMaxDepth);
        theParam.ProjectType = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagProjectType, ParamContainer.DefaultProjectType);
        // TargetType, PingRetries and ConnectMaxRetries use the literal fallbacks 1, 2 and 0
        // instead of ParamContainer constants.
        theParam.TargetType = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagTargetType, 1);
        theParam.TargetTcpPort = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagTargetPortNumber, ParamContainer.DefaultTargetTcpPort);
        theParam.IxlTimeoutMultiFactor = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagTimeoutMultiplicationFactor, ParamContainer.DefaultTimeoutMultiFactor);
        theParam.ConnectRetryTimeInterval = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagConnectRetryTimeInterval, ParamContainer.DefaultConnectRetryTimeInterval);
        theParam.ConnectNoResponseTimeOut = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagConnectNoResponseTimeout, ParamContainer.DefaultConnectNoResponseTimeOut);
        theParam.ResourceStartDialogDelay = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagResourceStartDialogDelay, ParamContainer.DefaultResourceStartDialogDelay);
        theParam.IpAddressesMaxCount = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagIPAddressMaxCount, ParamContainer.DefaultIPAddressesMaxCount);
        theParam.CultureCode = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagCultureCode, ParamContainer.DefaultCultureCode);
        theParam.DownloadProgressDisplayThreshold = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagDownloadProgressDisplayThreshold, ParamContainer.DefaultDownloadProgressDisplayThreshold);
        theParam.IntervalForloggingTheLoadedElements = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagIntervalForLoggingLoadedElements, ParamContainer.DefaultIntervalForLoggingLoadedElements);
        theParam.PingRetries = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagPingRetries, 2);
        theParam.ConnectMaxRetries = ReadXmlIntValue(myXmlDocument, XmlReadWrite.TagConnectMaxRetries, 0);

        // Boolean text must be True or False in any letter case, as the writer methods produce;
        // anything else, such as 1, throws and ends the read at that tag.
        theParam.MultipleProject = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagMultipleProject, ParamContainer.DefaultMultipleProject);
        theParam.HideMessageBox = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagHideMessageBox, ParamContainer.DefaultHideMessageBox);
        theParam.ManagementVariable = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagManagementVariable, ParamContainer.DefaultManagementVariable);
        theParam.LockingSingleMember = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagLockingSingleMember, ParamContainer.DefaultLockingSingleMember);
        theParam.AutoRestAccessGetOnAllButWrite = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagAutoRestAccessGetOnAllButWrite, ParamContainer.DefaultAutoRestAccessGetOnAllButWrite);
        theParam.AutoRestAccessGetOnWrite = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagAutoRestAccessGetOnWrite, ParamContainer.DefaultAutoRestAccessGetOnWrite);
        theParam.DownloadProgressByFile = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagDownloadProgressByFile, ParamContainer.DefaultDownloadProgressByFile);
        theParam.LogTheLoadedElements = ReadXmlBoolValue(myXmlDocument, XmlReadWrite.TagLogTheLoadedElements, ParamContainer.DefaultLogTheLoadedElements);
      }
      catch (Exception ex)
      {
        // Only the first failure is reported, since the read stops there and the remaining fields
        // are not assigned.
        resultArrayList.Add("Exception : " + ex.Message);
        return resultArrayList;
      }

      return resultArrayList;
    }

    /// <summary>
    /// <para>This method is used to generate a list containing the values of the paramater of the OPC Server</para>
    /// </summary>
    /// <returns>List of strings containing the configured parameters.</returns>
    public List<string> GetParamValueList(ParamContainer theParam)
    {
      // Returns one line per parameter in a fixed order, for example "User Parameter :
      // TargetPortNumber = 1131"; booleans appear as True or False.
      List<string> result = new List<string>();

      try
      {
        // One buffer is reset to the prefix before each parameter, then the tag name, separator
        // and value are appended.
        string str = string.Empty;

        str = "User Parameter : ";
        str += TagProjectType;
        str += " = ";
        str += theParam.ProjectType;
        result.Add(str);

        str = "User Parameter : ";
        str += TagDownloadNetwork;
        str += " = ";
        str += theParam.DownloadNetwork;
        result.Add(str);

        str = "User Parameter : ";
        str += TagTargetPortNumber;
        str += " = ";
        str += theParam.TargetTcpPort;
        result.Add(str);

        str = "User Parameter : ";
        str += TagTimeoutMultiplicationFactor;
        str += " = ";
        str += theParam.IxlTimeoutMultiFactor;
        result.Add(str);

        str = "User Parameter : ";
        str += TagConnectRetryTimeInterval;
        str += " = ";
        str += theParam.ConnectRetryTimeInterval;
        result.Add(str);

        str = "User Parameter : ";
        str += TagConnectNoResponseTimeout;
        str += " = ";
        str += theParam.ConnectNoResponseTimeOut;
        result.Add(str);

        str = "User Parameter : ";
        str += TagResourceStartDialogDelay;
        str += " = ";
        str += theParam.ResourceStartDialogDelay;
        result.Add(str);

        str = "User Parameter : ";
        str += TagIPAddressMaxCount;
        str += " = ";
        str += theParam.IpAddressesMaxCount;
        result.Add(str);

        str = "User Parameter : ";
        str += TagCultureCode;
        str += " = ";
        str += theParam.CultureCode;
        result.Add(str);

        str = "User Parameter : ";
        str += TagHideMessageBox;
        str += " = ";
        str += theParam.HideMessageBox;
        result.Add(str);

        str = "User Parameter : ";
        str += TagManagementVariable;
        str += " = ";
        str += theParam.ManagementVariable;
        result.Add(str);

        str = "User Parameter : ";
        str += TagLockingSingleMember;
        str += " = ";
        str += theParam.LockingSingleMember;
        result.Add(str);

        str = "User Parameter : ";
        str += TagAutoRestAccessGetOnAllButWrite;
        str += " = ";
        str += theParam.AutoRestAccessGetOnAllButWrite;
        result.Add(str);

        str = "User Parameter : ";
        str += TagAutoRestAccessGetOnWrite;
        str += " = ";
        str += theParam.AutoRestAccessGetOnWrite;
        result.Add(str);

        str = "User Parameter : ";
        str += TagDownloadProgressByFile;
        str += " = ";
        str += theParam.DownloadProgressByFile;
        result.Add(str);

        str = "User Parameter : ";
        str += TagDownloadProgressDisplayThreshold;
        str += " = ";
        str += theParam.DownloadProgressDisplayThreshold;
        result.Add(str);

        str = "User Parameter : ";
        str += TagLogTheLoadedElements;
        str += " = ";
        str += theParam.LogTheLoadedElements;
        result.Add(str);

        str = "User Parameter : ";
        str += TagIntervalForLoggingLoadedElements;
        str += " = ";
        str += theParam.IntervalForloggingTheLoadedElements;
        result.Add(str);

        str = "User Parameter : ";
        str += TagPingRetries;
        str += " = ";
        str += theParam.PingRetries;
        result.Add(str);

        str = "User Parameter : ";
        str += TagConnectMaxRetries;
        str += " = ";
        str += theParam.ConnectMaxRetries;
        result.Add(str);

      }
      catch (Exception ex)
      {
        // A null container fails on the first property access, so the list then holds only this
        // message.
        result.Add("Exception : " + ex.Message);
        return result;
      }

      return result;
    }

    /// <summary>
    /// <para>This method is used to write the OPC Server file.</para>
    /// <para>Examples:</para>
    /// <para>&lt;?xml version='1.0' encoding='UTF-8'?&gt;</para>
    /// <para>&lt;Config&gt;</para>
    /// <para>&lt;ProjectType&gt;1&lt;/ProjectType&gt;</para>
    /// <para>&lt;DownloadNetwork&gt;UDP&lt;/DownloadNetwork&gt;</para>
    /// <para>&lt;TargetPortNumber&gt;1131&lt;/TargetPortNumber&gt;</para>
    /// <para>&lt;IXLTimeoutMultiFactor&gt;1&lt;/IXLTimeoutMultiFactor&gt;</para>
    /// <para>&lt;IPAddress_1&gt;127.0.0.1&lt;/IPAddress_1&gt;</para>
    /// <para>&lt;/Config&gt;</para>
    /// <para><seealso cref="ReadOPCConfigurationFile"/></para>
    /// </summary>
    /// <returns>ArrayList empty if there is no error</returns>
    public ArrayList WriteOPCConfigurationFile(ParamContainer theParam)
    {
      //The return ArrayList
      ArrayList resultArrayList = new ArrayList();
      // Only elements already in the file are rewritten: a parameter whose element is missing is
      // not added, and a missing file is reported without creating one.
      try
      {
        if (File.Exists(this.myXmlFilePath))
        {
          //The returned Xml object
          XmlDocument
            myXmlDocument = new XmlDocument();
          myXmlDocument.XmlResolver = null;
          //Get Xml Infomation
          myXmlDocument.Load(this.myXmlFilePath);

          //Get Root Node: named "Config"
          XmlNodeList
            RootXmlNodeList = myXmlDocument.DocumentElement.SelectNodes("/Config");

          // The absolute path /Config matches only when the root element itself is named Config;
          // any other root name ends the write with this message and no save.
          if (RootXmlNodeList.Count == 0)
          {
            resultArrayList.Add("XML file contains no root node named Config");
            return resultArrayList;
          }

          //Get node list
          XmlNodeList
            xmlNodeList = RootXmlNodeList[0].ChildNodes;

          // Each child goes through all three updaters; their tag sets do not overlap, so a node
          // is changed by at most one of them, while comment nodes and unknown elements pass
          // through unchanged.
          foreach (XmlNode node in xmlNodeList)
          {
            UpdateXmlNodeInt(node, theParam);
            UpdateXmlNodeBool(node, theParam);
            UpdateXmlNodeString(node, theParam);
          }

          // Save writes the whole document back, comments and untouched elements included.
          myXmlDocument.Save(this.myXmlFilePath);
        }
        else
        {
          resultArrayList.Add("XML file not found");
        }

      }
      catch (Exception ex)
      {
        // A failure before Save leaves the file on disk exactly as it was, since nothing is
        // written until then.
        resultArrayList.Add("Exception : " + ex.Message);
        return resultArrayList;
      }

      return resultArrayList;
    }

    /// <summary>
    /// Never overwrites a file that loads; only when loading fails with FileNotFoundException is a
    /// new file built and filled from the container.
    /// </summary>
    public ArrayList CreateOPCConfigurationFile(ParamContainer theParam)
    {
      //The return ArrayList
      ArrayList resultArrayList = new ArrayList();

      try
      {
        //The returned Xml object
        XmlDocument
          myXmlDocument = new XmlDocument();
        myXmlDocument.XmlResolver = null;

        // Other load failures, such as malformed XML or a missing directory, skip to the outer
        // catch and no file is created.
        try
        {
          //Get Xml Infomation
          myXmlDocument.Load(this.myXmlFilePath);

          // A file that loads is left as it is and the empty list reads as success, even if some
          // tags are missing from it.
          return resultArrayList;
        }
        catch (FileNotFoundException)
        {
          //Nothing
        }

        // The access rule lets the local users who run the server and its configuration read, save,
        // delete and recreate the new file; they may not change its permissions or take its ownership.
        FileSecurity
          fsec = new FileSecurity();
        // The built-in local Users group is looked up by well-known SID, not by name, because the
        // group name differs between system languages.
        SecurityIdentifier
          secUsers = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

        fsec.AddAccessRule(new FileSystemAccessRule(secUsers,
                  FileSystemRights.Modify, AccessControlType.Allow));

        // FileMode.Create makes the file with fsec as its security descriptor; the stream is
        // closed at once because it exists only to create the file with that access rule.
        FileStream
          fstr = new FileStream(this.myXmlFilePath, FileMode.Create, FileSystemRights.Modify, FileShare.None, 8, FileOptions.None, fsec);

        fstr.Close();

        // The writer reopens the file just created and writes only the XML declaration and the
        // opening Config tag.
        XmlTextWriter
          xmltw = new XmlTextWriter(myXmlFilePath, Encoding.UTF8);

        xmltw.Formatting = Formatting.Indented;
        xmltw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
        xmltw.WriteStartElement("Config");
        // Closing the writer ends the still-open Config element, so the reload below finds an
        // empty Config root.
        xmltw.Close();

        // Reloaded so the comments and elements built below are appended under that root.
        myXmlDocument.Load(this.myXmlFilePath);

        XmlNode
          xmlRootNode = myXmlDocument.DocumentElement;

        XmlComment
          xmlComment;
        XmlElement
          xmlElement;
        XmlText
          xmlText;

        // Each parameter is written as a comment node followed by its element holding the value as
        // text; the path, multiple-project, target-type and IP-count tags are not among them, so a
        // later read returns their defaults and WriteOPCConfigurationFile finds no node to update
        // for them.
        xmlComment = myXmlDocument.CreateComment("Parameter Major Version");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagParameterMajorVersion);
        // The version numbers written come from the container, which UpdateOPCConfigurationFile
        // passes in after the read.
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ParamMajorVersion));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Parameter Minor Version");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagParameterMinorVersion);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ParamMinorVersion));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("ZalveLia Project Type: 0=ZalveLia 3, 1=ZalveLia 5");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagProjectType);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ProjectType));
        xmlElement.AppendChild(xmlText);
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Download Network when multiple network on a resource : ETCP, ISARSI, yours");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagDownloadNetwork);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.DownloadNetwork));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("ZalveLia Target TCP Port number");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagTargetPortNumber);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.TargetTcpPort));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("IXL Tx (10 sec.), Rx (4 sec.) time-out multiplication factor");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagTimeoutMultiplicationFactor);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.IxlTimeoutMultiFactor));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Waiting interval in milliseconds between two connection attempts when the connection fails");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagConnectRetryTimeInterval);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ConnectRetryTimeInterval));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Time-out in milliseconds to declare connection failure");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagConnectNoResponseTimeout);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ConnectNoResponseTimeOut));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Delay in milliseconds before and after a target V4 resource start dialog");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagResourceStartDialogDelay);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ResourceStartDialogDelay));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Country-Language code to use for events strings");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagCultureCode);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.CultureCode));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Windows Message Box Display Flag: False=Do not display, True=Display");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagHideMessageBox);
        // Booleans are written through Convert.ToString, giving True or False, which
        // ReadXmlBoolValue parses back.
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.HideMessageBox));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Management variable in OPC tree Flag: False=No, True=Yes");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagManagementVariable);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ManagementVariable));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Structure/Array block locking Flag: False=Lock all elements, True=Lock by element, does not apply to I/O");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagLockingSingleMember);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.LockingSingleMember));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Restricted access lock is automatically get from target before all messages (except write) requiring it");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagAutoRestAccessGetOnAllButWrite);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.AutoRestAccessGetOnAllButWrite));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Restricted access lock is automatically get from target before a write message");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagAutoRestAccessGetOnWrite);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.AutoRestAccessGetOnWrite));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Report download progress for individual files if TRUE, if FALSE progress is on entire download size");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagDownloadProgressByFile);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.DownloadProgressByFile));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Report download progress if total size is above this threshold size (in bytes)");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagDownloadProgressDisplayThreshold);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.DownloadProgressDisplayThreshold));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Add entries in the log listing the loaded elements in the OPC Server");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagLogTheLoadedElements);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.LogTheLoadedElements));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Interval for adding log entries of loaded element in the OPC Server.");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagIntervalForLoggingLoadedElements);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.IntervalForloggingTheLoadedElements));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Maximum Number of Ping attempts.");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagPingRetries);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.PingRetries));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        xmlComment = myXmlDocument.CreateComment("Maximum number of connection retry attempts, each connection attempt waits a maximum of ConnectNoResponseTimeOut milliseconds");
        xmlElement = myXmlDocument.CreateElement(XmlReadWrite.TagConnectMaxRetries);
        xmlText = myXmlDocument.CreateTextNode(Convert.ToString(theParam.ConnectMaxRetries));
        xmlElement.AppendChild(xmlText);
        xmlRootNode.AppendChild(xmlComment);
        xmlRootNode.AppendChild(xmlElement);

        // Saved in one step after all nodes are added; an exception before this leaves the file
        // holding only the empty Config root written above.
        myXmlDocument.Save(this.myXmlFilePath);
      }
      catch (FileLoadException ex)
      {
        // Listed ahead of the general catch, as C# requires for the more specific type; it only
        // changes the message prefix.
        resultArrayList.Add("FileLoadException : " + ex.Message);
        return resultArrayList;
      }
      catch (Exception ex)
      {
        resultArrayList.Add("Exception : " + ex.Message);
        return resultArrayList;
      }

      return resultArrayList;
    }

    /// <summary>
    ///   Update the OPC Configuration file
    /// </summary>
    /// <param name = "myParam"></param>
    public ArrayList UpdateOPCConfigurationFile(ParamContainer myParam)
    {
      //Constructor and Initialization
      ArrayList
        tempResult = new ArrayList(), result = new ArrayList();

      // The version is read before the values; both reads open and parse the file separately.
      ParamVersion
        paramVersion = ReadOPCConfigurationFileVersion();

      // Reading first fills myParam with the stored values, or defaults for absent tags, so a
      // recreated file keeps them: a file that holds TargetPortNumber 1200 is rebuilt with 1200.
      tempResult = ReadOPCConfigurationFile(myParam);

      //If the param version is different then the current version, re-create the file !
      //Set File Tag as V110
      if (paramVersion != ParamVersion.V110 || tempResult.Count != 0)
      {
        // Recreation happens when the stored version is anything but V110 or the read reported any
        // message, including a missing file.
        try
        {
          // File.Delete does not throw when the file is absent, so a first run with no file simply
          // creates it.
          File.Delete(this.myXmlFilePath);

          result = CreateOPCConfigurationFile(myParam);
        }
        catch (UnauthorizedAccessException UAX)
        {
          // Errors here go into tempResult, which already holds the read messages, while result
          // holds the creation messages; both lists are joined at the end.
          tempResult.Add("UpdateOPCConfigurationFile : UnauthorizedAccessException : " + UAX.Message);
        }
        catch (Exception ex)
        {
          tempResult.Add("UpdateOPCConfigurationFile : Exception : " + ex.Message);
        }
        // This line is added whenever recreation was attempted, whatever the outcome of the
        // deletion and creation above.
        result.Add(string.Format("Updated XML configuration file from version {0} to version {1}", paramVersion.GetDescription(), ParamVersion.V110.GetDescription()));
      }
      // Read messages come first, then creation messages and the version note; an empty list means
      // the file was already V110 and read without error.
      tempResult.AddRange(result);
      return tempResult;
    }

    /// <summary>
    /// Sets the element text for integer-valued tags; InnerXml takes number text unchanged, since
    /// it holds no markup characters.
    /// </summary>
    private void UpdateXmlNodeInt(XmlNode nodeToUpdate, ParamContainer theParam)
    {
      switch (nodeToUpdate.Name)
      {
        case XmlReadWrite.TagMultipleProjectMaxDepth:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.MultipleProjectMaxDepth);
          break;
        case XmlReadWrite.TagProjectType:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.ProjectType);
          break;
        case XmlReadWrite.TagTargetType:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.TargetType);
          break;
        case XmlReadWrite.TagTargetPortNumber:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.TargetTcpPort);
          break;
        case XmlReadWrite.TagTimeoutMultiplicationFactor:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.IxlTimeoutMultiFactor);
          break;
        case XmlReadWrite.TagConnectRetryTimeInterval:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.ConnectRetryTimeInterval);
          break;
        case XmlReadWrite.TagConnectNoResponseTimeout:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.ConnectNoResponseTimeOut);
          break;
        case XmlReadWrite.TagResourceStartDialogDelay:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.ResourceStartDialogDelay);
          break;
        case XmlReadWrite.TagIPAddressMaxCount:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.IpAddressesMaxCount);
          break;
        case XmlReadWrite.TagCultureCode:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.CultureCode);
          break;
        case XmlReadWrite.TagDownloadProgressDisplayThreshold:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.DownloadProgressDisplayThreshold);
          break;
        case XmlReadWrite.TagLogTheLoadedElements:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.LogTheLoadedElements);
          break;
        case XmlReadWrite.TagIntervalForLoggingLoadedElements:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.IntervalForloggingTheLoadedElements);
          break;
        case XmlReadWrite.TagPingRetries:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.PingRetries);
          break;
        case XmlReadWrite.TagConnectMaxRetries:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.ConnectMaxRetries);
          break;
      }
    }

    /// <summary>
    /// Values go into InnerText, so characters such as &lt; or &amp; in a path are stored as text.
    /// </summary>
    private void UpdateXmlNodeString(XmlNode nodeToUpdate, ParamContainer theParam)
    {
      // Paths and the network name are read back through ReadXmlStringValue, which trims quotes
      // and spaces at both ends.
      switch (nodeToUpdate.Name)
      {
        case XmlReadWrite.TagProjectPath:
          nodeToUpdate.InnerText = theParam.ProjectPath;
          break;
        case XmlReadWrite.TagMultipleProjectRootPath:
          nodeToUpdate.InnerText = theParam.MultipleProjectRootPath;
          break;
        case XmlReadWrite.TagDownloadNetwork:
          nodeToUpdate.InnerText = theParam.DownloadNetwork;
          break;
      }
    }

    /// <summary>
    /// Convert.ToString of a bool gives True or False, plain text that InnerXml stores unchanged
    /// and ReadXmlBoolValue accepts.
    /// </summary>
    private void UpdateXmlNodeBool(XmlNode nodeToUpdate, ParamContainer theParam)
    {
      switch (nodeToUpdate.Name)
      {
        case XmlReadWrite.TagMultipleProject:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.MultipleProject);
          break;
        case XmlReadWrite.TagHideMessageBox:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.HideMessageBox);
          break;
        case XmlReadWrite.TagManagementVariable:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.ManagementVariable);
          break;
        case XmlReadWrite.TagLockingSingleMember:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.LockingSingleMember);
          break;
        case XmlReadWrite.TagAutoRestAccessGetOnAllButWrite:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.AutoRestAccessGetOnAllButWrite);
          break;
        case XmlReadWrite.TagAutoRestAccessGetOnWrite:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.AutoRestAccessGetOnWrite);
          break;
        case XmlReadWrite.TagDownloadProgressByFile:
          nodeToUpdate.InnerXml = Convert.ToString(theParam.DownloadProgressByFile);
          break;
      }
    }

    #endregion //OPC Configuration File

    #region Xml Read Helpers

    /// <summary>
    /// Shared shape of the three read helpers: a null document or root, or a missing tag, returns
    /// the default; otherwise the child's text is converted, and a conversion error propagates to
    /// the caller's catch.
    /// </summary>
    private static int ReadXmlIntValue(XmlDocument myXmlDocument, string tag, int defaultValue)
    {
      //The Answer
      int
        result = defaultValue;

      if ((myXmlDocument != null) && (myXmlDocument.DocumentElement != null))
      {
        XmlNode
          myXmlNode = myXmlDocument.DocumentElement.SelectSingleNode(tag);

        if (myXmlNode != null)
        {
          // Convert.ToInt32 allows surrounding whitespace but throws on empty or non-numeric text
          // and on values outside the int range, for example 3000000000.
          result = Convert.ToInt32(myXmlNode.InnerText);
        }
      }

      return result;
    }

    private static bool ReadXmlBoolValue(XmlDocument myXmlDocument, string tag, bool defaultValue)
    {
      //The Answer
      bool
        result = defaultValue;

      if ((myXmlDocument != null) && (myXmlDocument.DocumentElement != null))
      {
        XmlNode
          myXmlNode = myXmlDocument.DocumentElement.SelectSingleNode(tag);

        if (myXmlNode != null)
        {
          // Accepts True or False in any letter case, for example "true"; a value such as 1 or yes
          // throws FormatException.
          result = Convert.ToBoolean(myXmlNode.InnerText);
        }
      }

      return result;
    }

    private static string ReadXmlStringValue(XmlDocument myXmlDocument, string tag, string defaultValue)
    {
      //The Answer
      string
        result = defaultValue;

      if ((myXmlDocument != null) && (myXmlDocument.DocumentElement != null))
      {
        XmlNode
          myXmlNode = myXmlDocument.DocumentElement.SelectSingleNode(tag);

        if (myXmlNode != null)
        {
          //remove the 'symbles '" and space
          string
            nodeInnerText = myXmlNode.InnerText;
          // Only leading and trailing characters are removed: a value written as "My Project" with
          // its quotes and a trailing space becomes My Project, the inner space kept.
          char[] charsToTrim = { '"', ' ', '\'' };
          result = nodeInnerText.Trim(charsToTrim);
        }
      }

      return result;
    }
    #endregion //Xml Read Helpers
  }
}
