using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters 
{
  /// <summary>
  ///   Live Parameter data adapter
  /// </summary>
  public class ParametersLiveIuxmlAdapter : Core.Iuxml.IBaseIuxmlAdapter
  {
    //XML Parameter Node
		private const string XmlPassword         = "Password2";       
		/// <summary>
		/// These element and attribute names must stay in step with the reader below.
		/// </summary>
		private const string XmlParameters       = "Parameters";      
		private const string XmlParamX           = "ParamX";          
		private const string XmlNum              = "Num";             
		private const string XmlParType          = "ParType";         
		private const string XmlValue             = "Value";           
		private const string XmlLink             = "Link";            
    
    ///<inherit />
    public Version MaxSupportedVersion
    { get { return DpiModuleData.Version1; } }

    ///<inherit />
    public void SaveData(Core.RecordInfo databaseData, System.Xml.XmlWriter writer)
    {
      ParameterLiveData data = (ParameterLiveData)databaseData;
      
      // Only records flagged Live write any content; for other record types the element stays
      // empty.
      if (data.RecordType.HasFlag(Core.RecordTypes.ConfigNvsData))
      {
        // The password is stored as hex text in an element of its own and is omitted when it has
        // no value.
        if (data.Password.HasValue)
          writer.WriteElementString(XmlPassword,    data.Password.Value.ToHexString());

        //Save Parameters
        if (data.Parameters.Count > 0)
        {
          writer.WriteStartElement(XmlParameters);
          foreach(var param in data.Parameters)
          {
            writer.WriteStartElement(XmlParamX);

            //Save the number
            writer.WriteAttributeString(XmlNum,                   param.Key.ToHexString());

            //Save value
            if (param.Value.Value.HasValue)
              writer.WriteAttributeString(XmlValue, param.Value.Value.Value.ToHexString());

            //Save Link
            if (param.Value.Link.HasValue)
              writer.WriteAttributeString(XmlLink,  param.Value.Link.Value.ToHexString());

            writer.WriteEndElement();
          }
          writer.WriteEndElement();
        }   
      }
 
    }

    ///<inherit />
    /// <param name="reader">xml location to load the config data from.</param>
    public Core.RecordInfo LoadData(Utilities.XmlReaderEx reader)
    {
      ParameterLiveData data = new ParameterLiveData();

      foreach (var name in reader.ChildNodes)
      {
        switch (reader.Name)
        {
          case XmlPassword:
            ReadPassword(reader, data);
            break;
          case XmlParameters:
            ReadParameters(reader, data);
            break;
        }
      }
      return data;
    }

    /// <summary>
    ///   Reads parameters base node
    /// </summary>
    /// <param name="reader">xml reader to read from</param>
    /// <param name="data">data to be updated with read values</param>
    private void ReadParameters(Utilities.XmlReaderEx reader, ParameterLiveData data)
    {
      foreach (var name in reader.ChildNodes)
      {
        if (reader.Name == XmlParamX)
          ReadParameter(reader, data);
      }
    }


    /// <summary>
    ///   Reads a single parameter
    /// </summary>
    /// <param name="reader">xml reader to read from</param>
    /// <param name="data">data to be updated with read values</param>
    private void ReadParameter(Utilities.XmlReaderEx reader, ParameterLiveData data)
    {
      ushort parameterNumber;

      // Normal is the default if not defined
      string parType = "Normal";

      //Get the Parameter Number
      if (!reader.MoveToAttribute(XmlNum))
        throw new Exception("No Number defined for parameter in file"); 

      // A ParamX without Num throws and stops the whole load.
      parameterNumber = reader.Value.ParseHexUShort();

      // Get the parameter type that the data defines
      if (reader.MoveToAttribute(XmlParType))
        parType = reader.Value;

      //Move the reader back to the node from the subtree process
      reader.MoveToElement();

      //Move the sub reader to the right spot
      Utilities.XmlReaderEx subReader = new Utilities.XmlReaderEx(reader.ReadSubtree());

      ParameterLiveItemData param;

      // Every ParType currently yields the same item type; unknown types are only logged.
      switch (parType)
      {
        case "Normal":
          param = new ParameterLiveItemData();
          break;
        default:
          Logger.Instance.Error("Found Param of unknown type, treating as normal value.  #:" + parameterNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
          param = new ParameterLiveItemData();
          break;
      }
         

      //Read the data from attributes
      foreach (var name in subReader.Attributes)
      {
        switch (subReader.Name)
        {
          case XmlValue:
            // Values are read through the outer reader; this relies on the subtree reader sharing
            // its position with the reader it wraps, since reader and subReader are different
            // objects.
            param.Value = reader.Value.ParseHexUInt();
            break;
          case XmlLink:
            param.Link = reader.Value.ParseHexUShort();
            break;
        }
      }

      //Save the data out
      data.Parameters[parameterNumber] = param;
    }

    /// <summary>
    /// Method to read the password
    /// </summary>
    /// <param name="reader">reader to read from</param>
    /// <param name="data">data to be updated with read values</param>
    private void ReadPassword(Utilities.XmlReaderEx reader, ParameterLiveData data)
    {
      String pass = reader.ReadElementContentAsString();

      // An empty Password element leaves the password unset rather than failing the hex parse.
      if (!String.IsNullOrEmpty(pass))
        data.Password = pass.ParseHexUShort();
    }
  }
}
