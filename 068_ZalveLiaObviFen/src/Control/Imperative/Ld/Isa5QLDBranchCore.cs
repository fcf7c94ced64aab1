/*
 * Value key for a ladder branch, made of RungY, X and Y and compared field by field. The XOR hash
 * matches for swapped values such as X=1,Y=2 and X=2,Y=1, which Equals still tells apart.
 */
using System;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control.Imperative.Ld {
  [Serializable]
  public class Isa5QLDBranchCore : AcfPart {
    #region Fields

    public int RungY;
    public int X;
    public int Y;

    #endregion

    #region EqaulsGetHashCode

    public override bool Equals(object obj) {
      if (ReferenceEquals(obj, this))
        return true;

      var peer = obj as Isa5QLDBranchCore;
      if (peer == null)
        return false;

      return peer.RungY.Equals(RungY)
          && peer.X.Equals(X)
          && peer.Y.Equals(Y);
    }

    public override int GetHashCode() {
      return X ^ Y ^ RungY;
    }

    #endregion
  }
}
