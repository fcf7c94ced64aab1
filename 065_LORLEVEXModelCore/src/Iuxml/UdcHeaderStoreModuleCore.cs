namespace LORLEVEX.Model.Core.Iuxml
{
  using System;
  using LORLEVEX.Utilities;
  using System.Xml;

  /// <summary>
  /// The core parts of a UDC module header file
  /// </summary>
  /// <seealso cref="XmlFileSection" />
  public sealed class UdcHeaderStoreModuleCore : XmlFileSection
  {
    /// <summary>
    /// The XML tag for the file name
    /// </summary>
    private const string XmlTag_FileName = "FileName";

    /// <summary>
    /// The XML tag for the path
    /// </summary>
    private const string XmlTag_OldModulePath = "ModulePath";
    /// <summary>
    /// The newer tag is always written; the older tag is still read so older files can load.
    /// </summary>
    private const string XmlTag_ModulePath = "ModulePath2";

    /// <summary>
    /// Private backing field for FileName
    /// </summary>
    private string m_fileName = string.Empty;

    /// <summary>
    /// Private backing field for ModulePath
    /// </summary>
    private string m_modulePath = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="UdcHeaderStoreModuleCore"/> class.
    /// </summary>
    public UdcHeaderStoreModuleCore()
    {
    }

    /// <summary>
    /// Gets or sets the file name
    /// </summary>
    public string FileName
    {
      get { return m_fileName; }
      set { m_fileName = value; }
    }

    /// <summary>
    /// Gets or sets the module path - the full path string, of form LogicalName@ParentNodeName@ParentParentNodeName
    /// </summary>
    public string ModulePath
    {
      get { return m_modulePath; }
      set { m_modulePath = value; }
    }

    /// <summary>
    /// Writes out this object as XML
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> to write to</param>
    internal override void Save(XmlWriter writer)
    {
      // A header must name its file; saving without one throws instead of writing a header that
      // Load would reject.
      if (string.IsNullOrEmpty(FileName)) {
        throw new InvalidOperationException("No filename set for header file");
      }

      writer.WriteElementString(XmlTag_FileName, FileName);
      writer.WriteElementString(XmlTag_ModulePath, ModulePath);
    }

    /// <summary>
    /// initializes this object from xml
    /// </summary>
    /// <param name="reader">The XML to initialize from</param>
    internal override void Load(XmlReaderEx reader)
    {
      // Fields are reset so values from an earlier load don't carry over into this one.
      FileName = null;
      m_modulePath = string.Empty;

      foreach (var innerNode in reader.ChildNodes) {
        switch (reader.Name) {
        case XmlTag_FileName:
          FileName = reader.ReadElementContentAsString();
          break;
        case XmlTag_OldModulePath:
          // When both tags are present, ModulePath2 wins whatever order they appear in; an old
          // ModulePath is taken only if no path is set yet.
          if (!m_modulePath.IsNullOrEmpty()) {
            break;
          }
          m_modulePath = reader.ReadElementContentAsString();
          break;
        case XmlTag_ModulePath:
          m_modulePath = reader.ReadElementContentAsString();
          break;
        }
      }

      // A missing or empty file name fails the whole load, even if the other elements were read.
      if (FileName.IsNullOrEmpty()) {
        throw new InvalidOperationException("No filename in header file");
      }
    }
  }
}
