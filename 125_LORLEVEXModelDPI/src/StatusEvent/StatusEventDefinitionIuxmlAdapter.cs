/*
 * Writes StatusEventDefinitionData to XML and reads it back. SaveData emits an ItemList of Item
 * elements that carry only non-default values as attributes, plus an EventText child listing the
 * event codes. LoadData and ReadItemList mirror that layout, so any attribute left out keeps the
 * value of a freshly created item. Both directions apply the same rule: a parameter list is kept
 * only when the queue depth is positive.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Xml;
   using Core;
   using Core.Iuxml;
   using Utilities;

   internal class StatusEventDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
   {
      #region XML Node Names
      private const string s_XmlItemList = "ItemList";
      private const string s_XmlItem = "Item";
      private const string s_XmlSupportBits = "SupportBits";
      private const string s_XmlDepthOfQueue = "DepthOfQueue";
      private const string s_XmlParameterList = "ParameterList";
      private const string s_XmlStatusSupported = "StatusSupported";
      private const string s_XmlEventText = "EventText";
      private const string s_XmlText = "Text";
      #endregion

      #region Interface Implementation
      public RecordInfo CreateEmptyData()
      {
         return new StatusEventDefinitionData();
      }

      public void SetData( RecordInfo databaseData, IDataManager target )
      {
         ((IDpiStatusEventClass)target).DefinitionData = (StatusEventDefinitionData)databaseData;
      }

      public RecordInfo GetData( IDataManager target )
      {
         return ((IDpiStatusEventClass)target).DefinitionData;
      }

      public Version MaxSupportedVersion => DpiModuleData.Version1;

      /// <summary>
      /// Writes nothing when the record has no items. SupportBits is written in hex only when
      /// nonzero, DepthOfQueue only when positive, ParameterList only with a positive depth and a
      /// non-empty list, and StatusSupported only when true.
      /// </summary>
      public void SaveData( RecordInfo databaseData, XmlWriter writer )
      {
         var definitionData = (StatusEventDefinitionData)databaseData;
         if (definitionData.Items.Count <= 0)
         {
            return;
         }
         writer.WriteStartElement(s_XmlItemList);
         foreach ( var item in definitionData.Items )
         {
            writer.WriteStartElement(s_XmlItem);

            ulong supportBits = (ulong)item.SupportBits;
            if (supportBits != 0u)
            {
               writer.WriteAttributeString(s_XmlSupportBits, supportBits.ToHexString());
            }

            if (item.DepthOfQueue > 0)
            {
               writer.WriteAttributeString(s_XmlDepthOfQueue, item.DepthOfQueue.ToDecString());
               if (item.ParameterList.Count > 0)
               {
                  writer.WriteAttributeString(s_XmlParameterList, item.ParameterList.ToDecList());
               }
            }

            if (item.StatusSupported)
            {
               writer.WriteAttributeString(s_XmlStatusSupported, item.StatusSupported.ToString(CultureInfo.InvariantCulture));
            }

            if (item.EventCodes.Count > 0)
            {
               writer.WriteStartElement(s_XmlEventText);
               foreach ( var eventCode in item.EventCodes )
               {
                  writer.WriteStartElement(s_XmlText);
                  // Each event code is stored in an attribute named Item on its Text element, the
                  // same name used for the item element.
                  writer.WriteAttributeString(s_XmlItem, eventCode.ToDecString());
                  writer.WriteEndElement();
               }
               writer.WriteEndElement();
            }

            writer.WriteEndElement();
         }
         writer.WriteEndElement();
      }

      /// <summary>
      /// Only ItemList children are read; elements with other names are ignored.
      /// </summary>
      public RecordInfo LoadData( XmlReaderEx reader )
      {
         var definitionData = new StatusEventDefinitionData();
         foreach ( var name in reader.ChildNodes )
         {
            switch (reader.Name)
            {
               case s_XmlItemList:
               {
                  ReadItemList(reader, definitionData);
                  break;
               }
            }
         }
         return definitionData;
      }

      private void ReadItemList( XmlReaderEx reader, StatusEventDefinitionData definitionData )
      {
         foreach ( var name in reader.ChildNodes )
         {
            if (reader.Name != s_XmlItem)
            {
               continue;
            }

            var item = new StatusEventDefinitionItemData();
            // Attributes are looked up by name. A missing attribute leaves the value the new item
            // already has.
            if (reader.MoveToAttribute(s_XmlSupportBits))
            {
               item.SupportBits = (StatusEventItemSupportBits)Math2.ParseHexULong(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlDepthOfQueue))
            {
               item.DepthOfQueue = Math2.ParseIntegerUShort(reader.Value);
            }
            // Because DepthOfQueue is read first, a ParameterList is ignored when the depth is 0
            // or missing, matching SaveData.
            if (item.DepthOfQueue > 0 && reader.MoveToAttribute(s_XmlParameterList))
            {
               item.ParameterList.AddRange(Math2.ParseDecListUShort(reader.Value));
            }
            if (reader.MoveToAttribute(s_XmlStatusSupported))
            {
               item.StatusSupported = bool.Parse(reader.Value);
            }
            foreach ( string name2 in reader.ChildNodes )
            {
               switch (reader.Name)
               {
                  case s_XmlEventText:
                  {
                     item.EventCodes.AddRange(ParseEventTextEntries(reader));
                     break;
                  }
               }
            }
            definitionData.Items.Add(item);
         }
      }

      private IEnumerable<ushort> ParseEventTextEntries( XmlReaderEx reader )
      {
         var eventCodes = new List<ushort>();
         foreach ( string name in reader.ChildNodes )
         {
            if (reader.Name == s_XmlText)
            {
               // The code comes from the Text element's Item attribute. Child elements with any
               // other name are skipped.
               var code = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlItem));
               eventCodes.Add(code);
            }
         }
         return eventCodes;
      }
      #endregion
   }
}
