/*
 * Two registration attributes, placed on a package class, record a catalog type in the
 * registration context so it can be found later. Register writes a subkey named by a root key and
 * the type's GUID, holding the type's full name, its assembly's full name and a priority.
 * Unregister removes that same subkey. The two classes work alike and differ only in their root
 * key name and in the interface type used when no catalog type is set.
 */
using System;
using Microsoft.VisualStudio.Shell;

namespace SELDALOR.CatalogService
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public class CcwCatalogServiceAttribute : RegistrationAttribute
  {
    /// <summary>
    /// Root key under which each registered device catalog gets its own subkey.
    /// </summary>
    public static readonly string RegKeyName = "CcwCatalogContrib";

    public CcwCatalogServiceAttribute(Type ccwCatalogType, ushort uPriority)
    {
      CcwCatalogType = ccwCatalogType;
      Priority = uPriority;
      CatalogTypeGuid = CcwCatalogType.GUID;
    }

    public Type CcwCatalogType { get;
      private set; }

    public Guid CatalogTypeGuid { get; private set; }

    /// <summary>
    /// Register and Unregister both use this path, so the GUID set in the constructor decides which
    /// key is written and removed. The "B" format puts the GUID in braces, so a GUID G gives
    /// CcwCatalogContrib\{G}.
    /// </summary>
    private string RegKeyNameFormat
    {
      get
      {
        return string.Format("{0}\\{1}", RegKeyName, CatalogTypeGuid.ToString("B"));
      }
    }

    public ushort Priority { get; private set; }

    public override void Register(RegistrationContext context)
    {
      context.Log.WriteLine(string.Format("Register {0} {1}", RegKeyName, CcwCatalogType.FullName));
      // The using block disposes the key once the three values are written.
      using (Key key = context.CreateKey(RegKeyNameFormat))
      {
        Type type = typeof(IDeviceCatalog);
        if (CcwCatalogType != null)
          type = CcwCatalogType;

        key.SetValue("Class", type.FullName);
        key.SetValue("Assembly", type.Assembly.FullName);
        key.SetValue("Priority", Priority);
      }
    }

    public override void Unregister(RegistrationContext context)
    {
      context.RemoveKey(RegKeyNameFormat);
    }
  }

  /// <summary>
  /// Counterpart for trend catalogs. It uses the same key layout under CcwTrendCatalogContrib, with
  /// ITrendCatalog as the fallback type.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public class CcwTrendCatalogServiceAttribute : RegistrationAttribute
  {
    public static readonly string RegKeyName = "CcwTrendCatalogContrib";

    public CcwTrendCatalogServiceAttribute(Type ccwCatalogType, ushort uPriority)
    {
      CcwCatalogType = ccwCatalogType;
      Priority = uPriority;
      CatalogTypeGuid = CcwCatalogType.GUID;
    }

    public Type CcwCatalogType { get; private set; }

    public Guid CatalogTypeGuid { get; private set; }

    private string RegKeyNameFormat
    {
      get
      {
        return string.Format("{0}\\{1}", RegKeyName, CatalogTypeGuid.ToString("B"));
      }
    }

    public ushort Priority {get; private set; }

    public override void Register(RegistrationContext context)
    {
      context.Log.WriteLine(string.Format("Register {0} {1}", RegKeyName, CcwCatalogType.FullName));
      using (Key key = context.CreateKey(RegKeyNameFormat))
      {
        Type type = typeof(ITrendCatalog);
        if (CcwCatalogType != null)
          type = CcwCatalogType;

        key.SetValue("Class", type.FullName);
        key.SetValue("Assembly", type.Assembly.FullName);
        key.SetValue("Priority", Priority);
      }
    }

    public override void Unregister(RegistrationContext context)
    {
      context.RemoveKey(RegKeyNameFormat);
    }
  }
}
