using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
   /// <summary>
   /// Performs the implementation of XML IO for the definition data.
   /// Everything needed to load and save definition data, convert it to and from
   /// a byte array for transmission, and to create empty data is available here.
   /// This loads and saves the values for the status and event language information.
   /// </summary>
   internal class StatusEventLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
   {
      /// <summary>
      /// These element and attribute names form the stored file format. Renaming any of them breaks
      /// loading of files that were already saved.
      /// </summary>
      private const String s_XmlItemList = "ItemList";

      private const String s_XmlItem = "Item";

      private const String s_XmlFunctionName = "FunctionName";
      private const String s_XmlEventText = "EventText";
      private const String s_XmlStatusText = "StatusText";

      /// <summary>
      /// Text is used as the element for both event and status entries. Inside event text, Item is
      /// reused as the attribute that holds the index.
      /// </summary>
      private const String s_XmlText = "Text";

      /// <summary>
      /// Create an empty data object.  This is useful for when you need a blank version of the data source
      /// to do something with (like clone or initialize) but don't want the missing data flagged.
      /// </summary>
      /// <returns>The new data object.</returns>
      public RecordInfo CreateEmptyData()
      {
         // Produces a blank StatusEventLanguageData, used for clone and initialization.
         return new StatusEventLanguageData();
      }

      /// <summary>
      /// This method sets the definition data object to the specified IDataManager.
      /// It is the way that the RecordInfo object should
      /// be set internally to the IDataManager implementing class like BasicParameterItem.
      /// </summary>
      /// <param name="databaseData">The definition data source.</param>
      /// <param name="target">The IDataManager target.</param>
      public void SetData(RecordInfo databaseData, IDataManager target)
      {
         ((IDpiStatusEventClass) target).SetLanguageData((StatusEventLanguageData) databaseData);
      }

      /// <summary>
      /// This method gets the definition data object from the specified IDataManager.
      /// It is the way that the DefinitionInfo object should
      /// be retrieved from the IDataManager implementing class like BasicParameterItem.
      /// </summary>
      public RecordInfo GetData(IDataManager target)
      {
         // This returns DefinitionData, while SetData goes through SetLanguageData.
         return ((IDpiStatusEventClass) target).DefinitionData;
      }

      /// <summary>
      /// This represents the latest version that the reader and writer supports.  This value
      /// is used primarily to normalize all of the data managers to the same version so an
      /// upgrade can be performed on them all together in an optimzied manner.
      /// </summary>
      public Version MaxSupportedVersion
      {
         // Both XML adapters report Version1 as their maximum, so they are normalized together.
         get { return DpiModuleData.Version1; }
      }

      /// <summary>
      /// This is used to take the current definition data and put it out as the current
      /// version number which is defined by the adapter.
      /// </summary>
      /// <param name="databaseData">The definition data to save.</param>
      /// <param name="writer">The writer to place data into XML form.</param>
      public void SaveData(RecordInfo databaseData, System.Xml.XmlWriter writer)
      {
         // Get the data into a useable form.
         StatusEventLanguageData languageData = (StatusEventLanguageData) databaseData;
 
         // Don't add anything if there is nothing to add
         if ( languageData.Items.Count > 0 )
         {
            // Write the start
            writer.WriteStartElement(s_XmlItemList);

            // Go through each item
            foreach (StatusEventLanguageItemData itemData in languageData.Items)
            {
               // The item start
               writer.WriteStartElement(s_XmlItem);

               // The name
               writer.WriteAttributeString(s_XmlFunctionName, itemData.FunctionName);

               // Add the event text if there is any.
               if (itemData.EventText.Count > 0)
               {
                  // Start of the item list.
                  writer.WriteStartElement(s_XmlEventText);

                  // Go through each tripIndex and code to log the text.
                  foreach (KeyValuePair<UInt16, String> textPair in itemData.EventText)
                  {
                     // Each event text entry keeps its own index. Gaps and any order therefore
                     // survive, for example index 7 followed by index 3.
                     writer.WriteStartElement(s_XmlText);
                     // The index is written in decimal, unlike the fault adapter, which uses hex.
                     // ParseEventTextEntries parses it as decimal to match.
                     writer.WriteAttributeString(s_XmlItem, Math2.ToDecString(textPair.Key));
                     writer.WriteString(textPair.Value);
                     writer.WriteEndElement();
                  }

                  // End the fault text writing
                  writer.WriteEndElement();
               }

               // Should slot values be written
               if (itemData.StatusText.Count > 0)
               {
                  // Start the status text
                  writer.WriteStartElement(s_XmlStatusText);

                  // Go through each tripIndex and code to log the text.
                  foreach (String slotValueText in itemData.StatusText)
                  {
                     // Status texts carry no index, so their order in the list is the only thing
                     // that identifies each one. Reordering the list changes which text belongs to
                     // which value.
                     writer.WriteElementString(s_XmlText, slotValueText);
                  }

                  // The status text element is written only when the list has entries; the same
                  // applies to event text above.
                  writer.WriteEndElement();
               }

               // Close
               writer.WriteEndElement();
            }

            // End
            writer.WriteEndElement();
         }
      }

      /// <summary>
      /// This is used to load in the definition data stored in XML form.
      /// </summary>
      /// <param name="reader">The reader to use to find data.</param>
      /// <returns>The definition data.</returns>
      public RecordInfo LoadData(XmlReaderEx reader)
      {
         // load the data from the current definition.
         StatusEventLanguageData data = new StatusEventLanguageData();

         // Go through all the child nodes
         foreach (String childNode in reader.ChildNodes)
         {
            // Only ItemList is recognized here; any other child element is skipped.
            switch (reader.Name)
            {
               case s_XmlItemList:
                  // When no ItemList element is present, the returned data has no items, which
                  // matches what SaveData writes for an empty list.
                  ReadItemList(reader, data);
                  break;
            }
         }

         // Return the data.
         return data;
      }

      /// <summary>
      /// Builds one language item per Item element, with its event and status text lists.
      /// </summary>
      private void ReadItemList(XmlReaderEx reader, StatusEventLanguageData definitionData)
      {
         // Go through each item in the ilst
         foreach (String childNode in reader.ChildNodes)
         {
            // Is this an item node?
            if (reader.Name == s_XmlItem)
            {
               // Fix up
               StatusEventLanguageItemData languageItem = new StatusEventLanguageItemData();

               // Try to get the name
               if (reader.MoveToAttribute(s_XmlFunctionName))
               {
                  // A missing FunctionName does not throw, unlike the fault adapter; the item
                  // keeps its default name.
                  languageItem.FunctionName = reader.Value;
               }

               // Parse the child nodes for goodies
               foreach (String childNode2 in reader.ChildNodes)
               {
                  // The attribute move above happens before the child nodes are read, so the
                  // reader is positioned on the element again by the time this loop starts.
                  switch (reader.Name)
                  {
                     // Add the event text list
                     case s_XmlEventText:
                        // Entries are appended, so a second EventText element for the same item
                        // adds to the list rather than replacing it.
                        languageItem.EventText.AddRange(ParseEventTextEntries(reader));
                        // Ends the event text case.
                        break;

                     // Add the slot value text
                     case s_XmlStatusText:
                        // Entries are appended in document order, and that order is what matches
                        // each text to its value.
                        languageItem.StatusText.AddRange(ParseTextEntries(reader));
                        // Ends the status text case.
                        break;
                  }
               }

               // Add it
               definitionData.Items.Add(languageItem);
            }
         }
      }

      /// <summary>
      /// Collects the Text children of an EventText element as index and text pairs.
      /// </summary>
      private IEnumerable<KeyValuePair<UInt16, String>> ParseEventTextEntries(XmlReaderEx reader)
      {
         // A list rather than a dictionary, so duplicate indexes are all kept.
         List<KeyValuePair<UInt16, String>> faultTexts = new List<KeyValuePair<UInt16, String>>();

         // Parse the child nodes for goodies
         foreach (String childNode in reader.ChildNodes)
         {
            // Other child elements are skipped.
            if (reader.Name == s_XmlText)
            {
               // Get the fault and text
               UInt16 faultIndex = Math2.ParseIntegerUShort(reader.GetAttribute(s_XmlItem));
               // The index attribute is read before the content, because reading the content moves
               // the reader past the element.
               String text = reader.ReadElementContentAsString();

               // Add it
               faultTexts.Add(new KeyValuePair<UInt16, String>(faultIndex, text));
            }
         }

         // Returns the pairs in document order.
         return faultTexts;
      }

      /// <summary>
      /// Collects the Text children of a StatusText element in document order.
      /// </summary>
      private IEnumerable<String> ParseTextEntries(XmlReaderEx reader)
      {
         // List position gives each text its meaning.
         List<String> slotList = new List<String>();

         // Parse the child nodes for goodies
         foreach (String childNode in reader.ChildNodes)
         {
            // Elements other than Text are skipped without changing the positions of the texts
            // around them.
            if (reader.Name == s_XmlText)
            {
               // Add it
               slotList.Add(reader.ReadElementContentAsString());
            }
         }


         // Returns the texts in document order.
         return slotList;
      }
   }
}
