using System.Runtime.InteropServices;

namespace RSWHOLib
{
    /// <summary>
    /// Coclass interface of the browse control: what hosts declare and create; creation goes to
    /// RSWhoClass.
    /// </summary>
    [ComImport]
    [Guid("172C823D-7624-11D0-A1BF-0060B01A661C")]
    [CoClass(typeof(RSWhoClass))]
    public interface RSWho : _DRSWho, _DRSWhoEvents_Event
    {
    }

    /// <summary>
    /// The control's events as .NET events; subscriptions go through _DRSWhoEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_DRSWhoEvents), typeof(_DRSWhoEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DRSWhoEvents_Event
    {
        event _DRSWhoEvents_SelChangedEventHandler SelChanged;

        event _DRSWhoEvents_EnterEventHandler Enter;

        event _DRSWhoEvents_DoubleClickEventHandler DoubleClick;

        event _DRSWhoEvents_RightClickEventHandler RightClick;

        event _DRSWhoEvents_ClientMenuItemSelectedEventHandler ClientMenuItemSelected;
    }

    /// <summary>
    /// Coclass interface of the context menu that the control hands to RightClick handlers.
    /// </summary>
    [ComImport]
    [Guid("D7B9EED9-35CB-11D1-A24F-0060B01A661C")]
    [CoClass(typeof(ClientMenuClass))]
    public interface ClientMenu : IClientMenu
    {
    }
}

namespace RSWHOLib
{
    /// <summary>
    /// The control's events on the class itself; the runtime routes them to the event provider.
    /// </summary>
    public partial class RSWhoClass
    {
        public virtual extern event _DRSWhoEvents_SelChangedEventHandler SelChanged;

        public virtual extern event _DRSWhoEvents_EnterEventHandler Enter;

        public virtual extern event _DRSWhoEvents_DoubleClickEventHandler DoubleClick;

        public virtual extern event _DRSWhoEvents_RightClickEventHandler RightClick;

        public virtual extern event _DRSWhoEvents_ClientMenuItemSelectedEventHandler ClientMenuItemSelected;
    }

    public partial class RSWhoClass
    {
        [DispId(-504)]
        public virtual extern short BorderStyle { get; set; }

        [DispId(1)]
        public virtual extern int SplitterPosition { get; set; }

        [DispId(2)]
        public virtual extern short ViewStyle { get; set; }

        [DispId(3)]
        public virtual extern bool BrowseEnabled { get; set; }

        [DispId(4)]
        public virtual extern bool CollectionsOnly { get; set; }

        [DispId(11)]
        public virtual extern bool DisplayRSWhoSpecificMenu { get; set; }

        [DispId(12)]
        public virtual extern bool DisplayNavigationMenu { get; set; }

        [DispId(13)]
        public virtual extern bool EdsAutoUploadEnabled { get; set; }

        [DispId(14)]
        public virtual extern bool EdsAutoUploadVisible { get; set; }

        [DispId(9)]
        public virtual extern int get_ColumnWidth([In] short Column);

        [DispId(9)]
        public virtual extern void set_ColumnWidth([In] short Column, [In] int param0);
    }
}

namespace RSWHOLib
{
    /// <summary>
    /// The control's properties. BorderStyle is the stock property; the others take the dispatch
    /// IDs that _DRSWho leaves free, in the order that AxRSWho declares them.
    /// </summary>
    public partial interface _DRSWho
    {
        [DispId(-504)]
        short BorderStyle { get; set; }

        [DispId(1)]
        int SplitterPosition { get; set; }

        [DispId(2)]
        short ViewStyle { get; set; }

        [DispId(3)]
        bool BrowseEnabled { get; set; }

        [DispId(4)]
        bool CollectionsOnly { get; set; }

        [DispId(11)]
        bool DisplayRSWhoSpecificMenu { get; set; }

        [DispId(12)]
        bool DisplayNavigationMenu { get; set; }

        [DispId(13)]
        bool EdsAutoUploadEnabled { get; set; }

        [DispId(14)]
        bool EdsAutoUploadVisible { get; set; }

        [DispId(9)]
        int get_ColumnWidth([In] short Column);

        [DispId(9)]
        void set_ColumnWidth([In] short Column, [In] int param0);
    }
}
