namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// Places in the order that the controller's objects are uploaded and downloaded, for the
    /// objects that share one (no file gives their numbers: these are free places among the
    /// objects' own).
    /// </summary>
    public static class ACDDL
    {
        public const int Serial = 11;
        public const int RemoteLCD = 12;
        public const int SocketCounter = 14;
    }
}
