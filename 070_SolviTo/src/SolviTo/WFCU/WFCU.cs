using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using System.Management;
using System.DirectoryServices;
using XFormz;
using System.Runtime.InteropServices;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Resources;

namespace SolviTo.WFCU
{
  /// <summary>
  /// Summary description for WFCUHelpers.
  /// </summary>
  public class WFCUHelpers
  {
    // XSD schema for validation Input file
    const string xsdWFCUSchema         /**/ = @"WFCU.WFCU.xsd";

    // Localized version of WFCU XSLT stylesheet file name
    const string xsltLocalize          /**/ = @"WFCU.WFCULocalize.xslt";

    // Localized version of WFCU ouput XSLT stylesheet file name
    const string xsltFormatTopics      /**/ = @"WFCU.WFCUTopics.xslt";

    // XSLT stylesheet to output WFCU data as HTML with tables
    const string xsltFormatHTML        /**/ = @"WFCU.WFCUFormat.xslt";

    // XSLT stylesheet to output WFCU data as formatted text
    const string xsltFormatText        /**/ = @"WFCU.WFCUText.xslt";

    // XSLT stylesheet to display WFCU output as HTML with error tables
    const string xsltErrorTransform   /**/ = @"WFCU.ErrorTable.xslt";

    const string xmlErrorNamespace     /**/ = @"urn://www.factorytalk.net/schema/2004/WFCU/Errors";

    const string xmlErrorPrefix        /**/ = "e";
    const string xmlErrorList          /**/ = "ErrorList";
    const string xmlErrorTag           /**/ = "Error";
    const string xmlErrorMessage       /**/ = "Message";
    const string xmlErrorTitle         /**/ = "Title";

    // XML attribute string for treatment of pathname as shell representation
    const string attribTreatAs          /**/ = "treatAs";

    // XML attribute string for pathname of file or folder
    const string attribPathName         /**/ = "pathName";

    // XML attribute string for ID attribute for Port Exceptions
    const string attribId               /**/ = "id";

    // XML attribute string for Port Number attribute for Port Exceptions
    const string attribPortNumber       /**/ = "portNumber";

    // XML attribute string for Port Type (TCP/UDP) attribute for Port Exceptions
    const string attribPortType         /**/ = "portType";

    // XML treatAs attribute values
    const string absFilePath            /**/ = "absFilePath";
    const string absFileRegKey          /**/ = "absFileRegKey";
    const string absFolderPath          /**/ = "absFolderPath";
    const string absFolderRegKey        /**/ = "absFolderRegKey";
    const string relFilePath            /**/ = "relFilePath";
    const string relFileRegKey          /**/ = "relFileRegKey";

    // Delimiter separating registry key path from value name in
    // a pathname with a registry key given as a relative root
    internal const char    charRegKeyDelimiter = ':';  /**/ 

    // Registry hive prefix of registry key pathnames
    internal const string  LocalMachineHive = "HKLM\\";  /**/ 

    // Registry key path delimiter
    internal const char    charPathDelim = '\\';  /**/ 

    // XSLT parameter names
    const string xslParamLangTarget             /**/ = "langTarget";
    const string xslParamProcessesTopicTitle    /**/ = "topicProcesses";
    const string xslParamPortsTopicTitle        /**/ = "topicPorts";
    const string xslParamICMPTopicTitle         /**/ = "topicICMPCommands";

    // Namespaces and prefixes of WFCU documents
    public const string WFCUNamespaceURI        /**/ = "urn://www.factorytalk.net/schema/2004/WFCU";
    public const string FAQNamespaceURI         /**/ = "urn://www.factorytalk.net/schema/2004/WFCU/Results";
    public const string WFCUNamespacePrefix     /**/ = "w";
    public const string FAQNamespacePrefix      /**/ = "faq";

    // Element and attribute names of WFCU documents
    public const string tagFirewallConfig       /**/ = "FirewallConfig";
    public const string tagProcessException     /**/ = "ProcessException";
    public const string tagProcessExceptionList /**/ = "ProcessExceptionList";
    public const string tagLimits               /**/ = "Limits";
    public const string tagIISWebService        /**/ = "IISWebServiceConfig";
    public const string tagDisplay              /**/ = "DisplayName";
    public const string tagDescription          /**/ = "Description";
    public const string attrenableAnon          /**/ = "enableAnon";
    public const string attrPathName            /**/ = "pathName";
    public const string attrID                  /**/ = "id";
    public const string tagPortException        /**/ = "PortException";
    public const string tagPortExceptionList    /**/ = "PortExceptionList";
    public const string attrPortType            /**/ = "portType";
    public const string attrPortNumber          /**/ = "portNumber";
    public const string tagICMPException        /**/ = "ICMPException";
    public const string tagICMPExceptionList    /**/ = "ICMPExceptionList";
    public const string tagQuestion             /**/ = "Question";
    public const string tagWFCU                 /**/ = "WFCU";
    public const string tagAnswer               /**/ = "Answer";
    public const string attrCommand             /**/ = "command";

    // ICMP command names
    public const string ICMPEcho                /**/ = "Echo";
    public const string ICMPSourceQuench        /**/ = "SourceQuench";
    public const string ICMPRedirect            /**/ = "Redirect";
    public const string ICMPDestUnreachable     /**/ = "DestinationUnreachable";
    public const string ICMPRouterRequest       /**/ = "RouterRequest";
    public const string ICMPTimeExceeded        /**/ = "Time Exceeded";
    public const string ICMPParamProblem        /**/ = "ParameterProblem";
    public const string ICMPMaskRequest         /**/ = "MaskRequest";
    public const string ICMPTimestampRequest    /**/ = "TimestampRequest";
    public const string ICMPPacketToBig         /**/ = "PacketToBig";

    [DllImport("shell32", EntryPoint = "SHGetFolderPath")]
    public static extern int SHGetFolderPath(int hwndOwner, int nFolder, int hToken, int dwFlags, StringBuilder pszPath);

    #region PathResolution

    /// <summary>
    /// Callback for processing the XPath expression in the Exception Process # 1.
    /// </summary>
    /// <param name="v"></param>
    /// <param name="nodes"></param>
    internal static void ResolveAbsPathnameOp(SimpleVisitor v, XmlNodeList nodes)
    {
      // The list is a snapshot from the visitor's XPath query. Removing a node from its parent
      // here does not skip later entries, because each node is still reached through its own
      // ParentNode.
      foreach (XmlNode node in nodes)
      {
        XmlAttributeCollection attribs = node.Attributes;
        // Both attributes are assumed to be present after schema validation; a node missing either
        // would throw NullReferenceException here, which the RegKeyWarningException handler does
        // not catch.
        XmlNode attribTreat = attribs.GetNamedItem(attribTreatAs, String.Empty);
        string treatAs = attribTreat.Value;

        XmlNode attrib = attribs.GetNamedItem(attribPathName, String.Empty);
        string path = attrib.Value;

        try
        {
          attrib.Value = ResolvePathName(treatAs, path);

          // Forcibly change 'treatAs' so that ResolvePathName() is not called again
          attribTreat.Value = WFCUHelpers.absFilePath;

          // Disable file system redirection to reach the 64-bit IIS binary
          var x64bitProcess = IntPtr.Zero;

          // The check uses the raw pathName attribute, not the resolved path, so the inetinfo.exe
          // name must appear literally in the input for redirection to be turned off.
          if (Wow64RedirectionHelper.Is64BitOS() && path.Contains(@"inetinfo.exe"))
          {
            Wow64RedirectionHelper.Wow64DisableWow64FsRedirection(ref x64bitProcess);
          }

          // If external module doesn't exist on client machine, remove matching exception file entry
          if (!File.Exists(attrib.Value))
          {
              // The resolved path is recorded, not the raw attribute, so the warning shows the
              // location that was actually checked.
              ResolvePathWarnings.AddPath(attrib.Value);
              // No longer present on the system, just delete it from the customer's copy
              node.ParentNode.RemoveChild(node);
          }

          // Redirection is reverted only on the normal path; if File.Exists or RemoveChild throws,
          // the thread keeps redirection off.
          if (Wow64RedirectionHelper.Is64BitOS() && path.Contains(@"inetinfo.exe"))
          {
              Wow64RedirectionHelper.Wow64RevertWow64FsRedirection(x64bitProcess);
          }
        }
        catch (RegKeyWarningException e)
        {
          // Catch exception and continue processing nodes

          // Record exception and name of offending registry key
          ResolvePathWarnings.AddRegKey(e.Message);

          // No longer present on the system, just delete it from the customer's copy
          node.ParentNode.RemoveChild(node);
        }
      }
    }

    /// <summary>
    /// Callback for the operation associated with the XPath expression in Exception Process # 2
    /// in the WCU file.
    /// </summary>
    /// <param name="v"></param>
    /// <param name="nodes"></param>
    internal static void ResolveBaseRelPathnameOp(SimpleVisitor v, XmlNodeList nodes)
    {
      string treatAsBase;
      string pathNameBase;
      string pathnameBase_resolved;

      string pathnameComplement;
      string pathnameComplement_resolved;
      string fullPathNameBaseComplement;


      // Sentinel base used when the registry lookup fails. It is compared by value further down,
      // so every complement under an unresolved base is skipped without a warning for its own
      // path.
      string undefinedPath = "<unknown>\\";

      char[] chpar = new char[1] { '\\' };

      foreach (XmlNode node in nodes)
      {
        XmlAttributeCollection attribs = node.Attributes;

        // Need to navigate to the parent so that a new exception item can be cloned
        XmlNode parentNode = node.ParentNode;

        // Extract the complementary Process Exception nodes, to be cloned
        // for the ensuing per-complement fixed-up Process Exception
        XmlNodeList children = node.ChildNodes;

        // Process the base, and delimiting back-slash

        XmlNode attrib = attribs.GetNamedItem(attribTreatAs, String.Empty);
        treatAsBase = attrib.Value;
        Trace.WriteLine(attrib.Value);

        attrib = attribs.GetNamedItem(attribPathName, String.Empty);
        pathNameBase = attrib.Value;
        Trace.WriteLine(attrib.Value);

        try
        {
          // Example: "%programfiles%\\App\\\\" resolves to "C:\\Program Files\\App\\\\" and is
          // trimmed to "...\\App\\". That is one separator, so appending a complement with its
          // leading backslashes stripped gives exactly one backslash.
          pathnameBase_resolved = ResolvePathName(treatAsBase, pathNameBase);

          // Reduce multiple trailing '\' to just 1
          pathnameBase_resolved = pathnameBase_resolved.TrimEnd(chpar);
          pathnameBase_resolved += @"\";
        }
        catch (RegKeyWarningException e)
        {
          ResolvePathWarnings.AddRegKey(e.Message);
          // Unresolved registry paths set base to "<unknown>" and continue processing
          pathnameBase_resolved = undefinedPath;
        }


        // Now the base is resolved, loop through the complement, one per path

        foreach (XmlNode child in children)
        {
          attribs = child.Attributes;

          // Process the complement

          attrib = attribs.GetNamedItem(attribTreatAs, String.Empty);
          // The base's treatAs variable is reused for the complement. It is safe only because the
          // base value was already consumed above.
          treatAsBase = attrib.Value;
          Trace.WriteLine(attrib.Value);

          attrib = attribs.GetNamedItem(attribPathName, String.Empty);
          pathnameComplement = attrib.Value;
          Trace.WriteLine(attrib.Value);

          try
          {
            pathnameComplement_resolved = ResolvePathName(treatAsBase, pathnameComplement);
            // Reduce multiple leading '\' to just 1                                 
            pathnameComplement_resolved = pathnameComplement_resolved.TrimStart(chpar);

            // Complements are appended as new ProcessException elements under the base's parent.
            // The base element itself and its children stay in the document.
            if (pathnameBase_resolved != undefinedPath)
            {
              fullPathNameBaseComplement = pathnameBase_resolved + pathnameComplement_resolved;
              // A missing file only produces a warning; nothing is added for it, so the document
              // holds no entry for that complement.
              if (!File.Exists(fullPathNameBaseComplement))
              {
                ResolvePathWarnings.AddPath(fullPathNameBaseComplement);
              }
              else
              {
                // Clone a complementary Process Exception nodes to insert under the parent
                XmlElement exceptionProcess;
                XmlAttribute expAttr;

                exceptionProcess = v.Document.CreateElement(tagProcessException, WFCUHelpers.WFCUNamespaceURI);

                expAttr = v.Document.CreateAttribute(attribPathName);
                expAttr.Value = fullPathNameBaseComplement;
                exceptionProcess.SetAttributeNode(expAttr);

                expAttr = v.Document.CreateAttribute(attribTreatAs);
                expAttr.Value = WFCUHelpers.absFilePath;
                exceptionProcess.SetAttributeNode(expAttr);

                // Clone the contents of the ProcessException to the expanded Process Exception
                Trace.WriteLine(child.InnerXml);
                // Copies the complement's inner elements, such as DisplayName, but not its
                // attributes; pathName and treatAs are set explicitly above.
                exceptionProcess.InnerXml = child.InnerXml;
                // Insert the cloned, resolved, Process Exception in parent document
                parentNode.AppendChild(exceptionProcess);
              }
            }
          }
          catch (RegKeyWarningException e)
          {
            ResolvePathWarnings.AddRegKey(e.Message);
          }
        }
      }
    }

    /// <summary>
    /// Callback for the operation associated with the Process Exception being a single relative path.
    /// Resolves the relative path either to a fully qualified path, or to the remote client location.
    /// </summary>
    /// <param name="v"></param>
    /// <param name="nodes"></param>
    internal static void ResolveRelPathnameOp(SimpleVisitor v, XmlNodeList nodes)
    {
      string treatAs;
      string pathName;
      string pathNameResolved;
      string fullPathName;
      string pathDelim = charPathDelim.ToString();
      string remotePathBase;

      // Returning early avoids reading the options store when there is nothing to resolve.
      if (nodes.Count == 0)
        return;

      // Get the value of OptionsMgr remote client path if one exists
      remotePathBase = String.Empty;
      // "B" holds the remote client base path. When it is absent, every relative path is removed
      // below, because keyExists is false.
      bool keyExists = OptionsMgr.GlobalInstance.ContainsKey("B");
      if (keyExists)
      {
        int index = OptionsMgr.GlobalInstance.IndexOfKey("B");

        remotePathBase = OptionsMgr.GlobalInstance.GetByIndex(index).ToString();

        // Reduce multiple trailing '\' to just 1
        remotePathBase = remotePathBase.TrimEnd(pathDelim[0]);
        // Ensures exactly one trailing separator, so joining it with a path whose leading
        // separators were trimmed yields a single backslash.
        remotePathBase += pathDelim;
      }

      foreach (XmlNode node in nodes)
      {
        XmlAttributeCollection attribs = node.Attributes;

        // Need to navigate to the parent so that a new exception item can be cloned
        XmlNode parentNode = node.ParentNode;
        XmlNode attrib = attribs.GetNamedItem(attribTreatAs, String.Empty);
        treatAs = attrib.Value;
        Trace.WriteLine(attrib.Value);

        attrib = attribs.GetNamedItem(attribPathName, String.Empty);
        pathName = attrib.Value;
        Trace.WriteLine(attrib.Value);

        try
        {
          // Resolve embedded CSIDL pathnames to just a fully qualified path
          pathNameResolved = ResolvePathName(treatAs, pathName);

          // Reduce multiple leading '\' to just 1
          pathNameResolved = pathNameResolved.TrimStart(pathDelim[0]);

          fullPathName = remotePathBase + pathNameResolved;
          // Without the "B" key, remotePathBase is empty and fullPathName is just the relative
          // path. It is still recorded as missing even if it would exist relative to the working
          // directory.
          if (keyExists && File.Exists(fullPathName))
          {
            // Check it out on the client
            XmlElement exceptionProcess;
            XmlAttribute expAttr;

            exceptionProcess = v.Document.CreateElement(tagProcessException, WFCUNamespaceURI);

            expAttr = v.Document.CreateAttribute(attribPathName);
            expAttr.Value = remotePathBase + pathNameResolved;
            exceptionProcess.SetAttributeNode(expAttr);

            expAttr = v.Document.CreateAttribute(attribTreatAs);
            expAttr.Value = WFCUHelpers.absFilePath;
            exceptionProcess.SetAttributeNode(expAttr);

            Trace.WriteLine(node.InnerXml);
            exceptionProcess.InnerXml = node.InnerXml;

            // Need to move the contents to the parent of 'node'
            parentNode.ReplaceChild(exceptionProcess, node);
          }
          else
          {
            // No longer present on the system, just delete it from the customer's copy

            // Record event for profiler
            ResolvePathWarnings.AddPath(fullPathName);
            // Unlike the registry-failure branch below, this branch removes the node. An
            // unresolved registry key leaves the relative-path element in the output.
            parentNode.RemoveChild(node);
          }

        }
        catch (RegKeyWarningException e)
        {
          // Catch exception and continue processing nodes

          // Record exception and name of offending registry key
          ResolvePathWarnings.AddRegKey(e.Message);
        }
      }
    }

    /// <summary>
    /// Takes a shell relative representation of a pathname and resolves it to a
    /// fully qualified pathname. Handles fully qualified pathnames, shell relative pathnames
    /// and registry key pathnames below the local machine hive.
    /// Throws RegKeyWarningException when a registry key pathname cannot be resolved.
    /// </summary>
    /// <param name="treatAs"></param>
    /// <param name="pathName"></param>
    /// <returns></returns>
    internal static string ResolvePathName(string treatAs, string pathName)
    {
      //  Implementation of pathname resolution.
      //  Supports shell and registry type of relative paths.

      string pathNameResolved = String.Empty;
      // relFilePath is returned untouched, with no shell keyword expansion. Absolute paths go
      // through shell keyword expansion. The registry kinds fall through to the lookup below.
      switch (treatAs)
      {
        case WFCUHelpers.relFilePath:
          // The exception is a relative path
          pathNameResolved = pathName;
          return pathNameResolved;
        case WFCUHelpers.absFilePath:
        case WFCUHelpers.absFolderPath:
          // Take as an absolute path. may contain unresolved embedded CSIDL
          pathNameResolved = ResolveShellPathName(pathName);
          return pathNameResolved;
        case WFCUHelpers.absFileRegKey:
        case WFCUHelpers.absFolderRegKey:
        case WFCUHelpers.relFileRegKey:
          // The exception is a path held in a registry value
          //  Assume <LocalMachineHive><keyPath><delimiter><valueName>
          break;
        default:
          // An unknown treatAs throws InvalidOperationException rather than
          // RegKeyWarningException, so the callers' handlers do not catch it and the whole run
          // fails.
          throw new InvalidOperationException(String.Format("treatAs = {0} is not a recognized value", treatAs));
      }

      // Only paths prefixed with "HKLM\\" are read. Any other registry path falls through with an
      // empty result and throws the warning below.
      if (pathName.StartsWith(WFCUHelpers.LocalMachineHive))
      {
        pathName = pathName.Remove(0, WFCUHelpers.LocalMachineHive.Length);
        int posDel = pathName.IndexOf(charRegKeyDelimiter);
        if (posDel != -1)
        {
          // Substring starts at the ':' itself, and the Remove(0, 1) below drops it. Example:
          // "SOFTWARE\\X:InstallDir" gives key "SOFTWARE\\X" and value "InstallDir". Only the
          // first ':' splits, so a value name may contain further colons.
          string valueName = pathName.Substring(posDel);
          string keyPath = pathName.Substring(0, posDel);
          // The opened key is never closed. A missing key, a missing value, or a non-string value
          // all leave the result empty.
          RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath);
          valueName = valueName.Remove(0, 1);
          if (key != null)
          {
            // The registry value may itself begin with a shell keyword, so it is expanded as well.
            string value = key.GetValue(valueName) as string;
            if (value != null)
              pathNameResolved = ResolveShellPathName(value);
          }
        }
      }

      // No Registry Key path, pathNameResolved is empty String; Triggers exception
      if (String.IsNullOrEmpty(pathNameResolved))
        throw new RegKeyWarningException(WFCUHelpers.LocalMachineHive + pathName);

      return pathNameResolved;
    }
    #endregion


    #region PortResolution

    /// <summary>
    /// Removes port exceptions with a port number out of range or an unknown port type.
    /// </summary>
    /// <param name="v"></param>
    /// <param name="nodes"></param>
    internal static void VerifyPorts(SimpleVisitor v, XmlNodeList nodes)
    {
      int port;
      string portType;

      foreach (XmlNode node in nodes)
      {
        XmlAttributeCollection portAttribs = node.Attributes;
        string portName = portAttribs.GetNamedItem(attribId, String.Empty).Value;

        // Test for port numeric validity
        port = Convert.ToInt32(portAttribs.GetNamedItem(attribPortNumber, String.Empty).Value);
        portType = portAttribs.GetNamedItem(attribPortType, String.Empty).Value;

        bool badPortRange = false;
        bool badPortType = false;

        // Valid TCP and UDP ports are 1 to 65535; port 0 is reserved.
        if ((port < 1) || (port > 65535))
        {
          badPortRange = true;
        }

        // Check that port type is valid
        if ((portType != "TCP") && (portType != "UDP"))
        {
          badPortType = true;
        }

        if (badPortRange || badPortType)
        {
          ResolvePortWarnings.AddPortWarning(
              new PortInfo(
              portName,
              port,
              portType));

          node.ParentNode.RemoveChild(node);
        }
      }
    }
    #endregion

    

    #region Helpers
    /// <summary>
    /// Entry point for transforming a CSIDL shell representation string to a path.
    /// Invokes the shell function SHGetFolderPath() to resolve the fully qualified pathname
    /// of the leading folder keyword.
    /// 
    /// NOTE: Accepted leading keywords are the CSIDL names and these WFCU extensions:
    ///   "%admintools%"           -> CSIDL_ADMINTOOLS  
    ///   "%commonadmintools%"     -> CSIDL_COMMON_ADMINTOOLS
    ///   "%programfiles%"         -> CSIDL_PROGRAM_FILES
    ///   "%programfilescommon%"   -> CSIDL_PROGRAM_FILES_COMMON
    ///   "%system%"               -> CSIDL_SYSTEM
    ///   "%windows%"              -> CSIDL_WINDOWS
    /// </summary>
    /// <param name="pathName"></param>
    /// <returns></returns>
    internal static string ResolveShellPathName(string pathName)
    {
      string pathNameResolved;
      // Test for qualified pathname to allow implicit escape of
      // literal CSIDL names and still be able to use them
      int kwMatch = ResolvePathLookups.LookupConstant(ref pathName);
      if (kwMatch != -1)
      {
        // Capacity 1024 exceeds MAX_PATH, which SHGetFolderPath requires as the minimum buffer
        // size.
        StringBuilder resolvedPathBuilder = new StringBuilder(null, 1024);
        // The HRESULT is ignored. On failure the builder stays empty and the result is just the
        // remainder of the path, such as "\\x.exe".
        SHGetFolderPath(0, kwMatch, 0, 0, resolvedPathBuilder);
        resolvedPathBuilder.Append(pathName);
        pathNameResolved = resolvedPathBuilder.ToString();
      }
      else
        pathNameResolved = pathName;

      return pathNameResolved;
    }


    /// <summary>
    /// Test the input file for well-formed XML-ness, validity to schema, 
    /// and localize based on the built-in stylesheet.
    /// </summary>
    /// <param name="filePathName"></param>
    /// <returns>ValidatedAndLocalized XmlDocument</returns>
    public static XmlDocument ValidateAndLocalize(string filePathName)
    {
      // Instead of saving a validated/localized copy, copy to memory stream and return to parent CallingFunction
      MemoryStream mem = new MemoryStream(2048);
      //Used for the new XmlDocument and load the result to it
      XmlDocument domFinal = new XmlDocument();

      // The warning collectors are static and shared. They are cleared per file so one file's
      // warnings never appear in another's report, which also means concurrent runs would
      // interfere.
      ResolvePathWarnings.Clear();
      ResolvePortWarnings.Clear();

      ResolvePathWarnings.Identifier = Path.GetFileName(filePathName);

      ResolvePortWarnings.Identifier = Path.GetFileName(filePathName);

      // Create a new lattice object that will control operation on file
      Lattice l = new Lattice(filePathName, mem);

      // Verify the file against the built-in XSD schema
      Stream stmXSD = Base.GetResourceStreamFromName(Assembly.GetExecutingAssembly(), "FactoryTalk.WFCU.WFCU.xsd");
      // Stages run in the order added: validate, localize, then absolute, base-relative and
      // relative path passes, then ports. Absolute resolution must precede the others because it
      // rewrites treatAs.
      l.Add(new Validator(stmXSD));

      // Localize strings based on current culture setting
      XForm xf = new XForm(Base.GetResourceStreamFromName(Assembly.GetExecutingAssembly(), "FactoryTalk.WFCU.WFCULocalize.xslt"));
      System.Globalization.CultureInfo ci = Thread.CurrentThread.CurrentCulture;
      // The XSLT receives only the two-letter language, such as "de", so regional variants share
      // one translation.
      xf.Args.AddParam(WFCUHelpers.xslParamLangTarget, String.Empty, ci.TwoLetterISOLanguageName);
      l.Add(xf);


      SimpleVisitor visitor = new SimpleVisitor();
      visitor.AddOperation(
          "x",
          WFCUHelpers.WFCUNamespaceURI,
          new CallbackOperation("//x:ProcessException", new CallbackOperation.OperationDelegate(WFCUHelpers.ResolveAbsPathnameOp))
          );
      l.Add(visitor);

      visitor = new SimpleVisitor();
      visitor.AddOperation(
          "x",
          WFCUHelpers.WFCUNamespaceURI,
          new CallbackOperation("//x:ProcessExceptionBasePath", new CallbackOperation.OperationDelegate(WFCUHelpers.ResolveBaseRelPathnameOp))
          );
      l.Add(visitor);

      visitor = new SimpleVisitor();
      visitor.AddOperation(
          "x",
          WFCUHelpers.WFCUNamespaceURI,
          new CallbackOperation("//x:ProcessExceptionList/x:ProcessExceptionRelPath", new CallbackOperation.OperationDelegate(WFCUHelpers.ResolveRelPathnameOp))
          );
      // Only ProcessExceptionRelPath elements directly under a ProcessExceptionList match; any
      // other placement is left unresolved.
      l.Add(visitor);
     
      // Verify the Port is valid and within range
      visitor = new SimpleVisitor();
      visitor.AddOperation(
          "x",
          WFCUHelpers.WFCUNamespaceURI,
          new CallbackOperation("//x:PortException", new CallbackOperation.OperationDelegate(WFCUHelpers.VerifyPorts))
          );
      l.Add(visitor);

      // Run the lattice
      try
      {
        l.Run();

        // Assumes the lattice leaves mem readable from its start; loading reads from the current
        // position.
        domFinal.Load(mem);
        XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(domFinal.NameTable);
        string xPathExpr;
        xPathExpr = String.Format("//{0}:{1}", WFCUHelpers.WFCUNamespacePrefix, tagProcessExceptionList);
        xmlnsManager.AddNamespace(WFCUHelpers.WFCUNamespacePrefix, WFCUHelpers.WFCUNamespaceURI);
        // Path warnings are inserted into the first ProcessExceptionList found. If there is none,
        // they are only logged as events.
        ResolvePathWarnings.GenerateMarkup(domFinal, xmlnsManager, xPathExpr);
        ResolvePortWarnings.GenerateMarkup(domFinal);
      }
      catch (Exception e)
      {
        // Validation failed!
        throw e;
      }
      finally
      {
        l.Dispose();
      }

      if (domFinal != null)
      {
        // Save verified and localized result
        string tempFile = Path.GetFileName(filePathName);
        string saveTarget = "WFCUResult" + tempFile + "VerifiedAndLocalizedControlFile.xml";
        // The file name is built from the input name, such as
        // "WFCUResultfw.xmlVerifiedAndLocalizedControlFile.xml", so each input gets its own result
        // file and reruns overwrite it.
        SaveToFile(domFinal, saveTarget);

      }

      return domFinal;
    }

    /// <summary>
    /// Formats WFCU data as HTML with a table of contents.
    /// </summary>
    /// <param name="xmlDocumentSource"></param>
    /// <param name="streamDestination"></param>
    public static void FormatWFCUasHTML(XmlDocument xmlDocumentSource, Stream streamDestination)
    {

      Lattice l = new Lattice(xmlDocumentSource, streamDestination);
      // Create table of contents
      XForm first = new XForm(Base.GetResourceStreamFromName(Assembly.GetExecutingAssembly(), "FactoryTalk.WFCU.WFCUTopics.xslt"));
      string sProcess = GetStringFromResourceID("Process Exceptions", "GeneralStrings");
      string sPort = GetStringFromResourceID("Port Exceptions", "GeneralStrings");
      string sICMP = GetStringFromResourceID("ICMP Commands", "GeneralStrings");

      first.Args.AddParam(WFCUHelpers.xslParamProcessesTopicTitle, String.Empty, sProcess);
      first.Args.AddParam(WFCUHelpers.xslParamPortsTopicTitle, String.Empty, sPort);
      first.Args.AddParam(WFCUHelpers.xslParamICMPTopicTitle, String.Empty, sICMP);

      l.Add(first);

      XForm last = new XForm(Base.GetResourceStreamFromName(Assembly.GetExecutingAssembly(), "FactoryTalk.WFCU.WFCUFormat.xslt"));
      // The format stylesheet emits the warning HTML fragments, so escaping is turned off to keep
      // them as markup.
      last.EscapeOutput = false;
      l.Add(last);
      l.Run();
    }

    /// <summary>
    /// Looks up a localized string, formatted with the given arguments.
    /// </summary>
    /// <param name="sId">key into resource file</param>
    /// <param name="sResourceName">resource file name to use</param>
    /// <param name="args"></param>
    /// <returns>localized string</returns>
    public static string GetStringFromResourceID(string sId, string sResourceName, params object[] args)
    {
      string sResult = null;

      string assyName = Assembly.GetExecutingAssembly().GetName(true).Name;
      ResourceManager rm = new ResourceManager("FactoryTalk." + assyName + "." + sResourceName,
          Assembly.GetExecutingAssembly());

      CultureInfo ci = Thread.CurrentThread.CurrentCulture;
      sResult = rm.GetString(sId, ci);

      if (sResult == null)
      {
        // Falling back to the id keeps the output readable when a translation is missing, for
        // example "Process Exceptions".
        sResult = sId;
      }

      // Format and insert arguments into the localized string, if any.
      sResult = string.Format(sResult, args);

      return sResult;
    }

    

    public static string GetLogPathAndName()
    {
      string sPath = GetLogPath();
      string sName = GetStringFromResourceID("LOG_NAME", "GeneralStrings");
      return sPath + sName;
    }

    public static string GetLogPath()
    {
        // Always ends with a backslash so callers can append a file name directly.
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) +
          @"\" + @"WFCU" + @"\";

    }
    /// <summary>
    /// 
    /// </summary>
    /// <returns>returns the WFCU namespace prefix + ":" + given text.</returns>
    /// <param name="sKey"></param>
    public static string PrependNamespacePrefix(string sKey)
    {
      // The "//" prefix makes it a document-wide XPath, for example "//w:PortException".
      return "//" + WFCUNamespacePrefix + ":" + sKey;
    }

    /// <summary>
    /// Formats WFCU data as text.
    /// </summary>
    /// <param name="xmlDocumentSource"></param>
    /// <param name="streamDestination"></param>
    public static void FormatWFCUasText(XmlDocument xmlDocumentSource, Stream streamDestination)
    {
      Lattice l = new Lattice(xmlDocumentSource, streamDestination);

      XForm x = new XForm(Base.GetResourceStreamFromName(Assembly.GetExecutingAssembly(), "FactoryTalk.WFCU.WFCUText.xslt"));
      l.Add(x);
      l.Run();
    }

    /// <summary>
    /// Saves the document under the given name in the log folder.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="sName"></param>
    public static void SaveToFile(XmlDocument doc, string sName)
    {
      string path = WFCUHelpers.GetLogPath();

      string fullPath = path + sName;

      if (!Directory.Exists(path))
      {
        // CreateDirectory also creates any missing parent folders.
        Directory.CreateDirectory(path);
      }

      XmlTextWriter tw = new XmlTextWriter(fullPath, null);
      tw.Formatting = Formatting.Indented;
      doc.Save(tw);
      tw.Close();
    }

    /// <summary>
    /// Create error event markup from an ArrayList of localized error strings. Format
    /// the error output as an XML document with <Error><Title><Message> tags.
    /// </summary>
    /// <param name="title"></param>
    /// <param name="events"></param>
    /// <returns></returns>
    public static XmlDocument CreateMarkupFromErrors(string title, ArrayList events)
    {
      ArrayList lines = new ArrayList();
      foreach (Event resultEvent in events)
      {
        lines.Add(resultEvent.sEventMsg);
      }
      return CreateMarkupFromStrings(title, lines);
    }

    /// <summary>
    /// Create error event markup from an ArrayList of localized error strings.
    /// </summary>
    /// <param name="title"></param>
    /// <param name="lines"></param>
    /// <returns></returns>
    public static XmlDocument CreateMarkupFromStrings(string title, ArrayList lines)
    {
      XmlDocument doc = new XmlDocument();
      doc.AppendChild(doc.CreateProcessingInstruction("xml", "version='1.0'"));

      XmlElement errorList = doc.CreateElement(xmlErrorList, xmlErrorNamespace);
      doc.AppendChild(errorList);

      // Declaring the prefix on the root lets the "e:" elements below serialize with the prefix.
      XmlAttribute nameSpaceAttr = doc.CreateAttribute("xmlns:" + xmlErrorPrefix);
      nameSpaceAttr.Value = xmlErrorNamespace;
      errorList.SetAttributeNode(nameSpaceAttr);

      XmlElement titleElem = doc.CreateElement(xmlErrorTitle, xmlErrorNamespace);
      titleElem.InnerText = title;
      errorList.AppendChild(titleElem);

      foreach (string line in lines)
      {
        // The prefixed name is split at ':' by CreateElement, so these are e:Error and e:Message
        // in the error namespace.
        XmlElement err = doc.CreateElement(xmlErrorPrefix + ':' + xmlErrorTag, xmlErrorNamespace);
        errorList.AppendChild(err);
        XmlElement expElem = doc.CreateElement(xmlErrorPrefix + ':' + xmlErrorMessage, xmlErrorNamespace);
        expElem.InnerText = line;
        err.AppendChild(expElem);
      }

      return doc;
    }

    /// <summary>
    /// Processes an XML document that has error markup for display, and formats it
    /// for UI display using a style sheet of well understood tags.
    /// </summary>
    /// <param name="xmlErrors"></param>
    /// <param name="streamDestination"></param>
    /// <returns></returns>
    public static void FormatErrorsAsHTML(XmlDocument xmlErrors, Stream streamDestination)
    {
      Lattice l = new Lattice(xmlErrors, streamDestination);
      string xsl = @"FactoryTalk.WFCU.ErrorTable.xslt";
      XForm first = new XForm(
        Base.GetResourceStreamFromName(Assembly.GetExecutingAssembly(), xsl));
      first.EscapeOutput = false;
      l.Add(first);
      l.Run();
    }

    /// <summary>
    /// Set Access and Launch DCOM security limits on the local machine.
    /// Anonymous logon is added to the Access and Launch DCOM security limits.
    /// When no access limit exists, a fixed default is written on 64-bit Windows Server 2003.
    /// </summary>
    public static void ApplyDCOMLimits()
    {

      RegistryKey key = default(RegistryKey);
      // Opened writable; this fails or returns null without administrator rights, and a null key
      // throws inside the try below, which is reported as the access failure.
      key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Ole", true);

      byte[] sidAnon;
      try
      {
        // Use .NET2 capable Win32Security helpers to reference anonymous logon
        sidAnon = Win32Security.Helpers.LookupAnonymousSid();
        // COM rights: execute, local access and remote access
        uint permissions = 7;
        byte[] value = (byte[])key.GetValue("MachineAccessRestriction");

        if (value != null)
        {
          byte[] updatedValue = Win32Security.Helpers.UpdateSDWithAccessACE(value, sidAnon, permissions);

          key.SetValue("MachineAccessRestriction", updatedValue);
        }
        else
        {
          OperatingSystem os = Environment.OSVersion;
          int osverMajor = os.Version.Major;
          int osverMinor = os.Version.Minor;
          // Version 5.2 on a 64-bit OS receives a fixed binary descriptor instead of an updated
          // one. Every other system passes null to the helper to build a new one.
          if (osverMajor == 5 && osverMinor == 2 && Wow64RedirectionHelper.Is64BitOS())
          {
            byte[] security_descriptor =
                    {
                            1, 0, 4, 128, 92, 0, 0, 0, 108, 0, 0, 0, 0, 0, 0, 0, 20, 0, 0, 0, 2, 0, 72, 0, 3, 0, 0, 0, 0, 0, 20, 0,
                            7, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 5, 7, 0, 0, 0, 0, 0, 24, 0, 7, 0, 0, 0, 1, 2, 0, 0, 0, 0, 0, 5, 32, 0,
                            0, 0, 50, 2, 0, 0, 0, 0, 20, 0, 7, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 2, 0, 0, 0, 0, 0, 5,
                            32, 0, 0, 0, 32, 2, 0, 0, 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0, 32, 2, 0, 0
                    };

            key.SetValue("MachineAccessRestriction", security_descriptor);
          }
          else
          {
            byte[] updatedValue = Win32Security.Helpers.UpdateSDWithAccessACE(value, sidAnon, permissions);

            key.SetValue("MachineAccessRestriction", updatedValue);
          }
        }
      }
      catch (Exception e)
      {
        throw new Exception("DCOM Access Limits cannot be set", e);
      }


      // Set Launch Permissions
      try
      {
        // COM rights: execute, local launch, local and remote activation
        uint permissions = 27;
        // If MachineLaunchRestriction is absent, null is passed to the helper, unlike the access
        // branch, which has a special case.
        byte[] updatedValue = Win32Security.Helpers.UpdateSDWithAccessACE((byte[])key.GetValue("MachineLaunchRestriction"), sidAnon, permissions);
        key.SetValue("MachineLaunchRestriction", updatedValue);
      }
      catch (Exception e)
      {
        throw new Exception("DCOM Launch Limits cannot be set", e);
      }

    }
    #endregion

    #region -- Data --

    // Lookup tables and replacement strings to acount for extended set of CSIDL
    internal static PathLookups ResolvePathLookups = new PathLookups();
    // Localized error strings for pathnames that could not be resolved
    internal static PathResolutionWarnings ResolvePathWarnings = new PathResolutionWarnings();
    // Localized error strings for port numbers that could not be resolved
    internal static PortWarnings ResolvePortWarnings = new PortWarnings();
        #endregion
    }

  /// <summary>
  /// A string based hash table used in the path resolution operation to lookup valid 
  /// WFCU extensions to shell CSIDL token, and their corresponding CSIDL value.
  /// </summary>
  internal class PathLookups
  {
    Hashtable lookupCSIDL;
    Hashtable lookupWFCU;

    public struct PathReplacement
    {
      internal string stringCSIDL;
      internal string stringReplace;
      internal int CSIDLConstant;

      public PathReplacement(string csidl, string replace, int value)
      {
        stringCSIDL = csidl;
        stringReplace = replace;
        CSIDLConstant = value;
      }
    }

    /// <summary>
    /// Each keyword has two spellings, the CSIDL name and a %name% alias, both mapping to the same
    /// shell folder constant.
    /// </summary>
    PathReplacement[] replacements = new PathReplacement[] {
      new PathReplacement("CSIDL_ADMINTOOLS", "%admintools%", 0x0030),
      new PathReplacement("CSIDL_COMMON_ADMINTOOLS", "%commonadmintools%", 0x002f),
      new PathReplacement("CSIDL_PROGRAM_FILES", "%programfiles%", 0x0026),
      new PathReplacement("CSIDL_PROGRAM_FILES_COMMON", "%programfilescommon%", 0x002b),
      new PathReplacement("CSIDL_SYSTEM", "%system%", 0x0025),
      new PathReplacement("CSIDL_WINDOWS", "%windows%", 0x0024)};

    public PathLookups()
    {
      lookupCSIDL = new Hashtable();
      lookupWFCU = new Hashtable();
      for (int i = 0; i < replacements.Length; i++)
      {
        // Hashtable.Add throws on a duplicate key, so every spelling in the table must be unique.
        lookupCSIDL.Add(replacements[i].stringCSIDL, replacements[i]);
        lookupWFCU.Add(replacements[i].stringReplace, replacements[i]);
      }
    }

    /// <summary>
    /// Looks up the CSIDL constant of the leading folder keyword of the path.
    /// </summary>
    /// <param name="path"></param>
    /// <returns>The CSIDL constant, or -1; a matched keyword is removed from the path</returns>
    public int LookupConstant(ref string path)
    {
      // Extract the leading directory in the name and verify that it is a "legal"
      // path construct. I.e. it can be resolved by the shell functions.
      int constant = -1;
      int pos;
      string key = String.Empty;
      pos = path.IndexOf('\\');
      if (pos != -1)
      {
        // Only the text before the first backslash is a keyword, so "%system%x" or a keyword
        // placed later in the path is not expanded.
        key = path.Substring(0, pos);
      }
      else
        key = path;

      // Matching is case-sensitive; "%System%" is left as literal text.
      if (lookupCSIDL.Contains(key))
        constant = ((PathReplacement)lookupCSIDL[key]).CSIDLConstant;
      else
        if (lookupWFCU.Contains(key))
        constant = ((PathReplacement)lookupWFCU[key]).CSIDLConstant;

      if (constant != -1)
      {
        // Return the modified path with the keyword removed
        if (pos > -1)
          path = path.Remove(0, pos);
        else
          path = String.Empty;
      }

      return constant;
    }
  }

  internal class RegKeyWarningException : ApplicationException
  {
    public RegKeyWarningException(string message)
      : base(message)
    {
    }
  }

  internal class PathResolutionWarnings
  {
    ArrayList _badPaths;
    ArrayList _badRegKeys;
    string _identifier;

    public string Identifier
    {
      get
      {
        return _identifier;
      }
      set
      {
        _identifier = value;
      }
    }
    public PathResolutionWarnings()
    {
      _badPaths = new ArrayList();
      _badRegKeys = new ArrayList();
    }

    public bool HaveWarnings()
    {
      return (_badPaths.Count != 0 || _badRegKeys.Count != 0);
    }

    public void AddPath(string msg)
    {
      _badPaths.Add(msg);
    }

    public void AddRegKey(string msg)
    {
      _badRegKeys.Add(msg);
    }

    public void Clear()
    {
      _badPaths.Clear();
      _badRegKeys.Clear();
    }

    public void GenerateMarkup(XmlDocument doc, XmlNamespaceManager xmlNSM, string xpathInsertionNode)
    {
      if (HaveWarnings())
      {
        XmlNode xnode, eventElem, answerElem;
        StringBuilder sw = new StringBuilder();
        StringBuilder sw2 = new StringBuilder();
        sw.AppendFormat("{0}: ", Identifier);
        sw2.AppendFormat("<p>{0}</p>", System.Security.SecurityElement.Escape(sw.ToString()));

        string headerMsg = WFCUHelpers.GetStringFromResourceID("PATH_RESOLUTION_WARNING", "GeneralStrings");
        // The header is used as a format string, so braces in the localized text would throw here.
        sw.AppendFormat(headerMsg);
        sw2.AppendFormat("<p>{0}</p>", headerMsg);

        // Are there missing files?
        if (_badPaths.Count > 0)
        {
          string pathMsg = WFCUHelpers.GetStringFromResourceID("PATH_RESOLUTION_EXES", "GeneralStrings");
          sw.AppendFormat(" {0}", pathMsg);
          // Each group nests two lists: the outer one holds the caption, the inner one the items.
          sw2.AppendFormat(@"<ul type = ""disk"">{0}", pathMsg);
          sw2.AppendFormat(@"<ul type = ""disk"">");
          foreach (string path in _badPaths)
          {
            sw.AppendFormat(" {0}", path);
            sw2.AppendFormat(@"<li>{0}</li>", System.Security.SecurityElement.Escape(path));
          }
          sw2.AppendFormat(@"</ul>");
          sw2.AppendFormat(@"</ul>");
        }

        // Are there missing registry keys?
        if (_badRegKeys.Count > 0)
        {
          string regMsg = WFCUHelpers.GetStringFromResourceID("PATH_RESOLUTION_REGKEYS", "GeneralStrings");
          sw.AppendFormat(" {0}", regMsg);
          sw2.AppendFormat(@"<ul type = ""disk"">{0}", regMsg);
          sw2.AppendFormat(@"<ul type = ""disk"">");
          foreach (string regKey in _badRegKeys)
          {
            sw.AppendFormat(" {0}", regKey);
            sw2.AppendFormat(@"<li>{0}</li>", System.Security.SecurityElement.Escape(regKey));
          }
          sw2.AppendFormat(@"</ul>");
          sw2.AppendFormat(@"</ul>");
        }

        // The plain-text form goes to the event log; the HTML form goes into the document.
        EventMgr.GlobalInstance.RecordEvent(sw.ToString(), WFCUEventType.WARNING);

        // Insert it in document output
        xnode = (XmlNode)doc.SelectSingleNode(xpathInsertionNode, xmlNSM);
        if (xnode != null)
        {
          eventElem = doc.CreateElement(
              WFCUHelpers.FAQNamespacePrefix,
              WFCUHelpers.tagQuestion,
              WFCUHelpers.FAQNamespaceURI);
          eventElem.InnerText = String.Format("{0}: Questionable Input", Identifier);
          // Prepending places the warning question first in the list, ahead of all process
          // exceptions.
          xnode.PrependChild(eventElem);

          XmlDocumentFragment xdf = doc.CreateDocumentFragment();
          // Paths and key names are escaped before they are inserted into the fragment, so a name
          // containing '<' or '&' stays text.
          xdf.InnerXml = sw2.ToString();

          answerElem = doc.CreateElement(
              WFCUHelpers.FAQNamespacePrefix,
              WFCUHelpers.tagAnswer,
              WFCUHelpers.FAQNamespaceURI);
          answerElem.AppendChild(xdf);
          eventElem.AppendChild(answerElem);

        }
      }
    }
  }

  internal class PortInfo
  {
    public int PortNumber = 0;
    public String PortName = "";
    public String PortType = "";

    public PortInfo(String portname, int portnumber, String porttype)
    {
      PortName = portname;
      PortNumber = portnumber;
      PortType = porttype;
    }
  }
}
