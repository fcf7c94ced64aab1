namespace ZalveLia.Workbench.ISaVIEW.Globalization {
    /// <summary>
    ///   Une classe de ressource fortement typée permettant, entre autres, de rechercher
    ///   des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ISaVIEW {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ISaVIEW() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Workbench.ISaVIEW.Globalization.ISaVIEW", typeof(ISaVIEW).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActionEnum_AutoIncrementValue {
            get {
                return ResourceManager.GetString("ActionEnum_AutoIncrementValue", resourceCulture);
            }
        }
        
        public static string ActionEnum_GoToHTML {
            get {
                return ResourceManager.GetString("ActionEnum_GoToHTML", resourceCulture);
            }
        }
        
        public static string ActionEnum_GoToISaVIEWPage {
            get {
                return ResourceManager.GetString("ActionEnum_GoToISaVIEWPage", resourceCulture);
            }
        }
        
        public static string ActionEnum_IncrementValue {
            get {
                return ResourceManager.GetString("ActionEnum_IncrementValue", resourceCulture);
            }
        }
        
        public static string ActionEnum_None {
            get {
                return ResourceManager.GetString("ActionEnum_None", resourceCulture);
            }
        }
        
        public static string ActionEnum_ReverseValue {
            get {
                return ResourceManager.GetString("ActionEnum_ReverseValue", resourceCulture);
            }
        }
        
        public static string ActionStyleEnum_MouseAll {
            get {
                return ResourceManager.GetString("ActionStyleEnum_MouseAll", resourceCulture);
            }
        }
        
        public static string ActionStyleEnum_MouseClick {
            get {
                return ResourceManager.GetString("ActionStyleEnum_MouseClick", resourceCulture);
            }
        }
        
        public static string ActionStyleEnum_MouseDoubleClick {
            get {
                return ResourceManager.GetString("ActionStyleEnum_MouseDoubleClick", resourceCulture);
            }
        }
        
        public static string ActionStyleEnum_None {
            get {
                return ResourceManager.GetString("ActionStyleEnum_None", resourceCulture);
            }
        }
        
        public static string AutoZoomHorizontal {
            get {
                return ResourceManager.GetString("AutoZoomHorizontal", resourceCulture);
            }
        }
        
        public static string BackgroundShapeEnum_Ellipse {
            get {
                return ResourceManager.GetString("BackgroundShapeEnum_Ellipse", resourceCulture);
            }
        }
        
        public static string BackgroundShapeEnum_Hexagon {
            get {
                return ResourceManager.GetString("BackgroundShapeEnum_Hexagon", resourceCulture);
            }
        }
        
        public static string BackgroundShapeEnum_Octagon {
            get {
                return ResourceManager.GetString("BackgroundShapeEnum_Octagon", resourceCulture);
            }
        }
        
        public static string BackgroundShapeEnum_Rectangle {
            get {
                return ResourceManager.GetString("BackgroundShapeEnum_Rectangle", resourceCulture);
            }
        }
        
        public static string BackToFront {
            get {
                return ResourceManager.GetString("BackToFront", resourceCulture);
            }
        }
        
        public static string Category {
            get {
                return ResourceManager.GetString("Category", resourceCulture);
            }
        }
        
        public static string CategoryAction {
            get {
                return ResourceManager.GetString("CategoryAction", resourceCulture);
            }
        }
        
        public static string CategoryAnimation {
            get {
                return ResourceManager.GetString("CategoryAnimation", resourceCulture);
            }
        }
        
        public static string CategoryColor {
            get {
                return ResourceManager.GetString("CategoryColor", resourceCulture);
            }
        }
        
        public static string CategoryDefaultObject {
            get {
                return ResourceManager.GetString("CategoryDefaultObject", resourceCulture);
            }
        }
        
        public static string CategoryDisplacement {
            get {
                return ResourceManager.GetString("CategoryDisplacement", resourceCulture);
            }
        }
        
        public static string CategoryFavoritesActivation {
            get {
                return ResourceManager.GetString("CategoryFavoritesActivation", resourceCulture);
            }
        }
        
        public static string CategoryFrame {
            get {
                return ResourceManager.GetString("CategoryFrame", resourceCulture);
            }
        }
        
        public static string CategoryGrid {
            get {
                return ResourceManager.GetString("CategoryGrid", resourceCulture);
            }
        }
        
        public static string CategoryInfo {
            get {
                return ResourceManager.GetString("CategoryInfo", resourceCulture);
            }
        }
        
        public static string CategoryObjectButton {
            get {
                return ResourceManager.GetString("CategoryObjectButton", resourceCulture);
            }
        }
        
        public static string CategoryObjectGaugeSlider {
            get {
                return ResourceManager.GetString("CategoryObjectGaugeSlider", resourceCulture);
            }
        }
        
        public static string CategoryObjectGeneric {
            get {
                return ResourceManager.GetString("CategoryObjectGeneric", resourceCulture);
            }
        }
        
        public static string CategoryObjectSpecific {
            get {
                return ResourceManager.GetString("CategoryObjectSpecific", resourceCulture);
            }
        }
        
        public static string CategoryPage {
            get {
                return ResourceManager.GetString("CategoryPage", resourceCulture);
            }
        }
        
        public static string CategoryPropertiesActivation {
            get {
                return ResourceManager.GetString("CategoryPropertiesActivation", resourceCulture);
            }
        }
        
        public static string CategoryRotation {
            get {
                return ResourceManager.GetString("CategoryRotation", resourceCulture);
            }
        }
        
        public static string CategorySize {
            get {
                return ResourceManager.GetString("CategorySize", resourceCulture);
            }
        }
        
        public static string CategoryText {
            get {
                return ResourceManager.GetString("CategoryText", resourceCulture);
            }
        }
        
        public static string CategoryVisibility {
            get {
                return ResourceManager.GetString("CategoryVisibility", resourceCulture);
            }
        }
        
        public static string ColorPhaseText {
            get {
                return ResourceManager.GetString("ColorPhaseText", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CopyOf {
            get {
                return ResourceManager.GetString("CopyOf", resourceCulture);
            }
        }
        
        public static string Cut {
            get {
                return ResourceManager.GetString("Cut", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DescriptionAction {
            get {
                return ResourceManager.GetString("DescriptionAction", resourceCulture);
            }
        }
        
        public static string DescriptionActionLink {
            get {
                return ResourceManager.GetString("DescriptionActionLink", resourceCulture);
            }
        }
        
        public static string DescriptionActionStyle {
            get {
                return ResourceManager.GetString("DescriptionActionStyle", resourceCulture);
            }
        }
        
        public static string DescriptionActionTarget {
            get {
                return ResourceManager.GetString("DescriptionActionTarget", resourceCulture);
            }
        }
        
        public static string DescriptionActivateAction {
            get {
                return ResourceManager.GetString("DescriptionActivateAction", resourceCulture);
            }
        }
        
        public static string DescriptionActivateColor {
            get {
                return ResourceManager.GetString("DescriptionActivateColor", resourceCulture);
            }
        }
        
        public static string DescriptionActivateDisplacement {
            get {
                return ResourceManager.GetString("DescriptionActivateDisplacement", resourceCulture);
            }
        }
        
        public static string DescriptionActivateFrame {
            get {
                return ResourceManager.GetString("DescriptionActivateFrame", resourceCulture);
            }
        }
        
        public static string DescriptionActivateGeneral {
            get {
                return ResourceManager.GetString("DescriptionActivateGeneral", resourceCulture);
            }
        }
        
        public static string DescriptionActivateObjectSpecific {
            get {
                return ResourceManager.GetString("DescriptionActivateObjectSpecific", resourceCulture);
            }
        }
        
        public static string DescriptionActivateRotation {
            get {
                return ResourceManager.GetString("DescriptionActivateRotation", resourceCulture);
            }
        }
        
        public static string DescriptionActivateSize {
            get {
                return ResourceManager.GetString("DescriptionActivateSize", resourceCulture);
            }
        }
        
        public static string DescriptionActivateText {
            get {
                return ResourceManager.GetString("DescriptionActivateText", resourceCulture);
            }
        }
        
        public static string DescriptionActivateVisibility {
            get {
                return ResourceManager.GetString("DescriptionActivateVisibility", resourceCulture);
            }
        }
        
        public static string DescriptionAngleLength {
            get {
                return ResourceManager.GetString("DescriptionAngleLength", resourceCulture);
            }
        }
        
        public static string DescriptionAnimationPosition {
            get {
                return ResourceManager.GetString("DescriptionAnimationPosition", resourceCulture);
            }
        }
        
        public static string DescriptionAnimationRefreshRate {
            get {
                return ResourceManager.GetString("DescriptionAnimationRefreshRate", resourceCulture);
            }
        }
        
        public static string DescriptionAnimationSize {
            get {
                return ResourceManager.GetString("DescriptionAnimationSize", resourceCulture);
            }
        }
        
        public static string DescriptionAutomaticInsertionOffset {
            get {
                return ResourceManager.GetString("DescriptionAutomaticInsertionOffset", resourceCulture);
            }
        }
        
        public static string DescriptionBackgroundShape {
            get {
                return ResourceManager.GetString("DescriptionBackgroundShape", resourceCulture);
            }
        }
        
        public static string DescriptionBordered {
            get {
                return ResourceManager.GetString("DescriptionBordered", resourceCulture);
            }
        }
        
        public static string DescriptionBottomRightMargin {
            get {
                return ResourceManager.GetString("DescriptionBottomRightMargin", resourceCulture);
            }
        }
        
        public static string DescriptionCaption {
            get {
                return ResourceManager.GetString("DescriptionCaption", resourceCulture);
            }
        }
        
        public static string DescriptionCenterOfRotation {
            get {
                return ResourceManager.GetString("DescriptionCenterOfRotation", resourceCulture);
            }
        }
        
        public static string DescriptionCornerRadius {
            get {
                return ResourceManager.GetString("DescriptionCornerRadius", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentColor {
            get {
                return ResourceManager.GetString("DescriptionCurrentColor", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentDisplacement {
            get {
                return ResourceManager.GetString("DescriptionCurrentDisplacement", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentRotation {
            get {
                return ResourceManager.GetString("DescriptionCurrentRotation", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentSize {
            get {
                return ResourceManager.GetString("DescriptionCurrentSize", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentText {
            get {
                return ResourceManager.GetString("DescriptionCurrentText", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentTextColor {
            get {
                return ResourceManager.GetString("DescriptionCurrentTextColor", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentValue {
            get {
                return ResourceManager.GetString("DescriptionCurrentValue", resourceCulture);
            }
        }
        
        public static string DescriptionCurrentVisibility {
            get {
                return ResourceManager.GetString("DescriptionCurrentVisibility", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultAnimationPosition {
            get {
                return ResourceManager.GetString("DescriptionDefaultAnimationPosition", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultAnimationRefreshRate {
            get {
                return ResourceManager.GetString("DescriptionDefaultAnimationRefreshRate", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultAnimationSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultAnimationSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultBackgroundColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultBackgroundColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultBarMeterText {
            get {
                return ResourceManager.GetString("DescriptionDefaultBarMeterText", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultButtonColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultButtonColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultButtonForeColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultButtonForeColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultButtonSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultButtonSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultButtonStyle {
            get {
                return ResourceManager.GetString("DescriptionDefaultButtonStyle", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultButtonText {
            get {
                return ResourceManager.GetString("DescriptionDefaultButtonText", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultCenterOfRotation {
            get {
                return ResourceManager.GetString("DescriptionDefaultCenterOfRotation", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultDebugBackgroundColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultDebugBackgroundColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultDimensionLines {
            get {
                return ResourceManager.GetString("DescriptionDefaultDimensionLines", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGaugeColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultGaugeColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGaugeForeColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultGaugeForeColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGaugeSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultGaugeSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGaugeStyle {
            get {
                return ResourceManager.GetString("DescriptionDefaultGaugeStyle", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGaugeText {
            get {
                return ResourceManager.GetString("DescriptionDefaultGaugeText", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGridCellSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultGridCellSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGridLineColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultGridLineColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGridLineDashStyle {
            get {
                return ResourceManager.GetString("DescriptionDefaultGridLineDashStyle", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGridSnapBehavior {
            get {
                return ResourceManager.GetString("DescriptionDefaultGridSnapBehavior", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultGridStyle {
            get {
                return ResourceManager.GetString("DescriptionDefaultGridStyle", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultIncrementTime {
            get {
                return ResourceManager.GetString("DescriptionDefaultIncrementTime", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultIncrementValue {
            get {
                return ResourceManager.GetString("DescriptionDefaultIncrementValue", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultMaximumDisplacement {
            get {
                return ResourceManager.GetString("DescriptionDefaultMaximumDisplacement", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultMaximumRotation {
            get {
                return ResourceManager.GetString("DescriptionDefaultMaximumRotation", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultMaximumSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultMaximumSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultMinimumDisplacement {
            get {
                return ResourceManager.GetString("DescriptionDefaultMinimumDisplacement", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultMinimumRotation {
            get {
                return ResourceManager.GetString("DescriptionDefaultMinimumRotation", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultMinimumSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultMinimumSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultObjColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultObjColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultObjForeColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultObjForeColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultObjSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultObjSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultObjStyle {
            get {
                return ResourceManager.GetString("DescriptionDefaultObjStyle", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultObjText {
            get {
                return ResourceManager.GetString("DescriptionDefaultObjText", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultObjTextColor {
            get {
                return ResourceManager.GetString("DescriptionDefaultObjTextColor", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultObjTextSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultObjTextSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultPreviewMode {
            get {
                return ResourceManager.GetString("DescriptionDefaultPreviewMode", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultRulers {
            get {
                return ResourceManager.GetString("DescriptionDefaultRulers", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultSliderSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultSliderSize", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultSliderText {
            get {
                return ResourceManager.GetString("DescriptionDefaultSliderText", resourceCulture);
            }
        }
        
        public static string DescriptionDefaultWebContainerSize {
            get {
                return ResourceManager.GetString("DescriptionDefaultWebContainerSize", resourceCulture);
            }
        }
        
        public static string DescriptionDrawingDimension {
            get {
                return ResourceManager.GetString("DescriptionDrawingDimension", resourceCulture);
            }
        }
        
        public static string DescriptionFilePath {
            get {
                return ResourceManager.GetString("DescriptionFilePath", resourceCulture);
            }
        }
        
        public static string DescriptionGridCellSizeOfScreen {
            get {
                return ResourceManager.GetString("DescriptionGridCellSizeOfScreen", resourceCulture);
            }
        }
        
        public static string DescriptionGridLineColorOfScreen {
            get {
                return ResourceManager.GetString("DescriptionGridLineColorOfScreen", resourceCulture);
            }
        }
        
        public static string DescriptionGridLineDashStyleOfScreen {
            get {
                return ResourceManager.GetString("DescriptionGridLineDashStyleOfScreen", resourceCulture);
            }
        }
        
        public static string DescriptionGridSnapOfScreen {
            get {
                return ResourceManager.GetString("DescriptionGridSnapOfScreen", resourceCulture);
            }
        }
        
        public static string DescriptionGridStyleOfScreen {
            get {
                return ResourceManager.GetString("DescriptionGridStyleOfScreen", resourceCulture);
            }
        }
        
        public static string DescriptionImagePath {
            get {
                return ResourceManager.GetString("DescriptionImagePath", resourceCulture);
            }
        }
        
        public static string DescriptionIncrementTime {
            get {
                return ResourceManager.GetString("DescriptionIncrementTime", resourceCulture);
            }
        }
        
        public static string DescriptionIncrementValue {
            get {
                return ResourceManager.GetString("DescriptionIncrementValue", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorColor {
            get {
                return ResourceManager.GetString("DescriptionIndicatorColor", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorConstantLength {
            get {
                return ResourceManager.GetString("DescriptionIndicatorConstantLength", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorDimensions {
            get {
                return ResourceManager.GetString("DescriptionIndicatorDimensions", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorPenColor {
            get {
                return ResourceManager.GetString("DescriptionIndicatorPenColor", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorPenWidth {
            get {
                return ResourceManager.GetString("DescriptionIndicatorPenWidth", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorStyle {
            get {
                return ResourceManager.GetString("DescriptionIndicatorStyle", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorThickness {
            get {
                return ResourceManager.GetString("DescriptionIndicatorThickness", resourceCulture);
            }
        }
        
        public static string DescriptionIndicatorValue {
            get {
                return ResourceManager.GetString("DescriptionIndicatorValue", resourceCulture);
            }
        }
        
        public static string DescriptionInitialColor {
            get {
                return ResourceManager.GetString("DescriptionInitialColor", resourceCulture);
            }
        }
        
        public static string DescriptionInitialPosition {
            get {
                return ResourceManager.GetString("DescriptionInitialPosition", resourceCulture);
            }
        }
        
        public static string DescriptionInitialSize {
            get {
                return ResourceManager.GetString("DescriptionInitialSize", resourceCulture);
            }
        }
        
        public static string DescriptionInitialText {
            get {
                return ResourceManager.GetString("DescriptionInitialText", resourceCulture);
            }
        }
        
        public static string DescriptionInitialTextColor {
            get {
                return ResourceManager.GetString("DescriptionInitialTextColor", resourceCulture);
            }
        }
        
        public static string DescriptionLineColor {
            get {
                return ResourceManager.GetString("DescriptionLineColor", resourceCulture);
            }
        }
        
        public static string DescriptionLineWidth {
            get {
                return ResourceManager.GetString("DescriptionLineWidth", resourceCulture);
            }
        }
        
        public static string DescriptionLinkPage {
            get {
                return ResourceManager.GetString("DescriptionLinkPage", resourceCulture);
            }
        }
        
        public static string DescriptionLocation {
            get {
                return ResourceManager.GetString("DescriptionLocation", resourceCulture);
            }
        }
        
        public static string DescriptionLockGroup {
            get {
                return ResourceManager.GetString("DescriptionLockGroup", resourceCulture);
            }
        }
        
        public static string DescriptionMaximum {
            get {
                return ResourceManager.GetString("DescriptionMaximum", resourceCulture);
            }
        }
        
        public static string DescriptionMaximumDisplacement {
            get {
                return ResourceManager.GetString("DescriptionMaximumDisplacement", resourceCulture);
            }
        }
        
        public static string DescriptionMaximumRotation {
            get {
                return ResourceManager.GetString("DescriptionMaximumRotation", resourceCulture);
            }
        }
        
        public static string DescriptionMaximumSize {
            get {
                return ResourceManager.GetString("DescriptionMaximumSize", resourceCulture);
            }
        }
        
        public static string DescriptionMinimum {
            get {
                return ResourceManager.GetString("DescriptionMinimum", resourceCulture);
            }
        }
        
        public static string DescriptionMinimumDisplacement {
            get {
                return ResourceManager.GetString("DescriptionMinimumDisplacement", resourceCulture);
            }
        }
        
        public static string DescriptionMinimumRotation {
            get {
                return ResourceManager.GetString("DescriptionMinimumRotation", resourceCulture);
            }
        }
        
        public static string DescriptionMinimumSize {
            get {
                return ResourceManager.GetString("DescriptionMinimumSize", resourceCulture);
            }
        }
        
        public static string DescriptionObjBrushColor {
            get {
                return ResourceManager.GetString("DescriptionObjBrushColor", resourceCulture);
            }
        }
        
        public static string DescriptionObjBrushColorPhase {
            get {
                return ResourceManager.GetString("DescriptionObjBrushColorPhase", resourceCulture);
            }
        }
        
        public static string DescriptionObjBrushForeColor {
            get {
                return ResourceManager.GetString("DescriptionObjBrushForeColor", resourceCulture);
            }
        }
        
        public static string DescriptionObjBrushStyle {
            get {
                return ResourceManager.GetString("DescriptionObjBrushStyle", resourceCulture);
            }
        }
        
        public static string DescriptionObjPenColor {
            get {
                return ResourceManager.GetString("DescriptionObjPenColor", resourceCulture);
            }
        }
        
        public static string DescriptionObjPenWidth {
            get {
                return ResourceManager.GetString("DescriptionObjPenWidth", resourceCulture);
            }
        }
        
        public static string DescriptionObjText {
            get {
                return ResourceManager.GetString("DescriptionObjText", resourceCulture);
            }
        }
        
        public static string DescriptionObjTextColor {
            get {
                return ResourceManager.GetString("DescriptionObjTextColor", resourceCulture);
            }
        }
        
        public static string DescriptionObjTextColorPhase {
            get {
                return ResourceManager.GetString("DescriptionObjTextColorPhase", resourceCulture);
            }
        }
        
        public static string DescriptionOrientation {
            get {
                return ResourceManager.GetString("DescriptionOrientation", resourceCulture);
            }
        }
        
        public static string DescriptionPhaseColor {
            get {
                return ResourceManager.GetString("DescriptionPhaseColor", resourceCulture);
            }
        }
        
        public static string DescriptionPhaseMaximum {
            get {
                return ResourceManager.GetString("DescriptionPhaseMaximum", resourceCulture);
            }
        }
        
        public static string DescriptionPhaseMinimum {
            get {
                return ResourceManager.GetString("DescriptionPhaseMinimum", resourceCulture);
            }
        }
        
        public static string DescriptionPreviewMode {
            get {
                return ResourceManager.GetString("DescriptionPreviewMode", resourceCulture);
            }
        }
        
        public static string DescriptionRulers {
            get {
                return ResourceManager.GetString("DescriptionRulers", resourceCulture);
            }
        }
        
        public static string DescriptionScaleLabelDistance {
            get {
                return ResourceManager.GetString("DescriptionScaleLabelDistance", resourceCulture);
            }
        }
        
        public static string DescriptionScaleLabelFrequency {
            get {
                return ResourceManager.GetString("DescriptionScaleLabelFrequency", resourceCulture);
            }
        }
        
        public static string DescriptionScaleLabelStyle {
            get {
                return ResourceManager.GetString("DescriptionScaleLabelStyle", resourceCulture);
            }
        }
        
        public static string DescriptionScaleLabelTextBold {
            get {
                return ResourceManager.GetString("DescriptionScaleLabelTextBold", resourceCulture);
            }
        }
        
        public static string DescriptionScaleLabelTextColor {
            get {
                return ResourceManager.GetString("DescriptionScaleLabelTextColor", resourceCulture);
            }
        }
        
        public static string DescriptionScaleLabelTextSize {
            get {
                return ResourceManager.GetString("DescriptionScaleLabelTextSize", resourceCulture);
            }
        }
        
        public static string DescriptionScalePenColor {
            get {
                return ResourceManager.GetString("DescriptionScalePenColor", resourceCulture);
            }
        }
        
        public static string DescriptionScalePenWidth {
            get {
                return ResourceManager.GetString("DescriptionScalePenWidth", resourceCulture);
            }
        }
        
        public static string DescriptionScaleStartAngle {
            get {
                return ResourceManager.GetString("DescriptionScaleStartAngle", resourceCulture);
            }
        }
        
        public static string DescriptionScaleSweepAngle {
            get {
                return ResourceManager.GetString("DescriptionScaleSweepAngle", resourceCulture);
            }
        }
        
        public static string DescriptionScaleTickMajorFrequency {
            get {
                return ResourceManager.GetString("DescriptionScaleTickMajorFrequency", resourceCulture);
            }
        }
        
        public static string DescriptionScaleTickMajorWidth {
            get {
                return ResourceManager.GetString("DescriptionScaleTickMajorWidth", resourceCulture);
            }
        }
        
        public static string DescriptionScaleTickWidth {
            get {
                return ResourceManager.GetString("DescriptionScaleTickWidth", resourceCulture);
            }
        }
        
        public static string DescriptionSize {
            get {
                return ResourceManager.GetString("DescriptionSize", resourceCulture);
            }
        }
        
        public static string DescriptionStartingAngle {
            get {
                return ResourceManager.GetString("DescriptionStartingAngle", resourceCulture);
            }
        }
        
        public static string DescriptionStaticAngle {
            get {
                return ResourceManager.GetString("DescriptionStaticAngle", resourceCulture);
            }
        }
        
        public static string DescriptionTextSize {
            get {
                return ResourceManager.GetString("DescriptionTextSize", resourceCulture);
            }
        }
        
        public static string DescriptionTickColor {
            get {
                return ResourceManager.GetString("DescriptionTickColor", resourceCulture);
            }
        }
        
        public static string DescriptionTickUnit {
            get {
                return ResourceManager.GetString("DescriptionTickUnit", resourceCulture);
            }
        }
        
        public static string DescriptionTopLeftMargin {
            get {
                return ResourceManager.GetString("DescriptionTopLeftMargin", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorAlreadyInAGroup {
            get {
                return ResourceManager.GetString("ErrorAlreadyInAGroup", resourceCulture);
            }
        }
        
        public static string ErrorLoadImage {
            get {
                return ResourceManager.GetString("ErrorLoadImage", resourceCulture);
            }
        }
        
        public static string ErrorLoading {
            get {
                return ResourceManager.GetString("ErrorLoading", resourceCulture);
            }
        }
        
        public static string ErrorReadOnly {
            get {
                return ResourceManager.GetString("ErrorReadOnly", resourceCulture);
            }
        }
        
        public static string ExportTemplateTitle {
            get {
                return ResourceManager.GetString("ExportTemplateTitle", resourceCulture);
            }
        }
        
        public static string FavoritesTooltip {
            get {
                return ResourceManager.GetString("FavoritesTooltip", resourceCulture);
            }
        }
        
        public static string FileBrowserFilter {
            get {
                return ResourceManager.GetString("FileBrowserFilter", resourceCulture);
            }
        }
        
        public static string FileBrowserTitle {
            get {
                return ResourceManager.GetString("FileBrowserTitle", resourceCulture);
            }
        }
        
        public static string FrontToBack {
            get {
                return ResourceManager.GetString("FrontToBack", resourceCulture);
            }
        }
        
        public static string FTPHeader {
            get {
                return ResourceManager.GetString("FTPHeader", resourceCulture);
            }
        }
        
        public static string HelpArc {
            get {
                return ResourceManager.GetString("HelpArc", resourceCulture);
            }
        }
        
        public static string HelpArrow {
            get {
                return ResourceManager.GetString("HelpArrow", resourceCulture);
            }
        }
        
        public static string HelpBarMeter {
            get {
                return ResourceManager.GetString("HelpBarMeter", resourceCulture);
            }
        }
        
        public static string HelpButton {
            get {
                return ResourceManager.GetString("HelpButton", resourceCulture);
            }
        }
        
        public static string HelpCreatingScreens {
            get {
                return ResourceManager.GetString("HelpCreatingScreens", resourceCulture);
            }
        }
        
        public static string HelpEditbox {
            get {
                return ResourceManager.GetString("HelpEditbox", resourceCulture);
            }
        }
        
        public static string HelpEllipse {
            get {
                return ResourceManager.GetString("HelpEllipse", resourceCulture);
            }
        }
        
        public static string HelpExportingTemplates {
            get {
                return ResourceManager.GetString("HelpExportingTemplates", resourceCulture);
            }
        }
        
        public static string HelpGauge {
            get {
                return ResourceManager.GetString("HelpGauge", resourceCulture);
            }
        }
        
        public static string HelpImage {
            get {
                return ResourceManager.GetString("HelpImage", resourceCulture);
            }
        }
        
        public static string HelpIsaview {
            get {
                return ResourceManager.GetString("HelpIsaview", resourceCulture);
            }
        }
        
        public static string HelpLine {
            get {
                return ResourceManager.GetString("HelpLine", resourceCulture);
            }
        }
        
        public static string HelpPolygon {
            get {
                return ResourceManager.GetString("HelpPolygon", resourceCulture);
            }
        }
        
        public static string HelpPolyline {
            get {
                return ResourceManager.GetString("HelpPolyline", resourceCulture);
            }
        }
        
        public static string HelpRectangle {
            get {
                return ResourceManager.GetString("HelpRectangle", resourceCulture);
            }
        }
        
        public static string HelpRoundedRectangle {
            get {
                return ResourceManager.GetString("HelpRoundedRectangle", resourceCulture);
            }
        }
        
        public static string HelpSelectSlide {
            get {
                return ResourceManager.GetString("HelpSelectSlide", resourceCulture);
            }
        }
        
        public static string HelpTriangle {
            get {
                return ResourceManager.GetString("HelpTriangle", resourceCulture);
            }
        }
        
        public static string HelpWebContainer {
            get {
                return ResourceManager.GetString("HelpWebContainer", resourceCulture);
            }
        }
        
        public static string ImportTemplateTitle {
            get {
                return ResourceManager.GetString("ImportTemplateTitle", resourceCulture);
            }
        }
        
        public static string ISaVIEWName {
            get {
                return ResourceManager.GetString("ISaVIEWName", resourceCulture);
            }
        }
        
        public static string IsaviewNotAllowed {
            get {
                return ResourceManager.GetString("IsaviewNotAllowed", resourceCulture);
            }
        }
        
        public static string ISaVIEWPosition {
            get {
                return ResourceManager.GetString("ISaVIEWPosition", resourceCulture);
            }
        }
        
        public static string LinkLocalHeader {
            get {
                return ResourceManager.GetString("LinkLocalHeader", resourceCulture);
            }
        }
        
        public static string MenuExportTemplate {
            get {
                return ResourceManager.GetString("MenuExportTemplate", resourceCulture);
            }
        }
        
        public static string MenuGroupItem {
            get {
                return ResourceManager.GetString("MenuGroupItem", resourceCulture);
            }
        }
        
        public static string MenuImportTemplate {
            get {
                return ResourceManager.GetString("MenuImportTemplate", resourceCulture);
            }
        }
        
        public static string MenuItem_Add {
            get {
                return ResourceManager.GetString("MenuItem_Add", resourceCulture);
            }
        }
        
        public static string MenuUnGroupItem {
            get {
                return ResourceManager.GetString("MenuUnGroupItem", resourceCulture);
            }
        }
        
        public static string MessageNoTemplateProperties {
            get {
                return ResourceManager.GetString("MessageNoTemplateProperties", resourceCulture);
            }
        }
        
        public static string MessageOverwritingTemplate {
            get {
                return ResourceManager.GetString("MessageOverwritingTemplate", resourceCulture);
            }
        }
        
        public static string MessageStartPolygon {
            get {
                return ResourceManager.GetString("MessageStartPolygon", resourceCulture);
            }
        }
        
        public static string MessageStopPolygon {
            get {
                return ResourceManager.GetString("MessageStopPolygon", resourceCulture);
            }
        }
        
        public static string NameAction {
            get {
                return ResourceManager.GetString("NameAction", resourceCulture);
            }
        }
        
        public static string NameActionLink {
            get {
                return ResourceManager.GetString("NameActionLink", resourceCulture);
            }
        }
        
        public static string NameActionStyle {
            get {
                return ResourceManager.GetString("NameActionStyle", resourceCulture);
            }
        }
        
        public static string NameActionTarget {
            get {
                return ResourceManager.GetString("NameActionTarget", resourceCulture);
            }
        }
        
        public static string NameActivateAction {
            get {
                return ResourceManager.GetString("NameActivateAction", resourceCulture);
            }
        }
        
        public static string NameActivateColor {
            get {
                return ResourceManager.GetString("NameActivateColor", resourceCulture);
            }
        }
        
        public static string NameActivateDisplacement {
            get {
                return ResourceManager.GetString("NameActivateDisplacement", resourceCulture);
            }
        }
        
        public static string NameActivateFrame {
            get {
                return ResourceManager.GetString("NameActivateFrame", resourceCulture);
            }
        }
        
        public static string NameActivateObjectSpecific {
            get {
                return ResourceManager.GetString("NameActivateObjectSpecific", resourceCulture);
            }
        }
        
        public static string NameActivateRotation {
            get {
                return ResourceManager.GetString("NameActivateRotation", resourceCulture);
            }
        }
        
        public static string NameActivateSize {
            get {
                return ResourceManager.GetString("NameActivateSize", resourceCulture);
            }
        }
        
        public static string NameActivateText {
            get {
                return ResourceManager.GetString("NameActivateText", resourceCulture);
            }
        }
        
        public static string NameActivateVisibility {
            get {
                return ResourceManager.GetString("NameActivateVisibility", resourceCulture);
            }
        }
        
        public static string NameAngleLentgh {
            get {
                return ResourceManager.GetString("NameAngleLentgh", resourceCulture);
            }
        }
        
        public static string NameAnimationPosition {
            get {
                return ResourceManager.GetString("NameAnimationPosition", resourceCulture);
            }
        }
        
        public static string NameAnimationRefreshRate {
            get {
                return ResourceManager.GetString("NameAnimationRefreshRate", resourceCulture);
            }
        }
        
        public static string NameAnimationSize {
            get {
                return ResourceManager.GetString("NameAnimationSize", resourceCulture);
            }
        }
        
        public static string NameAutomaticInsertionOffset {
            get {
                return ResourceManager.GetString("NameAutomaticInsertionOffset", resourceCulture);
            }
        }
        
        public static string NameBackgroundShape {
            get {
                return ResourceManager.GetString("NameBackgroundShape", resourceCulture);
            }
        }
        
        public static string NameBordered {
            get {
                return ResourceManager.GetString("NameBordered", resourceCulture);
            }
        }
        
        public static string NameBottomRightMargin {
            get {
                return ResourceManager.GetString("NameBottomRightMargin", resourceCulture);
            }
        }
        
        public static string NameCaption {
            get {
                return ResourceManager.GetString("NameCaption", resourceCulture);
            }
        }
        
        public static string NameCenterOfRotation {
            get {
                return ResourceManager.GetString("NameCenterOfRotation", resourceCulture);
            }
        }
        
        public static string NameCornerRadius {
            get {
                return ResourceManager.GetString("NameCornerRadius", resourceCulture);
            }
        }
        
        public static string NameCurrentColor {
            get {
                return ResourceManager.GetString("NameCurrentColor", resourceCulture);
            }
        }
        
        public static string NameCurrentDisplacement {
            get {
                return ResourceManager.GetString("NameCurrentDisplacement", resourceCulture);
            }
        }
        
        public static string NameCurrentRotation {
            get {
                return ResourceManager.GetString("NameCurrentRotation", resourceCulture);
            }
        }
        
        public static string NameCurrentSize {
            get {
                return ResourceManager.GetString("NameCurrentSize", resourceCulture);
            }
        }
        
        public static string NameCurrentText {
            get {
                return ResourceManager.GetString("NameCurrentText", resourceCulture);
            }
        }
        
        public static string NameCurrentTextColor {
            get {
                return ResourceManager.GetString("NameCurrentTextColor", resourceCulture);
            }
        }
        
        public static string NameCurrentValue {
            get {
                return ResourceManager.GetString("NameCurrentValue", resourceCulture);
            }
        }
        
        public static string NameCurrentVisibility {
            get {
                return ResourceManager.GetString("NameCurrentVisibility", resourceCulture);
            }
        }
        
        public static string NameDefaultAnimationPosition {
            get {
                return ResourceManager.GetString("NameDefaultAnimationPosition", resourceCulture);
            }
        }
        
        public static string NameDefaultAnimationRefreshRate {
            get {
                return ResourceManager.GetString("NameDefaultAnimationRefreshRate", resourceCulture);
            }
        }
        
        public static string NameDefaultAnimationSize {
            get {
                return ResourceManager.GetString("NameDefaultAnimationSize", resourceCulture);
            }
        }
        
        public static string NameDefaultBackgroundColor {
            get {
                return ResourceManager.GetString("NameDefaultBackgroundColor", resourceCulture);
            }
        }
        
        public static string NameDefaultBarMeterText {
            get {
                return ResourceManager.GetString("NameDefaultBarMeterText", resourceCulture);
            }
        }
        
        public static string NameDefaultButtonColor {
            get {
                return ResourceManager.GetString("NameDefaultButtonColor", resourceCulture);
            }
        }
        
        public static string NameDefaultButtonForeColor {
            get {
                return ResourceManager.GetString("NameDefaultButtonForeColor", resourceCulture);
            }
        }
        
        public static string NameDefaultButtonSize {
            get {
                return ResourceManager.GetString("NameDefaultButtonSize", resourceCulture);
            }
        }
        
        public static string NameDefaultButtonStyle {
            get {
                return ResourceManager.GetString("NameDefaultButtonStyle", resourceCulture);
            }
        }
        
        public static string NameDefaultButtonText {
            get {
                return ResourceManager.GetString("NameDefaultButtonText", resourceCulture);
            }
        }
        
        public static string NameDefaultCenterOfRotation {
            get {
                return ResourceManager.GetString("NameDefaultCenterOfRotation", resourceCulture);
            }
        }
        
        public static string NameDefaultDebugBackgroundColor {
            get {
                return ResourceManager.GetString("NameDefaultDebugBackgroundColor", resourceCulture);
            }
        }
        
        public static string NameDefaultDimensionLines {
            get {
                return ResourceManager.GetString("NameDefaultDimensionLines", resourceCulture);
            }
        }
        
        public static string NameDefaultGaugeColor {
            get {
                return ResourceManager.GetString("NameDefaultGaugeColor", resourceCulture);
            }
        }
        
        public static string NameDefaultGaugeForeColor {
            get {
                return ResourceManager.GetString("NameDefaultGaugeForeColor", resourceCulture);
            }
        }
        
        public static string NameDefaultGaugeSize {
            get {
                return ResourceManager.GetString("NameDefaultGaugeSize", resourceCulture);
            }
        }
        
        public static string NameDefaultGaugeStyle {
            get {
                return ResourceManager.GetString("NameDefaultGaugeStyle", resourceCulture);
            }
        }
        
        public static string NameDefaultGaugeText {
            get {
                return ResourceManager.GetString("NameDefaultGaugeText", resourceCulture);
            }
        }
        
        public static string NameDefaultGridCellSize {
            get {
                return ResourceManager.GetString("NameDefaultGridCellSize", resourceCulture);
            }
        }
        
        public static string NameDefaultGridLineColor {
            get {
                return ResourceManager.GetString("NameDefaultGridLineColor", resourceCulture);
            }
        }
        
        public static string NameDefaultGridLineDashStyle {
            get {
                return ResourceManager.GetString("NameDefaultGridLineDashStyle", resourceCulture);
            }
        }
        
        public static string NameDefaultGridSnapBehavior {
            get {
                return ResourceManager.GetString("NameDefaultGridSnapBehavior", resourceCulture);
            }
        }
        
        public static string NameDefaultGridStyle {
            get {
                return ResourceManager.GetString("NameDefaultGridStyle", resourceCulture);
            }
        }
        
        public static string NameDefaultIncrementTime {
            get {
                return ResourceManager.GetString("NameDefaultIncrementTime", resourceCulture);
            }
        }
        
        public static string NameDefaultIncrementValue {
            get {
                return ResourceManager.GetString("NameDefaultIncrementValue", resourceCulture);
            }
        }
        
        public static string NameDefaultMaximumDisplacement {
            get {
                return ResourceManager.GetString("NameDefaultMaximumDisplacement", resourceCulture);
            }
        }
        
        public static string NameDefaultMaximumRotation {
            get {
                return ResourceManager.GetString("NameDefaultMaximumRotation", resourceCulture);
            }
        }
        
        public static string NameDefaultMaximumSize {
            get {
                return ResourceManager.GetString("NameDefaultMaximumSize", resourceCulture);
            }
        }
        
        public static string NameDefaultMinimumDisplacement {
            get {
                return ResourceManager.GetString("NameDefaultMinimumDisplacement", resourceCulture);
            }
        }
        
        public static string NameDefaultMinimumRotation {
            get {
                return ResourceManager.GetString("NameDefaultMinimumRotation", resourceCulture);
            }
        }
        
        public static string NameDefaultMinimumSize {
            get {
                return ResourceManager.GetString("NameDefaultMinimumSize", resourceCulture);
            }
        }
        
        public static string NameDefaultObjColor {
            get {
                return ResourceManager.GetString("NameDefaultObjColor", resourceCulture);
            }
        }
        
        public static string NameDefaultObjForeColor {
            get {
                return ResourceManager.GetString("NameDefaultObjForeColor", resourceCulture);
            }
        }
        
        public static string NameDefaultObjSize {
            get {
                return ResourceManager.GetString("NameDefaultObjSize", resourceCulture);
            }
        }
        
        public static string NameDefaultObjStyle {
            get {
                return ResourceManager.GetString("NameDefaultObjStyle", resourceCulture);
            }
        }
        
        public static string NameDefaultObjText {
            get {
                return ResourceManager.GetString("NameDefaultObjText", resourceCulture);
            }
        }
        
        public static string NameDefaultObjTextColor {
            get {
                return ResourceManager.GetString("NameDefaultObjTextColor", resourceCulture);
            }
        }
        
        public static string NameDefaultObjTextSize {
            get {
                return ResourceManager.GetString("NameDefaultObjTextSize", resourceCulture);
            }
        }
        
        public static string NameDefaultPreviewMode {
            get {
                return ResourceManager.GetString("NameDefaultPreviewMode", resourceCulture);
            }
        }
        
        public static string NameDefaultRulers {
            get {
                return ResourceManager.GetString("NameDefaultRulers", resourceCulture);
            }
        }
        
        public static string NameDefaultSliderSize {
            get {
                return ResourceManager.GetString("NameDefaultSliderSize", resourceCulture);
            }
        }
        
        public static string NameDefaultSliderText {
            get {
                return ResourceManager.GetString("NameDefaultSliderText", resourceCulture);
            }
        }
        
        public static string NameDefaultWebContainerSize {
            get {
                return ResourceManager.GetString("NameDefaultWebContainerSize", resourceCulture);
            }
        }
        
        public static string NameDrawingDimension {
            get {
                return ResourceManager.GetString("NameDrawingDimension", resourceCulture);
            }
        }
        
        public static string NameFilePath {
            get {
                return ResourceManager.GetString("NameFilePath", resourceCulture);
            }
        }
        
        public static string NameGridCellSizeOfScreen {
            get {
                return ResourceManager.GetString("NameGridCellSizeOfScreen", resourceCulture);
            }
        }
        
        public static string NameGridLineColorOfScreen {
            get {
                return ResourceManager.GetString("NameGridLineColorOfScreen", resourceCulture);
            }
        }
        
        public static string NameGridLineDashStyleOfScreen {
            get {
                return ResourceManager.GetString("NameGridLineDashStyleOfScreen", resourceCulture);
            }
        }
        
        public static string NameGridSnapOfScreen {
            get {
                return ResourceManager.GetString("NameGridSnapOfScreen", resourceCulture);
            }
        }
        
        public static string NameGridStyleOfScreen {
            get {
                return ResourceManager.GetString("NameGridStyleOfScreen", resourceCulture);
            }
        }
        
        public static string NameImagePath {
            get {
                return ResourceManager.GetString("NameImagePath", resourceCulture);
            }
        }
        
        public static string NameIncrementTime {
            get {
                return ResourceManager.GetString("NameIncrementTime", resourceCulture);
            }
        }
        
        public static string NameIncrementValue {
            get {
                return ResourceManager.GetString("NameIncrementValue", resourceCulture);
            }
        }
        
        public static string NameIndicatorColor {
            get {
                return ResourceManager.GetString("NameIndicatorColor", resourceCulture);
            }
        }
        
        public static string NameIndicatorConstantLength {
            get {
                return ResourceManager.GetString("NameIndicatorConstantLength", resourceCulture);
            }
        }
        
        public static string NameIndicatorDimensions {
            get {
                return ResourceManager.GetString("NameIndicatorDimensions", resourceCulture);
            }
        }
        
        public static string NameIndicatorPenColor {
            get {
                return ResourceManager.GetString("NameIndicatorPenColor", resourceCulture);
            }
        }
        
        public static string NameIndicatorPenWidth {
            get {
                return ResourceManager.GetString("NameIndicatorPenWidth", resourceCulture);
            }
        }
        
        public static string NameIndicatorStyle {
            get {
                return ResourceManager.GetString("NameIndicatorStyle", resourceCulture);
            }
        }
        
        public static string NameIndicatorThickness {
            get {
                return ResourceManager.GetString("NameIndicatorThickness", resourceCulture);
            }
        }
        
        public static string NameIndicatorValue {
            get {
                return ResourceManager.GetString("NameIndicatorValue", resourceCulture);
            }
        }
        
        public static string NameInitialColor {
            get {
                return ResourceManager.GetString("NameInitialColor", resourceCulture);
            }
        }
        
        public static string NameInitialPosition {
            get {
                return ResourceManager.GetString("NameInitialPosition", resourceCulture);
            }
        }
        
        public static string NameInitialSize {
            get {
                return ResourceManager.GetString("NameInitialSize", resourceCulture);
            }
        }
        
        public static string NameInitialText {
            get {
                return ResourceManager.GetString("NameInitialText", resourceCulture);
            }
        }
        
        public static string NameInitialTextColor {
            get {
                return ResourceManager.GetString("NameInitialTextColor", resourceCulture);
            }
        }
        
        public static string NameLineColor {
            get {
                return ResourceManager.GetString("NameLineColor", resourceCulture);
            }
        }
        
        public static string NameLineWidth {
            get {
                return ResourceManager.GetString("NameLineWidth", resourceCulture);
            }
        }
        
        public static string NameLinkPage {
            get {
                return ResourceManager.GetString("NameLinkPage", resourceCulture);
            }
        }
        
        public static string NameLocation {
            get {
                return ResourceManager.GetString("NameLocation", resourceCulture);
            }
        }
        
        public static string NameLockGroup {
            get {
                return ResourceManager.GetString("NameLockGroup", resourceCulture);
            }
        }
        
        public static string NameMaximum {
            get {
                return ResourceManager.GetString("NameMaximum", resourceCulture);
            }
        }
        
        public static string NameMaximumDisplacement {
            get {
                return ResourceManager.GetString("NameMaximumDisplacement", resourceCulture);
            }
        }
        
        public static string NameMaximumRotation {
            get {
                return ResourceManager.GetString("NameMaximumRotation", resourceCulture);
            }
        }
        
        public static string NameMaximumSize {
            get {
                return ResourceManager.GetString("NameMaximumSize", resourceCulture);
            }
        }
        
        public static string NameMinimum {
            get {
                return ResourceManager.GetString("NameMinimum", resourceCulture);
            }
        }
        
        public static string NameMinimumDisplacement {
            get {
                return ResourceManager.GetString("NameMinimumDisplacement", resourceCulture);
            }
        }
        
        public static string NameMinimumRotation {
            get {
                return ResourceManager.GetString("NameMinimumRotation", resourceCulture);
            }
        }
        
        public static string NameMinimumSize {
            get {
                return ResourceManager.GetString("NameMinimumSize", resourceCulture);
            }
        }
        
        public static string NameObjBrushColor {
            get {
                return ResourceManager.GetString("NameObjBrushColor", resourceCulture);
            }
        }
        
        public static string NameObjBrushColorPhase {
            get {
                return ResourceManager.GetString("NameObjBrushColorPhase", resourceCulture);
            }
        }
        
        public static string NameObjBrushForeColor {
            get {
                return ResourceManager.GetString("NameObjBrushForeColor", resourceCulture);
            }
        }
        
        public static string NameObjBrushStyle {
            get {
                return ResourceManager.GetString("NameObjBrushStyle", resourceCulture);
            }
        }
        
        public static string NameObjPenColor {
            get {
                return ResourceManager.GetString("NameObjPenColor", resourceCulture);
            }
        }
        
        public static string NameObjPenWidth {
            get {
                return ResourceManager.GetString("NameObjPenWidth", resourceCulture);
            }
        }
        
        public static string NameObjText {
            get {
                return ResourceManager.GetString("NameObjText", resourceCulture);
            }
        }
        
        public static string NameObjTextColor {
            get {
                return ResourceManager.GetString("NameObjTextColor", resourceCulture);
            }
        }
        
        public static string NameObjTextColorPhase {
            get {
                return ResourceManager.GetString("NameObjTextColorPhase", resourceCulture);
            }
        }
        
        public static string NameOrientation {
            get {
                return ResourceManager.GetString("NameOrientation", resourceCulture);
            }
        }
        
        public static string NamePhaseColor {
            get {
                return ResourceManager.GetString("NamePhaseColor", resourceCulture);
            }
        }
        
        public static string NamePhaseMaximum {
            get {
                return ResourceManager.GetString("NamePhaseMaximum", resourceCulture);
            }
        }
        
        public static string NamePhaseMinimum {
            get {
                return ResourceManager.GetString("NamePhaseMinimum", resourceCulture);
            }
        }
        
        public static string NamePreviewMode {
            get {
                return ResourceManager.GetString("NamePreviewMode", resourceCulture);
            }
        }
        
        public static string NameRulers {
            get {
                return ResourceManager.GetString("NameRulers", resourceCulture);
            }
        }
        
        public static string NameScaleLabelDistance {
            get {
                return ResourceManager.GetString("NameScaleLabelDistance", resourceCulture);
            }
        }
        
        public static string NameScaleLabelFrequency {
            get {
                return ResourceManager.GetString("NameScaleLabelFrequency", resourceCulture);
            }
        }
        
        public static string NameScaleLabelStyle {
            get {
                return ResourceManager.GetString("NameScaleLabelStyle", resourceCulture);
            }
        }
        
        public static string NameScaleLabelTextBold {
            get {
                return ResourceManager.GetString("NameScaleLabelTextBold", resourceCulture);
            }
        }
        
        public static string NameScaleLabelTextColor {
            get {
                return ResourceManager.GetString("NameScaleLabelTextColor", resourceCulture);
            }
        }
        
        public static string NameScaleLabelTextSize {
            get {
                return ResourceManager.GetString("NameScaleLabelTextSize", resourceCulture);
            }
        }
        
        public static string NameScalePenColor {
            get {
                return ResourceManager.GetString("NameScalePenColor", resourceCulture);
            }
        }
        
        public static string NameScalePenWidth {
            get {
                return ResourceManager.GetString("NameScalePenWidth", resourceCulture);
            }
        }
        
        public static string NameScaleStartAngle {
            get {
                return ResourceManager.GetString("NameScaleStartAngle", resourceCulture);
            }
        }
        
        public static string NameScaleSweepAngle {
            get {
                return ResourceManager.GetString("NameScaleSweepAngle", resourceCulture);
            }
        }
        
        public static string NameScaleTickMajorFrequency {
            get {
                return ResourceManager.GetString("NameScaleTickMajorFrequency", resourceCulture);
            }
        }
        
        public static string NameScaleTickMajorWidth {
            get {
                return ResourceManager.GetString("NameScaleTickMajorWidth", resourceCulture);
            }
        }
        
        public static string NameScaleTickWidth {
            get {
                return ResourceManager.GetString("NameScaleTickWidth", resourceCulture);
            }
        }
        
        public static string NameSize {
            get {
                return ResourceManager.GetString("NameSize", resourceCulture);
            }
        }
        
        public static string NameStartingAngle {
            get {
                return ResourceManager.GetString("NameStartingAngle", resourceCulture);
            }
        }
        
        public static string NameStaticAngle {
            get {
                return ResourceManager.GetString("NameStaticAngle", resourceCulture);
            }
        }
        
        public static string NameTextSize {
            get {
                return ResourceManager.GetString("NameTextSize", resourceCulture);
            }
        }
        
        public static string NameTickColor {
            get {
                return ResourceManager.GetString("NameTickColor", resourceCulture);
            }
        }
        
        public static string NameTickUnit {
            get {
                return ResourceManager.GetString("NameTickUnit", resourceCulture);
            }
        }
        
        public static string NameTopLeftMargin {
            get {
                return ResourceManager.GetString("NameTopLeftMargin", resourceCulture);
            }
        }
        
        public static string NewDocument {
            get {
                return ResourceManager.GetString("NewDocument", resourceCulture);
            }
        }
        
        public static string ObjArc {
            get {
                return ResourceManager.GetString("ObjArc", resourceCulture);
            }
        }
        
        public static string ObjArrow {
            get {
                return ResourceManager.GetString("ObjArrow", resourceCulture);
            }
        }
        
        public static string ObjBarMeter {
            get {
                return ResourceManager.GetString("ObjBarMeter", resourceCulture);
            }
        }
        
        public static string ObjButton {
            get {
                return ResourceManager.GetString("ObjButton", resourceCulture);
            }
        }
        
        public static string ObjEditBox {
            get {
                return ResourceManager.GetString("ObjEditBox", resourceCulture);
            }
        }
        
        public static string ObjEllipse {
            get {
                return ResourceManager.GetString("ObjEllipse", resourceCulture);
            }
        }
        
        public static string ObjGauge {
            get {
                return ResourceManager.GetString("ObjGauge", resourceCulture);
            }
        }
        
        public static string ObjGroup {
            get {
                return ResourceManager.GetString("ObjGroup", resourceCulture);
            }
        }
        
        public static string ObjImage {
            get {
                return ResourceManager.GetString("ObjImage", resourceCulture);
            }
        }
        
        public static string ObjLine {
            get {
                return ResourceManager.GetString("ObjLine", resourceCulture);
            }
        }
        
        public static string ObjPolygon {
            get {
                return ResourceManager.GetString("ObjPolygon", resourceCulture);
            }
        }
        
        public static string ObjRectangle {
            get {
                return ResourceManager.GetString("ObjRectangle", resourceCulture);
            }
        }
        
        public static string ObjRoundedRectangle {
            get {
                return ResourceManager.GetString("ObjRoundedRectangle", resourceCulture);
            }
        }
        
        public static string ObjScreen {
            get {
                return ResourceManager.GetString("ObjScreen", resourceCulture);
            }
        }
        
        public static string ObjSelectSlide {
            get {
                return ResourceManager.GetString("ObjSelectSlide", resourceCulture);
            }
        }
        
        public static string ObjTriangle {
            get {
                return ResourceManager.GetString("ObjTriangle", resourceCulture);
            }
        }
        
        public static string ObjWebContainer {
            get {
                return ResourceManager.GetString("ObjWebContainer", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string PreviewModeEnum_All {
            get {
                return ResourceManager.GetString("PreviewModeEnum_All", resourceCulture);
            }
        }
        
        public static string PreviewModeEnum_None {
            get {
                return ResourceManager.GetString("PreviewModeEnum_None", resourceCulture);
            }
        }
        
        public static string PreviewModeEnum_Selection {
            get {
                return ResourceManager.GetString("PreviewModeEnum_Selection", resourceCulture);
            }
        }
        
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        public static string ReadOnlyMode {
            get {
                return ResourceManager.GetString("ReadOnlyMode", resourceCulture);
            }
        }
        
        public static string RenamingIsaviewLine {
            get {
                return ResourceManager.GetString("RenamingIsaviewLine", resourceCulture);
            }
        }
        
        public static string RenamingIsaviewQuestion {
            get {
                return ResourceManager.GetString("RenamingIsaviewQuestion", resourceCulture);
            }
        }
        
        public static string RenamingIsaviewTitle {
            get {
                return ResourceManager.GetString("RenamingIsaviewTitle", resourceCulture);
            }
        }
        
        public static string TemplateCancel {
            get {
                return ResourceManager.GetString("TemplateCancel", resourceCulture);
            }
        }
        
        public static string TemplateNewScreen {
            get {
                return ResourceManager.GetString("TemplateNewScreen", resourceCulture);
            }
        }
        
        public static string TemplateObjectIsaviewName {
            get {
                return ResourceManager.GetString("TemplateObjectIsaviewName", resourceCulture);
            }
        }
        
        public static string TemplateOk {
            get {
                return ResourceManager.GetString("TemplateOk", resourceCulture);
            }
        }
        
        public static string TemplatePropertiesName {
            get {
                return ResourceManager.GetString("TemplatePropertiesName", resourceCulture);
            }
        }
        
        public static string TemplateTemplateName {
            get {
                return ResourceManager.GetString("TemplateTemplateName", resourceCulture);
            }
        }
        
        public static string TemplateTemplatePropertiesName {
            get {
                return ResourceManager.GetString("TemplateTemplatePropertiesName", resourceCulture);
            }
        }
        
        public static string TemplateVariableName {
            get {
                return ResourceManager.GetString("TemplateVariableName", resourceCulture);
            }
        }
        
        public static string TitleBrowseImage {
            get {
                return ResourceManager.GetString("TitleBrowseImage", resourceCulture);
            }
        }
        
        public static string ToolbarAnimationMode {
            get {
                return ResourceManager.GetString("ToolbarAnimationMode", resourceCulture);
            }
        }
        
        public static string ToolbarEditMode {
            get {
                return ResourceManager.GetString("ToolbarEditMode", resourceCulture);
            }
        }
        
        public static string ToolbarGroupSelection {
            get {
                return ResourceManager.GetString("ToolbarGroupSelection", resourceCulture);
            }
        }
        
        public static string ToolbarPreviewAll {
            get {
                return ResourceManager.GetString("ToolbarPreviewAll", resourceCulture);
            }
        }
        
        public static string ToolbarPreviewNone {
            get {
                return ResourceManager.GetString("ToolbarPreviewNone", resourceCulture);
            }
        }
        
        public static string ToolbarPreviewSelection {
            get {
                return ResourceManager.GetString("ToolbarPreviewSelection", resourceCulture);
            }
        }
        
        public static string ToolbarUnGroupSelection {
            get {
                return ResourceManager.GetString("ToolbarUnGroupSelection", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_ActionTarget {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_ActionTarget", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentColor {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentColor", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentDisplacement {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentDisplacement", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentRotation {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentRotation", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentSize {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentSize", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentText {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentText", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentTextColor {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentTextColor", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentValue {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentValue", resourceCulture);
            }
        }
        
        public static string VariablePropertiesEnum_CurrentVisibility {
            get {
                return ResourceManager.GetString("VariablePropertiesEnum_CurrentVisibility", resourceCulture);
            }
        }
        
        public static string WebHeader {
            get {
                return ResourceManager.GetString("WebHeader", resourceCulture);
            }
        }
    }
}
