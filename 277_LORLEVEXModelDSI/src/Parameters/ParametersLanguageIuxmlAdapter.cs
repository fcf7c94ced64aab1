/*
 * Saves and loads ParametersLanguageData as XML. SaveData writes a Parameters element with one
 * ParamX per entry, keyed by its number in hex, and passes the item to InstanceAdapter.Save, which
 * chooses the normal or enum adapter by the item's exact runtime type. Enum items add a ParType
 * attribute and an Enumerations child that holds one Enum element with hex Val and Text for each
 * entry. LoadData walks Parameters/ParamX, reads Num, and InstanceAdapter.Load chooses the adapter
 * from ParType, defaulting to Normal, before filling a new item from the element's attributes and
 * children. Unknown element names are skipped, and unknown item types are logged and handled as
 * normal items.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
   internal class ParametersLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
   {
      #region Static Fields
      /// <summary>
      /// Base adapter for plain items, and also the dispatcher for both item kinds; the adapters
      /// hold no instance state, so one shared instance of each serves every item.
      /// </summary>
      private class InstanceAdapter
      {
         #region Constant Declarations
         public const string XmlName = "Name";
         #endregion

         #region Static Fields
         static private InstanceAdapter s_normalAdapter = new InstanceAdapter();
         static private InstanceEnumAdapter s_enumAdapter = new InstanceEnumAdapter();
         #endregion

         #region Public Instance Properties
         public virtual String ItemType
         { get { return null; } }
         #endregion
      
         #region Implementation
         protected virtual ParametersLanguageItemData CreateEmptyData()
         {
            return new ParametersLanguageItemData();
         }
         #endregion
      
         #region Base Implementation - InstanceAdapter Static Save/Load
         /// <summary>
         /// Matches exact types only, so a type derived from ParametersLanguageItemEnumData would
         /// be logged and saved without its enumerations.
         /// </summary>
         static public void Save(ParametersLanguageItemData itemData, XmlWriter writer)
         {
            InstanceAdapter adapter;
            Type type = itemData.GetType();

            if (type == typeof(ParametersLanguageItemData))
            {
               adapter = s_normalAdapter;
            }
            else if (type == typeof(ParametersLanguageItemEnumData))
            {
               adapter = s_enumAdapter;
            }
            else
            {
               Logger.Instance.Error("Saving parameter item definition data.  Data is an unknown type, but saving as default type.  " + type); // PRQA S 3385
               adapter = s_normalAdapter;
            }

            // The type and name attributes must be written before SaveChildData, because XmlWriter
            // accepts attributes only before an element's content.
            adapter.SaveItemTypeAttr(writer);
            adapter.SaveAttributeData(itemData, writer);
            adapter.SaveChildData(itemData, writer);
         }
      
         /// <summary>
         /// Expects the reader on the ParamX element; a missing ParType means a normal item, which
         /// is how the normal adapter saves it.
         /// </summary>
         static public ParametersLanguageItemData Load(XmlReader reader, Version version)
         {
            String parType = "Normal";

            if (reader.MoveToAttribute(ParametersLanguageIuxmlAdapter.XmlParType))
            {
               parType = reader.Value;
            }

            // Moves back from the attribute to the element so that ReadSubtree covers the whole
            // ParamX element.
            reader.MoveToElement();
            var itemReader = new XmlReaderEx(reader.ReadSubtree());

            InstanceAdapter adapter;

            switch (parType)
            {
               case "Normal":
                  adapter = s_normalAdapter;
                  break;
               case "Enum":
                  adapter = s_enumAdapter;
                  break;
               default:
                  Logger.Instance.Error("Found Param of unknown type, treating as normal value.  " + parType); // PRQA S 3385
                  adapter = s_normalAdapter;
                  break;
            }

            ParametersLanguageItemData itemData = adapter.CreateEmptyData();

            adapter.LoadData(itemData, itemReader, version);
            return itemData;
         }
         #endregion

         #region Implementation - InstanceAdapter Save Implementation
         protected virtual void SaveItemTypeAttr(System.Xml.XmlWriter writer)
         { }

         protected virtual void SaveAttributeData(ParametersLanguageItemData itemData, XmlWriter writer)
         {
            writer.WriteAttributeString(InstanceAdapter.XmlName, itemData.Name);
         }

         protected virtual void SaveChildData(ParametersLanguageItemData itemData, XmlWriter writer)
         { }
         #endregion

         #region Implementation - InstanceAdapter Load Implementation
         /// <summary>
         /// The loop variables are not used; each step positions the reader, and the handlers read
         /// reader.Name and reader.Value, so unrecognised attributes and children are skipped.
         /// </summary>
         protected virtual void LoadData(ParametersLanguageItemData itemData, XmlReaderEx reader, Version version)
         {
            Boolean handled;
            
            foreach (String attributeName in reader.Attributes)
            {
               HandleAttrRead(itemData, reader, reader.Name, out handled);
            }

            foreach (String childName in reader.ChildNodes)
            {
               HandleChildRead(itemData, reader, reader.Name, out handled);
            }
         }

         protected virtual void HandleAttrRead(ParametersLanguageItemData itemData, XmlReaderEx reader, String name, out Boolean handled) // PRQA S 3206
         {
            handled = true;
            switch (name)
            {
               case InstanceAdapter.XmlName:
                  // Trailing '█' characters are removed from the stored name.
                  itemData.Name = reader.Value.TrimEnd('█');
                  break;
               default:
                  handled = false;
                  break;
            }
         }

         protected virtual void HandleChildRead(ParametersLanguageItemData itemData, XmlReaderEx reader, String name, out Boolean handled) // PRQA S 3206
         {
            handled = false;
         }
         #endregion
      }

      /// <summary>
      /// Adds a ParType attribute and an Enumerations child to the normal layout; XmlEnumType and
      /// XmlEnum share the text Enum, one as an attribute value and the other as an element name.
      /// </summary>
      private class InstanceEnumAdapter : InstanceAdapter
      {
         #region Constant Declarations
         public const String XmlEnumType = "Enum";
         public const String XmlEnumerations = "Enumerations";
         public const String XmlEnum = "Enum";
         public const String XmlVal = "Val";
         public const String XmlText = "Text";
         #endregion

         #region Public Instance Properties
         public override String ItemType
         { get { return ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnumType; } }
         #endregion
      
         #region Override -  InstanceAdapter
         protected override ParametersLanguageItemData CreateEmptyData()
         {
            return new ParametersLanguageItemEnumData();
         }

         protected override void SaveItemTypeAttr(XmlWriter writer)
         {
            writer.WriteAttributeString(ParametersLanguageIuxmlAdapter.XmlParType, ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnumType);
         }

         protected override void SaveChildData(ParametersLanguageItemData itemData, XmlWriter writer)
         {
            base.SaveChildData(itemData, writer);

            ParametersLanguageItemEnumData itemEnumData = (ParametersLanguageItemEnumData)itemData;

            writer.WriteStartElement(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnumerations);
            foreach (KeyValuePair<Byte, String> entry in itemEnumData.Enumerations)
            {
               writer.WriteStartElement(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnum);
               // Keys are written as hex text, which ReadEnumerations parses back with
               // Math2.TryParseHex.
               writer.WriteAttributeString(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlVal, Math2.ToHexString(entry.Key));
               writer.WriteAttributeString(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlText, entry.Value);
               writer.WriteEndElement();
            }
            writer.WriteEndElement();
         }
         #endregion

         #region Implementation - InstanceAdapter Load Implementation
         /// <summary>
         /// The base never reports a child as handled, so Enumerations is matched here and any
         /// other child name remains unhandled and is skipped.
         /// </summary>
         protected override void HandleChildRead(ParametersLanguageItemData itemData, XmlReaderEx reader, String name, out Boolean handled)
         {
            base.HandleChildRead(itemData, reader, name, out handled);

            if (handled)
               return;

            switch (name)
            {
               case ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnumerations:
                  ReadEnumerations(itemData, reader);
                  handled = true;
                  break;
            }
         }

         /// <summary>
         /// Children other than Enum are ignored; a missing Val or Text, or a Val that does not
         /// parse as a byte, throws and stops the whole load, and a repeated Val keeps the last
         /// text.
         /// </summary>
         private void ReadEnumerations(ParametersLanguageItemData itemData, XmlReaderEx reader)
         {
            Byte enumKey;
            String enumText;
            ParametersLanguageItemEnumData itemEnumData = (ParametersLanguageItemEnumData)itemData;

            foreach (string enumName in reader.ChildNodes)
            {
               if (reader.Name == ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlEnum)
               {
                  if (!reader.MoveToAttribute(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlVal))
                  {
                     throw new Exception("No Value for Enumeration");
                  }
                  if (!Math2.TryParseHex(reader.Value, out enumKey))
                  {
                     throw new Exception("Enumeration Key in DB isn't a byte: " + reader.Value);
                  }

                  if (!reader.MoveToAttribute(ParametersLanguageIuxmlAdapter.InstanceEnumAdapter.XmlText))
                     throw new Exception("No Text for Enumeration");
                  enumText = reader.Value;

                  itemEnumData.Enumerations[enumKey] = enumText;
               }
            }
         }
         #endregion
      }
      #endregion   
   
      #region Constant Declarations
      private const String XmlParameters = "Parameters";
      private const String XmlParamX = "ParamX";
      private const String XmlNum = "Num";
	  private const String XmlParType = "ParType";
      #endregion

      #region Public Instance Properties
      /// <summary>
      /// Equals the version the DPI adapter assigns to Unicode devices after reading their texts.
      /// </summary>
      public Version MaxSupportedVersion
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return DsiModuleData.Version2_PF520; }
      }
      #endregion

      #region Public Instance Methods
      public RecordInfo CreateEmptyData()
      {
         return new ParametersLanguageData();
      }

      public void SetData(RecordInfo databaseData, IDataManager target)
      {
         ((IDsiParametersClass)target).LoadLanguage((ParametersLanguageData)databaseData);
      }

      /// <summary>
      /// An empty dictionary writes no element at all, and LoadData then returns an empty
      /// ParametersLanguageData, so the round trip still matches.
      /// </summary>
      public void SaveData(RecordInfo databaseData, XmlWriter writer)
      {
         ParametersLanguageData lanData = (ParametersLanguageData)databaseData;

         if ( lanData.Parameters.Count > 0 )
         {
            writer.WriteStartElement(ParametersLanguageIuxmlAdapter.XmlParameters);
            foreach (KeyValuePair<UInt16, ParametersLanguageItemData> entry in lanData.Parameters)
            {
               writer.WriteStartElement(ParametersLanguageIuxmlAdapter.XmlParamX);
               writer.WriteAttributeString(ParametersLanguageIuxmlAdapter.XmlNum, Math2.ToHexString(entry.Key));
               InstanceAdapter.Save(entry.Value, writer);
               writer.WriteEndElement();
            }
            writer.WriteEndElement();
         }
      }

      /// <summary>
      /// Only Parameters children are read; any other child element is passed over.
      /// </summary>
      public RecordInfo LoadData(XmlReaderEx reader)
      {
         ParametersLanguageData data = new ParametersLanguageData();
			
         foreach( String childName in reader.ChildNodes)
         {
            switch(reader.Name)
            {
               case ParametersLanguageIuxmlAdapter.XmlParameters:
                  ReadParameters(reader, data);
                  break;

               default:
                  break;
            }
         }

         return data;
      }

      private void ReadParameters(XmlReaderEx reader, ParametersLanguageData data)
      {
         foreach(String childName in reader.ChildNodes)
         {
            if(reader.Name == ParametersLanguageIuxmlAdapter.XmlParamX )
            {
               ReadParameter(reader, data);
            }
         }
      }

      private void ReadParameter(XmlReaderEx reader, ParametersLanguageData data)
      {
         // A ParamX without Num throws and stops the load.
         if(!reader.MoveToAttribute(ParametersLanguageIuxmlAdapter.XmlNum))
            throw new Exception("No Number defined for parameter in DB file");

         UInt16 parameterNumber = Math2.ParseHexUShort(reader.Value);

         ParametersLanguageItemData itemData = ParametersLanguageIuxmlAdapter.InstanceAdapter.Load(reader, data.Version);

         // A repeated parameter number replaces the earlier item, so the last one in the file
         // wins.
         data.Parameters[parameterNumber] = itemData;
      }
      #endregion
   }
}
