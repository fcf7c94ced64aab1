/*
 * Builds a fixed table that ties each panel device kind in EnumPanelDeviceType to one
 * PanelDeviceInfo record, and answers lookups against it. The static constructor fills the table
 * once. It adds one record for each of the 59 enum members, built from PVcPanelDeviceLibStrRes
 * values, a bitmap resource path, two name strings and a MetaObjects type, and then sets
 * MultiPointDevice on four drawing shapes. The enum lookup reads the dictionary directly and
 * throws on a missing key. The lookups by device type string, device name and design-time Type
 * scan every record and return the first match or null. The PanelDeviceInfo property hands out the
 * table itself, so every reader and writer shares the same state.
 */
namespace JALROTIX.PanelDeviceLibrary
{  
    /// <summary>
    /// Enum members take int values by position, from MomentaryPushButton = 0 through Email = 58,
    /// so inserting a member mid-list renumbers every later one. A new member also needs its own
    /// Add in the static constructor, or FindPanelDeviceInfoByDeviceEnum throws
    /// KeyNotFoundException for it. The field initializer creates the dictionary before the static
    /// constructor body runs. The runtime runs that body once, before any static member is first
    /// used, so callers never see a partly filled table.
    /// </summary>
    public static class DeviceManager
    {  
        // Enumeration of the main panel devices
        public enum EnumPanelDeviceType
        {  
            // MomentaryPushButton
            MomentaryPushButton,  
            // LatchedPushButton
            LatchedPushButton,  
            // MaintainedPushButton
            MaintainedPushButton,  
            // MultistatePushButton
            MultistatePushButton,  
            // GotoScreen
            GotoScreen,  
            // NextScreen
            NextScreen,  
            // PrevScreen
            PrevScreen,  
            // NumericIncrDecr
            NumericIncrDecr,  
            // Key
            Key,  
            // NumericEntry
            NumericEntry,  
            // StringEntry
            StringEntry,  
            // ListSelector
            ListSelector,  
            // ScreenSelector
            ScreenSelector,  
            // Image
            Image,  
            // Text
            Text,  
            // Border
            Border,  
            // Line
            Line,  
            // Arc
            Arc,  
            // Polyline
            Polyline,  
            // FreeForm
            FreeForm,  
            // Polygon
            Polygon,  
            // Rectangle
            Rectangle,  
            // RoundedRectangle
            RoundedRectangle,  
            // Ellipse
            Ellipse,  
            // Wedge
            Wedge,  
            // NumericDisplay
            NumericDisplay,  
            // StringDisplay
            StringDisplay,  
            // LinearScale
            LinearScale,  
            // CircularScale
            CircularScale,  
            // MultistateIndicator 
            MultistateIndicator,  
            // BarGraph
            BarGraph,  
            // AnalogGauge
            AnalogGauge,  
            // ListIndicator
            ListIndicator,  
            // Trend
            Trend,  
            // AckAll
            AckAll,  
            // Ack
            Ack,  
            // ChangePassword
            ChangePassword,  
            // ClearAllAlarms
            ClearAllAlarms,  
            // ClearAllAlerts
            ClearAllAlerts,  
            // Clear
            Clear,  
            // Close
            Close,  
            // RecipeDownload
            RecipeDownload,  
            // GotoConfig
            GotoConfig,  
            // Login
            Login,  
            // Logout
            Logout,  
            // OK
            OK,  
            // ResetPassword
            ResetPassword,  
            // RecipeRestore
            RecipeRestore,
            // RecipeSave
            RecipeSave,  
            // RecipeUpload
            RecipeUpload,  
            // AlertMessage
            AlertMessage,  
            // AlarmMessage
            AlarmMessage,  
            // EnableSecurity
            EnableSecurity,  
            // RecipeSelector
            RecipeSelector,  
            // DataSetSelector
            DataSetSelector,  
            // AlarmList
            AlarmList,  
            // RecipeTable
            RecipeTable,  
            // Print
            [VersionSupport(Platform = PlatformSupported.PV800Only)]
            Print,
            // Email
            [VersionSupport(Platform = PlatformSupported.PV800Only)]
            Email
        };

        /// <summary>Container for the panel devices</summary>
        private static readonly System.Collections.Generic.Dictionary<EnumPanelDeviceType, PanelDeviceInfo> m_PanelDeviceInfo = new System.Collections.Generic.Dictionary<EnumPanelDeviceType, PanelDeviceInfo>();  
  
        /// <summary>Constructor</summary> 
        static DeviceManager()
        {  
            #region Momentary PushButton

            // Dictionary.Add throws ArgumentException for a key already present. Inside a static
            // constructor that escapes as a TypeInitializationException on the first use of
            // DeviceManager, and the type stays unusable for the rest of the run. The 13 entries
            // from here through ScreenSelector pass PVcPanelDeviceLibStrRes.Entry as their second
            // argument. In every entry, the key given to Add and the third constructor argument
            // name the same member; keep them equal when copying a block, since nothing here
            // compares them.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.MomentaryPushButton, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOMomentaryPushButton, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.MomentaryPushButton, "JALROTIX.PanelDeviceLibrary.Resources.TBI.MomentaryPushButton.bmp" ,
              "IMvPushButtonMomentary", "TELVEVIO.PushButtons.MvPushButtonMomentary",  
              typeof(MetaObjects.MOMomentaryPushButton)));

            #endregion Momentary PushButton

            #region Latched PushButton

            // Any exception raised while evaluating these arguments, such as one from a
            // PVcPanelDeviceLibStrRes member, aborts the whole constructor in the same way as a
            // duplicate key, not just this one entry.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.LatchedPushButton, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOLatchedPushButton, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.LatchedPushButton, "JALROTIX.PanelDeviceLibrary.Resources.TBI.LatchedPushButton.bmp",
              "IMvPushButtonLatched", "TELVEVIO.PushButtons.MvPushButtonLatched",  
              typeof(MetaObjects.MOLatchedPushButton)));

            #endregion Latched PushButton

            #region Maintained PushButton

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.MaintainedPushButton, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOMaintainedPushButton, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.MaintainedPushButton, "JALROTIX.PanelDeviceLibrary.Resources.TBI.MaintainedPushButton.bmp",
              "IMvPushButtonMaintained", "TELVEVIO.PushButtons.MvPushButtonMaintained",  
              typeof(MetaObjects.MOMaintainedPushButton)));

            #endregion Maintained PushButton

            #region Multistate PushButton

            // MultistatePushButton has enum value 3. The table is keyed by the member itself, so
            // reordering the enum does not change which record a lookup returns, only the numbers
            // behind the members.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.MultistatePushButton, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOMultistatePushButton, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.MultistatePushButton, "JALROTIX.PanelDeviceLibrary.Resources.TBI.MultistatePushButton.bmp",
              "IMvPushButtonMultistate", "TELVEVIO.PushButtons.MvPushButtonMultistate",  
              typeof(MetaObjects.MOMultistatePushButton)));

            #endregion Multistate PushButton

            #region Goto Screen

            // Each bitmap path ends in the enum member name plus .bmp; here GotoScreen gives the
            // path ending in TBI.GotoScreen.bmp. The path is only stored in the record and nothing
            // in this class opens it, so a misspelled path raises no error while the table is
            // built.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.GotoScreen, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOGotoScreen, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.GotoScreen, "JALROTIX.PanelDeviceLibrary.Resources.TBI.GotoScreen.bmp" ,
              "IMvKeyGotoScreen", "Keys.MvKeyGotoScreen",  
              typeof(MetaObjects.MOGotoScreen)));

            #endregion Goto Screen

            #region Next Screen

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.NextScreen, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MONextScreen, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.NextScreen, "JALROTIX.PanelDeviceLibrary.Resources.TBI.NextScreen.bmp",
              "IMvKeyNextScreen", "Keys.MvKeyNextScreen",  
              typeof(MetaObjects.MONextScreen)));

            #endregion Next Screen

            #region Previous Screen

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.PrevScreen, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOPrevScreen, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.PrevScreen, "JALROTIX.PanelDeviceLibrary.Resources.TBI.PrevScreen.bmp",
              "IMvKeyPrevScreen", "Keys.MvKeyPrevScreen",  
              typeof(MetaObjects.MOPrevScreen)));

            #endregion Previous Screen

            #region Numeric Incr Decr

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.NumericIncrDecr, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MONumericIncrDecr, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.NumericIncrDecr, "JALROTIX.PanelDeviceLibrary.Resources.TBI.NumericIncrDecr.bmp" ,
              "IMvNumericIncrDecr", "TELVEVIO.DataEntrys.MvNumericIncrDecr",  
              typeof(MetaObjects.MONumericIncrDecr)));

            #endregion Numeric Incr Decr

            #region Key

            // Like every entry, the fourth argument starts with IMv. The fifth is not built from
            // it: here IMvKeyControl pairs with Keys.MvKey, so neither string can be computed from
            // the other.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Key, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOKey, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.Key, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Key.bmp",
              "IMvKeyControl", "Keys.MvKey",  
              typeof(MetaObjects.MOKey)));

            #endregion Key

            #region Numeric Entry

            // Every entry passes a different MetaObjects type as its last argument, so no two
            // records are built with the same Type.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.NumericEntry, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MONumericEntry, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.NumericEntry, "JALROTIX.PanelDeviceLibrary.Resources.TBI.NumericEntry.bmp" ,
              "IMvDataEntryNumericInput", "MvUDO.NumericEntry",  
              typeof(MetaObjects.MONumericEntry)));

            #endregion Numeric Entry

            #region String Entry

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.StringEntry, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOStringEntry, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.StringEntry, "JALROTIX.PanelDeviceLibrary.Resources.TBI.StringEntry.bmp" ,
              "IMvDataEntryStringInput", "MvUDO.StringEntry",  
              typeof(MetaObjects.MOStringEntry)));

            #endregion String Entry

            #region List Selector

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.ListSelector, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOListSelector, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.ListSelector, "JALROTIX.PanelDeviceLibrary.Resources.TBI.ListSelector.bmp" ,
              "IMvSelectorList", "Selectors.MvSelectorList",  
              typeof(MetaObjects.MOListSelector)));

            #endregion List Selector

            #region Screen Selector

            // ScreenSelector closes the Entry group; the next entry switches the second argument
            // to DrawingTools.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.ScreenSelector, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOScreenSelector, PVcPanelDeviceLibStrRes.Entry,  
              EnumPanelDeviceType.ScreenSelector, "JALROTIX.PanelDeviceLibrary.Resources.TBI.ScreenSelector.bmp",
              "IMvSelectorScreen", "Selectors.MvSelectorScreen",  
              typeof(MetaObjects.MOScreenSelector)));

            #endregion Screen Selector

            #region Image

            // Image starts the DrawingTools group, twelve entries through Wedge. The shapes that
            // need the multi-point flag get it immediately after their own Add.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Image, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOImage, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Image, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Image.bmp" ,
              "IMvDrawingToolImage", "TELVEVIO.DrawingTools.MvDrawingToolImage",  
              typeof(MetaObjects.MOImage)));

            #endregion Image

            #region Text

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Text, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOText, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Text, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Text.bmp" ,
              "IMvDrawingToolText", "TELVEVIO.DrawingTools.MvDrawingToolText",  
              typeof(MetaObjects.MOText)));

            #endregion Text

            #region Border

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Border, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOBorder, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Border, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Border.bmp" ,
              "IMvDrawingToolBorder", "TELVEVIO.DrawingTools.MvDrawingToolBorder",  
              typeof(MetaObjects.MOBorder)));

            #endregion Border

            #region Line

            // Line must be added before the MultiPointDevice assignment that follows, because the
            // dictionary indexer throws KeyNotFoundException for a key not yet present.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Line, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOLine, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Line, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Line.bmp" ,
              "IMvDrawingToolLine", "TELVEVIO.DrawingTools.MvDrawingToolLine",  
              typeof(MetaObjects.MOLine)));

            // The indexer returns the record the Add above stored. PanelDeviceInfo must be a
            // class, since the searches return null for it and C# forbids assigning a member of a
            // struct returned by an indexer, so this write changes the stored record itself. Only
            // Line, Polyline, FreeForm and Polygon are set to true here. Every other entry keeps
            // whatever PanelDeviceInfo's constructor gives it.
            m_PanelDeviceInfo[EnumPanelDeviceType.Line].MultiPointDevice = true;  

            #endregion Line

            #region Arc

            // Arc gets no MultiPointDevice assignment, so its flag is whatever PanelDeviceInfo's
            // constructor set, unlike the Line entry before it and the Polyline entry after it.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Arc, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOArc, PVcPanelDeviceLibStrRes.DrawingTools,
              EnumPanelDeviceType.Arc, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Arc.bmp" ,
              "IMvDrawingToolArc", "TELVEVIO.DrawingTools.MvDrawingToolArc",  
              typeof(MetaObjects.MOArc)));

            #endregion Arc

            #region Polyline

            // Polyline uses the same two steps as Line: the Add first, then the flag write through
            // the indexer.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Polyline, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOPolyline, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Polyline, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Polyline.bmp" ,
              "IMvDrawingToolPolyline", "TELVEVIO.DrawingTools.MvDrawingToolPolyline",  
              typeof(MetaObjects.MOPolyline)));

            // The Polyline key was just added, so this indexer read finds it.
            m_PanelDeviceInfo[EnumPanelDeviceType.Polyline].MultiPointDevice = true;  

            #endregion Polyline

            #region FreeForm

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.FreeForm, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOFreeForm, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.FreeForm, "JALROTIX.PanelDeviceLibrary.Resources.TBI.FreeForm.bmp" ,
              "IMvDrawingToolFreeForm", "TELVEVIO.DrawingTools.MvDrawingToolFreeForm",  
              typeof(MetaObjects.MOFreeForm)));

            // FreeForm gets the same flag write right after its Add.
            m_PanelDeviceInfo[EnumPanelDeviceType.FreeForm].MultiPointDevice = true;  

            #endregion FreeForm

            #region Polygon

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Polygon, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOPolygon, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Polygon, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Polygon.bmp" ,
              "IMvDrawingToolPolygon", "TELVEVIO.DrawingTools.MvDrawingToolPolygon",  
              typeof(MetaObjects.MOPolygon)));

            // Polygon is the last of the four records with MultiPointDevice set to true.
            m_PanelDeviceInfo[EnumPanelDeviceType.Polygon].MultiPointDevice = true;  

            #endregion Polygon

            #region Rectangle

            // Rectangle, RoundedRectangle, Ellipse and Wedge are single Add calls with no flag
            // write after them.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Rectangle, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORectangle, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Rectangle, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Rectangle.bmp" ,
              "IMvDrawingToolRectangle", "TELVEVIO.DrawingTools.MvDrawingToolRectangle",  
              typeof(MetaObjects.MORectangle)));

            #endregion Rectangle

            #region RoundedRectangle

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.RoundedRectangle, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORoundedRectangle, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.RoundedRectangle, "JALROTIX.PanelDeviceLibrary.Resources.TBI.RoundedRectangle.bmp" ,
              "IMvDrawingToolRoundedRectangle", "TELVEVIO.DrawingTools.MvDrawingToolRoundedRectangle",  
              typeof(MetaObjects.MORoundedRectangle)));

            #endregion RoundedRectangle

            #region Ellipse

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Ellipse, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOEllipse, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Ellipse, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Ellipse.bmp" ,
              "IMvDrawingToolEllipse", "TELVEVIO.DrawingTools.MvDrawingToolEllipse",  
              typeof(MetaObjects.MOEllipse)));

            #endregion Ellipse

            #region Wedge

            // Wedge closes the DrawingTools group.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Wedge, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOWedge, PVcPanelDeviceLibStrRes.DrawingTools,  
              EnumPanelDeviceType.Wedge, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Wedge.bmp" ,
              "IMvDrawingToolWedge", "TELVEVIO.DrawingTools.MvDrawingToolWedge",  
              typeof(MetaObjects.MOWedge)));

            #endregion Wedge

            #region Numeric Display

            // NumericDisplay starts the Display group, nine entries through Trend, each passing
            // PVcPanelDeviceLibStrRes.Display as the second argument.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.NumericDisplay, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MONumericDisplay, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.NumericDisplay, "JALROTIX.PanelDeviceLibrary.Resources.TBI.NumericDisplay.bmp" ,
              "IMvNumericDisplay", "TELVEVIO.NumericDisplays.MvNumericDisplay",  
              typeof(MetaObjects.MONumericDisplay)));

            #endregion Numeric Display

            #region String Display

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.StringDisplay, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOStringDisplay, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.StringDisplay, "JALROTIX.PanelDeviceLibrary.Resources.TBI.StringDisplay.bmp",
              "IMvStringDisplay", "TELVEVIO.DataDisplays.MvStringDisplay",  
              typeof(MetaObjects.MOStringDisplay)));

            #endregion String Display

            #region Linear Scale

            // LinearScale and CircularScale are in the Display group through their second
            // argument, although their name strings contain DrawingTools. Group membership in this
            // table comes only from that argument.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.LinearScale, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOLinearScale, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.LinearScale, "JALROTIX.PanelDeviceLibrary.Resources.TBI.LinearScale.bmp" ,
              "IMvDrawingToolScaleLinear", "TELVEVIO.DrawingTools.MvDrawingToolScaleLinear",  
              typeof(MetaObjects.MOLinearScale)));

            #endregion Linear Scale

            #region Circular Scale

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.CircularScale, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOCircularScale, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.CircularScale, "JALROTIX.PanelDeviceLibrary.Resources.TBI.CircularScale.bmp" ,
              "IMvDrawingToolScaleCircular", "TELVEVIO.DrawingTools.MvDrawingToolScaleCircular",  
              typeof(MetaObjects.MOCircularScale)));

            #endregion Circular Scale

            #region Multistate Indicator

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.MultistateIndicator, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOMultistateIndicator, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.MultistateIndicator, "JALROTIX.PanelDeviceLibrary.Resources.TBI.MultistateIndicator.bmp" ,
              "IMvIndicatorMultiState", "Indicators.MvIndicatorMultiState",  
              typeof(MetaObjects.MOMultistateIndicator)));

            #endregion Multistate Indicator

            #region Bar Graph

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.BarGraph, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOBarGraph, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.BarGraph, "JALROTIX.PanelDeviceLibrary.Resources.TBI.BarGraph.bmp" ,
              "IMvBarGraphs", "BarGraphs.MvBarGraphs",  
              typeof(MetaObjects.MOBarGraph)));

            #endregion Bar Graph

            #region Analog Gauge

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.AnalogGauge, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOAnalogGauge, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.AnalogGauge, "JALROTIX.PanelDeviceLibrary.Resources.TBI.AnalogGauge.bmp" ,
              "IMvAnalogGauge", "TELVEVIO.AnalogGauges.MvAnalogGauge",  
              typeof(MetaObjects.MOAnalogGauge)));

            #endregion Analog Gauge

            #region List Indicator

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.ListIndicator, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOListIndicator, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.ListIndicator, "JALROTIX.PanelDeviceLibrary.Resources.TBI.ListIndicator.bmp" ,
              "IMvIndicatorList", "Indicators.MvIndicatorList",  
              typeof(MetaObjects.MOListIndicator)));

            #endregion List Indicator

            #region Trend

            // Trend closes the Display group.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Trend, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOTrend, PVcPanelDeviceLibStrRes.Display,  
              EnumPanelDeviceType.Trend, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Trend.bmp" ,
              "IMvTrends", "Trends.MvTrends",  
              typeof(MetaObjects.MOTrend)));

            #endregion Trend

            #region Ack All

            // AckAll starts the Advanced group, which runs to Email and holds 25 entries. With 13
            // Entry, 12 DrawingTools and 9 Display entries, the table totals 59, one per enum
            // member.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.AckAll, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOAckAll, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.AckAll, "JALROTIX.PanelDeviceLibrary.Resources.TBI.AckAll.bmp",
              "IMvAckAllButton", "MvUDO.AckAllButton",  
              typeof(MetaObjects.MOAckAll)));

            #endregion Ack All

            #region Ack

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Ack, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOAck, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.Ack, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Ack.bmp" ,
              "IMvAckButton", "MvUDO.AckButton",  
              typeof(MetaObjects.MOAck)));

            #endregion Ack

            #region ChangePassword

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.ChangePassword, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOChangePassword, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.ChangePassword, "JALROTIX.PanelDeviceLibrary.Resources.TBI.ChangePassword.bmp",
              "IMvChangePassword", "MvUDO.ChangePassword",  
              typeof(MetaObjects.MOChangePassword)));

            #endregion ChangePassword

            #region ClearAllAlarms

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.ClearAllAlarms, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOClearAllAlarms, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.ClearAllAlarms, "JALROTIX.PanelDeviceLibrary.Resources.TBI.ClearAllAlarms.bmp" ,
              "IMvClearAllButton", "MvUDO.ClearAlarmsButton",  
              typeof(MetaObjects.MOClearAllAlarms)));

            #endregion ClearAllAlarms

            #region ClearAllAlerts

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.ClearAllAlerts, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOClearAllAlerts, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.ClearAllAlerts, "JALROTIX.PanelDeviceLibrary.Resources.TBI.ClearAllAlerts.bmp",
              "IMvClearAlertsButton", "MvUDO.ClearAlertsButton",  
              typeof(MetaObjects.MOClearAllAlerts)));

            #endregion ClearAllAlerts

            #region Clear

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Clear, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOClear, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.Clear, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Clear.bmp" ,
              "IMvClearButton", "MvUDO.ClearButton",  
              typeof(MetaObjects.MOClear)));

            #endregion Clear

            #region Close

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Close, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOClose, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.Close, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Close.bmp",
              "IMvCloseButton", "MvUDO.CloseButton",  
              typeof(MetaObjects.MOClose)));

            #endregion Close

            #region RecipeDownload

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.RecipeDownload, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORecipeDownload, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.RecipeDownload, "JALROTIX.PanelDeviceLibrary.Resources.TBI.RecipeDownload.bmp",
              "IMvDownload", "MvUDO.Download",  
              typeof(MetaObjects.MORecipeDownload)));

            #endregion RecipeDownload 

            #region GotoConfig

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.GotoConfig, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOGotoConfig, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.GotoConfig, "JALROTIX.PanelDeviceLibrary.Resources.TBI.GotoConfig.bmp" ,
              "IMvGotoConfig", "MvUDO.GotoConfig",  
              typeof(MetaObjects.MOGotoConfig)));

            #endregion GotoConfig

            #region Login

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Login, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOLogin, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.Login, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Login.bmp",
              "IMvLogin", "MvUDO.Login",  
              typeof(MetaObjects.MOLogin)));

            #endregion Login

            #region Logout

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Logout, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOLogout, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.Logout, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Logout.bmp" ,
              "IMvLogout", "MvUDO.Logout",  
              typeof(MetaObjects.MOLogout)));

            #endregion Logout

            #region OK

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.OK, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOOK, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.OK, "JALROTIX.PanelDeviceLibrary.Resources.TBI.OK.bmp" ,
              "IMvOKButton", "MvUDO.OKButton",  
              typeof(MetaObjects.MOOK)));

            #endregion OK

            #region Reset Password

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.ResetPassword, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOResetPassword, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.ResetPassword, "JALROTIX.PanelDeviceLibrary.Resources.TBI.ResetPassword.bmp",
              "IMvResetPassword", "MvUDO.ResetPassword",  
              typeof(MetaObjects.MOResetPassword)));

            #endregion Reset Password 

            #region RecipeRestore

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.RecipeRestore, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORecipeRestore, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.RecipeRestore, "JALROTIX.PanelDeviceLibrary.Resources.TBI.RecipeRestore.bmp",
              "IMvRestore", "MvUDO.Restore",  
              typeof(MetaObjects.MORecipeRestore)));

            #endregion RecipeRestore 

            #region RecipeSave

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.RecipeSave, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORecipeSave, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.RecipeSave, "JALROTIX.PanelDeviceLibrary.Resources.TBI.RecipeSave.bmp" ,
              "IMvSave", "MvUDO.Save",  
              typeof(MetaObjects.MORecipeSave)));

            #endregion RecipeSave 

            #region RecipeUpload

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.RecipeUpload, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORecipeUpload, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.RecipeUpload, "JALROTIX.PanelDeviceLibrary.Resources.TBI.RecipeUpload.bmp",
              "IMvUpload", "MvUDO.Upload",  
              typeof(MetaObjects.MORecipeUpload)));

            #endregion RecipeUpload 

            #region AlertMessage

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.AlertMessage, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOAlertMessage, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.AlertMessage, "JALROTIX.PanelDeviceLibrary.Resources.TBI.AlertMessage.bmp",
              "IMvAlertMessageText", "MvUDO.AlertMessageText",  
              typeof(MetaObjects.MOAlertMessage)));

            #endregion AlertMessage

            #region AlarmMessage

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.AlarmMessage, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOAlarmMessage, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.AlarmMessage, "JALROTIX.PanelDeviceLibrary.Resources.TBI.AlarmMessage.bmp",
              "IMvAlarmMessageText", "MvUDO.AlarmMessageText",  
              typeof(MetaObjects.MOAlarmMessage)));

            #endregion AlarmMessage

            #region Enable Security

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.EnableSecurity, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOEnableSecurity, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.EnableSecurity, "JALROTIX.PanelDeviceLibrary.Resources.TBI.EnableSecurity.bmp",
              "IMvEnableDisableSecurity", "MvUDO.EnableDisableSecurity",  
              typeof(MetaObjects.MOEnableSecurity)));

            #endregion Enable Security 

            #region RecipeSelector

            // The record is paired with its enum member only through the Add key. Code that maps
            // the name strings back to a device kind must follow this table, not the member names.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.RecipeSelector, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORecipeSelector, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.RecipeSelector, "JALROTIX.PanelDeviceLibrary.Resources.TBI.RecipeSelector.bmp",
              "IMvProductSelector", "Selectors.MvProductSelector",  
              typeof(MetaObjects.MORecipeSelector)));
 
            #endregion RecipeSelector

            #region DataSetSelector

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.DataSetSelector, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MODataSetSelector, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.DataSetSelector, "JALROTIX.PanelDeviceLibrary.Resources.TBI.DataSetSelector.bmp",
              "IMvRecipeSelector", "Selectors.MvRecipeSelector",  
              typeof(MetaObjects.MODataSetSelector)));

            #endregion DataSetSelector

            #region AlarmList

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.AlarmList, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MOAlarmList, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.AlarmList, "JALROTIX.PanelDeviceLibrary.Resources.TBI.AlarmList.bmp" ,
              "IMvAlarmHistoryTable", "Tables.MvAlarmHistoryTable",  
              typeof(MetaObjects.MOAlarmList))); 

            #endregion AlarmList

            #region RecipeTable

            m_PanelDeviceInfo.Add(EnumPanelDeviceType.RecipeTable, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.MORecipeTable, PVcPanelDeviceLibStrRes.Advanced,  
              EnumPanelDeviceType.RecipeTable, "JALROTIX.PanelDeviceLibrary.Resources.TBI.RecipeTable.bmp" ,
              "IMvRecipeTable", "Tables.MvRecipeTable",  
              typeof(MetaObjects.MORecipeTable))); 

            #endregion RecipeTable

            #region Print

            // Print and Email carry a VersionSupport attribute on their enum members. This
            // constructor reads no attributes and adds both entries unconditionally, so they are
            // in the table and reachable by every lookup.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Print, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.Print, PVcPanelDeviceLibStrRes.Advanced,
              EnumPanelDeviceType.Print, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Print.bmp",
              "IMvKeyPrint", "Keys.MvKeyPrint",
              typeof(MetaObjects.MOPrint)));
            #endregion Print

            #region Email

            // Email is the last Add. After it the table holds 59 entries, and nothing else in
            // DeviceManager writes to it; only callers of the PanelDeviceInfo property can change
            // it.
            m_PanelDeviceInfo.Add(EnumPanelDeviceType.Email, new PanelDeviceInfo(
              PVcPanelDeviceLibStrRes.Email, PVcPanelDeviceLibStrRes.Advanced,
              EnumPanelDeviceType.Email, "JALROTIX.PanelDeviceLibrary.Resources.TBI.Email.bmp",
              "IMvKeyEmail", "Keys.MvKeyEmail",
              typeof(MetaObjects.MOEmail)));

            #endregion Email
        }  

        /// <summary>
        /// Return a PanelDeviceInfo object identified by its device enumeration value.
        /// </summary>
        /// <param name="panelDeviceType">Enumeration value of the device associated with the object to be retrieved.</param>
        /// <returns>PanelDeviceInfo object associated with the enumeration value.</returns>
        public static PanelDeviceInfo FindPanelDeviceInfoByDeviceEnum(EnumPanelDeviceType panelDeviceType)
        {  
            // A direct hash lookup. Every defined member was added by the static constructor, so
            // for those members this returns a non-null record, unless a caller has removed that
            // key through the PanelDeviceInfo property. A value cast from an int outside 0 to 58,
            // such as (EnumPanelDeviceType)59, raises KeyNotFoundException. Example: passing
            // Polygon returns the record whose MultiPointDevice the constructor set to true.
            return m_PanelDeviceInfo[panelDeviceType];  
        }  

        /// <summary>
        /// Return a PanelDeviceInfo object identified by the its Type property.
        /// </summary>
        /// <param name="deviceType">Type name of device associated with the object to be retrieved.</param>
        /// <returns>PanelDeviceInfo object associated by its Type property.</returns>
        public static PanelDeviceInfo FindPanelDeviceInfoByDeviceType(string deviceType)
        {  
            // A linear scan over all 59 records, costing up to 59 comparisons per call. Unlike the
            // enum lookup, it reports a miss with null instead of throwing.
            foreach (PanelDeviceInfo elem in m_PanelDeviceInfo.Values)
            {  
                // String == is an ordinal, case-sensitive comparison, so a value that differs only
                // in letter case does not match. A null argument matches only a record whose
                // DeviceType is null.
                if (elem.DeviceType == deviceType)
                {  
                    // Returns the first match in Values order. Dictionary does not promise that
                    // order, so if two records share a DeviceType, which one comes back is not
                    // fixed by this code.
                    return elem;  
                }  
            }  
            // Reached when no record matched; callers must check for null, because that is how an
            // unknown or misspelled type string shows up.
            return null;  
        }  

        /// <summary>
        /// Return a PanelDeviceInfo object identified by its DeviceName property.
        /// </summary>
        /// <param name="deviceName">Name of device associated with the object to be retrieved.</param>
        /// <returns>PanelDeviceInfo object associated by its DeviceName property.</returns>
        public static PanelDeviceInfo FindPanelDeviceInfoByDeviceName(string deviceName)
        {  
            // Same scan as the device type lookup, but on DeviceName, with the same cost of up to
            // 59 comparisons.
            foreach (PanelDeviceInfo elem in m_PanelDeviceInfo.Values)
            {  
                // Ordinal, case-sensitive match; a null deviceName matches only a record whose
                // DeviceName is null.
                if (elem.DeviceName == deviceName)
                {  
                    // The first match in the unspecified Values order is returned, so duplicate
                    // names would make the result depend on enumeration order.
                    return elem;  
                }  
            }  
            // Null means no record has that name, so callers must handle it.
            return null;  
        }  

        /// <summary>
        /// Matches on DesignTimeType with Type ==, which holds only for the exact same runtime
        /// type. Passing a subclass, a base class or an interface of the stored type returns null.
        /// </summary>
        public static PanelDeviceInfo FindPanelDeviceInfoByDesignTimeType(System.Type designTimeType)
        {  
            foreach (PanelDeviceInfo elem in m_PanelDeviceInfo.Values)
            {  
                // A null designTimeType matches a record whose DesignTimeType is null, if there is
                // one.
                if (elem.DesignTimeType == designTimeType)
                {  
                    // Stops at the first match, in the same unspecified Values order as the string
                    // searches.
                    return elem;  
                }  
            }  
            // Null when no record holds exactly this Type.
            return null;  
        }  

        /// <summary>
        /// Exposes the table itself rather than a copy. The property shares its name with the
        /// PanelDeviceInfo type, and C# resolves each use of that name by context.
        /// </summary>
        public static System.Collections.Generic.Dictionary<EnumPanelDeviceType, PanelDeviceInfo> PanelDeviceInfo
        {  
            // Getter only, so callers cannot swap in another dictionary, but they can change the
            // one they get back.
            get
            {  
                // Returns the same instance the Find methods read, so an Add, Remove or value
                // replacement made through it changes every later lookup. Removing a key makes
                // FindPanelDeviceInfoByDeviceEnum throw KeyNotFoundException for that member.
                // Adding an existing key throws ArgumentException.
                return m_PanelDeviceInfo;  
            }  
        }  
    }  
}  
