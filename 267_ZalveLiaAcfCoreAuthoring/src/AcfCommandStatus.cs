using System;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Handlers may change status and text in place through ref.
    /// </summary>
    public delegate void TreeNodeCommandQueryHandler(IAcfTreeNode node, ref AcfCommandStatus status, ref string text);

    /// <summary>
    /// Flags can be combined, for example SUPPORTED | ENABLED = 0x0003.
    /// </summary>
    [Flags]
    public enum AcfCommandStatus
    {
        NONE = 0x0000,

        SUPPORTED = 0x0001,

        ENABLED = 0x0002,

        LATCHED = 0x0004,

        /// <summary>
        /// Bit 0x0008.
        /// </summary>
        NINCHED = 0x0008,

        INVISIBLE = 0x0010,

        // The light-curtain node type (334) marks the menu's default item IsDefault; no file gives that
        // flag's value, so the next bit that the menu status leaves unread is taken.
        IsDefault = 0x0100
    }

    public delegate void TreeNodeCommandInvokeHandler(IAcfTreeNode node);
}
