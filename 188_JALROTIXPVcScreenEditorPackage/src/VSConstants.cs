/*
 * Defines uint command identifiers for the screen editor package and an enumeration of UDO
 * creation modes.
 */
namespace JALROTIX.PVcScreenEditorPackage
{
    /// <summary>
    /// Identifiers are grouped by function: layout, ordering, zoom and UDO library commands start
    /// at 0x100, and the language commands start at 0x200.
    /// </summary>
    internal static class PkgCmdIDList
    {
        public const uint cmdidShowGrid = 0x100;
        public const uint cmdidAlignLeft = 0x101;
        public const uint cmdidAlignRight = 0x102;
        public const uint cmdidAlignTop = 0x103;
        public const uint cmdidAlignBottom = 0x104;
        public const uint cmdidAlignCenters = 0x105;
        public const uint cmdidAlignMiddles = 0x106;

        public const uint cmdidDistributeHoriz = 0x107;
        public const uint cmdidDistributeVert = 0x108;

        public const uint cmdidBringToFront = 0x109;
        public const uint cmdidSendToBack = 0x110;
        public const uint cmdidBringForward = 0x111;
        public const uint cmdidSendBackward = 0x112;

        public const uint cmdidZoomIn = 0x113;
        public const uint cmdidZoomOut = 0x114;
        public const uint cmdidPVcUDOLib = 0x115;

        public const uint cmdidSetLanguage = 0x200;
        public const uint cmdidGetLanguageList = 0x201;

        // Layout Toolbar cmdID
        public const uint IDM_LAYOUT_TOOLBAR = 1;
    }

    /// <summary>
    /// Members have explicit values 0 to 2, so reordering them keeps each member's number; 0,
    /// IgnoreUnknownTags, is the value of an uninitialized UDOCreateMode.
    /// </summary>
    public enum UDOCreateMode
    {
        IgnoreUnknownTags = 0,
        CreateUnknownTags = 1,
        AlawaysCreateNewTags = 2
    }
}
