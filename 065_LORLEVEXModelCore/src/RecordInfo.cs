using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Linq;
using System.Linq.Expressions;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// Used communicate the ModuleData that is to be created and exactly what data is required.
  /// </summary>
  public abstract class RecordInfo : FreezableBase, IEquatable<RecordInfo>
  {
    /// <summary>
    /// Records start at version zero until a version is assigned.
    /// </summary>
    private Version m_version = Math2.Version0;

    /// <summary>
    /// Initializes a new instance of the RecordInfo class.
    /// </summary>
    protected RecordInfo()
    {
    }

    /// <summary>
    /// The version of the data in the UDC file.
    /// </summary>
    public Version Version
    {
      [DebuggerStepThrough]
      get { return m_version; }
      set
      {
        // Once frozen, the setters throw instead of changing the record.
        FailIfImmutable();
        m_version = value;
      }
    }

    private RecordTypes m_recordType;

    /// <summary>
    /// The type of data that is being represented in this record.
    /// </summary>
    public RecordTypes RecordType
    {
      [DebuggerStepThrough]
      get { return m_recordType; }
      set
      {
        FailIfImmutable();
        m_recordType = value;
      }
    }

    /// <inheritdoc/>
    public sealed override Boolean Equals (Object obj)
    {
      // Object equality compares every record type; the two-argument overload can narrow the
      // comparison.
      return Equals(obj as RecordInfo, RecordTypes.AllData);
    }
    /// <inheritdoc/>
    public abstract Boolean Equals (RecordInfo obj, RecordTypes recordType);

    /// <inheritdoc/>
    public abstract override Int32 GetHashCode ();

    /// <inheritdoc/>
    public override IFreezable CloneUnfrozen ()
    {
      // The subclass copies its own fields, and Version and RecordType are copied here so no
      // subclass has to.
      var clone = CloneUnfrozenOverride();
      clone.Version = Version;
      clone.RecordType = RecordType;
      return clone;
    }
    protected abstract RecordInfo CloneUnfrozenOverride();

    /// <inheritdoc/>
    public static Boolean operator == (RecordInfo first, RecordInfo second)
    {
      // Object.Equals handles null on either side, so two nulls are equal and one null is not.
      return Object.Equals(first, second);
    }

    /// <inheritdoc/>
    public static Boolean operator != (RecordInfo first, RecordInfo second)
    {
      return !Object.Equals(first, second);
    }

    #region IEquatable[RecordInfo] implementation

    /// <inheritdoc/>
    public bool Equals(RecordInfo other)
    {
      return Equals(other, RecordTypes.AllData);
    }
    #endregion
  }

  /// <summary>
  /// A class that can cache a discoverd catalog entry that is needed to turn an attribute
  /// bag into a ModuleData.
  /// </summary>
  internal class ModuleDataInitCache
  {
    /// <summary>
    /// An <see cref="ICatalogAdapter"/> that can use the CatalogData generated in the ctor.
    /// </summary>
    public ICatalogAdapter CatalogAdapter { get; private set; }

    /// <summary>
    /// Info about a module data that can be re-used in the creation of a new module data.
    /// </summary>
    public Object CatalogData { get; private set; }

    /// <summary>
    /// Found def data.
    /// </summary>
    public RecordInfo DefData { get; private set;}

    /// <summary>
    /// <see cref="ModuleData"/> that actually understands how to get this data from a database.
    /// </summary>
    public ModuleData ModuleDataToClone { get; private set; }

    /// <summary>
    /// Ctor to create an init cache from a known module data.
    /// </summary>
    /// <param name="moduleData">ModuleData that models the persisted data.</param>
    /// <param name="auxDataNode">aux xml data in the database.</param>
    public ModuleDataInitCache(ModuleData moduleData, XmlNode auxDataNode)
    {
      ModuleDataToClone = moduleData;
      ICatalogAdapter adapter;
      // Types with no catalog adapter leave CatalogAdapter and CatalogData null.
      if (Adapters.CatalogAdapters.TryGetValue(moduleData.GetType(), out adapter))
      {
        CatalogAdapter = adapter;
        CatalogData = adapter.GetCatalogData(auxDataNode);
      }
    }

    /// <summary>
    /// Makes a new instance of a module data.
    /// </summary>
    /// <returns>A ModuleData created from the info in the cache.</returns>
    public ModuleData GetModuleData()
    {
      // Each call makes a new copy without data, so one cache can produce many module data
      // objects.
      ModuleData newModuleData = (ModuleData)ModuleDataToClone.CloneWithoutData();
      // Catalog data is applied only when an adapter was found in the constructor.
      if(CatalogAdapter.IsNotNull())
        CatalogAdapter.SetCatalogData(CatalogData, newModuleData);
      return newModuleData;
    }
  }
}
