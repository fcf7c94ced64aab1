using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
  /// <summary>
  /// The definition for an Dynamic Peripheral for IUXML.
  /// </summary>
  /// <example>
  /// &lt;ItemList&gt;
  ///     &lt;Item PortNumber="1" FirstParameterNumber="276" FirstActualParameterNumber="276" SecondParameterNumber="288" SecondActualParameterNumber="288" SelectorParameterNumber="282" SelectorActualParameterNumber="282" SelectorEnumerationValue="0"&gt;
  ///     &lt;MapTable&gt;
  ///           &lt;MapEntry FirstParameterValue="0" SecondParameterValue="0" FamilyCode="3" ConfigCode="24" /&gt;
  ///           &lt;MapEntry FirstParameterValue="1" SecondParameterValue="0" FamilyCode="3" ConfigCode="0" /&gt;
  ///           &lt;MapEntry FirstParameterValue="2" SecondParameterValue="4" FamilyCode="3" ConfigCode="1" /&gt;
  ///           &lt;MapEntry FirstParameterValue="3" SecondParameterValue="4" FamilyCode="3" ConfigCode="22" /&gt;
  ///           &lt;MapEntry FirstParameterValue="4" SecondParameterValue="4" FamilyCode="3" ConfigCode="27" /&gt;
  ///           &lt;MapEntry FirstParameterValue="5" SecondParameterValue="4" FamilyCode="3" ConfigCode="29" /&gt;
  ///         &lt;/MapTable&gt;
  ///     &lt;/Item&gt;
  ///     &lt;Item PortNumber="1" FirstParameterNumber="280" FirstActualParameterNumber="280" SecondParameterNumber="290" SecondActualParameterNumber="290" SelectorParameterNumber="283" SelectorActualParameterNumber="283" SelectorEnumerationValue="1"&gt;
  ///       &lt;MapTable&gt;
  ///       &lt;MapEntry FirstParameterValue="0" SecondParameterValue="1" FamilyCode="3" ConfigCode="24" /&gt;
  ///       &lt;MapEntry FirstParameterValue="1" SecondParameterValue="1" FamilyCode="3" ConfigCode="0" /&gt;
  ///       &lt;MapEntry FirstParameterValue="2" SecondParameterValue="5" FamilyCode="3" ConfigCode="1" /&gt;
  ///       &lt;MapEntry FirstParameterValue="3" SecondParameterValue="5" FamilyCode="3" ConfigCode="22" /&gt;
  ///       &lt;MapEntry FirstParameterValue="4" SecondParameterValue="5" FamilyCode="3" ConfigCode="27" /&gt;
  ///       &lt;MapEntry FirstParameterValue="5" SecondParameterValue="5" FamilyCode="3" ConfigCode="29" /&gt;
  ///       &lt;/MapTable&gt;
  ///     &lt;/Item&gt;
  /// &lt;/ItemList&gt;
  /// </example>
  internal class DynamicPeripheralDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter, IDefinitionCacheAdapter
  {
    #region Private Constants

    /// <summary>
    /// These names are the IUXML format shared by SaveData and LoadData. Some differ from the
    /// property names, for example FirstParameterNumber holds FirstSelectionParameterNumber.
    /// Renaming one breaks reading of files already written.
    /// </summary>
    private const string s_XmlItemList = "ItemList";
    private const string s_XmlItem = "Item";
    private const string s_XmlPortNumber = "PortNumber";
    private const string s_XmlFirstParameterNumber = "FirstParameterNumber";
    private const string s_XmlSecondParameterNumber = "SecondParameterNumber";
    private const string s_XmlFirstActualParameterNumber = "FirstActualParameterNumber";
    private const string s_XmlSecondActualParameterNumber = "SecondActualParameterNumber";
    private const string s_XmlSelectorParameterNumber = "SelectorParameterNumber";
    private const string s_XmlSelectorActualParameterNumber = "SelectorActualParameterNumber";
    private const string s_XmlSelectorEnumerationValue = "SelectorEnumerationValue";
    private const string s_XmlMapTable = "MapTable";
    private const string s_XmlMapEntry = "MapEntry";
    private const string s_XmlFirstParameterValue = "FirstParameterValue";
    private const string s_XmlSecondParameterValue = "SecondParameterValue";
    private const string s_XmlFamilyCode = "FamilyCode";
    private const string s_XmlConfigCode = "ConfigCode";

    #endregion

    #region IDefinitionAdapterBase Members

    /// <summary>
    /// Create empty definition data
    /// </summary>
    /// <returns>
    /// Empty definition data
    /// </returns>
    public RecordInfo CreateEmptyData()
    {
      return new DynamicPeripheralDefinitionData();
    }

    /// <summary>
    /// Sets the definition data.
    /// </summary>
    /// <param name="databaseData">the definition data from database.</param>
    /// <param name="target">the target dataManager that definition data is being downloaded to.</param>
    public void SetData(RecordInfo databaseData, IDataManager target)
    {
      IDpiDynamicPeripheralClass dpiDynamicPeripheralClass = (IDpiDynamicPeripheralClass)target;
      dpiDynamicPeripheralClass.DefinitionData = (DynamicPeripheralDefinitionData)databaseData;
    }

    #endregion

    #region IDefinitionIuxmlAdapter Members

    /// <summary>
    /// Gets a version indicating the maximum supported version from this iuxml for the device.
    /// </summary>
    /// <value>
    /// The maximum supported version.
    /// </value>
    public System.Version MaxSupportedVersion
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return DpiModuleData.Version1; }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Loads the device data from a reader containing iuxml.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <returns>
    /// the loaded data.
    /// </returns>
    /// <exception cref="LORLEVEX.Utilities.Iuxml.InvalidIuxmlException">Thrown if iuxml is invalid.</exception>
    public RecordInfo LoadData(XmlReaderEx reader)
    {
      DynamicPeripheralDefinitionData dynamicPeripheralDefinitionData = new DynamicPeripheralDefinitionData();
      foreach (var name in reader.ChildNodes)
      {
        string elementName = reader.Name;
        // Elements other than ItemList are skipped without error.
        if (elementName == s_XmlItemList)
        {
          // Items are appended, so several ItemList elements are merged in document order.
          dynamicPeripheralDefinitionData.Items.AddRange(GetItemData(reader));
        }
      }
      return dynamicPeripheralDefinitionData;
    }

    #endregion

    #region get methods

    private IEnumerable<DynamicPeripheralDefinitionItemData> GetItemData(XmlReaderEx reader)
    {
      List<DynamicPeripheralDefinitionItemData> items = new List<DynamicPeripheralDefinitionItemData>();
      foreach (var name in reader.ChildNodes)
      {
        string elementName = reader.Name;
        // Child elements that are not Item are ignored.
        if (elementName == s_XmlItem)
        {
          items.Add(GetItem(reader));
        }
      }
      return items;
    }

    private DynamicPeripheralDefinitionItemData GetItem(XmlReaderEx reader)
    {
      DynamicPeripheralDefinitionItemData item = new DynamicPeripheralDefinitionItemData();
      // All attributes are read before the child elements are walked, while the reader is still on
      // the Item element.
      item.PortNumber = Math2.ParseIntegerByte(reader.GetAttribute(s_XmlPortNumber));
      item.FirstSelectionParameterNumber = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlFirstParameterNumber));
      item.FirstActualParameterNumber = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlFirstActualParameterNumber));
      item.SecondSelectionParameterNumber = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlSecondParameterNumber));
      item.SecondActualParameterNumber = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlSecondActualParameterNumber));
      // SelectorParameterNumber maps to SelectorParmeterNumberConfig and
      // SelectorActualParameterNumber maps to SelectorParameterNumberActual, matching the writes
      // in SaveData.
      item.SelectorParmeterNumberConfig = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlSelectorParameterNumber));
      item.SelectorParameterNumberActual = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlSelectorActualParameterNumber));
      item.SelectorEnumerationValue = Math2.ParseIntegerByte(reader.GetAttribute(s_XmlSelectorEnumerationValue));

      foreach (var name in reader.ChildNodes)
      {
        string elementName = reader.Name;
        if (elementName == s_XmlMapTable)
        {
          // Several MapTable elements under one Item are concatenated in document order.
          item.MappingTable.AddRange(GetMappingTable(reader));
        }
      }
      return item;
    }

    private IEnumerable<DynamicPeripheralDefinitionItemMappingTableData> GetMappingTable(XmlReaderEx reader)
    {
      List<DynamicPeripheralDefinitionItemMappingTableData> mapTable = new List<DynamicPeripheralDefinitionItemMappingTableData>();
      foreach (var name in reader.ChildNodes)
      {
        string elementName = reader.Name;
        if (elementName == s_XmlMapEntry)
        {
          DynamicPeripheralDefinitionItemMappingTableData data = new DynamicPeripheralDefinitionItemMappingTableData();

          // Each map value is parsed as a byte, matching the single bytes of a device reply entry.
          data.FirstSelectionParameterValue = Math2.ParseIntegerByte(reader.GetAttribute(s_XmlFirstParameterValue));
          data.SecondSelectionParameterValue = Math2.ParseIntegerByte(reader.GetAttribute(s_XmlSecondParameterValue));
          data.FamilyCode = Math2.ParseIntegerByte(reader.GetAttribute(s_XmlFamilyCode));
          data.ConfigCode = Math2.ParseIntegerByte(reader.GetAttribute(s_XmlConfigCode));

          mapTable.Add(data);
        }
      }
      return mapTable;
    }
    #endregion

    #region public method

    /// <summary>
    /// Saves the data to provided xml writer.
    /// </summary>
    /// <param name="databaseData">The database data.</param>
    /// <param name="writer">The writer.</param>
    public void SaveData(RecordInfo databaseData, XmlWriter writer)
    {
      var data = (DynamicPeripheralDefinitionData)databaseData;
      // With no items, no ItemList is written, and LoadData then returns empty data, so the round
      // trip keeps the empty state.
      if (data.Items.Count > 0)
      {
        writer.WriteStartElement(s_XmlItemList);
        foreach (var item in data.Items)
        {
          writer.WriteStartElement(s_XmlItem);

          // Values are written in decimal to match the Math2 integer parsing in GetItem.
          writer.WriteAttributeString(s_XmlPortNumber, Math2.ToDecString(item.PortNumber));
          writer.WriteAttributeString(s_XmlFirstParameterNumber, Math2.ToDecString(item.FirstSelectionParameterNumber));
          writer.WriteAttributeString(s_XmlFirstActualParameterNumber, Math2.ToDecString(item.FirstActualParameterNumber));
          writer.WriteAttributeString(s_XmlSecondParameterNumber, Math2.ToDecString(item.SecondSelectionParameterNumber));
          writer.WriteAttributeString(s_XmlSecondActualParameterNumber, Math2.ToDecString(item.SecondActualParameterNumber));
          writer.WriteAttributeString(s_XmlSelectorParameterNumber, Math2.ToDecString(item.SelectorParmeterNumberConfig));
          writer.WriteAttributeString(s_XmlSelectorActualParameterNumber, Math2.ToDecString(item.SelectorParameterNumberActual));
          writer.WriteAttributeString(s_XmlSelectorEnumerationValue, Math2.ToDecString(item.SelectorEnumerationValue));

          // An empty mapping table writes no MapTable element, and reading it back gives an empty
          // list.
          if (item.MappingTable.Count > 0)
          {
            writer.WriteStartElement(s_XmlMapTable);
            foreach (var mapData in item.MappingTable)
            {
              writer.WriteStartElement(s_XmlMapEntry);
              writer.WriteAttributeString(s_XmlFirstParameterValue, Math2.ToDecString(mapData.FirstSelectionParameterValue));
              writer.WriteAttributeString(s_XmlSecondParameterValue, Math2.ToDecString(mapData.SecondSelectionParameterValue));
              writer.WriteAttributeString(s_XmlFamilyCode, Math2.ToDecString(mapData.FamilyCode));
              writer.WriteAttributeString(s_XmlConfigCode, Math2.ToDecString(mapData.ConfigCode));
              writer.WriteEndElement();
            }
            writer.WriteEndElement();
          }

          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }
    }

    #endregion

  }
}
