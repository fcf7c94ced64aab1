namespace JALROTIX.PanelDeviceLibrary {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PVcPanelDeviceLibStrRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PVcPanelDeviceLibStrRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALROTIX.PanelDeviceLibrary.PVcPanelDeviceLibStrRes", typeof(PVcPanelDeviceLibStrRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AcceptFocus {
            get {
                return ResourceManager.GetString("AcceptFocus", resourceCulture);
            }
        }
        
        public static string AccessRights {
            get {
                return ResourceManager.GetString("AccessRights", resourceCulture);
            }
        }
        
        public static string ActiveAckReqNotRecBackColor {
            get {
                return ResourceManager.GetString("ActiveAckReqNotRecBackColor", resourceCulture);
            }
        }
        
        public static string ActiveAckReqNotRecForeColor {
            get {
                return ResourceManager.GetString("ActiveAckReqNotRecForeColor", resourceCulture);
            }
        }
        
        public static string ActiveAckReqRecBackColor {
            get {
                return ResourceManager.GetString("ActiveAckReqRecBackColor", resourceCulture);
            }
        }
        
        public static string ActiveAckReqRecForeColor {
            get {
                return ResourceManager.GetString("ActiveAckReqRecForeColor", resourceCulture);
            }
        }
        
        public static string ActiveNoAckReqBackColor {
            get {
                return ResourceManager.GetString("ActiveNoAckReqBackColor", resourceCulture);
            }
        }
        
        public static string ActiveNoAckReqForeColor {
            get {
                return ResourceManager.GetString("ActiveNoAckReqForeColor", resourceCulture);
            }
        }
        
        public static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        public static string AlarmAckColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmAckColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string AlarmAckDateColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmAckDateColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string AlarmAckDateHeader {
            get {
                return ResourceManager.GetString("AlarmAckDateHeader", resourceCulture);
            }
        }
        
        public static string AlarmAckHeader {
            get {
                return ResourceManager.GetString("AlarmAckHeader", resourceCulture);
            }
        }
        
        public static string AlarmAckTimeColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmAckTimeColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string AlarmAckTimeHeader {
            get {
                return ResourceManager.GetString("AlarmAckTimeHeader", resourceCulture);
            }
        }
        
        public static string AlarmHistory {
            get {
                return ResourceManager.GetString("AlarmHistory", resourceCulture);
            }
        }
        
        public static string AlarmInactiveDateColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmInactiveDateColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string AlarmInactiveDateHeader {
            get {
                return ResourceManager.GetString("AlarmInactiveDateHeader", resourceCulture);
            }
        }
        
        public static string AlarmInactiveTimeColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmInactiveTimeColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string AlarmInactiveTimeHeader {
            get {
                return ResourceManager.GetString("AlarmInactiveTimeHeader", resourceCulture);
            }
        }
        
        public static string AlarmMessageColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmMessageColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string AlarmMessageHeader {
            get {
                return ResourceManager.GetString("AlarmMessageHeader", resourceCulture);
            }
        }
        
        public static string AlarmOccurDateColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmOccurDateColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string AlarmOccurrenceDateHeader {
            get {
                return ResourceManager.GetString("AlarmOccurrenceDateHeader", resourceCulture);
            }
        }
        
        public static string AlarmOccurrenceTimeHeader {
            get {
                return ResourceManager.GetString("AlarmOccurrenceTimeHeader", resourceCulture);
            }
        }
        
        public static string AlarmOccurTimeColumnWidthPercent {
            get {
                return ResourceManager.GetString("AlarmOccurTimeColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string Alignment {
            get {
                return ResourceManager.GetString("Alignment", resourceCulture);
            }
        }
        
        public static string AlphanumericFieldWidth {
            get {
                return ResourceManager.GetString("AlphanumericFieldWidth", resourceCulture);
            }
        }
        
        public static string Animation {
            get {
                return ResourceManager.GetString("Animation", resourceCulture);
            }
        }
        
        public static string AnimationAbsHeight {
            get {
                return ResourceManager.GetString("AnimationAbsHeight", resourceCulture);
            }
        }
        
        public static string AnimationAbsWidth {
            get {
                return ResourceManager.GetString("AnimationAbsWidth", resourceCulture);
            }
        }
        
        public static string AnimationAbsX {
            get {
                return ResourceManager.GetString("AnimationAbsX", resourceCulture);
            }
        }
        
        public static string AnimationAbsY {
            get {
                return ResourceManager.GetString("AnimationAbsY", resourceCulture);
            }
        }
        
        public static string AnimationBackColor {
            get {
                return ResourceManager.GetString("AnimationBackColor", resourceCulture);
            }
        }
        
        public static string AnimationTextColor {
            get {
                return ResourceManager.GetString("AnimationTextColor", resourceCulture);
            }
        }
        
        public static string Appearance {
            get {
                return ResourceManager.GetString("Appearance", resourceCulture);
            }
        }
        
        public static string AppearanceBackgroundColor {
            get {
                return ResourceManager.GetString("AppearanceBackgroundColor", resourceCulture);
            }
        }
        
        public static string AppearanceBicolor {
            get {
                return ResourceManager.GetString("AppearanceBicolor", resourceCulture);
            }
        }
        
        public static string AppearanceCenterX {
            get {
                return ResourceManager.GetString("AppearanceCenterX", resourceCulture);
            }
        }
        
        public static string AppearanceCenterY {
            get {
                return ResourceManager.GetString("AppearanceCenterY", resourceCulture);
            }
        }
        
        public static string AppearanceForegroundColor {
            get {
                return ResourceManager.GetString("AppearanceForegroundColor", resourceCulture);
            }
        }
        
        public static string AppearanceLength {
            get {
                return ResourceManager.GetString("AppearanceLength", resourceCulture);
            }
        }
        
        public static string AppearanceLineColor {
            get {
                return ResourceManager.GetString("AppearanceLineColor", resourceCulture);
            }
        }
        
        public static string AppearanceLineStyle {
            get {
                return ResourceManager.GetString("AppearanceLineStyle", resourceCulture);
            }
        }
        
        public static string AppearanceLineWidth {
            get {
                return ResourceManager.GetString("AppearanceLineWidth", resourceCulture);
            }
        }
        
        public static string AppearanceShadow {
            get {
                return ResourceManager.GetString("AppearanceShadow", resourceCulture);
            }
        }
        
        public static string AppearanceThickness {
            get {
                return ResourceManager.GetString("AppearanceThickness", resourceCulture);
            }
        }
        
        public static string AppearanceVisibility {
            get {
                return ResourceManager.GetString("AppearanceVisibility", resourceCulture);
            }
        }
        
        public static string ApperanceSharpness {
            get {
                return ResourceManager.GetString("ApperanceSharpness", resourceCulture);
            }
        }
        
        public static string AutoscrollConfiguration {
            get {
                return ResourceManager.GetString("AutoscrollConfiguration", resourceCulture);
            }
        }
        
        public static string BackgroundColor {
            get {
                return ResourceManager.GetString("BackgroundColor", resourceCulture);
            }
        }
        
        public static string BackgroundFillColor {
            get {
                return ResourceManager.GetString("BackgroundFillColor", resourceCulture);
            }
        }
        
        public static string BackgroundFillStyle {
            get {
                return ResourceManager.GetString("BackgroundFillStyle", resourceCulture);
            }
        }
        
        public static string BackgroundMode {
            get {
                return ResourceManager.GetString("BackgroundMode", resourceCulture);
            }
        }
        
        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }
        
        public static string Blink {
            get {
                return ResourceManager.GetString("Blink", resourceCulture);
            }
        }
        
        public static string BorderColor {
            get {
                return ResourceManager.GetString("BorderColor", resourceCulture);
            }
        }
        
        public static string BorderStyle {
            get {
                return ResourceManager.GetString("BorderStyle", resourceCulture);
            }
        }
        
        public static string BorderWidth {
            get {
                return ResourceManager.GetString("BorderWidth", resourceCulture);
            }
        }
        
        public static string CannotAddMoreRowsMessage {
            get {
                return ResourceManager.GetString("CannotAddMoreRowsMessage", resourceCulture);
            }
        }
        
        public static string CannotDeleteRowsMessage {
            get {
                return ResourceManager.GetString("CannotDeleteRowsMessage", resourceCulture);
            }
        }
        
        public static string CaptionAlignment {
            get {
                return ResourceManager.GetString("CaptionAlignment", resourceCulture);
            }
        }
        
        public static string CaptionBlink {
            get {
                return ResourceManager.GetString("CaptionBlink", resourceCulture);
            }
        }
        
        public static string CaptionFontBold {
            get {
                return ResourceManager.GetString("CaptionFontBold", resourceCulture);
            }
        }
        
        public static string CaptionFontItalic {
            get {
                return ResourceManager.GetString("CaptionFontItalic", resourceCulture);
            }
        }
        
        public static string CaptionFontName {
            get {
                return ResourceManager.GetString("CaptionFontName", resourceCulture);
            }
        }
        
        public static string CaptionFontSize {
            get {
                return ResourceManager.GetString("CaptionFontSize", resourceCulture);
            }
        }
        
        public static string CaptionFontUnderline {
            get {
                return ResourceManager.GetString("CaptionFontUnderline", resourceCulture);
            }
        }
        
        public static string CaptionScroll {
            get {
                return ResourceManager.GetString("CaptionScroll", resourceCulture);
            }
        }
        
        public static string CaptionText {
            get {
                return ResourceManager.GetString("CaptionText", resourceCulture);
            }
        }
        
        public static string CaptionTextColor {
            get {
                return ResourceManager.GetString("CaptionTextColor", resourceCulture);
            }
        }
        
        public static string CaptionWordWrap {
            get {
                return ResourceManager.GetString("CaptionWordWrap", resourceCulture);
            }
        }
        
        public static string CenterX {
            get {
                return ResourceManager.GetString("CenterX", resourceCulture);
            }
        }
        
        public static string CenterY {
            get {
                return ResourceManager.GetString("CenterY", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CoarseStep {
            get {
                return ResourceManager.GetString("CoarseStep", resourceCulture);
            }
        }
        
        public static string Collection {
            get {
                return ResourceManager.GetString("Collection", resourceCulture);
            }
        }
        
        public static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteFileMessage {
            get {
                return ResourceManager.GetString("ConfirmDeleteFileMessage", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteFileMessageAndUpdate {
            get {
                return ResourceManager.GetString("ConfirmDeleteFileMessageAndUpdate", resourceCulture);
            }
        }
        
        public static string ConfirmOverwriteExistedFileMessage {
            get {
                return ResourceManager.GetString("ConfirmOverwriteExistedFileMessage", resourceCulture);
            }
        }
        
        public static string Connections {
            get {
                return ResourceManager.GetString("Connections", resourceCulture);
            }
        }
        
        public static string CopyPaste {
            get {
                return ResourceManager.GetString("CopyPaste", resourceCulture);
            }
        }
        
        public static string CornerRadius {
            get {
                return ResourceManager.GetString("CornerRadius", resourceCulture);
            }
        }
        
        public static string CurrentDisplayedState {
            get {
                return ResourceManager.GetString("CurrentDisplayedState", resourceCulture);
            }
        }
        
        public static string CurrentValueColumnWidthPercent {
            get {
                return ResourceManager.GetString("CurrentValueColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string CurrentValueHeader {
            get {
                return ResourceManager.GetString("CurrentValueHeader", resourceCulture);
            }
        }
        
        public static string DashedLineWidthMustBe1Message {
            get {
                return ResourceManager.GetString("DashedLineWidthMustBe1Message", resourceCulture);
            }
        }
        
        public static string DashedLineWidthMustBeOne {
            get {
                return ResourceManager.GetString("DashedLineWidthMustBeOne", resourceCulture);
            }
        }
        
        public static string DataRowBackgroundColor {
            get {
                return ResourceManager.GetString("DataRowBackgroundColor", resourceCulture);
            }
        }
        
        public static string DataType {
            get {
                return ResourceManager.GetString("DataType", resourceCulture);
            }
        }
        
        public static string DecimalPoint {
            get {
                return ResourceManager.GetString("DecimalPoint", resourceCulture);
            }
        }
        
        public static string DecimalPointPositionMustBe2LessThanFieldWidth {
            get {
                return ResourceManager.GetString("DecimalPointPositionMustBe2LessThanFieldWidth", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteCurrentStateMessage {
            get {
                return ResourceManager.GetString("DeleteCurrentStateMessage", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DeviceMovedOffScreenError {
            get {
                return ResourceManager.GetString("DeviceMovedOffScreenError", resourceCulture);
            }
        }
        
        public static string DevicePlatFormNotSupport {
            get {
                return ResourceManager.GetString("DevicePlatFormNotSupport", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string Display {
            get {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }
        
        public static string DisplayAlarmAckColumn {
            get {
                return ResourceManager.GetString("DisplayAlarmAckColumn", resourceCulture);
            }
        }
        
        public static string DisplayAlarmAckDate {
            get {
                return ResourceManager.GetString("DisplayAlarmAckDate", resourceCulture);
            }
        }
        
        public static string DisplayAlarmAckTime {
            get {
                return ResourceManager.GetString("DisplayAlarmAckTime", resourceCulture);
            }
        }
        
        public static string DisplayAlarmInactiveDate {
            get {
                return ResourceManager.GetString("DisplayAlarmInactiveDate", resourceCulture);
            }
        }
        
        public static string DisplayAlarmInactiveTime {
            get {
                return ResourceManager.GetString("DisplayAlarmInactiveTime", resourceCulture);
            }
        }
        
        public static string DisplayAlarmOccurrenceDate {
            get {
                return ResourceManager.GetString("DisplayAlarmOccurrenceDate", resourceCulture);
            }
        }
        
        public static string DisplayAlarmOccurrenceTime {
            get {
                return ResourceManager.GetString("DisplayAlarmOccurrenceTime", resourceCulture);
            }
        }
        
        public static string DisplayCurrentValueColumn {
            get {
                return ResourceManager.GetString("DisplayCurrentValueColumn", resourceCulture);
            }
        }
        
        public static string DisplayErrorAlert {
            get {
                return ResourceManager.GetString("DisplayErrorAlert", resourceCulture);
            }
        }
        
        public static string DisplayFooter {
            get {
                return ResourceManager.GetString("DisplayFooter", resourceCulture);
            }
        }
        
        public static string DisplayHeader {
            get {
                return ResourceManager.GetString("DisplayHeader", resourceCulture);
            }
        }
        
        public static string DisplayInformationAlert {
            get {
                return ResourceManager.GetString("DisplayInformationAlert", resourceCulture);
            }
        }
        
        public static string DisplayIngredientColumn {
            get {
                return ResourceManager.GetString("DisplayIngredientColumn", resourceCulture);
            }
        }
        
        public static string DisplayLiveValueColumn {
            get {
                return ResourceManager.GetString("DisplayLiveValueColumn", resourceCulture);
            }
        }
        
        public static string DisplayNumberDecimalPointPositionMustBe2LessThanFieldWidth {
            get {
                return ResourceManager.GetString("DisplayNumberDecimalPointPositionMustBe2LessThanFieldWidth", resourceCulture);
            }
        }
        
        public static string DisplayPhantom {
            get {
                return ResourceManager.GetString("DisplayPhantom", resourceCulture);
            }
        }
        
        public static string DisplayScreen {
            get {
                return ResourceManager.GetString("DisplayScreen", resourceCulture);
            }
        }
        
        public static string DisplayTagColumn {
            get {
                return ResourceManager.GetString("DisplayTagColumn", resourceCulture);
            }
        }
        
        public static string DisplayTriggerValueColumn {
            get {
                return ResourceManager.GetString("DisplayTriggerValueColumn", resourceCulture);
            }
        }
        
        public static string DisplayWarningAlert {
            get {
                return ResourceManager.GetString("DisplayWarningAlert", resourceCulture);
            }
        }
        
        public static string DrawingTools {
            get {
                return ResourceManager.GetString("DrawingTools", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailBcc {
            get {
                return ResourceManager.GetString("EmailBcc", resourceCulture);
            }
        }
        
        public static string EmailBody {
            get {
                return ResourceManager.GetString("EmailBody", resourceCulture);
            }
        }
        
        public static string EmailButtonErrorOfCompactLogix {
            get {
                return ResourceManager.GetString("EmailButtonErrorOfCompactLogix", resourceCulture);
            }
        }
        
        public static string EmailCc {
            get {
                return ResourceManager.GetString("EmailCc", resourceCulture);
            }
        }
        
        public static string EmailInput {
            get {
                return ResourceManager.GetString("EmailInput", resourceCulture);
            }
        }
        
        public static string EmailSubject {
            get {
                return ResourceManager.GetString("EmailSubject", resourceCulture);
            }
        }
        
        public static string EmailTo {
            get {
                return ResourceManager.GetString("EmailTo", resourceCulture);
            }
        }
        
        public static string EmailTrend {
            get {
                return ResourceManager.GetString("EmailTrend", resourceCulture);
            }
        }
        
        public static string EmailType {
            get {
                return ResourceManager.GetString("EmailType", resourceCulture);
            }
        }
        
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        public static string EnableNonCoveredObjectsOnBannerDisplay {
            get {
                return ResourceManager.GetString("EnableNonCoveredObjectsOnBannerDisplay", resourceCulture);
            }
        }
        
        public static string EnableTouch {
            get {
                return ResourceManager.GetString("EnableTouch", resourceCulture);
            }
        }
        
        public static string EnableTouchIndication {
            get {
                return ResourceManager.GetString("EnableTouchIndication", resourceCulture);
            }
        }
        
        public static string Entry {
            get {
                return ResourceManager.GetString("Entry", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string FailedCopyPaste {
            get {
                return ResourceManager.GetString("FailedCopyPaste", resourceCulture);
            }
        }
        
        public static string FailedCreateDeviceMessage {
            get {
                return ResourceManager.GetString("FailedCreateDeviceMessage", resourceCulture);
            }
        }
        
        public static string FailedCreateScreenMessage {
            get {
                return ResourceManager.GetString("FailedCreateScreenMessage", resourceCulture);
            }
        }
        
        public static string FailedToSetPropertyMessage {
            get {
                return ResourceManager.GetString("FailedToSetPropertyMessage", resourceCulture);
            }
        }
        
        public static string FillAroundNullValue {
            get {
                return ResourceManager.GetString("FillAroundNullValue", resourceCulture);
            }
        }
        
        public static string FillFromDirection {
            get {
                return ResourceManager.GetString("FillFromDirection", resourceCulture);
            }
        }
        
        public static string FillWith {
            get {
                return ResourceManager.GetString("FillWith", resourceCulture);
            }
        }
        
        public static string FineStep {
            get {
                return ResourceManager.GetString("FineStep", resourceCulture);
            }
        }
        
        public static string FixedCursor {
            get {
                return ResourceManager.GetString("FixedCursor", resourceCulture);
            }
        }
        
        public static string FixedCursorPosition {
            get {
                return ResourceManager.GetString("FixedCursorPosition", resourceCulture);
            }
        }
        
        public static string FixedLength {
            get {
                return ResourceManager.GetString("FixedLength", resourceCulture);
            }
        }
        
        public static string FixedNumberOfCharacters {
            get {
                return ResourceManager.GetString("FixedNumberOfCharacters", resourceCulture);
            }
        }
        
        public static string FocusCursorColor {
            get {
                return ResourceManager.GetString("FocusCursorColor", resourceCulture);
            }
        }
        
        public static string FocusCursorThickness {
            get {
                return ResourceManager.GetString("FocusCursorThickness", resourceCulture);
            }
        }
        
        public static string Font {
            get {
                return ResourceManager.GetString("Font", resourceCulture);
            }
        }
        
        public static string FontBold {
            get {
                return ResourceManager.GetString("FontBold", resourceCulture);
            }
        }
        
        public static string FontItalic {
            get {
                return ResourceManager.GetString("FontItalic", resourceCulture);
            }
        }
        
        public static string FontName {
            get {
                return ResourceManager.GetString("FontName", resourceCulture);
            }
        }
        
        public static string FontSize {
            get {
                return ResourceManager.GetString("FontSize", resourceCulture);
            }
        }
        
        public static string FontUnderline {
            get {
                return ResourceManager.GetString("FontUnderline", resourceCulture);
            }
        }
        
        public static string FooterBackgroundColor {
            get {
                return ResourceManager.GetString("FooterBackgroundColor", resourceCulture);
            }
        }
        
        public static string FooterTextColor {
            get {
                return ResourceManager.GetString("FooterTextColor", resourceCulture);
            }
        }
        
        public static string ForegroundColor {
            get {
                return ResourceManager.GetString("ForegroundColor", resourceCulture);
            }
        }
        
        public static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }
        
        public static string FunctionKey {
            get {
                return ResourceManager.GetString("FunctionKey", resourceCulture);
            }
        }
        
        public static string Gauge {
            get {
                return ResourceManager.GetString("Gauge", resourceCulture);
            }
        }
        
        public static string GeneralDeleteStateMessage {
            get {
                return ResourceManager.GetString("GeneralDeleteStateMessage", resourceCulture);
            }
        }
        
        public static string GridColor {
            get {
                return ResourceManager.GetString("GridColor", resourceCulture);
            }
        }
        
        public static string GridVisible {
            get {
                return ResourceManager.GetString("GridVisible", resourceCulture);
            }
        }
        
        public static string GroupSeparator {
            get {
                return ResourceManager.GetString("GroupSeparator", resourceCulture);
            }
        }
        
        public static string HandshakeTag {
            get {
                return ResourceManager.GetString("HandshakeTag", resourceCulture);
            }
        }
        
        public static string HeaderAlignment {
            get {
                return ResourceManager.GetString("HeaderAlignment", resourceCulture);
            }
        }
        
        public static string HeaderBackgroundColor {
            get {
                return ResourceManager.GetString("HeaderBackgroundColor", resourceCulture);
            }
        }
        
        public static string HeaderBlink {
            get {
                return ResourceManager.GetString("HeaderBlink", resourceCulture);
            }
        }
        
        public static string HeaderHeightPercent {
            get {
                return ResourceManager.GetString("HeaderHeightPercent", resourceCulture);
            }
        }
        
        public static string HeaderScroll {
            get {
                return ResourceManager.GetString("HeaderScroll", resourceCulture);
            }
        }
        
        public static string HeaderText {
            get {
                return ResourceManager.GetString("HeaderText", resourceCulture);
            }
        }
        
        public static string HeaderTextColor {
            get {
                return ResourceManager.GetString("HeaderTextColor", resourceCulture);
            }
        }
        
        public static string HeaderWordWrap {
            get {
                return ResourceManager.GetString("HeaderWordWrap", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string HoldTimeMillisecond {
            get {
                return ResourceManager.GetString("HoldTimeMillisecond", resourceCulture);
            }
        }
        
        public static string HomeEndMode {
            get {
                return ResourceManager.GetString("HomeEndMode", resourceCulture);
            }
        }
        
        public static string HorizontalGridSpacing {
            get {
                return ResourceManager.GetString("HorizontalGridSpacing", resourceCulture);
            }
        }
        
        public static string IgnoreHandshakeWhileOffScreen {
            get {
                return ResourceManager.GetString("IgnoreHandshakeWhileOffScreen", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string ImageAlignment {
            get {
                return ResourceManager.GetString("ImageAlignment", resourceCulture);
            }
        }
        
        public static string ImageBackgroundColor {
            get {
                return ResourceManager.GetString("ImageBackgroundColor", resourceCulture);
            }
        }
        
        public static string ImageFileCorrupt {
            get {
                return ResourceManager.GetString("ImageFileCorrupt", resourceCulture);
            }
        }
        
        public static string ImageForegroundColor {
            get {
                return ResourceManager.GetString("ImageForegroundColor", resourceCulture);
            }
        }
        
        public static string ImageImport {
            get {
                return ResourceManager.GetString("ImageImport", resourceCulture);
            }
        }
        
        public static string ImageName {
            get {
                return ResourceManager.GetString("ImageName", resourceCulture);
            }
        }
        
        public static string ImagePixelDepth {
            get {
                return ResourceManager.GetString("ImagePixelDepth", resourceCulture);
            }
        }
        
        public static string ImageSizeExceedMsg {
            get {
                return ResourceManager.GetString("ImageSizeExceedMsg", resourceCulture);
            }
        }
        
        public static string ImageStretchMode {
            get {
                return ResourceManager.GetString("ImageStretchMode", resourceCulture);
            }
        }
        
        public static string ImportFont {
            get {
                return ResourceManager.GetString("ImportFont", resourceCulture);
            }
        }
        
        public static string ImportWithPoints {
            get {
                return ResourceManager.GetString("ImportWithPoints", resourceCulture);
            }
        }
        
        public static string InactiveAckReqNotRecBackColor {
            get {
                return ResourceManager.GetString("InactiveAckReqNotRecBackColor", resourceCulture);
            }
        }
        
        public static string InactiveAckReqNotRecForeColor {
            get {
                return ResourceManager.GetString("InactiveAckReqNotRecForeColor", resourceCulture);
            }
        }
        
        public static string InactiveAckReqRecBackColor {
            get {
                return ResourceManager.GetString("InactiveAckReqRecBackColor", resourceCulture);
            }
        }
        
        public static string InactiveAckReqRecForeColor {
            get {
                return ResourceManager.GetString("InactiveAckReqRecForeColor", resourceCulture);
            }
        }
        
        public static string InactiveNoAckReqBackColor {
            get {
                return ResourceManager.GetString("InactiveNoAckReqBackColor", resourceCulture);
            }
        }
        
        public static string InactiveNoAckReqForeColor {
            get {
                return ResourceManager.GetString("InactiveNoAckReqForeColor", resourceCulture);
            }
        }
        
        public static string IndicatorTag {
            get {
                return ResourceManager.GetString("IndicatorTag", resourceCulture);
            }
        }
        
        public static string Informational {
            get {
                return ResourceManager.GetString("Informational", resourceCulture);
            }
        }
        
        public static string IngredientColumnWidthPercent {
            get {
                return ResourceManager.GetString("IngredientColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string IngredientNameHeader {
            get {
                return ResourceManager.GetString("IngredientNameHeader", resourceCulture);
            }
        }
        
        public static string InvalidImageMsg {
            get {
                return ResourceManager.GetString("InvalidImageMsg", resourceCulture);
            }
        }
        
        public static string InvalidMinWholeNumber {
            get {
                return ResourceManager.GetString("InvalidMinWholeNumber", resourceCulture);
            }
        }
        
        public static string InvalidNumber {
            get {
                return ResourceManager.GetString("InvalidNumber", resourceCulture);
            }
        }
        
        public static string InvalidRealNumberWithoutMinMaxMessage {
            get {
                return ResourceManager.GetString("InvalidRealNumberWithoutMinMaxMessage", resourceCulture);
            }
        }
        
        public static string InvalidRealNumberWithPropNameMessage {
            get {
                return ResourceManager.GetString("InvalidRealNumberWithPropNameMessage", resourceCulture);
            }
        }
        
        public static string InvalidWholeNumber {
            get {
                return ResourceManager.GetString("InvalidWholeNumber", resourceCulture);
            }
        }
        
        public static string InvalidWholeNumberWithPropNameMessage {
            get {
                return ResourceManager.GetString("InvalidWholeNumberWithPropNameMessage", resourceCulture);
            }
        }
        
        public static string KeypadType {
            get {
                return ResourceManager.GetString("KeypadType", resourceCulture);
            }
        }
        
        public static string KeyType {
            get {
                return ResourceManager.GetString("KeyType", resourceCulture);
            }
        }
        
        public static string LabelColor {
            get {
                return ResourceManager.GetString("LabelColor", resourceCulture);
            }
        }
        
        public static string LabelFontBold {
            get {
                return ResourceManager.GetString("LabelFontBold", resourceCulture);
            }
        }
        
        public static string LabelFontHeight {
            get {
                return ResourceManager.GetString("LabelFontHeight", resourceCulture);
            }
        }
        
        public static string LabelFontItalics {
            get {
                return ResourceManager.GetString("LabelFontItalics", resourceCulture);
            }
        }
        
        public static string LabelFontName {
            get {
                return ResourceManager.GetString("LabelFontName", resourceCulture);
            }
        }
        
        public static string LabelFontUnderline {
            get {
                return ResourceManager.GetString("LabelFontUnderline", resourceCulture);
            }
        }
        
        public static string LeadingZero {
            get {
                return ResourceManager.GetString("LeadingZero", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LineColor {
            get {
                return ResourceManager.GetString("LineColor", resourceCulture);
            }
        }
        
        public static string LinesPerItem {
            get {
                return ResourceManager.GetString("LinesPerItem", resourceCulture);
            }
        }
        
        public static string LineStyle {
            get {
                return ResourceManager.GetString("LineStyle", resourceCulture);
            }
        }
        
        public static string LineWidth {
            get {
                return ResourceManager.GetString("LineWidth", resourceCulture);
            }
        }
        
        public static string LinkTarget {
            get {
                return ResourceManager.GetString("LinkTarget", resourceCulture);
            }
        }
        
        public static string List {
            get {
                return ResourceManager.GetString("List", resourceCulture);
            }
        }
        
        public static string ListSelectionBackgroundColor {
            get {
                return ResourceManager.GetString("ListSelectionBackgroundColor", resourceCulture);
            }
        }
        
        public static string ListSelectionForegroundColor {
            get {
                return ResourceManager.GetString("ListSelectionForegroundColor", resourceCulture);
            }
        }
        
        public static string ListSelectionTextColor {
            get {
                return ResourceManager.GetString("ListSelectionTextColor", resourceCulture);
            }
        }
        
        public static string LiveValueColumnWidthPercent {
            get {
                return ResourceManager.GetString("LiveValueColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string LiveValueHeader {
            get {
                return ResourceManager.GetString("LiveValueHeader", resourceCulture);
            }
        }
        
        public static string LogFileLocation {
            get {
                return ResourceManager.GetString("LogFileLocation", resourceCulture);
            }
        }
        
        public static string LogTriggerTag {
            get {
                return ResourceManager.GetString("LogTriggerTag", resourceCulture);
            }
        }
        
        public static string MajorTicks {
            get {
                return ResourceManager.GetString("MajorTicks", resourceCulture);
            }
        }
        
        public static string MaximumAngle {
            get {
                return ResourceManager.GetString("MaximumAngle", resourceCulture);
            }
        }
        
        public static string MaximumValue {
            get {
                return ResourceManager.GetString("MaximumValue", resourceCulture);
            }
        }
        
        public static string MinimumAngle {
            get {
                return ResourceManager.GetString("MinimumAngle", resourceCulture);
            }
        }
        
        public static string MinimumOneStateMessage {
            get {
                return ResourceManager.GetString("MinimumOneStateMessage", resourceCulture);
            }
        }
        
        public static string MinimumValue {
            get {
                return ResourceManager.GetString("MinimumValue", resourceCulture);
            }
        }
        
        public static string MinorTicks {
            get {
                return ResourceManager.GetString("MinorTicks", resourceCulture);
            }
        }
        
        public static string MOAck {
            get {
                return ResourceManager.GetString("MOAck", resourceCulture);
            }
        }
        
        public static string MOAckAll {
            get {
                return ResourceManager.GetString("MOAckAll", resourceCulture);
            }
        }
        
        public static string MOAlarmList {
            get {
                return ResourceManager.GetString("MOAlarmList", resourceCulture);
            }
        }
        
        public static string MOAlarmMessage {
            get {
                return ResourceManager.GetString("MOAlarmMessage", resourceCulture);
            }
        }
        
        public static string MOAlertMessage {
            get {
                return ResourceManager.GetString("MOAlertMessage", resourceCulture);
            }
        }
        
        public static string MOAnalogGauge {
            get {
                return ResourceManager.GetString("MOAnalogGauge", resourceCulture);
            }
        }
        
        public static string MOArc {
            get {
                return ResourceManager.GetString("MOArc", resourceCulture);
            }
        }
        
        public static string MOBarGraph {
            get {
                return ResourceManager.GetString("MOBarGraph", resourceCulture);
            }
        }
        
        public static string MOBorder {
            get {
                return ResourceManager.GetString("MOBorder", resourceCulture);
            }
        }
        
        public static string MOChangePassword {
            get {
                return ResourceManager.GetString("MOChangePassword", resourceCulture);
            }
        }
        
        public static string MOCircularScale {
            get {
                return ResourceManager.GetString("MOCircularScale", resourceCulture);
            }
        }
        
        public static string MOClear {
            get {
                return ResourceManager.GetString("MOClear", resourceCulture);
            }
        }
        
        public static string MOClearAllAlarms {
            get {
                return ResourceManager.GetString("MOClearAllAlarms", resourceCulture);
            }
        }
        
        public static string MOClearAllAlerts {
            get {
                return ResourceManager.GetString("MOClearAllAlerts", resourceCulture);
            }
        }
        
        public static string MOClose {
            get {
                return ResourceManager.GetString("MOClose", resourceCulture);
            }
        }
        
        public static string MODataSetSelector {
            get {
                return ResourceManager.GetString("MODataSetSelector", resourceCulture);
            }
        }
        
        public static string MOEllipse {
            get {
                return ResourceManager.GetString("MOEllipse", resourceCulture);
            }
        }
        
        public static string MOEnableSecurity {
            get {
                return ResourceManager.GetString("MOEnableSecurity", resourceCulture);
            }
        }
        
        public static string MOFreeForm {
            get {
                return ResourceManager.GetString("MOFreeForm", resourceCulture);
            }
        }
        
        public static string MOGotoConfig {
            get {
                return ResourceManager.GetString("MOGotoConfig", resourceCulture);
            }
        }
        
        public static string MOGotoScreen {
            get {
                return ResourceManager.GetString("MOGotoScreen", resourceCulture);
            }
        }
        
        public static string MOImage {
            get {
                return ResourceManager.GetString("MOImage", resourceCulture);
            }
        }
        
        public static string MOKey {
            get {
                return ResourceManager.GetString("MOKey", resourceCulture);
            }
        }
        
        public static string MOLatchedPushButton {
            get {
                return ResourceManager.GetString("MOLatchedPushButton", resourceCulture);
            }
        }
        
        public static string MOLine {
            get {
                return ResourceManager.GetString("MOLine", resourceCulture);
            }
        }
        
        public static string MOLinearScale {
            get {
                return ResourceManager.GetString("MOLinearScale", resourceCulture);
            }
        }
        
        public static string MOListIndicator {
            get {
                return ResourceManager.GetString("MOListIndicator", resourceCulture);
            }
        }
        
        public static string MOListSelector {
            get {
                return ResourceManager.GetString("MOListSelector", resourceCulture);
            }
        }
        
        public static string MOLogin {
            get {
                return ResourceManager.GetString("MOLogin", resourceCulture);
            }
        }
        
        public static string MOLogout {
            get {
                return ResourceManager.GetString("MOLogout", resourceCulture);
            }
        }
        
        public static string MOMaintainedPushButton {
            get {
                return ResourceManager.GetString("MOMaintainedPushButton", resourceCulture);
            }
        }
        
        public static string MOMomentaryPushButton {
            get {
                return ResourceManager.GetString("MOMomentaryPushButton", resourceCulture);
            }
        }
        
        public static string MOMultistateIndicator {
            get {
                return ResourceManager.GetString("MOMultistateIndicator", resourceCulture);
            }
        }
        
        public static string MOMultistatePushButton {
            get {
                return ResourceManager.GetString("MOMultistatePushButton", resourceCulture);
            }
        }
        
        public static string MONextScreen {
            get {
                return ResourceManager.GetString("MONextScreen", resourceCulture);
            }
        }
        
        public static string MONumericDisplay {
            get {
                return ResourceManager.GetString("MONumericDisplay", resourceCulture);
            }
        }
        
        public static string MONumericEntry {
            get {
                return ResourceManager.GetString("MONumericEntry", resourceCulture);
            }
        }
        
        public static string MONumericIncrDecr {
            get {
                return ResourceManager.GetString("MONumericIncrDecr", resourceCulture);
            }
        }
        
        public static string MOOK {
            get {
                return ResourceManager.GetString("MOOK", resourceCulture);
            }
        }
        
        public static string MOPolygon {
            get {
                return ResourceManager.GetString("MOPolygon", resourceCulture);
            }
        }
        
        public static string MOPolyline {
            get {
                return ResourceManager.GetString("MOPolyline", resourceCulture);
            }
        }
        
        public static string MOPrevScreen {
            get {
                return ResourceManager.GetString("MOPrevScreen", resourceCulture);
            }
        }
        
        public static string MOPrint {
            get {
                return ResourceManager.GetString("MOPrint", resourceCulture);
            }
        }
        
        public static string MORecipeDownload {
            get {
                return ResourceManager.GetString("MORecipeDownload", resourceCulture);
            }
        }
        
        public static string MORecipeRestore {
            get {
                return ResourceManager.GetString("MORecipeRestore", resourceCulture);
            }
        }
        
        public static string MORecipeSave {
            get {
                return ResourceManager.GetString("MORecipeSave", resourceCulture);
            }
        }
        
        public static string MORecipeSelector {
            get {
                return ResourceManager.GetString("MORecipeSelector", resourceCulture);
            }
        }
        
        public static string MORecipeTable {
            get {
                return ResourceManager.GetString("MORecipeTable", resourceCulture);
            }
        }
        
        public static string MORecipeUpload {
            get {
                return ResourceManager.GetString("MORecipeUpload", resourceCulture);
            }
        }
        
        public static string MORectangle {
            get {
                return ResourceManager.GetString("MORectangle", resourceCulture);
            }
        }
        
        public static string MOResetPassword {
            get {
                return ResourceManager.GetString("MOResetPassword", resourceCulture);
            }
        }
        
        public static string MORoundedRectangle {
            get {
                return ResourceManager.GetString("MORoundedRectangle", resourceCulture);
            }
        }
        
        public static string MOScreenSelector {
            get {
                return ResourceManager.GetString("MOScreenSelector", resourceCulture);
            }
        }
        
        public static string MOStringDisplay {
            get {
                return ResourceManager.GetString("MOStringDisplay", resourceCulture);
            }
        }
        
        public static string MOStringEntry {
            get {
                return ResourceManager.GetString("MOStringEntry", resourceCulture);
            }
        }
        
        public static string MOText {
            get {
                return ResourceManager.GetString("MOText", resourceCulture);
            }
        }
        
        public static string MOTrend {
            get {
                return ResourceManager.GetString("MOTrend", resourceCulture);
            }
        }
        
        public static string MOWedge {
            get {
                return ResourceManager.GetString("MOWedge", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string Navigation {
            get {
                return ResourceManager.GetString("Navigation", resourceCulture);
            }
        }
        
        public static string Needle {
            get {
                return ResourceManager.GetString("Needle", resourceCulture);
            }
        }
        
        public static string Needles {
            get {
                return ResourceManager.GetString("Needles", resourceCulture);
            }
        }
        
        public static string NegativeNumberFormats {
            get {
                return ResourceManager.GetString("NegativeNumberFormats", resourceCulture);
            }
        }
        
        public static string NewTag {
            get {
                return ResourceManager.GetString("NewTag", resourceCulture);
            }
        }
        
        public static string NoImage {
            get {
                return ResourceManager.GetString("NoImage", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NotAllowImportSameNameFile {
            get {
                return ResourceManager.GetString("NotAllowImportSameNameFile", resourceCulture);
            }
        }
        
        public static string NotifyTag {
            get {
                return ResourceManager.GetString("NotifyTag", resourceCulture);
            }
        }
        
        public static string NullValue {
            get {
                return ResourceManager.GetString("NullValue", resourceCulture);
            }
        }
        
        public static string NumberOfDecimalPlaces {
            get {
                return ResourceManager.GetString("NumberOfDecimalPlaces", resourceCulture);
            }
        }
        
        public static string NumberOfDigits {
            get {
                return ResourceManager.GetString("NumberOfDigits", resourceCulture);
            }
        }
        
        public static string NumberofEventsPerPen {
            get {
                return ResourceManager.GetString("NumberofEventsPerPen", resourceCulture);
            }
        }
        
        public static string NumberofHorizontalReferenceLines {
            get {
                return ResourceManager.GetString("NumberofHorizontalReferenceLines", resourceCulture);
            }
        }
        
        public static string NumberOfRows {
            get {
                return ResourceManager.GetString("NumberOfRows", resourceCulture);
            }
        }
        
        public static string NumberofVerticalReferenceLines {
            get {
                return ResourceManager.GetString("NumberofVerticalReferenceLines", resourceCulture);
            }
        }
        
        public static string NumberOfVisibleRows {
            get {
                return ResourceManager.GetString("NumberOfVisibleRows", resourceCulture);
            }
        }
        
        public static string NumberofXaxisLabels {
            get {
                return ResourceManager.GetString("NumberofXaxisLabels", resourceCulture);
            }
        }
        
        public static string NumberofYaxisLabels {
            get {
                return ResourceManager.GetString("NumberofYaxisLabels", resourceCulture);
            }
        }
        
        public static string NumericEntryFieldWidth {
            get {
                return ResourceManager.GetString("NumericEntryFieldWidth", resourceCulture);
            }
        }
        
        public static string NumericEntryModifyMaxVal {
            get {
                return ResourceManager.GetString("NumericEntryModifyMaxVal", resourceCulture);
            }
        }
        
        public static string NumericEntryModifyMinVal {
            get {
                return ResourceManager.GetString("NumericEntryModifyMinVal", resourceCulture);
            }
        }
        
        public static string NumericFieldWidth {
            get {
                return ResourceManager.GetString("NumericFieldWidth", resourceCulture);
            }
        }
        
        public static string OneRowCouldNotBeDeletedMessage {
            get {
                return ResourceManager.GetString("OneRowCouldNotBeDeletedMessage", resourceCulture);
            }
        }
        
        public static string OutwardTicks {
            get {
                return ResourceManager.GetString("OutwardTicks", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string Pegged {
            get {
                return ResourceManager.GetString("Pegged", resourceCulture);
            }
        }
        
        public static string Pen {
            get {
                return ResourceManager.GetString("Pen", resourceCulture);
            }
        }
        
        public static string Pens {
            get {
                return ResourceManager.GetString("Pens", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintAlarmHistory {
            get {
                return ResourceManager.GetString("PrintAlarmHistory", resourceCulture);
            }
        }
        
        public static string PrintCurrentScreen {
            get {
                return ResourceManager.GetString("PrintCurrentScreen", resourceCulture);
            }
        }
        
        public static string PrintPageHeader {
            get {
                return ResourceManager.GetString("PrintPageHeader", resourceCulture);
            }
        }
        
        public static string PrintType {
            get {
                return ResourceManager.GetString("PrintType", resourceCulture);
            }
        }
        
        public static string PVcImageDialogFilter {
            get {
                return ResourceManager.GetString("PVcImageDialogFilter", resourceCulture);
            }
        }
        
        public static string Radius {
            get {
                return ResourceManager.GetString("Radius", resourceCulture);
            }
        }
        
        public static string ReadTag {
            get {
                return ResourceManager.GetString("ReadTag", resourceCulture);
            }
        }
        
        public static string Recipe {
            get {
                return ResourceManager.GetString("Recipe", resourceCulture);
            }
        }
        
        public static string ReferenceLineColor {
            get {
                return ResourceManager.GetString("ReferenceLineColor", resourceCulture);
            }
        }
        
        public static string SampleInterval {
            get {
                return ResourceManager.GetString("SampleInterval", resourceCulture);
            }
        }
        
        public static string SampleIntervalUnit {
            get {
                return ResourceManager.GetString("SampleIntervalUnit", resourceCulture);
            }
        }
        
        public static string Scale {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }
        
        public static string ScaleMajorTicksMarks {
            get {
                return ResourceManager.GetString("ScaleMajorTicksMarks", resourceCulture);
            }
        }
        
        public static string ScaleMinorTicksMarks {
            get {
                return ResourceManager.GetString("ScaleMinorTicksMarks", resourceCulture);
            }
        }
        
        public static string Screen {
            get {
                return ResourceManager.GetString("Screen", resourceCulture);
            }
        }
        
        public static string ScreenNumber {
            get {
                return ResourceManager.GetString("ScreenNumber", resourceCulture);
            }
        }
        
        public static string Screens {
            get {
                return ResourceManager.GetString("Screens", resourceCulture);
            }
        }
        
        public static string Scroll {
            get {
                return ResourceManager.GetString("Scroll", resourceCulture);
            }
        }
        
        public static string Segmented {
            get {
                return ResourceManager.GetString("Segmented", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SelectCellBeforePasteMessage {
            get {
                return ResourceManager.GetString("SelectCellBeforePasteMessage", resourceCulture);
            }
        }
        
        public static string SelectionBackgroundColor {
            get {
                return ResourceManager.GetString("SelectionBackgroundColor", resourceCulture);
            }
        }
        
        public static string SelectionTextColor {
            get {
                return ResourceManager.GetString("SelectionTextColor", resourceCulture);
            }
        }
        
        public static string SendCurrentScreen {
            get {
                return ResourceManager.GetString("SendCurrentScreen", resourceCulture);
            }
        }
        
        public static string SendDatalog {
            get {
                return ResourceManager.GetString("SendDatalog", resourceCulture);
            }
        }
        
        public static string SendNoAttachment {
            get {
                return ResourceManager.GetString("SendNoAttachment", resourceCulture);
            }
        }
        
        public static string SetValueError {
            get {
                return ResourceManager.GetString("SetValueError", resourceCulture);
            }
        }
        
        public static string Shape {
            get {
                return ResourceManager.GetString("Shape", resourceCulture);
            }
        }
        
        public static string ShowActiveAlarmOnly {
            get {
                return ResourceManager.GetString("ShowActiveAlarmOnly", resourceCulture);
            }
        }
        
        public static string ShowCursor {
            get {
                return ResourceManager.GetString("ShowCursor", resourceCulture);
            }
        }
        
        public static string ShowScale {
            get {
                return ResourceManager.GetString("ShowScale", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string States {
            get {
                return ResourceManager.GetString("States", resourceCulture);
            }
        }
        
        public static string StringEntryFieldWidth {
            get {
                return ResourceManager.GetString("StringEntryFieldWidth", resourceCulture);
            }
        }
        
        public static string TagColumnWidthPercent {
            get {
                return ResourceManager.GetString("TagColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string TagNameHeader {
            get {
                return ResourceManager.GetString("TagNameHeader", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextColor {
            get {
                return ResourceManager.GetString("TextColor", resourceCulture);
            }
        }
        
        public static string TextLengthExceedAndTruncate {
            get {
                return ResourceManager.GetString("TextLengthExceedAndTruncate", resourceCulture);
            }
        }
        
        public static string TextTruncateDueMaxLength {
            get {
                return ResourceManager.GetString("TextTruncateDueMaxLength", resourceCulture);
            }
        }
        
        public static string TickMarkDirection {
            get {
                return ResourceManager.GetString("TickMarkDirection", resourceCulture);
            }
        }
        
        public static string TickSize {
            get {
                return ResourceManager.GetString("TickSize", resourceCulture);
            }
        }
        
        public static string TicksOnly {
            get {
                return ResourceManager.GetString("TicksOnly", resourceCulture);
            }
        }
        
        public static string Timeout {
            get {
                return ResourceManager.GetString("Timeout", resourceCulture);
            }
        }
        
        public static string Timespan {
            get {
                return ResourceManager.GetString("Timespan", resourceCulture);
            }
        }
        
        public static string TimespanUnit {
            get {
                return ResourceManager.GetString("TimespanUnit", resourceCulture);
            }
        }
        
        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        public static string TouchIndicationColor {
            get {
                return ResourceManager.GetString("TouchIndicationColor", resourceCulture);
            }
        }
        
        public static string TouchIndicationWidth {
            get {
                return ResourceManager.GetString("TouchIndicationWidth", resourceCulture);
            }
        }
        
        public static string Trend {
            get {
                return ResourceManager.GetString("Trend", resourceCulture);
            }
        }
        
        public static string TrendSampleIntervalMustBeLessThanTimespan {
            get {
                return ResourceManager.GetString("TrendSampleIntervalMustBeLessThanTimespan", resourceCulture);
            }
        }
        
        public static string TrendSetValueError {
            get {
                return ResourceManager.GetString("TrendSetValueError", resourceCulture);
            }
        }
        
        public static string TrendTimespanMustBeGreaterThanSampleInterval {
            get {
                return ResourceManager.GetString("TrendTimespanMustBeGreaterThanSampleInterval", resourceCulture);
            }
        }
        
        public static string TriggerValueColumnWidthPercent {
            get {
                return ResourceManager.GetString("TriggerValueColumnWidthPercent", resourceCulture);
            }
        }
        
        public static string TriggerValueHeader {
            get {
                return ResourceManager.GetString("TriggerValueHeader", resourceCulture);
            }
        }
        
        public static string Unassigned {
            get {
                return ResourceManager.GetString("Unassigned", resourceCulture);
            }
        }
        
        public static string UpdateWhileOffScreen {
            get {
                return ResourceManager.GetString("UpdateWhileOffScreen", resourceCulture);
            }
        }
        
        public static string UseAlarmColors {
            get {
                return ResourceManager.GetString("UseAlarmColors", resourceCulture);
            }
        }
        
        public static string UseBackgroundColorforBorder {
            get {
                return ResourceManager.GetString("UseBackgroundColorforBorder", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string ValidationWarning {
            get {
                return ResourceManager.GetString("ValidationWarning", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string VerticalGridSpacing {
            get {
                return ResourceManager.GetString("VerticalGridSpacing", resourceCulture);
            }
        }
        
        public static string ViewOnly {
            get {
                return ResourceManager.GetString("ViewOnly", resourceCulture);
            }
        }
        
        public static string VisibilityTag {
            get {
                return ResourceManager.GetString("VisibilityTag", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string WordWrap {
            get {
                return ResourceManager.GetString("WordWrap", resourceCulture);
            }
        }
        
        public static string WrapAround {
            get {
                return ResourceManager.GetString("WrapAround", resourceCulture);
            }
        }
        
        public static string WrapMode {
            get {
                return ResourceManager.GetString("WrapMode", resourceCulture);
            }
        }
        
        public static string WriteOnEnter {
            get {
                return ResourceManager.GetString("WriteOnEnter", resourceCulture);
            }
        }
        
        public static string WriteTag {
            get {
                return ResourceManager.GetString("WriteTag", resourceCulture);
            }
        }
        
        public static string WriteValueType {
            get {
                return ResourceManager.GetString("WriteValueType", resourceCulture);
            }
        }
    }
}
