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
        // The names below are the ones 205's package and tree nodes ask with: seeing a feature is
        // read-only access, using (enabling, adding, running it globally) is read-write, as an
        // unrestricted permission is; no file gives other values.
        None = NoAccess,
        BlendProhibition = NoAccess,
        Visible = ReadOnly,
        View = ReadOnly,
        Enabled = ReadWrite,
        allowed = ReadWrite,
        Global = ReadWrite,
        Add = ReadWrite,
        // Read is read-only access (082's descriptors compare against it); Restricted is what
        // 144's type descriptors ask with, and no file gives its value, so the next free bit is taken.
        Read = ReadOnly,
        Restricted = 0x04,
        // 068's data box asks whether to prompt, which no file gives a value for, so the next free bit is taken.
        Prompt = 0x08,
    }
}
