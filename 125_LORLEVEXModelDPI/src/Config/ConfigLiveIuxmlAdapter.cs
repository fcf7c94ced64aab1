/*
 * Serializes live config instance data to XML and reads it back. Each instance becomes an Instance
 * element with Name and hex Descriptor attributes and one Base64 Block child per config block.
 * LoadData walks InstanceData, then each Instance, building ConfigLiveItemData entries. Unlike the
 * definition adapter, blocks are stored whole, with no trimming or padding.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml;
using System;
using System.Linq;

using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

using static LORLEVEX.Utilities.XmlReaderEx;

namespace LORLEVEX.Model.DPI.Config
{
  internal class ConfigLiveIuxmlAdapter : IBaseIuxmlAdapter
  {
    #region Constants

    private const string s_XmlInstanceData = "InstanceData";
    private const string s_XmlInstance = "Instance";
    private const string s_XmlName = "Name";
    private const string s_XmlDescriptor = "Descriptor";
    private const string s_XmlData = "Data";
    private const string s_XmlBlock = "Block";

    #endregion

    #region IBaseIuxmlAdapter Members
    public Version MaxSupportedVersion
    {
      [DebuggerStepThrough]
      get { return DpiModuleData.Version1; }
    }

    public void SaveData(RecordInfo databaseData, XmlWriter writer)
    {
      ConfigLiveData data = (ConfigLiveData)databaseData;
      // With no items, nothing is written, and LoadData then returns an empty ConfigLiveData.
      if (data.ItemData.Count > 0)
      {
        writer.WriteStartElement(s_XmlInstanceData);
        foreach (var d in data.ItemData)
        {
          writer.WriteStartElement(s_XmlInstance);
          // Characters that are invalid in XML are blanked, so a loaded name can differ from the
          // saved one.
          writer.WriteAttributeString(s_XmlName, d.Name.BlankOutInvalidXmlChars());
          writer.WriteAttributeString(s_XmlDescriptor, ((UInt32)(d.Descriptor)).ToHexString());
          foreach (var b in d.Data.Blocks)
          {
            writer.WriteStartElement(s_XmlBlock);
            writer.WriteBase64(b.Data.ToArray(), 0, b.Data.Count);
            writer.WriteEndElement();
          }
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }
    }

    public RecordInfo LoadData(XmlReaderEx reader)
    {
      ConfigLiveData data = new ConfigLiveData();
      foreach (var node in reader.ChildNodes)
      {
        string name = reader.Name;
        if (name == s_XmlInstanceData)
        {
          LoadInstances(reader, data);
        }
      }
      return data;
    }

    private void LoadInstances(XmlReaderEx reader, ConfigLiveData data)
    {
      foreach (var node in reader.ChildNodes)
      {
        string name = reader.Name;
        if (name == s_XmlInstance)
        {
          data.ItemData.Add(LoadInstanceData(reader));
        }
      }
    }

    private ConfigLiveItemData LoadInstanceData(XmlReaderEx reader)
    {
      List<DpiConfigBlock> newList = new List<DpiConfigBlock>();
      UInt16 blockID = 0;
      byte[] blockBytes;
      string name = string.Empty;
      DpiConfigInstanceDescriptor desc = 0;
      // Attributes are read before the child nodes. A missing Name stays empty and a missing
      // Descriptor stays 0.
      foreach (var att in reader.Attributes)
      {
        switch (reader.Name)
        {
          case s_XmlName:
            name = reader.Value;
            break;
          case s_XmlDescriptor:
            desc = (DpiConfigInstanceDescriptor)reader.Value.ParseHexUInt();
            break;
        }
      }
      foreach (var node in reader.ChildNodes)
      {
        if (reader.Name == s_XmlBlock)
        {
          // Block content is Base64-decoded back into the bytes SaveData wrote from each block's
          // Data.
          blockBytes = Convert.FromBase64String(reader.ReadElementContentAsString());
          newList.Add(new DpiConfigBlock(blockID, blockBytes));
        }
        // As in the definition adapter, the ID advances for every child node, so a non-Block child
        // still uses up an ID. Blocks saved in order get IDs 0, 1, 2 and so on.
        blockID++;
      }
      return new ConfigLiveItemData { Name = name, Data = new DpiConfigBlockData(newList), Descriptor = desc };
    }


    #endregion
  }
}
