using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;
using System;
using System.Xml;

namespace LORLEVEX.Model.DPI.Password
{   
   /// <summary>
   /// An implementation of the Password adapter for the 
   /// iux files. 
   /// </summary>
   /// <remarks>
   /// Use this class to add the extra save/load elements 
   /// to the saved data.  
   /// </remarks>
   /// <example>
   /// The following example will add an xml element as a
   /// child of the data state.
   /// 
   /// public void SaveData(RecordInfo databaseData, XmlWriter writer)
   /// {
   ///    writer.WriteElementString("ExtraItem", ((CustomData)databaseData).IntData.ToString());
   /// }
   /// 
   /// public RecordInfo LoadData(XmlReaderEx reader)
   /// {
   ///    CustomData readedValue = new CustomData();
   ///    
   ///    foreach (string node in reader.ChildNodes)
   ///    {
   ///       if (reader.Name == "ExtraItem")
   ///       {
   ///          readedValue.IntData = reader.ReadElementContentAsInt();
   ///       }
   ///    }
   /// 
   ///    return readedValue;
   /// }
   /// </example> 
   internal class PasswordLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
   {  
      /// <summary>
      /// XML element names written to and read from project files. Renaming them makes files that
      /// were saved earlier fail to load.
      /// </summary>
      private const string s_XmlLevelText = "LevelText";
      private const string s_XmlText = "Text";

      /// <include file='IncludeComments.xml' path='Comments/MaximumVersion/*' />
      public Version MaxSupportedVersion
      {
         // The highest record version this adapter can read and write.
         get { return DpiModuleData.Version1; }
      }


      /// <summary>
      /// Creates an empty data.
      /// </summary>
      /// <returns>An empty data.</returns>
      public RecordInfo CreateEmptyData()
      {
         return new PasswordLanguageData();
      }

      /// <summary>
      /// Sets the data.
      /// </summary>
      /// <param name="databaseData">The database
      /// data settings.  This will not call the
      /// Freeze function.</param>         
      /// <param name="target">Where to set the
      /// data.</param>   
      public void SetData(RecordInfo databaseData, IDataManager target)
      {
         IDpiPasswordClass test = (IDpiPasswordClass)target;
         test.SetLanguageData((PasswordLanguageData)databaseData);
      }

      /// <summary>
      /// Saves the definition. 
      /// </summary>
      /// <param name="databaseData">The database data to save.</param>
      /// <param name="writer">The writer to write the pieces to.</param>
      public void SaveData(RecordInfo databaseData, XmlWriter writer)
      {
         PasswordLanguageData data = (PasswordLanguageData)databaseData;
         // Nothing is written when the list is empty, and LoadData then returns an empty record.
         // Saving and loading an empty list therefore gives an equal record.
         if (data.LevelText.Count > 0)
         {
            writer.WriteStartElement(s_XmlLevelText);
            foreach (PasswordLanguageItemData item in data.LevelText)
            {
               // One Text element is written per level, in list order. Loading depends on this
               // order to put each name back at its instance position.
               writer.WriteElementString(s_XmlText, item.LevelText);
            }
            writer.WriteEndElement();
         }
      }

      /// <summary>
      /// Loads the definition. 
      /// </summary>
      /// <param name="reader">The reader to load the data.</param>
      /// <returns>The record data read.</returns>
      public RecordInfo LoadData(XmlReaderEx reader)
      {
         PasswordLanguageData data = new PasswordLanguageData();

         // Unknown child elements are skipped. This lets files that carry extra elements still
         // load.
         foreach (string node in reader.ChildNodes)
         {
            string name = reader.Name;
            if (name == s_XmlLevelText)
            {
               ReadLevelText(reader, data);
            }
         }

         return data;
      }

      /// <summary>
      /// Read's the level text.
      /// </summary>
      /// <param name="reader">The reader.</param>
      /// <param name="languageData">The language data.</param>
      private void ReadLevelText(XmlReaderEx reader, PasswordLanguageData languageData)
      {
         // Each Text child is read with ReadElementContentAsString and appended in document order,
         // so the file order becomes the instance order.
         foreach (string node in reader.ChildNodes)
         {
            if (reader.Name == s_XmlText)
            {
               var item = new PasswordLanguageItemData();
               item.LevelText = reader.ReadElementContentAsString();
               languageData.LevelText.Add(item);
            }        
         }
      }      
   }
}
