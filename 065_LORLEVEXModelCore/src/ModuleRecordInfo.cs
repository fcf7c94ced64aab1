using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core.Properties;


namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// Information sufficient to recreate a module.
  /// </summary>
  public sealed class ModuleRecordInfo : RecordInfo
  {
    /// <summary>
    /// Creates a new  ModuleRecordInfo.
    /// </summary>
    public ModuleRecordInfo()
    {
      ModuleDataRecords = new Dictionary<Guid, RecordInfo>();
    }

    /// <summary>
    /// The module identity.
    /// </summary>
    public ModuleId ModuleId 
    { 
      [DebuggerStepThrough]
      get { return m_moduleId; }
      set
      {
        FailIfImmutable();
        m_moduleId = value;
      }
    }
    private ModuleId m_moduleId;

    /// <summary>
    /// The file path within the file of this module.
    /// </summary>
    public string NodePath
    {
      [DebuggerStepThrough]
      get { return m_nodePath; }
      set
      {
        FailIfImmutable();
        m_nodePath = value;
      }
    }
    private string m_nodePath;

    /// <summary>
    /// All of the persisted module data objects, keyed by ModuleData.DataGuid.
    /// </summary>
    public IDictionary<Guid, RecordInfo> ModuleDataRecords 
    { 
      [DebuggerStepThrough]
      get { return m_moduleDataRecords; } 
      private set
      {
        FailIfImmutable();
        m_moduleDataRecords = value;
      }
    }
    private IDictionary<Guid, RecordInfo> m_moduleDataRecords = new Dictionary<Guid, RecordInfo>();

    protected override void OnFrozen ()
    {
      base.OnFrozen();
      // The dictionary is wrapped read-only first, and then every contained record is frozen, so a
      // frozen module record cannot change below the top level.
      m_moduleDataRecords = m_moduleDataRecords.AsReadOnly();
      foreach (var record in m_moduleDataRecords)
      {
        record.Value.Freeze();
      }
    }

    protected override RecordInfo CloneUnfrozenOverride()
    {
      var clone = new ModuleRecordInfo { ModuleId = ModuleId, NodePath = NodePath};
      // The copy is shallow: the clone gets the same record objects, so frozen records stay frozen
      // in it.
      clone.ModuleDataRecords.AddRange(ModuleDataRecords);
      return clone;
    }

    /// <summary>
    /// Determines if two ModuleRecordInfo objects have the same module data records.
    /// </summary>
    public Boolean ContentEquals(ModuleRecordInfo obj, RecordTypes recordType)
    {
      if (obj.IsNull())
        return false;
      // Keys from both sides are checked, so a record that exists on one side only is compared
      // against the adapter's empty record.
      var modGuids = new HashSet<Guid>();
      modGuids.AddRange(ModuleDataRecords.Keys);
      modGuids.AddRange(obj.ModuleDataRecords.Keys);
      foreach (var modGuid in modGuids)
      {
        ILiveUtilityAdapter adapter;
        if (!Adapters.LiveUtilityAdapters.TryGetValue(modGuid, out adapter))
        {
          // A guid with no adapter makes the records unequal, even if both sides hold the same
          // record.
          Logger.Instance.Error("Missing Utility Adapter for: " + modGuid); 
          return false;
        }
        RecordInfo thisRecordInfo;
        ModuleDataRecords.TryGetValue(modGuid, out thisRecordInfo);
        RecordInfo otherRecordInfo;
        obj.ModuleDataRecords.TryGetValue(modGuid, out otherRecordInfo);
        // A missing record counts as equal to an empty one.
        thisRecordInfo = thisRecordInfo ?? adapter.CreateEmptyData();
        otherRecordInfo = otherRecordInfo ?? adapter.CreateEmptyData();
        if (!thisRecordInfo.Equals(otherRecordInfo, recordType))
          return false;
      }
      return true;
    }

    /// <inheritdoc/>
    public override Boolean Equals (RecordInfo obj, RecordTypes recordType)
    {
      var other = obj as ModuleRecordInfo;
      if (other.IsNull())
        return false;
        
      // Module ids are compared part by part, not by reference.
      if (ModuleId.IsNull() || other.ModuleId.IsNull() ? !(ModuleId.IsNull() && other.ModuleId.IsNull()) : !ModuleId.AllIdParts.SequenceEqual(other.ModuleId.AllIdParts))
        return false;
      if (NodePath != other.NodePath)
        return false;
      return ContentEquals(other, recordType);
    }

    /// <inheritdoc/>
    public override int GetHashCode ()
    {
      // The hash covers every record in ModuleDataRecords, while Equals compares only the
      // requested record types and treats missing records as empty, so two equal objects can hash
      // differently.
      return IntHashAlgorithm.GetHashCode(ModuleId, NodePath, ModuleDataRecords.GetSequenceHash());
    }

    /// <summary>
    /// Merges the changes made between originalValue, modifiedValue, and importingValue and returns
    /// the result.
    /// </summary>
    /// <param name="originalValue">The base version.</param>
    /// <param name="modifiedValue">current value.</param>
    /// <param name="importingValue">new value that should be added in if it can be.</param>
    /// <returns>The result of merging the three values.</returns>
    public static ModuleRecordInfo Merge(ModuleRecordInfo originalValue, ModuleRecordInfo modifiedValue, ModuleRecordInfo importingValue)
    {
      ModuleRecordInfo merged = new ModuleRecordInfo();
      // If any of the three is null, no merge happens: a copy of the first non-null value is
      // returned, taking modified, then importing, then original, or null if all three are null.
      if (originalValue.IsNull() || modifiedValue.IsNull() || importingValue.IsNull())
      {
        merged = modifiedValue ?? importingValue ?? originalValue;
        if (merged.IsNotNull())
          merged = (ModuleRecordInfo)merged.CloneUnfrozen();
        return merged;
      }

      merged.ModuleId = DataExtensions.MergeDataClass(originalValue.ModuleId, modifiedValue.ModuleId, importingValue.ModuleId);
      // The merged record takes the lowest of the three versions; for example, 1.2, 1.4 and 1.3
      // give 1.2.
      merged.Version = Math2.Min(originalValue.Version, modifiedValue.Version, importingValue.Version);
      merged.NodePath = DataExtensions.MergeDataClass(originalValue.NodePath, modifiedValue.NodePath, importingValue.NodePath);
      // All the bits that are set in all three
      merged.RecordType = (originalValue.RecordType & modifiedValue.RecordType & importingValue.RecordType);
      // The union of keys keeps a record that appears in any one of the three inputs.
      HashSet<Guid> moduleDatas = new HashSet<Guid>(originalValue.ModuleDataRecords.Keys);
      moduleDatas.UnionWith(modifiedValue.ModuleDataRecords.Keys);
      moduleDatas.UnionWith(importingValue.ModuleDataRecords.Keys);
      foreach (var module in moduleDatas)
      {
        ILiveUtilityAdapter adapter;
        RecordInfo originalRecord, modifiedRecord, importingRecord;
        originalValue.ModuleDataRecords.TryGetValue(module, out originalRecord);
        modifiedValue.ModuleDataRecords.TryGetValue(module, out modifiedRecord);
        importingValue.ModuleDataRecords.TryGetValue(module, out importingRecord);
        if (!Adapters.LiveUtilityAdapters.TryGetValue(module, out adapter))
        {
          // Without an adapter, modified wins over importing, and importing wins over original.
          Logger.Instance.Warn("unable to merge: " + module + ".  No adapters for it");
          // Just pick the last one
          if (modifiedRecord.IsNotNull())
            merged.ModuleDataRecords[module] = modifiedRecord;
          else if (importingRecord.IsNotNull())
            merged.ModuleDataRecords[module] = importingRecord;
          else
            merged.ModuleDataRecords[module] = originalRecord;
        }
        // Set the module data record to one that exists, all the modifications, or try to merge them.
        else
        {
          // A record missing from one side is filled from the other side or the original; a real
          // three-way merge runs only when all three records exist.
          if (modifiedRecord.IsNull())
            merged.ModuleDataRecords[module] = importingRecord ?? originalRecord;
          else if (importingRecord.IsNull())
            merged.ModuleDataRecords[module] = modifiedRecord ?? originalRecord;
          else if (originalRecord.IsNull())
            merged.ModuleDataRecords[module] = modifiedRecord ?? importingRecord;
          else
          {
            merged.ModuleDataRecords[module] = adapter.MergeData(originalRecord, modifiedRecord, importingRecord);
          }
        }
      }
      return merged;
    }
  }

  /// <summary>
  /// The UDC specific part of the node info bag.
  /// </summary>
  public abstract class NodeRecordInfo : RecordInfo
  {
    /// <summary>
    /// Creates a new NodeRecordInfo with empty module records.
    /// </summary>
    public NodeRecordInfo()
    {
      // A new node record starts with an empty module list and empty node records, so neither is
      // null.
      Modules = new List<ModuleRecordInfo>();
      NodeRecords = new ModuleRecordInfo();
    }

    /// <summary>
    /// Indicates the last connection that the node responded on.
    /// </summary>
    public ConnectionInfo LastConnection { get; set; }

    /// <summary>
    /// Gives the name under which the application was installed on the device
    /// </summary>
    public string ApplicationName { get; set; }

    /// <summary>
    /// The custom portion of the top level node in the Udc file.
    /// </summary>
    public XmlNode CustomXmlTag { get; set; }

    /// <summary>
    /// List of information about all the installed modules.
    /// </summary>
    public List<ModuleRecordInfo> Modules { get; private set; }


    /// <summary>
    /// A ModuleRecordInfo with the same Module Id and version that contains all the node files.
    /// </summary>
    public ModuleRecordInfo NodeRecords { get; set; }

    /// <summary>
    /// Function used for subclasses to check the equality of their specific parts, volatile data excluded.
    /// </summary>
    /// <param name="obj">The obj to compare against.</param>
    /// <param name="recordTypes">The specific things to compare.</param>
    /// <returns>True if the derived classes are equal.</returns>
    protected abstract Boolean EqualsOverride(NodeRecordInfo obj, RecordTypes recordTypes);

    /// <summary>
    /// Function used for subclasses to compute their specific part of the hash code.
    /// </summary>
    /// <returns>The hashcode of the subclasses specific data.</returns>
    protected abstract Int32 GetHashCodeOverride();

    /// <inheritdoc/>
    public override Boolean Equals (RecordInfo obj, RecordTypes recordTypes) 
    {
      var other = obj as NodeRecordInfo;
      if (other.IsNull())
        return false;

      // Every comparison runs even after one fails, so EqualsOverride is always called.
      Boolean equal = true;
      // Compare all the records
      equal &= NodeRecords.Equals(other.NodeRecords, recordTypes);

      // If the config & data records are to be compared, compare all of the modules
      if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
        equal &= Modules.SequenceEqual2(other.Modules, (m1, m2) => m1.Equals(m2, recordTypes));

      // If the volatile data is to be compared, compare the volatile data
      if (recordTypes.HasFlag(RecordTypes.VolatileData))
        equal &= Object.Equals(LastConnection, other.LastConnection) && 
          String.Equals(ApplicationName, other.ApplicationName) && Object.Equals(CustomXmlTag, other.CustomXmlTag);

      // Finally, compare the subclass's specific parts
      equal &= EqualsOverride(other, recordTypes);
      return equal;
    }

    /// <inheritdoc/>
    public override Int32 GetHashCode ()
    {
      // The hash includes the volatile fields, which Equals can leave out, so objects equal under
      // narrower record types can hash differently.
      return IntHashAlgorithm.GetHashCode(
        Modules.GetSequenceHash(),
        NodeRecords,
        LastConnection,
        ApplicationName,
        CustomXmlTag,
        GetHashCodeOverride());
    }

    /// <inheritdoc/>
    public override IFreezable CloneUnfrozen ()
    {
      // The base clone also copies Version and RecordType, and the lines after it copy the
      // node-specific fields.
      NodeRecordInfo clone = (NodeRecordInfo)base.CloneUnfrozen();
      clone.LastConnection = LastConnection;
      clone.ApplicationName = ApplicationName;
      // CustomXmlTag is shared with the clone rather than copied.
      clone.CustomXmlTag = CustomXmlTag;
      // NodeRecords and each module are cloned so they can be edited without touching the source.
      clone.NodeRecords = (ModuleRecordInfo)NodeRecords.CloneUnfrozen();
      foreach (var module in Modules)
        clone.Modules.Add((ModuleRecordInfo)module.CloneUnfrozen());
      return clone;
    }
  }
}
