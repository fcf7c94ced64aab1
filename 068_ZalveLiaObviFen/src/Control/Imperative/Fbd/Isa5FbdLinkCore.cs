/*
 * Holds the four integers that identify one FBD link, LeftId and LeftPort on one end and RightId
 * and RightPort on the other. It gives the link value equality so persist ids can find the
 * matching link by comparing cores.
 */
using System;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd {
  [Serializable]
  public class Isa5FbdLinkCore : AcfPart {
    #region Fields

    public int LeftId;
    public int LeftPort;
    public int RightId;
    public int RightPort;

    #endregion

    #region EqaulsGetHashCode

    public override bool Equals(object obj) {
      if (ReferenceEquals(obj, this))
        return true;

      var peer = obj as Isa5FbdLinkCore;
      if (peer == null)
        return false;

      return peer.LeftId.Equals(LeftId)
          && peer.LeftPort.Equals(LeftPort)
          && peer.RightId.Equals(RightId)
          && peer.RightPort.Equals(RightPort);
    }

    public override int GetHashCode() {
      return LeftId ^ LeftPort ^ RightId ^ RightPort;
    }

    #endregion
  }
}
