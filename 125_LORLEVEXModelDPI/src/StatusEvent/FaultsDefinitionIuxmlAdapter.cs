using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
   /// <summary>
   /// Performs the implementation of XML IO for the definition data.
   /// Everything needed to load and save definition data, convert it to and from
   /// a byte array for transmission, and to create empty data is available here.
   /// This loads and saves the values for the Fault information.
   /// </summary>
   internal class FaultsDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
   {
      /// <summary>
      /// The number of faults XML string
      /// </summary>
      private const string s_XmlNumberOfFaults = "NumberOfFaults";

      /// <summary>
      /// The Fault data list XML string
      /// </summary>
      private const string s_XmlFaultDataList = "FaultDataList";

      /// <summary>
      /// The xml fault item string
      /// </summary>
      private const string s_XmlFaultItem = "FaultItem";

      /// <summary>
      /// The xml fault parameter id string
      /// </summary>
      private const string s_XmlFaultPar = "FaultPar";

      /// <summary>
      /// The xml parameter descriptor string
      /// </summary>
      private const string s_XmlParDesc = "ParDesc";

      /// <summary>
      /// Create an empty data object.  This is useful for when you need a blank version of the data source
      /// to do something with (like clone or initialize) but don't want the missing data flagged.
      /// </summary>
      /// <returns>The new data object.</returns>
      public RecordInfo CreateEmptyData()
      {
         return new FaultsDefinitionData();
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
         ((IDpiFaultsClass)target).DefinitionData = (FaultsDefinitionData)databaseData;
      }

      /// <summary>
      /// This represents the latest version that the reader and writer supports.  This value
      /// is used primarily to normalize all of the data managers to the same version so an
      /// upgrade can be performed on them all together in an optimzied manner.
      /// </summary>
      public Version MaxSupportedVersion
      {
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
         FaultsDefinitionData definitionData = (FaultsDefinitionData)databaseData;

         // first, add the number of faults
         writer.WriteElementString(s_XmlNumberOfFaults, Math2.ToHexString(definitionData.NumberOfFaults));

         // Second, save the fault data list if it has anything.
         if (definitionData.FaultDataList.Count > 0)
         {
            // The list element is left out when the list is empty. LoadData then starts with an
            // empty list, so an empty list survives a round trip.
            writer.WriteStartElement(s_XmlFaultDataList);
            // Each entry is written as attributes on an empty element. ReadFaultDataList requires
            // both attributes and throws if either one is missing.
            foreach (Tuple<ushort, DpiParameterDescriptor> faultItem in definitionData.FaultDataList)
            {
               writer.WriteStartElement(s_XmlFaultItem);
               writer.WriteAttributeString(s_XmlFaultPar, Math2.ToHexString(faultItem.Item1));
               // The descriptor is cast to uint and written as hex, and loading reverses this
               // cast. Any change to the descriptor's underlying width therefore also changes the
               // stored format.
               writer.WriteAttributeString(s_XmlParDesc, Math2.ToHexString((uint)faultItem.Item2));
               writer.WriteEndElement();
            }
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
         // make the definition we are going to return.
         FaultsDefinitionData definitionData = new FaultsDefinitionData();

         // Go through the child nodes and decode according to there names and contents.
         foreach (string nodeOfName in reader.ChildNodes)
         {
            // The switch is keyed on the reader's current element name, not the loop value. Names
            // it does not match are skipped, so a newer file can carry extra elements without
            // failing the load.
            switch (reader.Name)
            {
               case s_XmlNumberOfFaults:
                  // Hex on save, hex on load. Changing either side alone would break the round
                  // trip of the count.
                  definitionData.NumberOfFaults = Math2.ParseHexUShort(reader.ReadElementContentAsString());
                  break;

               case s_XmlFaultDataList:
                  // Handle the reading of all of the nodes in the fault data list.
                  ReadFaultDataList(reader, definitionData);
                  // The nested reader consumes the list's children before the outer loop moves on
                  // to the next sibling.
                  break;
            }
         }

         // Send the data back to the caller.
         return definitionData;
      }

      /// <summary>
      /// Reads the fault data list from the xml reader.
      /// </summary>
      /// <param name="reader">The reader used to retrieve the XML data.</param>
      /// <param name="faultsDefinitionData">The fault definition data which will be added to.</param>
      private void ReadFaultDataList(XmlReaderEx reader, FaultsDefinitionData faultsDefinitionData)
      {
         // Go through each of the child nodes.  This method seems like it's wrongly applying logic, but it's actually
         // starting up on the fault data list node.  One mark of it is that the first node of the child nodes isn't applied
         // because it's processed by the caller.
         foreach (string nodeOfName in reader.ChildNodes)
         {
            // Elements other than FaultItem inside the list are ignored.
            if (reader.Name == s_XmlFaultItem)
            {
               // This parameter is required
               if (!reader.MoveToAttribute(s_XmlFaultPar))
               {
                  // A missing attribute is treated as a corrupt database and throws, which stops
                  // the whole load.
                  throw new Exception("Fault Parameter not found in DB");
               }

               // Get the data
               ushort faultParameterId = Math2.ParseHexUShort(reader.Value);

               // This parameter is now required
               if (!reader.MoveToAttribute(s_XmlParDesc))
               {
                  // Throws for the same reason as a missing fault parameter.
                  throw new Exception("Fault Parameter Desc. not found in DB");
               }

               // Get the data
               uint descriptor = Math2.ParseHexUInt(reader.Value);

               // Add it to the list.
               faultsDefinitionData.FaultDataList.Add(new Tuple<ushort, DpiParameterDescriptor>(faultParameterId, (DpiParameterDescriptor)descriptor));
            }
         }
      }
   }
}
