/*
 * Identifies a persisted item by a text moniker; equality, ordering and hashing all compare
 * monikers case-insensitively under the invariant culture, so monikers differing only in letter
 * case match.
 */
using System;

namespace ZalveLia.Acf
{
  /// <summary>
  /// This class is an adapted Persistid for file purpose.
  /// </summary>
  [Serializable]
  public abstract class AcfFilePersistId : AcfPersistId
  {
    public string Moniker
    {
      get;
      private set;
    }

    protected AcfFilePersistId() : this(null)
    {
    }

    protected AcfFilePersistId(string moniker)
    {
      // A null moniker becomes empty, so the comparer calls below never receive null.
      this.Moniker = moniker ?? string.Empty;
    }

    public override bool Equals(object obj)
    {
      if (obj == null || obj.GetHashCode() != GetHashCode() || !obj.GetType().Equals(GetType()))
      {
        return false;
      }

      return StringComparer.InvariantCultureIgnoreCase.Equals(this.Moniker, ((AcfFilePersistId)obj).Moniker);
    }

    protected override int Compare(AcfPersistId other)
    {
      // A null id, or one of a different concrete type, returns -1.
      if (other == null || !other.GetType().Equals(this.GetType()))
      {
        return -1;
      }

      return StringComparer.InvariantCultureIgnoreCase.Compare(this.Moniker, ((AcfFilePersistId)other).Moniker);
    }

    public override int GetHashCode()
    {
      return StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.Moniker);
    }

    public override string ToString()
    {
      return "FILE:" + this.Moniker;
    }
  }
}
