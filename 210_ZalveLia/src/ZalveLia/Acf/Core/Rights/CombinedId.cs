/*
 * Pairs two IAcfId values into one identifier whose equality, hashing and text form come from both
 * parts. Equals and the == operator match only another CombinedId whose Id1 and Id2 are each equal
 * to this one's, in the same positions. The == operator treats two nulls as equal and one null as
 * unequal. ToString joins the parts as "Id1 + Id2".
 */
using System;

namespace ZalveLia.Acf.Core.Rights
{
  public class CombinedId : IAcfId
  {
    #region Properties

    // Get/Set combined Project Id
    public IAcfId Id1 { get; private set; }

    // Get/Set feture Id
    public IAcfId Id2 { get; private set; }

    #endregion

    #region Constructors

    public CombinedId(IAcfId id1, IAcfId id2)
    {
      this.Id1 = id1;
      this.Id2 = id2;
    }

    #endregion

    #region IAcfId Members

    public long ToInt64()
    {
      throw new NotImplementedException();
    }

    public string Serialize()
    {
      throw new NotImplementedException();
    }

    #endregion

    #region Overriden Methods

    public override int GetHashCode()
    {
      // XOR of both hashes means a pair and its swapped pair get the same hash, but Equals still
      // tells them apart because it compares by position.
      return this.Id1.GetHashCode() ^ this.Id2.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      bool isEqual = false;

      CombinedId theOtherFeatureId = obj as CombinedId;

      if (theOtherFeatureId != null)
      {
        isEqual = this.Id1.Equals(theOtherFeatureId.Id1) && this.Id2.Equals(theOtherFeatureId.Id2);
      }

      return isEqual;
    }

    public override string ToString()
    {
      return this.Id1 + " + " + this.Id2;
    }

    #endregion

    #region Operators Override

    public static bool operator ==(CombinedId a, CombinedId b)
    {
      bool isEqual = false;
      if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
      {
        isEqual = true;
      }
      else if ((!ReferenceEquals(a, null)) && (!ReferenceEquals(b, null)))
      {
        isEqual = a.Equals(b);
      }
      return isEqual;
    }

    public static bool operator !=(CombinedId a, CombinedId b)
    {
      return !(a == b);
    }

    #endregion

  }
}
