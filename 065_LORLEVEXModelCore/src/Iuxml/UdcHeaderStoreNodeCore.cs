namespace LORLEVEX.Model.Core.Iuxml
{
  using System;
  using LORLEVEX.Utilities;
  using System.Xml;
  using System.Globalization;

  /// <summary>
  /// Information from a node header file core
  /// </summary>
  public sealed class UdcHeaderStoreNodeCore : XmlFileSection
  {
    /// <summary>
    /// The XML tag for the FileName
    /// </summary>
    private const string XmlTag_FileName = "FileName";

    /// <summary>
    /// The XML tag for application name
    /// </summary>
    private const string XmlTag_AppName = "AppName";

    /// <summary>
    /// The XML tag for the custom xml tag
    /// </summary>
    private const string XmlTag_CustomXmlTag = "CustomXmlTag";

    /// <summary>
    /// The XML tag for the node connection
    /// </summary>
    private const string XmlTag_Connection = "Connection";

    /// <summary>
    /// The XML tag for the node connection's path
    /// </summary>
    private const string XmlTag_Path = "Path";

    /// <summary>
    /// The XML tag for the node connection's creator
    /// </summary>
    private const string XmlTag_NodeCreator = "NodeCreator";

    /// <summary>
    /// The XML tag for the node connection's guid
    /// </summary>
    private const string XmlTag_ConnectionGuid = "ConnectionGuid";

    /// <summary>
    /// Private backing field for FileName
    /// </summary>
    private string m_fileName;

    /// <summary>
    /// Private backing field for ApplicationName
    /// </summary>
    private string m_applicationName;

    /// <summary>
    /// Private backing field for CustomXmlTag
    /// </summary>
    private XmlNode m_customXmlTag;

    /// <summary>
    /// Private backing field for ConnectionInfo
    /// </summary>
    private ConnectionInfo m_connectionInfo;

    /// <summary>
    /// Gets or sets the file name
    /// </summary>
    public string FileName
    {
      get { return m_fileName; }
      set { m_fileName = value; }
    }

    /// <summary>
    /// Gets or sets the application name
    /// </summary>
    public string ApplicationName
    {
      get { return m_applicationName; }
      set { m_applicationName = value; }
    }

    /// <summary>
    /// Gets or sets the custom xml tag
    /// </summary>
    public XmlNode CustomXmlTag
    {
      get { return m_customXmlTag; }
      set { m_customXmlTag = value; }
    }

    /// <summary>
    /// Gets or sets the connection info
    /// </summary>
    public ConnectionInfo ConnectionInfo
    {
      get { return m_connectionInfo; }
      set { m_connectionInfo = value; }
    }

    /// <summary>
    /// Writes this object out as XML
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> to write to</param>
    internal override void Save(XmlWriter writer)
    {
      if (string.IsNullOrEmpty(FileName)) {
        throw new InvalidOperationException("No filename set for header file");
      }

      writer.WriteElementString(XmlTag_FileName, FileName);
      // An empty or missing application name is left out of the file, and Load then leaves
      // ApplicationName unchanged.
      if (ApplicationName.HasContent()) {
        writer.WriteElementString(XmlTag_AppName, ApplicationName);
      }

      if (CustomXmlTag.IsNotNull()) {
        writer.WriteStartElement(XmlTag_CustomXmlTag);
        // A tag loaded by Load is the CustomXmlTag element itself, so only its content is written.
        if (CustomXmlTag.Name == XmlTag_CustomXmlTag) {
          CustomXmlTag.WriteContentTo(writer);
        }
        else {
          CustomXmlTag.WriteTo(writer);
        }
        writer.WriteEndElement();
      }

      if (ConnectionInfo.IsNotNull()) {
        // The outer Connection element holds an inner Connection element for the connection type,
        // which ReadConnection tells apart by its position among the children.
        writer.WriteStartElement(XmlTag_Connection);
        {
          writer.WriteStartElement(XmlTag_Connection);
          ConnectionInfo.ConnectionType.Save(writer);
          writer.WriteEndElement();

          writer.WriteElementString(XmlTag_Path, ConnectionInfo.ConnectionPath);

          writer.WriteStartElement(XmlTag_NodeCreator);
          ConnectionInfo.NodeCreatorType.Save(writer);
          writer.WriteEndElement();

          writer.WriteElementString(XmlTag_ConnectionGuid, ConnectionInfo.ConnectionGuid.ToString("D", CultureInfo.InvariantCulture));
        }

        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// initializes this object from xml
    /// </summary>
    /// <param name="reader">The XML to initialize from</param>
    internal override void Load(XmlReaderEx reader)
    {
      // Fields are not reset here, so values missing from the XML keep whatever the object held
      // before.
      foreach (var innerNode in reader.ChildNodes) {
        switch (reader.Name) {
        case XmlTag_AppName:
          ApplicationName = reader.ReadElementContentAsString();
          break;
        case XmlTag_FileName:
          FileName = reader.ReadElementContentAsString();
          break;
        case XmlTag_CustomXmlTag:
          // The custom tag is read as a detached node in a new document, so it does not belong to
          // the document being read.
          CustomXmlTag = new XmlDocument().ReadNode(reader);
          break;
        case XmlTag_Connection:
          ConnectionInfo = ReadConnection(reader);
          break;
        }
      }

      if (FileName.IsNullOrEmpty()) {
        throw new InvalidOperationException("No filename in header file");
      }
    }

    /// <summary>
    /// Reads connection info out of an XML file
    /// </summary>
    /// <param name="reader">The XML to read</param>
    /// <returns>The <see cref="ConnectionInfo"/> read from the XML</returns>
    private static ConnectionInfo ReadConnection(XmlReaderEx reader)
    {
      TypeInfo connectionType = null;
      string path = null;
      TypeInfo creatorType = null;
      Guid guid = Guid.Empty;

      foreach (var node in reader.ChildNodes) {
        switch (reader.Name) {
        case XmlTag_Connection:
          connectionType = new TypeInfo(reader);
          break;
        case XmlTag_Path:
          path = reader.ReadElementContentAsString();
          break;
        case XmlTag_NodeCreator:
          creatorType = new TypeInfo(reader);
          break;
        case XmlTag_ConnectionGuid:
          guid = Guid.Parse(reader.ReadElementContentAsString());
          break;
        }
      }

      // All four parts are required and a connection guid of Guid.Empty counts as missing; any gap
      // fails the whole header load.
      if (connectionType.IsNull() || path.IsNull() || creatorType.IsNull() || guid.Equals(Guid.Empty)) {
        throw new Exception("Not all required information for connection was present");
      }

      var ret = new ConnectionInfo(connectionType, creatorType, guid, path);
      return ret;
    }
  }
}
