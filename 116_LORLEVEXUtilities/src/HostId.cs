/*
 * Identifies a host by a HostType and a Version, and compares and hashes it through a list of
 * tagged parts: 'H' with the host type, then one part for each leading non-negative version
 * component. Two ids are equal only when their runtime types match and their part lists match in
 * order. UdcHost keeps one process-wide HostId that may be assigned once; assigning an equal id
 * again is accepted, and until the first assignment the getter reports an Undefined host at
 * Math2.Version0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LORLEVEX.Utilities
{
  public class HostId : IEquatable<HostId>
  {
    public const char HostIdTypeChar = 'H';
    public const char MajorRevChar = 'M';
    public const char MinorRevChar = 'm';
    public const char BuildChar = 'b';
    public const char RevisionChar = 'r';

    private HostType m_type;
    private Version m_version;
    [NonSerialized]
    private List<ObjectCatalogIdPart> m_idParts2;
    /// <summary>
    /// Zero means not yet computed, so a hash that really works out to 0 is recomputed on every
    /// call.
    /// </summary>
    private int m_hash;

    public HostType BaseIdType
    {
      get { return m_type; }
    }

    public Version Version
    {
      get { return m_version; }
    }

    /// <summary>
    /// Built on first use and cached; the same parts, host type first, that GetHashCode hashes.
    /// </summary>
    public List<ObjectCatalogIdPart> AllIdParts
    {
      get
      {
        if (m_idParts2 == null)
        {
          m_idParts2 = new List<ObjectCatalogIdPart>();
          m_idParts2.AddRange(GetAllIdParts());
        }
        return m_idParts2;
      }
    }

    protected List<ObjectCatalogIdPart> VersionParts
    {
      get
      {
        List<ObjectCatalogIdPart> ver = new List<ObjectCatalogIdPart>();
        if (m_version.Major < 0) return ver;
        ver.Add(new ObjectCatalogIdPart(MajorRevChar, (ulong)m_version.Major));
        if (m_version.Minor < 0) return ver;
        ver.Add(new ObjectCatalogIdPart(MinorRevChar, (ulong)m_version.Minor));
        if (m_version.Build < 0) return ver;
        ver.Add(new ObjectCatalogIdPart(BuildChar, (ulong)m_version.Build));
        if (m_version.Revision < 0) return ver;
        ver.Add(new ObjectCatalogIdPart(RevisionChar, (ulong)m_version.Revision));
        return ver;
      }
    }

  #region Initializer

    public HostId(HostType type, Version version)
    {
      m_type = type;
      m_version = version;
    }

  #endregion

  #region Methods

    public static bool operator == (HostId first, HostId second) {
      return object.Equals(first, second);
    }

    public static bool operator != (HostId first, HostId second) {
      return !object.Equals(first, second);
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as HostId);
    }

    public override int GetHashCode()
    {
      // Hashes a fresh GetAllIdParts list rather than the AllIdParts cache; both come from the
      // same method, so they agree.
      if (m_hash == 0) {
        int n = 0;
        foreach (var i in GetAllIdParts())
          n = IntHashAlgorithm.GetNextHashCode(n, i);
        m_hash = n;
      }
      return m_hash;
    }

    public virtual bool Equals(HostId other)
    {
      // The exact-type check keeps a derived HostId from ever equalling a base HostId, even when
      // their parts are the same.
      if (other.IsNull() || GetType() != other.GetType())
        return false;

      return AllIdParts.SequenceEqual(other.AllIdParts);
    }

    /// <summary>
    /// Derived types can override this to append parts; equality and the hash both follow whatever
    /// it returns.
    /// </summary>
    protected virtual List<ObjectCatalogIdPart> GetAllIdParts()
    {
      List<ObjectCatalogIdPart> parts = new List<ObjectCatalogIdPart> {
        new ObjectCatalogIdPart(HostIdTypeChar, (ulong)m_type),
      };
      parts.AddRange(VersionParts);
      return parts;
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(m_type.ToString());
      sb.Append(" ");
      sb.Append(Version.ToString());
      return sb.ToString();
    }

  #endregion
  }

  public static class UdcHost
  {
    private static readonly object s_LockObject = new object();
    private static HostId s_hostId = null;

  #region Properties

    public static HostId HostId
    {
      get
      {
        // Copies the field to a local so the null check and the return use the same reference.
        HostId result = s_hostId;
        if (result.IsNull())
          result = new HostId(HostType.Undefined, Math2.Version0);
        return result;
      }
      set
      {
        Guard.ArgumentNotNull(value, "value");
        lock (s_LockObject) {
          // Uses the overloaded !=, which goes through Equals, so only an id that differs by type
          // or parts is rejected.
          if (s_hostId.IsNotNull() && s_hostId != value)
            throw new InvalidOperationException("Cannot set Host ID more than once");
          s_hostId = value;
        }
      }
    }

  #endregion
  }
}
