namespace ZalveLia.Acf.Core.Rights
{
    using System;

    /// <summary>
    /// A flags enum, so AllAccess (0x03) equals ReadOnly combined with ReadWrite, and NoAccess (0)
    /// cannot be tested with HasFlag.
    /// </summary>
    [Flags, SerializableAttribute]
    public enum AcfFeaturePermissionAccess
    {
        NoAccess  = 0x00,
        ReadOnly  = 0x01,
        ReadWrite = 0x02,
        AllAccess = 0x03,
        // The shell's command package grants it with ReadOnly to allow building and downloading; no
        // file gives its value, so the next free bit is taken.
        DownloadPrivate = 0x04,
        // 068's symbol validator asks for it to skip its check that no two variables share a user
        // address; no file gives its value, so the next free bit is taken, above every level that a
        // final permission reaches unless a feature matrix grants it.
        Bypass = 0x08
    }
}
