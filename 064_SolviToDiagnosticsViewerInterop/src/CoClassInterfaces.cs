namespace SolviTo.DiagnosticsViewer.Interop
{
    using System.Runtime.InteropServices;

    // The coclass interfaces of the viewer's type library: each carries the GUID of its class's
    // default interface and names the class that `new` creates.

    [ComImport, Guid("571806A1-8114-47DF-AF3C-FB061F350F68"), CoClass(typeof(EventItemClass))]
    public interface EventItem : IEventItem
    {
    }

    [ComImport, Guid("9110B9EC-00BE-439F-94E5-7FC3F34AC68A"), CoClass(typeof(EventItemsClass))]
    public interface EventItems : IEventItems
    {
    }

    [ComImport, Guid("E6657F48-F674-4020-9EF8-9D9D01612016"), CoClass(typeof(ColumnsClass))]
    public interface Columns : IColumns
    {
    }

    [ComImport, Guid("749028A0-33DB-4034-AA6D-6E93AC60FE72"), CoClass(typeof(FieldGroupsClass))]
    public interface FieldGroups : IFieldGroups
    {
    }

    /// <summary>
    /// One group of fields, handed out by FieldGroups.Item; the type library gives it no
    /// interface of its own, so it is reached late-bound.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FieldGroup
    {
    }

    [ComImport, Guid("FF4CEC60-53C7-4F7C-A667-225E991AAD49"), CoClass(typeof(DiagnosticViewerClass))]
    public interface DiagnosticViewer : IFTDiagnosticsViewer, _IFTDiagnosticsViewerEvents_Event
    {
    }

    [ComImport, Guid("5880C1F7-0A09-450D-91FA-4D6A2334DBED"), CoClass(typeof(DiagnosticsViewerSupportClass))]
    public interface DiagnosticsViewerSupport : IDiagnosticsViewerSupport
    {
    }

    [ComImport, Guid("6ED65D8A-B42F-4A43-9C9F-6F8A9A372217"), CoClass(typeof(FiltersPPGClass))]
    public interface FiltersPPG : IFiltersPPG
    {
    }

    [ComImport, Guid("2FFD7F17-4043-46C9-AE7A-EA7AAF5F8C92"), CoClass(typeof(LayoutPPGClass))]
    public interface LayoutPPG : ILayoutPPG
    {
    }

    [ComImport, Guid("00020404-0000-0000-C000-000000000046"), CoClass(typeof(EnumVariantClass))]
    public interface EnumVariant : stdole.IEnumVARIANT
    {
    }

    [ComImport, Guid("00020404-0000-0000-C000-000000000046"), CoClass(typeof(ColumnsEnumVariantClass))]
    public interface ColumnsEnumVariant : stdole.IEnumVARIANT
    {
    }

    [ComImport, Guid("00020404-0000-0000-C000-000000000046"), CoClass(typeof(EventsEnumVariantClass))]
    public interface EventsEnumVariant : stdole.IEnumVARIANT
    {
    }

    /// <summary>
    /// Managed subscription to the click events of the viewer, served by
    /// _IFTDiagnosticsViewerEvents_EventProvider over the control's connection point.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(_IFTDiagnosticsViewerEvents), typeof(_IFTDiagnosticsViewerEvents_EventProvider))]
    public interface _IFTDiagnosticsViewerEvents_Event
    {
    }

    /// <summary>
    /// Managed subscription to the message-load events of the viewer, served by
    /// _IDiagnosticsViewerEvents_EventProvider.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(_IDiagnosticsViewerEvents), typeof(_IDiagnosticsViewerEvents_EventProvider))]
    public interface _IDiagnosticsViewerEvents_Event
    {
    }
}
