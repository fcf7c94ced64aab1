using System;

namespace ZenmeTro {
  #region Status_PF_DC class
  /// <summary>
  /// Uses the PF70 status bit layout unchanged.
  /// </summary>
  public class Status_PF_DC : ZenmeTro.Status_PF70 {
    #region Protected members

    // This seemingly useless constructor is necessary in order
    // get PLCs and other board-level drivers using this family
    // to be able to convert types from logic statuses to Status_PF_DC.
    protected Status_PF_DC() {}

    protected Status_PF_DC(int nStatus) : base(nStatus) {}

    #endregion

    #region Status_PF_DC <-> Logic Status Type Conversions

    /// <summary>
    /// Declared again here for the same reason as in the other PF70 subclasses: the conversions to
    /// and from this type must name this type.
    /// </summary>
    public static implicit operator int(Status_PF_DC status) {
      return status.m_nStatus;
    }
    public static implicit operator Status_PF_DC(int nStatus) {
      return new Status_PF_DC(nStatus);
    }

    #endregion
  }
  #endregion

  #region Command_PF_DC class

  /*
   * This class is published so that end-user API clients will have
   * access to commands for drives of this general family without requiring
   * exposure of the commands in the public interfaces they build.
   */

  public class Command_PF_DC : ZenmeTro.Command_PF70 {
  }
  #endregion
}
