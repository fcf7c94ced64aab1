namespace SELDALOR.GUI.Action
{
  public static class PkgCmdIdList
  {
    /// <summary>
    /// Combined with GuidActionCmdSet to form the tool window's menu command.
    /// </summary>
    public const uint CmdIdAction = 0x0101;

  }
}
