using System;
using System.Xml;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
  /// <summary>
  /// This class is used to get the Name/Description live data to and from Iuxml stream.
  /// </summary>
  public class NameDescriptionLiveIuxmlAdapter : IBaseIuxmlAdapter
  {
		#region IBaseIuxmlAdapter Members

    /// <summary>
    /// Create an empty live data structure.
    /// </summary>
    /// <returns></returns>
    public RecordInfo CreateEmptyData()
    {
      return new NameDescriptionLiveData();
    }

    /// <summary>
    /// This is the xml name for the name value.
    /// </summary>
    private const string s_XmlName = "Name";

    /// <summary>
    /// This is the xml name for the description value.
    /// </summary>
    private const string s_XmlDescription = "Description";

    /// <summary>
    /// This is the xml name for the IsOptional value.
    /// </summary>
    private const string s_XmlIsOptional = "IsOptional";

    /// <summary>
    /// Maximum version supported by this object.
    /// </summary>
    public Version MaxSupportedVersion
    {
      get { return NameDescriptionClass.Version1; }
    }

    /// <summary>
    /// Save all the info out to the XML stream.
    /// </summary>
    /// <param name="databaseData"></param>
    /// <param name="writer"></param>
    public void SaveData(RecordInfo databaseData, XmlWriter writer)
    {
      NameDescriptionLiveData nameDescData = (NameDescriptionLiveData)databaseData;
      // Name and Description elements are left out when they have no content. IsOptional is always
      // written.
      if (nameDescData.Name.HasContent())
        writer.WriteElementString(s_XmlName, nameDescData.Name);
      if (nameDescData.Description.HasContent())
        writer.WriteElementString(s_XmlDescription, nameDescData.Description);
      writer.WriteElementString(s_XmlIsOptional, nameDescData.IsOptional.ToString());
    }

    /// <summary>
    /// Load data from the current location in "reader", get all the info back and wrap it
    /// up in the proper LiveData class.
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    public RecordInfo LoadData(XmlReaderEx reader)
    {
      NameDescriptionLiveData nameDescData = new NameDescriptionLiveData();
      // The switch reads reader.Name, not the loop variable. Element names that are not recognised
      // are skipped.
      foreach (string childNode in reader.ChildNodes)
      {
        switch (reader.Name)
        {
          case s_XmlName:
            nameDescData.Name = reader.ReadElementContentAsString();
            break;
          case s_XmlDescription:
            nameDescData.Description = reader.ReadElementContentAsString();
            break;
          case s_XmlIsOptional:
            // bool.Parse accepts "True" or "False" in any case, matching what SaveData writes. Any
            // other text throws FormatException.
            nameDescData.IsOptional = bool.Parse(reader.ReadElementContentAsString());
            break;
        }
      }
      return nameDescData;
    }

    #endregion
  }
}
