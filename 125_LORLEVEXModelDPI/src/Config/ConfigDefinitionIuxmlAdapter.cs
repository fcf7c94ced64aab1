/*
 * Maps definition data for a DPI config class to and from XML: two descriptors stored as hex
 * strings, plus an optional list of order-dependent blocks. SaveData and LoadData mirror each
 * other. Saving trims each block's trailing zero bytes, and loading pads each block back to 64
 * bytes. SetData hands the loaded data to the target config class's DefinitionData.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System;

using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using static LORLEVEX.Utilities.XmlReaderEx;
using static LORLEVEX.Utilities.StringExtensions;

namespace LORLEVEX.Model.DPI.Config
{
  internal class ConfigDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
  {
    private const string s_XmlDescriptor = "Descriptor";
    private const string s_XmlInst1Desc = "Inst1Desc";
    private const string s_XmlOrderDependentInfo = "OrderDependantInfo";
    private const string s_XmlBlock = "Block";


    public RecordInfo CreateEmptyData()
    {
      return new ConfigDefinitionData();
    }

    public void SetData(RecordInfo databaseData, IDataManager target)
    {
      ((IDpiConfigClass)target).DefinitionData = (ConfigDefinitionData)databaseData;
    }

    #region IBaseIuxmlAdapter Members

    public Version MaxSupportedVersion
    {
      [DebuggerStepThrough]
      get { return DpiModuleData.Version1; }
    }

    public void SaveData(RecordInfo databaseData, XmlWriter writer)
    {
      ConfigDefinitionData data = (ConfigDefinitionData)databaseData;

      // Descriptors are widened to UInt32 for hex output. LoadData parses them back with
      // ParseHexUInt and casts them to the enum types.
      writer.WriteElementString(s_XmlDescriptor, ((UInt32)data.Descriptor).ToHexString());
      writer.WriteElementString(s_XmlInst1Desc, ((UInt32)data.Instance1Descriptor).ToHexString());
      // When OrderDependentInfo is null, no OrderDependantInfo element is written, and LoadData
      // then never sets that property.
      if (data.OrderDependentInfo.IsNotNull())
      {
        writer.WriteStartElement(s_XmlOrderDependentInfo);
        foreach (var block in data.OrderDependentInfo.Blocks)
        {
          List<byte> blockData = new List<byte>(block.Data);
          // Trailing zeros are dropped, which shortens the output. For example, a 64-byte block
          // holding 4 nonzero bytes followed by 60 zeros is written as 4 bytes and padded back to
          // 64 when loaded.
          while (blockData.Count > 0 && blockData[blockData.Count - 1] == 0)
          {
            blockData.RemoveAt(blockData.Count - 1);
          }
          writer.WriteElementString(s_XmlBlock, blockData.ToByteString());
        }
        writer.WriteEndElement();
      }
    }

    public RecordInfo LoadData(XmlReaderEx reader)
    {
      ConfigDefinitionData data = new ConfigDefinitionData();

      foreach (var node in reader.ChildNodes)
      {
        // Elements are matched by name. Unknown elements are skipped, and missing ones leave the
        // defaults of a new ConfigDefinitionData.
        switch (reader.Name)
        {
          case s_XmlDescriptor:
            data.Descriptor = (DpiConfigClassDescriptor)reader.ReadElementContentAsString().ParseHexUInt();
            break;
          case s_XmlInst1Desc:
            data.Instance1Descriptor = (DpiConfigInstanceDescriptor)reader.ReadElementContentAsString().ParseHexUInt();
            break;
          case s_XmlOrderDependentInfo:
            data.OrderDependentInfo = LoadOrderDependantInfo(reader);
            break;
        }
      }
      return data;
    }

    private DpiConfigBlockData LoadOrderDependantInfo(XmlReaderEx reader)
    {
      List<DpiConfigBlock> newBlocks = new List<DpiConfigBlock>();
      UInt16 blockID = 0;
      List<byte> thisBlocksData = new List<byte>();
      foreach (var node in reader.ChildNodes)
      {
        if (reader.Name == s_XmlBlock)
        {
          // Block text is split on spaces, and each token is parsed as a hex byte. An empty
          // element yields a block of 64 zeros.
          string[] blocks = reader.ReadElementContentAsString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
          thisBlocksData.Clear();
          foreach (string block in blocks)
          {
            thisBlocksData.Add(block.ParseHexByte());
          }
          while (thisBlocksData.Count < 64)
          {
            thisBlocksData.Add(0);
          }
          newBlocks.Add(new DpiConfigBlock(blockID, thisBlocksData));
        }
        // The ID advances for every child node, not only for Block elements, so a block's ID is
        // its position among all children.
        blockID++;
      }
      return new DpiConfigBlockData(newBlocks);
    }

    #endregion
  }
}
