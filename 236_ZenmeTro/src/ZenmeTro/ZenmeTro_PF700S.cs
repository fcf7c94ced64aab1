using System;

namespace ZenmeTro {
  #region Status_PF700S class
  /// <summary>
  /// This is its own layout, not a PF70 subclass. Bit 0x0001 means Enabled, and Ready is computed
  /// from two bits instead. Bit 0x8000 has no property.
  /// </summary>
  public class Status_PF700S : IStatus {
    #region Protected members
    // *** DO NOT REMOVE, MODIFY OR COMMENT OUT THE FOLLOWING LINE ***
    protected int m_nStatus;

    // This seemingly useless constructor is necessary in order
    // get PLCs and other board-level drivers using this family
    // to be able to convert types from logic statuses to Status_PF700S.
    protected Status_PF700S() {}

    protected Status_PF700S(int nStatus) {
      this.m_nStatus = nStatus;
    }
    #endregion

    #region Status_PF700S <-> Logic Status Type Conversions

    /// <summary>
    /// Throws NullReferenceException when given a null reference.
    /// </summary>
    public static implicit operator int(Status_PF700S status) {
      return status.m_nStatus;
    }

    public static implicit operator Status_PF700S(int nStatus) {
      return new Status_PF700S(nStatus);
    }
    #endregion

    #region Public Property members
    /// <summary>
    /// Ready needs both Enabled (0x0001) and RunReady (0x0400). For example, 0x0401 is Ready, but
    /// 0x0001 alone is not.
    /// </summary>
    public bool Ready { get { return (Enabled && RunReady) ; } }
    public bool Enabled { get { return ((m_nStatus & 0x0001) != 0); } }
    public bool Running { get { return ((m_nStatus & 0x0002) != 0); } }
    public bool CommandedDir { get { return ((m_nStatus & 0x0004) != 0); } }
    public bool ActualDir { get { return ((m_nStatus & 0x0008) != 0); } }
    public bool Accelerating { get { return ((m_nStatus & 0x0010) != 0); } }
    public bool Decelerating { get { return ((m_nStatus & 0x0020) != 0); } }
    public bool Jogging { get { return ((m_nStatus & 0x0040) != 0); } }
    public bool Faulted { get { return ((m_nStatus & 0x0080) != 0); } }
    public bool Alarm { get { return ((m_nStatus & 0x0100) != 0); } }
    public bool FlashMode { get { return ((m_nStatus & 0x0200) != 0); } }
    public bool RunReady { get { return ((m_nStatus & 0x0400) != 0); } }
    public bool AtLimit { get { return ((m_nStatus & 0x0800) != 0); } }
    public bool TachLossSwitch { get { return ((m_nStatus & 0x1000) != 0); } }
    public bool AtZeroSpeed { get { return ((m_nStatus & 0x2000) != 0); } }
    public bool AtSetPointSpeed { get { return ((m_nStatus & 0x4000) != 0); } }
    #endregion
  }
  #endregion

  #region Command_PF700S class

  /*
   * This class is published so that end-user API clients will have
   * access to commands for drives of this general family without requiring
   * exposure of the commands in the public interfaces they build.
   */

  public class Command_PF700S : Command_PF70 {
  }
  #endregion
}
