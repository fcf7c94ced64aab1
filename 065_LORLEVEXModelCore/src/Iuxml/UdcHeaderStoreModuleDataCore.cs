namespace LORLEVEX.Model.Core.Iuxml
{
  using System;
  using LORLEVEX.Utilities;
  using System.Globalization;
  using System.Xml;

  /// <summary>
  /// An class representing the core UDC module data
  /// </summary>
  public sealed class UdcHeaderStoreModuleDataCore : XmlFileSection
  {
    /// <summary>
    /// The XML tag for the FileName
    /// </summary>
    private const string XmlTag_FileName = "FileName";

    /// <summary>
    /// The XML tag for the data guid
    /// </summary>
    private const string XmlTag_DataGuid = "DataGuid";

    /// <summary>
    /// Private backing field for FileName
    /// </summary>
    private string m_fileName;

    /// <summary>
    /// Private backing field for DataGuid
    /// </summary>
    private Guid m_dataGuid;

    /// <summary>
    /// Gets or sets the file name
    /// </summary>
    public string FileName
    {
      get { return m_fileName; }
      set { m_fileName = value; }
    }

    /// <summary>
    /// Gets or sets the data guid
    /// </summary>
    public Guid DataGuid
    {
      get { return m_dataGuid; }
      set { m_dataGuid = value; }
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
      // The guid is written in "D" format with the invariant culture, which Guid.Parse in Load
      // reads back.
      writer.WriteElementString(XmlTag_DataGuid, DataGuid.ToString("D", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// initializes this object from xml
    /// </summary>
    /// <param name="reader">The XML to initialize from</param>
    internal override void Load(XmlReaderEx reader)
    {
      // Only the file name is reset; if the element is absent, DataGuid keeps its earlier value.
      FileName = null;
      foreach (var innerNode in reader.ChildNodes) {
        switch (reader.Name) {
        case XmlTag_FileName:
          FileName = reader.ReadElementContentAsString();
          break;
        case XmlTag_DataGuid:
          // A malformed guid makes Guid.Parse throw, which ends the load.
          DataGuid = Guid.Parse(reader.ReadElementContentAsString());
          break;
        }
      }

      if (FileName.IsNullOrEmpty()) {
        throw new InvalidOperationException("No filename in header file");
      }
    }
  }
}
