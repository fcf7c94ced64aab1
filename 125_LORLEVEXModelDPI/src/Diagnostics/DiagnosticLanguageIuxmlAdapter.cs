/*
 * Converts diagnostic language data to and from XML: for each diagnostic number it holds a name
 * and units, and enum items also hold byte-to-text enumerations. SaveData writes a Diagnostics
 * element with one DiagX child per entry. Each item's attributes and children are handed to a
 * shared InstanceAdapter, chosen by the item's runtime type. LoadData reads the same layout with
 * its own private readers and builds a plain or enum item from the DiagType attribute. The nested
 * adapters split saving and loading into virtual hooks, so the enum variant only adds its type
 * attribute and its Enumerations children.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
  public class DiagnosticLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
  {
    #region Creation and Manipulation

    public RecordInfo CreateEmptyData()
    {
      DiagnosticLanguageData data = new DiagnosticLanguageData();
      return data;
    }

    /// <summary>
    /// The target must implement IDpiDiagnosticsClass and the record must be
    /// DiagnosticLanguageData; otherwise the cast throws InvalidCastException.
    /// </summary>
    public void SetData(RecordInfo databaseData, IDataManager target)
    {
      IDpiDiagnosticsClass castTarget = (IDpiDiagnosticsClass)target;

      castTarget.SetLanguageData((DiagnosticLanguageData)databaseData);
    }

    #endregion

    #region Version

    /// <summary>
    /// Version1 is the newest format this adapter reports handling.
    /// </summary>
    public Version MaxSupportedVersion
    {
      get
      {
        return DpiModuleData.Version1;
      }
    }

    #endregion

    #region Save
    private const string s_XmlDiagnostics = "Diagnostics";

    private const string s_XmlDiagX = "DiagX";
    private const string s_XmlNum = "Num";
    /// <summary>
    /// Optional attribute: when it is absent the item is read as Normal, and the value "Enum"
    /// selects the enum variant.
    /// </summary>
    private const string s_XmlDiagType = "DiagType";
    
    public void SaveData(RecordInfo databaseData, XmlWriter writer)
    {
      DiagnosticLanguageData castData = (DiagnosticLanguageData)databaseData;

      #region Diags

      // An empty dictionary writes no Diagnostics element at all, and LoadData then finds nothing
      // and returns empty data, so the round trip still holds.
      if (castData.Diagnostics.Count > 0)
      {
        writer.WriteStartElement(s_XmlDiagnostics);
        foreach (KeyValuePair<ushort, DiagnosticLanguageItemData> dx in castData.Diagnostics)
        {
          writer.WriteStartElement(s_XmlDiagX);
          // The key is written in hex with ToHexString and read back with Math2.ParseHexUShort in
          // ReadDiagnostic.
          writer.WriteAttributeString(s_XmlNum, dx.Key.ToHexString());

          // Writes the DiagType, Name and Units attributes and any enum children into the
          // still-open DiagX element, so it must run before WriteEndElement.
          InstanceAdapter.Save(dx.Value, writer);
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }
      #endregion

    }
    #endregion


    #region Load
    public RecordInfo LoadData(XmlReaderEx reader)
    {
      DiagnosticLanguageData instanceDefinitionData = new DiagnosticLanguageData();

      // Only Diagnostics children are read; any other element is passed over without error.
      foreach (string childNode in reader.ChildNodes)
      {
        string name = reader.Name;
        if (name == DiagnosticLanguageIuxmlAdapter.s_XmlDiagnostics)
        {
          instanceDefinitionData.Diagnostics.AddRange(ReadDiagnostics(reader));
        }
      }
      return instanceDefinitionData;
    }

    private IDictionary<ushort, DiagnosticLanguageItemData> ReadDiagnostics(XmlReaderEx reader)
    {
      IDictionary<ushort, DiagnosticLanguageItemData> temp = new Dictionary<ushort, DiagnosticLanguageItemData>();
      foreach (string childNode in reader.ChildNodes)
      {
        if (reader.Name == DiagnosticLanguageIuxmlAdapter.s_XmlDiagX)
        {
          // Dictionary.Add throws ArgumentException when two DiagX elements share a Num, so a
          // duplicate number aborts the load.
          temp.Add(ReadDiagnostic(reader));
        }
      }

      return temp;
    }

    private KeyValuePair<ushort, DiagnosticLanguageItemData> ReadDiagnostic(XmlReaderEx reader)
    {
      // Num is required; a DiagX element without it fails the whole load.
      if (!reader.MoveToAttribute(s_XmlNum))
      {
        throw new Exception("No Number defined for diagnostic in DB file");
      }
      ushort diagNum = Math2.ParseHexUShort(reader.Value);

      string diagType = s_XmlNormalType;
      if (reader.MoveToAttribute(s_XmlDiagType))
      {
        diagType = reader.Value;
      }

      // ReadSubtree has to start on the element node, so the reader is moved back off the
      // attribute it last visited. The subreader then exposes the DiagX element's own attributes
      // and children.
      reader.MoveToElement();
      XmlReaderEx subReader = new XmlReaderEx(reader.ReadSubtree());

      DiagnosticLanguageItemData definition;
      // Only the exact value "Enum" yields an enum item; any other DiagType, including an unknown
      // one, gives a plain item without logging.
      if (diagType == s_XmlEnumType)
      {
        definition = new DiagnosticLanguageItemEnumData();
      }
      else
      {
        definition = new DiagnosticLanguageItemData();
      }
      ReadDiagnosticInstance(definition, subReader);

      return new KeyValuePair<ushort, DiagnosticLanguageItemData>(diagNum, definition);
    }

    private void ReadDiagnosticInstance(DiagnosticLanguageItemData instanceDefinitionData, XmlReaderEx reader)
    {
      ReadDiagnosticInstanceAttributes(instanceDefinitionData, reader);
      // The as cast yields null for plain items, which ReadDiagnosticInstanceChildren treats as
      // having no child data.
      ReadDiagnosticInstanceChildren(instanceDefinitionData as DiagnosticLanguageItemEnumData, reader);
    }

    public const string s_XmlName = "Name";
    public const string s_XmlUnits = "Units";

    private void ReadDiagnosticInstanceAttributes(DiagnosticLanguageItemData instanceDefinitionData, XmlReaderEx reader)
    {
      // Num and DiagType are also among these attributes and fall through to the default case;
      // only Name and Units are stored.
      foreach (string attr in reader.Attributes)
      {
        switch (reader.Name)
        {
          case DiagnosticLanguageIuxmlAdapter.s_XmlName:
            instanceDefinitionData.Name = reader.Value;
            break;

          case DiagnosticLanguageIuxmlAdapter.s_XmlUnits:
            instanceDefinitionData.Units = reader.Value;
            break;
          default:
            break;
        }
      }
    }


    /// <summary>
    /// s_XmlEnumType is the DiagType attribute value, while s_XmlEnum is the element name of one
    /// enumeration entry; both are "Enum".
    /// </summary>
    public const string s_XmlEnumType = "Enum";
    public const string s_XmlEnumerations = "Enumerations";
    public const string s_XmlEnum = "Enum";
    public const string s_XmlVal = "Val";
    public const string s_XmlText = "Text";

    private void ReadDiagnosticInstanceChildren(DiagnosticLanguageItemEnumData instanceDefinitionData, XmlReaderEx reader)
    {
      // Plain items arrive here as null and have no children to read.
      if (instanceDefinitionData.IsNull())
      {
        return;
      }
      foreach (string childNode in reader.ChildNodes)
      {
        string name = reader.Name;
        if (name == DiagnosticLanguageIuxmlAdapter.s_XmlEnumerations)
        {
          instanceDefinitionData.Enumerations.AddRange(ReadDiagnosticInstanceEnumerations(reader));
        }
      }
    }

    private IDictionary<byte, string> ReadDiagnosticInstanceEnumerations(XmlReaderEx reader)
    {
      IDictionary<byte, string> temp = new Dictionary<byte, string>();
      foreach (string childNode in reader.ChildNodes)
      {
        if (reader.Name == DiagnosticLanguageIuxmlAdapter.s_XmlEnum)
        {
          // Each Enum element needs both Val and Text; if either is missing, the method throws and
          // the load stops.
          if (!reader.MoveToAttribute(DiagnosticLanguageIuxmlAdapter.s_XmlVal))
          {
            throw new Exception("No Value for Enumeration");
          }
          // Val is parsed as hex into a single byte, so at most 256 distinct enumeration values
          // exist per item.
          byte value = Math2.ParseHexByte(reader.Value);

          if (!reader.MoveToAttribute(DiagnosticLanguageIuxmlAdapter.s_XmlText))
          {
            throw new Exception("No Text for Enumeration");
          }
          string text = reader.Value;

          // Add throws on a repeated Val, and the text is stored exactly as read, without
          // trimming.
          temp.Add(value, text);
        }
      }

      return temp;
    }
    #endregion

    #region Type Instance Adapters

    private const string s_XmlNormalType = "Normal";

    /// <summary>
    /// Stateless strategy for one item's XML form. The base class handles normal items, and
    /// InstanceEnumAdapter overrides the hooks for enum items.
    /// </summary>
    private class InstanceAdapter
    {
      private const string s_XmlName = "Name";
      private const string s_XmlUnits = "Units";

      #region Saving

      public static void Save(DiagnosticLanguageItemData itemData, XmlWriter writer)
      {
        InstanceAdapter iAdapter;

        Type itemDataType = itemData.GetType();
        // The test is on the exact runtime type. Any subclass of DiagnosticLanguageItemData other
        // than DiagnosticLanguageItemEnumData is logged as an error and saved as a normal item.
        if (itemDataType == typeof(DiagnosticLanguageItemData))
        {
          iAdapter = InstanceAdapter.s_normalAdapter;
        }
        else if (itemDataType == typeof(DiagnosticLanguageItemEnumData))
        {
          iAdapter = InstanceAdapter.s_bitAdapter;
        }
        else
        {
          var L = Logger.Instance;
          L.Error("Saving diagnostic item definition data.  Data is an unknown type, but saving as default type.  " + itemDataType.ToString());

          iAdapter = InstanceAdapter.s_normalAdapter;
        }

        // The order matters because XmlWriter needs all attributes of an element before its first
        // child element. So the type attribute and Name/Units are written before the children.
        iAdapter.SaveItemTypeAttr(writer);
        iAdapter.SaveAttributeData(itemData, writer);
        iAdapter.SaveChildData(itemData, writer);
      }

      protected virtual void SaveItemTypeAttr(XmlWriter writer)
      {
        // no-op.  No special attr on standard items
      }
      protected virtual void SaveAttributeData(DiagnosticLanguageItemData itemData, XmlWriter writer)
      {
        writer.WriteAttributeString(InstanceAdapter.s_XmlName, itemData.Name);
        // Units is omitted when null or empty, and an absent Units attribute is simply not
        // assigned by the readers.
        if (!String.IsNullOrEmpty(itemData.Units))
        {
          writer.WriteAttributeString(InstanceAdapter.s_XmlUnits, itemData.Units);
        }
      }
      protected virtual void SaveChildData(DiagnosticLanguageItemData itemData, XmlWriter writer)
      {
        // no-op.  No children on standard items
      }
      #endregion

      #region Loading

      /// <summary>
      /// Picks the adapter from DiagType, creates the matching empty item and fills it from the
      /// element's subtree. An unknown DiagType is logged and read as a normal item.
      /// </summary>
      public static DiagnosticLanguageItemData Load(XmlReader reader, Version version)
      {
        InstanceAdapter iAdapter;

        string diagType = s_XmlNormalType;
        if (reader.MoveToAttribute(DiagnosticLanguageIuxmlAdapter.s_XmlDiagType))
        {
          diagType = reader.Value;
        }
        reader.MoveToElement();
        XmlReaderEx subReader = new XmlReaderEx(reader.ReadSubtree());

        switch (diagType)
        {
          case s_XmlNormalType:
            iAdapter = InstanceAdapter.s_normalAdapter;
            break;
          case s_XmlEnumType:
            iAdapter = InstanceAdapter.s_bitAdapter;
            break;
          default:
            var L = Logger.Instance;
            L.Error("Found Param of unknown type, treating as normal value.  " + diagType);

            iAdapter = InstanceAdapter.s_normalAdapter;
            break;
        }

        DiagnosticLanguageItemData itemData = iAdapter.CreateEmptyData();
        iAdapter.LoadData(itemData, subReader, version);

        return itemData;
      }

      protected virtual DiagnosticLanguageItemData CreateEmptyData()
      {
        return new DiagnosticLanguageItemData();
      }

      /// <summary>
      /// Attributes are processed before child elements. The handled flags are not acted on, so
      /// unrecognised attributes and children are ignored.
      /// </summary>
      protected virtual void LoadData(DiagnosticLanguageItemData itemData, XmlReaderEx reader, Version version)
      {
        bool handled;
        foreach (string attr in reader.Attributes)
        {
          HandleAttrRead(itemData, reader, reader.Name, out handled);
        }

        foreach (string child in reader.ChildNodes)
        {
          HandleChildRead(itemData, reader, reader.Name, out handled);
        }
      }

      protected virtual void HandleAttrRead(DiagnosticLanguageItemData itemData, XmlReaderEx reader, string name, out bool handled)
      {
        handled = true;
        switch (name)
        {
          case InstanceAdapter.s_XmlName:
            itemData.Name = reader.Value;
            break;
          case InstanceAdapter.s_XmlUnits:
            itemData.Units = reader.Value;
            break;
          default:
            handled = false;
            break;
        }
      }
      /// <summary>
      /// Normal items have no children, so nothing is handled at this level.
      /// </summary>
      protected virtual void HandleChildRead(DiagnosticLanguageItemData itemData, XmlReaderEx reader, string name, out bool handled)
      {
        handled = false;
      }


      #endregion

      #region Instances

      /// <summary>
      /// Neither adapter keeps per-call state, so one instance of each serves every save and load.
      /// </summary>
      private static InstanceAdapter s_normalAdapter = new InstanceAdapter();
      private static InstanceEnumAdapter s_bitAdapter = new InstanceEnumAdapter();

      #endregion
    }

    private class InstanceEnumAdapter : InstanceAdapter
    {
      public const string s_XmlEnumType = "Enum";
      private const string s_XmlEnumerations = "Enumerations";
      private const string s_XmlEnum = "Enum";
      private const string s_XmlVal = "Val";
      private const string s_XmlText = "Text";


      protected override void SaveItemTypeAttr(XmlWriter writer)
      {
        writer.WriteAttributeString(DiagnosticLanguageIuxmlAdapter.s_XmlDiagType, InstanceEnumAdapter.s_XmlEnumType);
      }

      /// <summary>
      /// Writes an Enumerations element whenever the item is enum data, even with no entries,
      /// holding one Enum child per value with its hex Val and Text.
      /// </summary>
      protected override void SaveChildData(DiagnosticLanguageItemData itemData, XmlWriter writer)
      {
        base.SaveChildData(itemData, writer);

        DiagnosticLanguageItemEnumData castParam = itemData as DiagnosticLanguageItemEnumData;
        if (castParam.IsNotNull())
        {
          writer.WriteStartElement(s_XmlEnumerations);
          foreach (KeyValuePair<byte, string> option in castParam.Enumerations)
          {
            writer.WriteStartElement(s_XmlEnum);
            writer.WriteAttributeString(s_XmlVal, option.Key.ToHexString());
            writer.WriteAttributeString(s_XmlText, option.Value);
            writer.WriteEndElement();
          }
          writer.WriteEndElement();
        }

      }

      protected override DiagnosticLanguageItemData CreateEmptyData()
      {
        return new DiagnosticLanguageItemEnumData();
      }
      /// <summary>
      /// The base gets the first chance at the child; only then does this class claim an
      /// Enumerations child, and any other child stays unhandled.
      /// </summary>
      protected override void HandleChildRead(DiagnosticLanguageItemData itemData, XmlReaderEx reader, string name, out bool handled)
      {
        base.HandleChildRead(itemData, reader, name, out handled);

        if (handled)
        {
          return;
        }
        if (name == s_XmlEnumerations)
        {
          ReadEnumerations((DiagnosticLanguageItemEnumData)itemData, reader);
          handled = true;
        }
      }
      private void ReadEnumerations(DiagnosticLanguageItemEnumData itemData, XmlReaderEx reader)
      {
        foreach (string subChild in reader.ChildNodes)
        {
          if (reader.Name == s_XmlEnum)
          {
            if (!reader.MoveToAttribute(s_XmlVal))
            {
              throw new Exception("No Value for Enumeration");
            }
            byte value = Math2.ParseHexByte(reader.Value);

            if (!reader.MoveToAttribute(s_XmlText))
            {
              throw new Exception("No Text for Enumeration");
            }
            string text = reader.Value;

            // Unlike Add, the indexer lets a later entry with the same Val replace an earlier one,
            // and the text is trimmed before it is stored.
            itemData.Enumerations[value] = text.Trim();
          }
        }
      }
    }

    #endregion
  }
}
