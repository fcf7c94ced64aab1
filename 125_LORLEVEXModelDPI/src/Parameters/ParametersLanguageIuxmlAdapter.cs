/*
 * Converts parameter language records to and from XML. A record holds an optional DisabledText
 * element and a Parameters element with one ParamX element per parameter, keyed by a hex Num
 * attribute. The nested InstanceAdapter writes and reads each parameter's own content. It chooses
 * the normal, enumeration or reference variant from the item's runtime type when saving and from
 * the ParType attribute when loading. The subclasses add their own type attribute and child
 * elements. SetData passes a loaded record to the target manager through SetLanguageData.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters 
{
  /// <summary>
  /// Adapter to load and save DPI Parameter Language files.
  /// </summary>
  internal class ParametersLanguageIuxmlAdapter : Core.Iuxml.IDefinitionIuxmlAdapter
  {
    //XML Language Node
    private const string            XmlParameters     = "Parameters";                          
    /// <summary>
    /// One ParamX element carries Num, ParType, Name and Units as attributes, with any
    /// type-specific child elements nested inside it.
    /// </summary>
    private const string            XmlParamX         = "ParamX";                              
    private const string            XmlNum            = "Num";                                 
    private const string            XmlParType        = "ParType";                             
    private const string            XmlDisabledText   = "DisabledText";   

    ///<inherit/>
    public Core.RecordInfo CreateEmptyData()
    {
      return new ParameterLanguageData();
    }

    ///<inherit/>
    public void SetData(Core.RecordInfo databaseData, Core.IDataManager target)
    {
        ((IDpiParametersClass)target).SetLanguageData((ParameterLanguageData)databaseData);
    }

    ///<inherit/>
    public Version MaxSupportedVersion
    { get { return DpiModuleData.Version1; } }

    ///<inherit/>
    public void SaveData(Core.RecordInfo databaseData, System.Xml.XmlWriter writer)
    {
      // A record of any other type makes this cast throw InvalidCastException.
      ParameterLanguageData data = (ParameterLanguageData)databaseData;

      //Save the disabled text
      if (!data.DisabledText.IsNullOrEmpty())
        writer.WriteElementString(XmlDisabledText,    data.DisabledText);

      //Save parameters
      if (data.Parameters.Count > 0)
      {
        // The Parameters element is written only when the record has at least one parameter. An
        // empty dictionary writes nothing, and loading that output gives an empty dictionary
        // again.
        writer.WriteStartElement(XmlParameters);
        foreach(var param in data.Parameters)
        {
          // Num must be written while the start tag is still open. InstanceAdapter.Save likewise
          // writes every attribute before any child element, because XmlWriter accepts attributes
          // only before child content begins.
          writer.WriteStartElement(XmlParamX);

          //Save the number
          writer.WriteAttributeString(XmlNum,                   param.Key.ToHexString());

          //Save the Data
          InstanceAdapter.Save(param.Value,                     writer);

          writer.WriteEndElement(); //Param        
        }
        writer.WriteEndElement(); //Parameters
      }   
    
    }

    ///<inherit/>
    public Core.RecordInfo LoadData(Utilities.XmlReaderEx reader)
    {
      ParameterLanguageData data = new ParameterLanguageData();

      // The switch ignores child elements it does not recognise. If DisabledText appears more than
      // once, the last one is kept.
      foreach (var name in reader.ChildNodes)
      {
        switch (reader.Name)
        {
          case XmlDisabledText:
            data.DisabledText       = reader.ReadElementContentAsString();
            break;
          case XmlParameters:
            ReadParameters(data, reader);
            break;
        }
      }

      return data;
    }

    /// <summary>
    ///   Reads parameters base node
    /// </summary>
    /// <param name="data">data to be updated with read values</param>
    /// <param name="reader">xml reader to read from</param>
    private void ReadParameters(ParameterLanguageData data, Utilities.XmlReaderEx reader)
    {
      foreach (var name in reader.ChildNodes)
      {
        if (reader.Name == XmlParamX)
          ReadParameter(data, reader);
      }
    }


    /// <summary>
    ///   Reads a single parameter
    /// </summary>
    /// <param name="data">data to be updated with read values</param>
    /// <param name="reader">xml reader to read from</param>
    private void ReadParameter(ParameterLanguageData data, Utilities.XmlReaderEx reader)
    {
      // A ParamX element without Num throws, which aborts the load of the whole record.
      if (!reader.MoveToAttribute(XmlNum))
        throw new Exception("No Number defined for parameter in Language file"); 

      // Parsed as hexadecimal, matching the ToHexString form used when saving.
      ushort parameterNumber = reader.Value.ParseHexUShort();

      ParameterLanguageItemData item = InstanceAdapter.Load(reader, data.Version);
      // The indexer is used, so a repeated parameter number replaces the earlier entry instead of
      // throwing.
      data.Parameters[parameterNumber] = item;
    }

    ///<inheritdoc />
    private class InstanceAdapter
    {
      //XML Parameter Node
      private const string XmlName       = "Name";
      private const string XmlUnits      = "Units";

      /// <summary>
      /// These three shared instances keep no per-call state. Every save and load reuses them, and
      /// the base class itself serves the "Normal" type.
      /// </summary>
      private static InstanceAdapter            s_normalAdapter = new InstanceAdapter();
      private static InstanceEnumAdapter        s_bitAdapter  = new InstanceEnumAdapter();
      private static InstanceReferenceAdapter   s_indAdapter  = new InstanceReferenceAdapter();

      /// <summary>
      /// Saves the provided parameterItemData to the xml writer.
      /// </summary>
      /// <param name="itemData">The instance data to save.</param>
      /// <param name="writer"></param>
      public static void Save(ParameterLanguageItemData itemData, System.Xml.XmlWriter writer)
      {
        InstanceAdapter adapter;
        // The type must match exactly. A subclass of any of these three types falls through to the
        // error branch and is saved as a normal item, so its extra fields are not written.
        Type type = itemData.GetType();

        if (type == typeof(ParameterLanguageItemData))
          adapter = s_normalAdapter;
        else if (type == typeof(ParameterLanguageItemEnumData))
          adapter = s_bitAdapter;
        else if (type == typeof(ParameterLanguageItemReferenceData))
          adapter = s_indAdapter;
        else
        {
          Logger.Instance.Error("Saving parameter item definition data.  Data is an unknown type, but saving as default type.  " + type.ToString());  
          adapter = s_normalAdapter;
        }
        
        // The type attribute is written first, then the remaining attributes, then the child
        // elements. A normal item writes no ParType at all, and Load reads a missing ParType as
        // "Normal", so the round trip matches.
        adapter.SaveItemTypeAttr(writer);
        adapter.SaveAttributeData(itemData, writer);
        adapter.SaveChildData(itemData, writer);
      }

      /// <summary>
      /// Saves the type data.
      /// </summary>
      /// <param name="writer">The output to save the data.</param>
      protected virtual void SaveItemTypeAttr(System.Xml.XmlWriter writer)
      {
      }
      /// <summary>
      /// Saves the instance attribute data.
      /// </summary>
      /// <param name="itemData">The instance data to save.</param>
      /// <param name="writer">The output to save the data.</param>
      protected virtual void SaveAttributeData(ParameterLanguageItemData itemData, System.Xml.XmlWriter writer)
      {
        // Name is always written. Units is written only when it is not empty, so on load it keeps
        // whatever value the new item starts with.
        writer.WriteAttributeString(XmlName,    itemData.Name);
        if (!string.IsNullOrEmpty(itemData.Units))
          writer.WriteAttributeString(XmlUnits, itemData.Units);
      }
      /// <summary>
      /// Saves the instance child node data.
      /// </summary>
      /// <param name="itemData">The instance data to save.</param>
      /// <param name="writer">The output to save the data.</param>
      protected virtual void SaveChildData(ParameterLanguageItemData itemData, System.Xml.XmlWriter writer)
      {
      }
      
      /// <summary>
      /// Loads an instance from the provided xml reader
      /// </summary>
      /// <param name="reader">The location to load the config data from.</param>
      /// <param name="version"></param>
      /// <returns>An instance of the data as described in the reader</returns>
      public static ParameterLanguageItemData Load(System.Xml.XmlReader reader, Version version)
      {
        InstanceAdapter adapter;

        //Normal is the default if not defined
        string parType = "Normal";
        
        //Gets the type of parameter data we need to read
        if (reader.MoveToAttribute(XmlParType))
          parType = reader.Value;

        //Moves the reader back to the main node from subtree
        reader.MoveToElement();

        // MoveToAttribute leaves the reader on an attribute, so MoveToElement has to run first.
        // That puts ReadSubtree on the ParamX element, and the sub-reader then sees only this
        // parameter's attributes and children.
        Utilities.XmlReaderEx subReader = new Utilities.XmlReaderEx(reader.ReadSubtree());

        switch (parType)
        {
          case "Normal":
            adapter = s_normalAdapter;
            break;
          case InstanceEnumAdapter.XmlEnumType: 
            adapter = s_bitAdapter;
            break;
          case InstanceReferenceAdapter.XmlParRefType:
            adapter = s_indAdapter;
            break;
          default:
            // An unknown ParType is logged and read as a normal item. Enumerations or ZeroText
            // inside it are then ignored.
            Logger.Instance.Error("Found Param of unknown type, treating as normal value.  " + parType);
            adapter = s_normalAdapter;
            break;
        }

        // The chosen adapter creates the matching data subclass. The casts in the subclass
        // HandleChildRead overrides rely on this.
        ParameterLanguageItemData itemData = adapter.CreateEmptyData();

        adapter.LoadData(itemData, subReader, version);


        return itemData;
      }

      protected virtual ParameterLanguageItemData CreateEmptyData()
      {
        return new ParameterLanguageItemData();
      }

      protected virtual void LoadData(ParameterLanguageItemData itemData, Utilities.XmlReaderEx reader, Version version)
      {
        // Every attribute of ParamX is offered to HandleAttrRead, including Num and ParType, which
        // the base switch does not match and so ignores.
        foreach (var name in reader.Attributes)
        {
          bool handled;
          HandleAttrRead(itemData, reader, reader.Name, out handled);
        }

        foreach (var name in reader.ChildNodes)
        {
          bool handled;
          HandleChildRead(itemData, reader, reader.Name, out handled);
        }
      }

      /// <summary>
      /// The handled flag lets an override call the base first and deal only with names the base
      /// left unhandled.
      /// </summary>
      protected virtual void HandleAttrRead(ParameterLanguageItemData itemData, Utilities.XmlReaderEx reader, String name, out bool handled)
      {
        handled = true;

        switch (name)
        {
          case XmlName:
            // Must Trim trailing '█' marks from old source data      
            itemData.Name = reader.Value.TrimEnd('█');
            break;
          case XmlUnits:
            // Must Trim trailing '█' marks from old source data      
            itemData.Units = reader.Value.TrimEnd('█');
            break;
          default:
            handled = false;
            break;
        }

      }
      /// <summary>
      /// The base recognises no child elements. This is the point where the subclasses chain in
      /// their own elements.
      /// </summary>
      protected virtual void HandleChildRead(ParameterLanguageItemData itemData, Utilities.XmlReaderEx reader, String name, out bool handled)
      {
        handled = false;
      }
    }

    /// <summary>
    /// For the enumeration instance
    /// </summary>
    private class InstanceEnumAdapter : ParametersLanguageIuxmlAdapter.InstanceAdapter
    {
      #region Constants
      /// <summary>
      /// This is the ParType value that marks an enumeration item. Its text is the same as the name
      /// of the child Enum element.
      /// </summary>
      public const string     XmlEnumType             = "Enum";

      private const string    XmlEnumerations         = "Enumerations";
      private const string    XmlEnum                 = "Enum";
      private const string    XmlVal                  = "Val";

      private const string    XmlText                 = "Text";
      #endregion Constants

      protected override void SaveItemTypeAttr(System.Xml.XmlWriter writer)
      {
        writer.WriteAttributeString(XmlParType,    XmlEnumType);
      }

      protected override void SaveChildData(ParameterLanguageItemData itemData, System.Xml.XmlWriter writer)
      {
        base.SaveChildData(itemData, writer);

        // The as cast means an item that is not enumeration data writes no Enumerations element.
        ParameterLanguageItemEnumData data = itemData as ParameterLanguageItemEnumData;
        if (data.IsNotNull())
        {
          writer.WriteStartElement(XmlEnumerations);
          foreach(var enumeration in data.Enumerations)
          {
            writer.WriteStartElement(XmlEnum);
            // The key is written in hex and read back with ParseHexByte.
            writer.WriteAttributeString(XmlVal,                       enumeration.Key.ToHexString());
            writer.WriteAttributeString(XmlText,           enumeration.Value);
            writer.WriteEndElement();
          }
          writer.WriteEndElement();
        }        
      }

      protected override ParameterLanguageItemData CreateEmptyData()
      {
        return new ParameterLanguageItemEnumData();
      }
        
      /// <inheritdoc />
      protected override void HandleChildRead(ParameterLanguageItemData itemData, Utilities.XmlReaderEx reader, String name, out bool handled)
      {
        // The base always reports unhandled, so in practice only the Enumerations element is
        // recognised here.
        base.HandleChildRead(itemData, reader, name, out handled);

        if (handled)
          return;

        if (name == ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnumerations)
        {
          ReadEnumerations((ParameterLanguageItemEnumData)itemData, reader);
          handled = true;
        }        
      }

      /// <summary>
      /// Reads the enumerations
      /// </summary>
      /// <param name="itemData"></param>
      /// <param name="reader"></param>
      private void ReadEnumerations(ParameterLanguageItemEnumData itemData, Utilities.XmlReaderEx reader)
      {
        byte val;
        string text;

        // Elements other than Enum are skipped.
        foreach (var name in reader.ChildNodes)
        {
          if (reader.Name == ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnum)
          {
            // An Enum element without Val or without Text throws, which aborts the whole load.
            if (!reader.MoveToAttribute(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlVal))
              throw new Exception("No Value for Enumeration");

            val = reader.Value.ParseHexByte();

            if (!reader.MoveToAttribute(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlText))
              throw new Exception("No Text for Enumeration");

            text = reader.Value;
          
            // A repeated Val replaces the earlier text.
            itemData.Enumerations[val] = text;
          }
        }
      }
    }

    /// <summary>
    /// For the Indirect instance
    /// </summary>
    private class InstanceReferenceAdapter : ParametersLanguageIuxmlAdapter.InstanceAdapter
    {
      //XML Parameter Node
      public const  string     XmlParRefType         = "ParRef";  
      private const string     XmlZeroText           = "ZeroText";                           

      protected override void SaveItemTypeAttr(System.Xml.XmlWriter writer)
      {
        writer.WriteAttributeString(XmlParType,    XmlParRefType);
      }

      protected override void SaveChildData(ParameterLanguageItemData itemData, System.Xml.XmlWriter writer)
      {
        base.SaveChildData(itemData, writer);

        ParameterLanguageItemReferenceData data = itemData as ParameterLanguageItemReferenceData;
        // ZeroText is written only when it is not empty, so an empty or null ZeroText leaves no
        // element behind.
        if (data.IsNotNull() && !string.IsNullOrEmpty(data.ZeroText))
          writer.WriteElementString(XmlZeroText, data.ZeroText);
      }

      protected override ParameterLanguageItemData CreateEmptyData()
      {
        return new ParameterLanguageItemReferenceData();
      }

      protected override void HandleChildRead(ParameterLanguageItemData itemData, Utilities.XmlReaderEx reader, String name, out bool handled)
      {
        base.HandleChildRead(itemData, reader, name, out handled);

        if (handled)
          return;
        else if (name == XmlZeroText)
        {
          ((ParameterLanguageItemReferenceData)itemData).ZeroText       = reader.ReadElementContentAsString();
          handled = true;
        }
      }

    }

  }

}
