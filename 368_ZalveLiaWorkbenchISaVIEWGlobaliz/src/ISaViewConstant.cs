/*
 * Supplies string keys for user-visible text, plus attribute types that turn such keys into text
 * for the current UI language. Each constant holds exactly its own identifier as text, and the
 * constants are grouped by prefix into category, display-name, description, menu, template and
 * object-kind keys. The nested DescriptionAttribute, DisplayNameAttribute and CategoryAttribute
 * derive from the System.ComponentModel attributes of the same names. When their text is first
 * read, they pass the stored key to ISaVIEW.ResourceManager.GetString with
 * CultureInfo.CurrentUICulture. The description and display-name types keep the result in the base
 * class's protected value behind a once-only flag, while the category type relies on the
 * framework's own once-only call to GetLocalizedString.
 */
namespace ZalveLia.Workbench.ISaVIEW.Globalization
{
    /// <summary>
    /// Holds only public constants and nested types, with no fields or methods of its own. Members
    /// are reached through the type name, for example ISaViewConstant.NameMaximum or
    /// ISaViewConstant.DescriptionAttribute. Because the members are public const fields, their
    /// values are copied into any assembly that reads them when that assembly is compiled. Changing
    /// a value here therefore reaches such callers only after they are rebuilt against the new
    /// version.
    /// </summary>
    public class ISaViewConstant
    {

        /// <summary>
        /// Category keys. Each value equals its identifier, so CategorySize is the text
        /// "CategorySize". A value passed to the nested CategoryAttribute becomes the argument of
        /// GetLocalizedString, which means the value itself is the resource name looked up. Editing
        /// a value changes which resource entry is requested. A resource lookup by the new text
        /// could then find nothing that matches.
        /// </summary>
        public const string Category = "Category";
        public const string CategorySize = "CategorySize";
        public const string CategoryDisplacement = "CategoryDisplacement";
        public const string CategoryRotation = "CategoryRotation";
        public const string CategoryText = "CategoryText";
        public const string CategoryColor = "CategoryColor";
        public const string CategoryFrame = "CategoryFrame";
        public const string CategoryObjectSpecific = "CategoryObjectSpecific";
        public const string CategoryAction = "CategoryAction";
        public const string CategoryObjectGeneric = "CategoryObjectGeneric";
        public const string CategoryPage = "CategoryPage";
        public const string CategoryVisibility = "CategoryVisibility";
        public const string CategoryObjectGaugeSlider = "CategoryObjectGaugeSlider";
        public const string CategoryObjectButton = "CategoryObjectButton";
        public const string CategoryAnimation = "CategoryAnimation";
        public const string CategoryInfo = "CategoryInfo";
        public const string CategoryGrid = "CategoryGrid";
        public const string CategoryFavoritesActivation = "CategoryFavoritesActivation";
        public const string CategoryPropertiesActivation = "CategoryPropertiesActivation";
        /// <summary>
        /// Every entry keeps the same pattern of value equal to name, so a new key can be added by
        /// copying a line and changing both spellings together. Attribute constructor arguments
        /// must be compile-time constants, which these const strings satisfy, so they can be
        /// written directly inside attribute brackets.
        /// </summary>
        public const string CategoryDefaultObject = "CategoryDefaultObject";

        /// <summary>
        /// Display-name keys, named with the prefix Name. Most have a Description counterpart
        /// further down with the same suffix. The value, not the identifier, is what reaches
        /// GetString when it is given to the nested DisplayNameAttribute. Where an identifier and
        /// its text are spelled the same way, renaming one without the other changes the requested
        /// resource name.
        /// </summary>
        public const string NameDefaultObjColor = "NameDefaultObjColor";
        public const string NameDefaultBackgroundColor = "NameDefaultBackgroundColor";
        public const string NameDefaultObjSize = "NameDefaultObjSize";
        public const string NameDefaultObjStyle = "NameDefaultObjStyle";
        public const string NameStartingAngle = "NameStartingAngle";
        /// <summary>
        /// The identifier and its text share the same spelling, so a resource entry looked up with
        /// this value must carry that exact spelling to be found.
        /// </summary>
        public const string NameAngleLentgh = "NameAngleLentgh";
        public const string NameBordered = "NameBordered";
        public const string NameImagePath = "NameImagePath";
        public const string NameCornerRadius = "NameCornerRadius";
        public const string NameScalePenColor = "NameScalePenColor";
        public const string NameScalePenWidth = "NameScalePenWidth";
        public const string NameTickColor = "NameTickColor";
        public const string NameScaleLabelFrequency = "NameScaleLabelFrequency";
        public const string NameTickUnit = "NameTickUnit";
        public const string NameScaleLabelStyle = "NameScaleLabelStyle";
        public const string NameIndicatorColor = "NameIndicatorColor";
        public const string NameIndicatorPenColor = "NameIndicatorPenColor";
        public const string NameMaximum = "NameMaximum";
        public const string NameIndicatorStyle = "NameIndicatorStyle";
        public const string NameIndicatorPenWidth = "NameIndicatorPenWidth";
        public const string NameScaleTickMajorFrequency = "NameScaleTickMajorFrequency";
        public const string NameIndicatorThickness = "NameIndicatorThickness";
        public const string NameMinimum = "NameMinimum";
        public const string NameCurrentValue = "NameCurrentValue";
        public const string NameIndicatorValue = "NameIndicatorValue";
        public const string NameOrientation = "NameOrientation";
        public const string NameIndicatorDimensions = "NameIndicatorDimensions";
        public const string NameActionStyle = "NameActionStyle";
        public const string NameAction = "NameAction";
        public const string NameActionTarget = "NameActionTarget";
        public const string NameIncrementValue = "NameIncrementValue";
        public const string NameIncrementTime = "NameIncrementTime";
        public const string NameSize = "NameSize";
        public const string NameLocation = "NameLocation";
        public const string NameObjPenWidth = "NameObjPenWidth";
        public const string NameObjPenColor = "NameObjPenColor";
        public const string NameObjBrushColor = "NameObjBrushColor";
        public const string NameObjBrushStyle = "NameObjBrushStyle";
        public const string NameObjTextColor = "NameObjTextColor";
        public const string NameObjText = "NameObjText";
        public const string NameTextSize = "NameTextSize";
        public const string NameMinimumSize = "NameMinimumSize";
        public const string NameMaximumSize = "NameMaximumSize";
        public const string NameCurrentSize = "NameCurrentSize";
        public const string NameInitialSize = "NameInitialSize";
        public const string NameAnimationSize = "NameAnimationSize";
        public const string NameMinimumDisplacement = "NameMinimumDisplacement";
        public const string NameMaximumDisplacement = "NameMaximumDisplacement";
        public const string NameCurrentDisplacement = "NameCurrentDisplacement";
        public const string NameInitialPosition = "NameInitialPosition";
        public const string NameAnimationPosition = "NameAnimationPosition";
        public const string NameCenterOfRotation = "NameCenterOfRotation";
        public const string NameMinimumRotation = "NameMinimumRotation";
        public const string NameMaximumRotation = "NameMaximumRotation";
        public const string NameCurrentRotation = "NameCurrentRotation";
        public const string NameInitialTextColor = "NameInitialTextColor";
        public const string NameInitialText = "NameInitialText";
        public const string NameCurrentTextColor = "NameCurrentTextColor";
        public const string NameCurrentText = "NameCurrentText";
        public const string NameInitialColor = "NameInitialColor";
        public const string NameCurrentColor = "NameCurrentColor";
        /// <summary>
        /// Defaults for new objects continue here: debug background, button, web container and
        /// gauge sizes and colours, each again a key whose text matches its identifier.
        /// </summary>
        public const string NameDefaultDebugBackgroundColor = "NameDefaultDebugBackgroundColor";
        public const string NameDefaultButtonSize = "NameDefaultButtonSize";
        public const string NameDefaultWebContainerSize = "NameDefaultWebContainerSize";
        public const string NameDefaultGaugeSize = "NameDefaultGaugeSize";
        public const string NameDefaultButtonColor = "NameDefaultButtonColor";
        public const string NameDefaultGaugeColor = "NameDefaultGaugeColor";
        public const string NameActionLink = "NameActionLink";
        /// <summary>
        /// Phase keys are listed next to each other, and every one keeps the value-equals-name rule
        /// of the rest of the class.
        /// </summary>
        public const string NameObjBrushColorPhase = "NameObjBrushColorPhase";
        public const string NamePhaseMinimum = "NamePhaseMinimum";
        public const string NamePhaseMaximum = "NamePhaseMaximum";
        public const string NamePhaseColor = "NamePhaseColor";
        public const string NameObjTextColorPhase = "NameObjTextColorPhase";
        public const string NameCurrentVisibility = "NameCurrentVisibility";
        public const string NameObjBrushForeColor = "NameObjBrushForeColor";
        public const string NameDefaultButtonStyle = "NameDefaultButtonStyle";
        public const string NameDefaultGaugeStyle = "NameDefaultGaugeStyle";
        public const string NameDefaultObjForeColor = "NameDefaultObjForeColor";
        public const string NameDefaultButtonForeColor = "NameDefaultButtonForeColor";
        public const string NameDefaultGaugeForeColor = "NameDefaultGaugeForeColor";
        public const string NameDefaultCenterOfRotation = "NameDefaultCenterOfRotation";
        public const string NameDefaultAnimationSize = "NameDefaultAnimationSize";
        public const string NameDefaultAnimationPosition = "NameDefaultAnimationPosition";
        public const string NameDefaultIncrementValue = "NameDefaultIncrementValue";
        public const string NameDefaultIncrementTime = "NameDefaultIncrementTime";
        public const string NameDefaultMaximumSize = "NameDefaultMaximumSize";
        public const string NameDefaultMinimumSize = "NameDefaultMinimumSize";
        public const string NameDefaultMaximumDisplacement = "NameDefaultMaximumDisplacement";
        public const string NameDefaultMinimumDisplacement = "NameDefaultMinimumDisplacement";
        public const string NameDefaultMaximumRotation = "NameDefaultMaximumRotation";
        public const string NameDefaultMinimumRotation = "NameDefaultMinimumRotation";
        public const string NameDefaultObjTextSize = "NameDefaultObjTextSize";
        public const string NameDefaultObjTextColor = "NameDefaultObjTextColor";
        public const string NameDefaultGaugeText = "NameDefaultGaugeText";
        public const string NameDefaultButtonText = "NameDefaultButtonText";
        public const string NameDefaultSliderText = "NameDefaultSliderText";
        /// <summary>
        /// The scale and gauge layout keys that follow use the same prefix and rule. Which property
        /// each one labels is decided where the key is used, not here.
        /// </summary>
        public const string NameAutomaticInsertionOffset = "NameAutomaticInsertionOffset";
        public const string NameDefaultSliderSize = "NameDefaultSliderSize";
        public const string NameScaleLabelDistance = "NameScaleLabelDistance";
        public const string NameBackgroundShape = "NameBackgroundShape";
        public const string NameScaleLabelTextBold = "NameScaleLabelTextBold";
        public const string NameScaleLabelTextColor = "NameScaleLabelTextColor";
        public const string NameScaleTickMajorWidth = "NameScaleTickMajorWidth";
        public const string NameScaleTickWidth = "NameScaleTickWidth";
        public const string NameScaleStartAngle = "NameScaleStartAngle";
        public const string NameScaleSweepAngle = "NameScaleSweepAngle";
        public const string NameIndicatorConstantLength = "NameIndicatorConstantLength";
        public const string NameScaleLabelTextSize = "NameScaleLabelTextSize";
        public const string NameBottomRightMargin = "NameBottomRightMargin";
        public const string NameTopLeftMargin = "NameTopLeftMargin";
        public const string NameStaticAngle = "NameStaticAngle";
        public const string NameAnimationRefreshRate = "NameAnimationRefreshRate";
        public const string NameDefaultBarMeterText = "NameDefaultBarMeterText";
        public const string NameFilePath = "NameFilePath";
        public const string NameCaption = "NameCaption";
        public const string NamePreviewMode = "NamePreviewMode";
        public const string NameGridSnapOfScreen = "NameGridSnapOfScreen";
        public const string NameGridLineColorOfScreen = "NameGridLineColorOfScreen";
        public const string NameGridLineDashStyleOfScreen = "NameGridLineDashStyleOfScreen";
        public const string NameGridCellSizeOfScreen = "NameGridCellSizeOfScreen";
        public const string NameGridStyleOfScreen = "NameGridStyleOfScreen";
        public const string NameRulers = "NameRulers";
        /// <summary>
        /// The Activate keys form their own run. Each has a matching DescriptionActivate key with
        /// the same suffix in the description block.
        /// </summary>
        public const string NameActivateAction = "NameActivateAction";
        public const string NameActivateColor = "NameActivateColor";
        public const string NameActivateDisplacement = "NameActivateDisplacement";
        public const string NameActivateFrame = "NameActivateFrame";
        public const string NameActivateRotation = "NameActivateRotation";
        public const string NameActivateSize = "NameActivateSize";
        public const string NameActivateText = "NameActivateText";
        public const string NameActivateVisibility = "NameActivateVisibility";
        public const string NameActivateObjectSpecific = "NameActivateObjectSpecific";
        public const string NameLinkPage = "NameLinkPage";
        public const string NameDrawingDimension = "NameDrawingDimension";
        public const string NameLineColor = "NameLineColor";
        public const string NameLineWidth = "NameLineWidth";
        public const string NameLockGroup = "NameLockGroup";
        /// <summary>
        /// The later NameDefault entries mirror the per-screen grid, dimension, preview and ruler
        /// keys above. They give the default-setting variants their own distinct resource names.
        /// </summary>
        public const string NameDefaultAnimationRefreshRate = "NameDefaultAnimationRefreshRate";
        public const string NameDefaultGridCellSize = "NameDefaultGridCellSize";
        public const string NameDefaultGridLineColor = "NameDefaultGridLineColor";
        public const string NameDefaultGridLineDashStyle = "NameDefaultGridLineDashStyle";
        public const string NameDefaultGridSnapBehavior = "NameDefaultGridSnapBehavior";
        public const string NameDefaultGridStyle = "NameDefaultGridStyle";
        public const string NameDefaultDimensionLines = "NameDefaultDimensionLines";
        public const string NameDefaultPreviewMode = "NameDefaultPreviewMode";
        public const string NameDefaultRulers = "NameDefaultRulers";
        public const string NameDefaultObjText = "NameDefaultObjText";

        /// <summary>
        /// Description keys, named with the prefix Description. When one is given to the nested
        /// DescriptionAttribute, its value is the resource name looked up on first read of
        /// Description. Until that read happens, the attribute reports the raw key text.
        /// </summary>
        public const string DescriptionScaleLabelTextSize = "DescriptionScaleLabelTextSize";
        /// <summary>
        /// The bare key "Description", kept as a constant like the others so that it can appear in
        /// attribute arguments and switch labels.
        /// </summary>
        public const string Description = "Description";
        public const string DescriptionMaximumSize = "DescriptionMaximumSize";
        public const string DescriptionMinimumSize = "DescriptionMinimumSize";
        public const string DescriptionCurrentSize = "DescriptionCurrentSize";
        public const string DescriptionInitialSize = "DescriptionInitialSize";
        public const string DescriptionAnimationSize = "DescriptionAnimationSize";
        public const string DescriptionInitialPosition = "DescriptionInitialPosition";
        public const string DescriptionCurrentDisplacement = "DescriptionCurrentDisplacement";
        public const string DescriptionMaximumDisplacement = "DescriptionMaximumDisplacement";
        public const string DescriptionMinimumDisplacement = "DescriptionMinimumDisplacement";
        public const string DescriptionAnimationPosition = "DescriptionAnimationPosition";
        public const string DescriptionCenterOfRotation = "DescriptionCenterOfRotation";
        public const string DescriptionMinimumRotation = "DescriptionMinimumRotation";
        public const string DescriptionMaximumRotation = "DescriptionMaximumRotation";
        public const string DescriptionCurrentRotation = "DescriptionCurrentRotation";
        public const string DescriptionInitialTextColor = "DescriptionInitialTextColor";
        public const string DescriptionInitialText = "DescriptionInitialText";
        public const string DescriptionTextSize = "DescriptionTextSize";
        public const string DescriptionCurrentTextColor = "DescriptionCurrentTextColor";
        public const string DescriptionCurrentText = "DescriptionCurrentText";
        public const string DescriptionObjTextColor = "DescriptionObjTextColor";
        public const string DescriptionObjText = "DescriptionObjText";
        public const string DescriptionCurrentColor = "DescriptionCurrentColor";
        public const string DescriptionInitialColor = "DescriptionInitialColor";
        public const string DescriptionObjPenWidth = "DescriptionObjPenWidth";
        public const string DescriptionObjPenColor = "DescriptionObjPenColor";
        public const string DescriptionObjBrushColor = "DescriptionObjBrushColor";
        public const string DescriptionImagePath = "DescriptionImagePath";
        public const string DescriptionScaleTickMajorFrequency = "DescriptionScaleTickMajorFrequency";
        public const string DescriptionOrientation = "DescriptionOrientation";
        public const string DescriptionIndicatorColor = "DescriptionIndicatorColor";
        public const string DescriptionIndicatorPenColor = "DescriptionIndicatorPenColor";
        public const string DescriptionMaximum = "DescriptionMaximum";
        public const string DescriptionMinimum = "DescriptionMinimum";
        public const string DescriptionIndicatorDimensions = "DescriptionIndicatorDimensions";
        public const string DescriptionIndicatorStyle = "DescriptionIndicatorStyle";
        public const string DescriptionCurrentValue = "DescriptionCurrentValue";
        public const string DescriptionActionStyle = "DescriptionActionStyle";
        public const string DescriptionAction = "DescriptionAction";
        public const string DescriptionActionTarget = "DescriptionActionTarget";
        public const string DescriptionIncrementValue = "DescriptionIncrementValue";
        public const string DescriptionIncrementTime = "DescriptionIncrementTime";
        public const string DescriptionStartingAngle = "DescriptionStartingAngle";
        public const string DescriptionAngleLength = "DescriptionAngleLength";
        public const string DescriptionObjBrushStyle = "DescriptionObjBrushStyle";
        public const string DescriptionSize = "DescriptionSize";
        public const string DescriptionLocation = "DescriptionLocation";
        public const string DescriptionIndicatorValue = "DescriptionIndicatorValue";
        public const string DescriptionCornerRadius = "DescriptionCornerRadius";
        public const string DescriptionBordered = "DescriptionBordered";
        public const string DescriptionScalePenColor = "DescriptionScalePenColor";
        public const string DescriptionScalePenWidth = "DescriptionScalePenWidth";
        public const string DescriptionScaleLabelFrequency = "DescriptionScaleLabelFrequency";
        public const string DescriptionTickColor = "DescriptionTickColor";
        public const string DescriptionTickUnit = "DescriptionTickUnit";
        public const string DescriptionScaleLabelStyle = "DescriptionScaleLabelStyle";
        public const string DescriptionIndicatorPenWidth = "DescriptionIndicatorPenWidth";
        public const string DescriptionIndicatorThickness = "DescriptionIndicatorThickness";
        public const string DescriptionDefaultObjColor = "DescriptionDefaultObjColor";
        public const string DescriptionDefaultBackgroundColor = "DescriptionDefaultBackgroundColor";
        public const string DescriptionDefaultObjSize = "DescriptionDefaultObjSize";
        public const string DescriptionDefaultObjStyle = "DescriptionDefaultObjStyle";
        public const string DescriptionDefaultDebugBackgroundColor = "DescriptionDefaultDebugBackgroundColor";
        public const string DescriptionDefaultButtonSize = "DescriptionDefaultButtonSize";
        public const string DescriptionDefaultWebContainerSize = "DescriptionDefaultWebContainerSize";
        public const string DescriptionDefaultGaugeSize = "DescriptionDefaultGaugeSize";
        public const string DescriptionDefaultButtonColor = "DescriptionDefaultButtonColor";
        public const string DescriptionDefaultGaugeColor = "DescriptionDefaultGaugeColor";
        public const string DescriptionActionLink = "DescriptionActionLink";
        public const string DescriptionObjBrushColorPhase = "DescriptionObjBrushColorPhase";
        public const string DescriptionPhaseMinimum = "DescriptionPhaseMinimum";
        public const string DescriptionPhaseMaximum = "DescriptionPhaseMaximum";
        public const string DescriptionPhaseColor = "DescriptionPhaseColor";
        public const string DescriptionObjTextColorPhase = "DescriptionObjTextColorPhase";
        public const string DescriptionCurrentVisibility = "DescriptionCurrentVisibility";
        public const string DescriptionObjBrushForeColor = "DescriptionObjBrushForeColor";
        public const string DescriptionDefaultButtonStyle = "DescriptionDefaultButtonStyle";
        public const string DescriptionDefaultGaugeStyle = "DescriptionDefaultGaugeStyle";
        public const string DescriptionDefaultObjForeColor = "DescriptionDefaultObjForeColor";
        public const string DescriptionDefaultButtonForeColor = "DescriptionDefaultButtonForeColor";
        public const string DescriptionDefaultGaugeForeColor = "DescriptionDefaultGaugeForeColor";
        public const string DescriptionDefaultCenterOfRotation = "DescriptionDefaultCenterOfRotation";
        public const string DescriptionDefaultAnimationSize = "DescriptionDefaultAnimationSize";
        public const string DescriptionDefaultAnimationPosition = "DescriptionDefaultAnimationPosition";
        public const string DescriptionDefaultIncrementValue = "DescriptionDefaultIncrementValue";
        public const string DescriptionDefaultIncrementTime = "DescriptionDefaultIncrementTime";
        public const string DescriptionDefaultMaximumSize = "DescriptionDefaultMaximumSize";
        public const string DescriptionDefaultMinimumSize = "DescriptionDefaultMinimumSize";
        public const string DescriptionDefaultMaximumDisplacement = "DescriptionDefaultMaximumDisplacement";
        public const string DescriptionDefaultMinimumDisplacement = "DescriptionDefaultMinimumDisplacement";
        public const string DescriptionDefaultMaximumRotation = "DescriptionDefaultMaximumRotation";
        public const string DescriptionDefaultMinimumRotation = "DescriptionDefaultMinimumRotation";
        public const string DescriptionDefaultObjTextSize = "DescriptionDefaultObjTextSize";
        public const string DescriptionDefaultObjTextColor = "DescriptionDefaultObjTextColor";
        public const string DescriptionDefaultGaugeText = "DescriptionDefaultGaugeText";
        public const string DescriptionDefaultButtonText = "DescriptionDefaultButtonText";
        public const string DescriptionDefaultSliderText = "DescriptionDefaultSliderText";
        public const string DescriptionAutomaticInsertionOffset = "DescriptionAutomaticInsertionOffset";
        public const string DescriptionDefaultSliderSize = "DescriptionDefaultSliderSize";
        public const string DescriptionScaleLabelDistance = "DescriptionScaleLabelDistance";
        public const string DescriptionBackgroundShape = "DescriptionBackgroundShape";
        public const string DescriptionScaleLabelTextBold = "DescriptionScaleLabelTextBold";
        public const string DescriptionScaleLabelTextColor = "DescriptionScaleLabelTextColor";
        public const string DescriptionScaleTickMajorWidth = "DescriptionScaleTickMajorWidth";
        public const string DescriptionScaleTickWidth = "DescriptionScaleTickWidth";
        public const string DescriptionScaleStartAngle = "DescriptionScaleStartAngle";
        public const string DescriptionScaleSweepAngle = "DescriptionScaleSweepAngle";
        public const string DescriptionIndicatorConstantLength = "DescriptionIndicatorConstantLength";
        public const string DescriptionBottomRightMargin = "DescriptionBottomRightMargin";
        public const string DescriptionTopLeftMargin = "DescriptionTopLeftMargin";
        public const string DescriptionStaticAngle = "DescriptionStaticAngle";
        public const string DescriptionAnimationRefreshRate = "DescriptionAnimationRefreshRate";
        public const string DescriptionDefaultBarMeterText = "DescriptionDefaultBarMeterText";
        public const string DescriptionFilePath = "DescriptionFilePath";
        public const string DescriptionCaption = "DescriptionCaption";
        public const string DescriptionPreviewMode = "DescriptionPreviewMode";
        public const string DescriptionGridSnapOfScreen = "DescriptionGridSnapOfScreen";
        public const string DescriptionGridLineColorOfScreen = "DescriptionGridLineColorOfScreen";
        public const string DescriptionGridLineDashStyleOfScreen = "DescriptionGridLineDashStyleOfScreen";
        public const string DescriptionGridCellSizeOfScreen = "DescriptionGridCellSizeOfScreen";
        public const string DescriptionGridStyleOfScreen = "DescriptionGridStyleOfScreen";
        public const string DescriptionRulers = "DescriptionRulers";
        public const string DescriptionActivateAction = "DescriptionActivateAction";
        public const string DescriptionActivateColor = "DescriptionActivateColor";
        public const string DescriptionActivateDisplacement = "DescriptionActivateDisplacement";
        public const string DescriptionActivateFrame = "DescriptionActivateFrame";
        public const string DescriptionActivateRotation = "DescriptionActivateRotation";
        public const string DescriptionActivateSize = "DescriptionActivateSize";
        public const string DescriptionActivateText = "DescriptionActivateText";
        public const string DescriptionActivateVisibility = "DescriptionActivateVisibility";
        public const string DescriptionActivateObjectSpecific = "DescriptionActivateObjectSpecific";
        /// <summary>
        /// This description key carries the Activate prefix like the entries above it, and it
        /// follows the same value-equals-name rule.
        /// </summary>
        public const string DescriptionActivateGeneral = "DescriptionActivateGeneral";
        public const string DescriptionLinkPage = "DescriptionLinkPage";
        public const string DescriptionDrawingDimension = "DescriptionDrawingDimension";
        public const string DescriptionLineColor = "DescriptionLineColor";
        public const string DescriptionLineWidth = "DescriptionLineWidth";
        public const string DescriptionLockGroup = "DescriptionLockGroup";
        public const string DescriptionDefaultAnimationRefreshRate = "DescriptionDefaultAnimationRefreshRate";
        public const string DescriptionDefaultGridCellSize = "DescriptionDefaultGridCellSize";
        public const string DescriptionDefaultGridLineColor = "DescriptionDefaultGridLineColor";
        public const string DescriptionDefaultGridLineDashStyle = "DescriptionDefaultGridLineDashStyle";
        public const string DescriptionDefaultGridSnapBehavior = "DescriptionDefaultGridSnapBehavior";
        public const string DescriptionDefaultGridStyle = "DescriptionDefaultGridStyle";
        public const string DescriptionDefaultDimensionLines = "DescriptionDefaultDimensionLines";
        public const string DescriptionDefaultPreviewMode = "DescriptionDefaultPreviewMode";
        public const string DescriptionDefaultRulers = "DescriptionDefaultRulers";
        public const string DescriptionDefaultObjText = "DescriptionDefaultObjText";
        /// <summary>
        /// Menu item keys for grouping and ungrouping, again with the text equal to the identifier.
        /// </summary>
        public const string MenuGroupItem = "MenuGroupItem";
        public const string MenuUnGroupItem = "MenuUnGroupItem";
        /// <summary>
        /// Template keys. They follow the same rule, so code that matches them against stored text
        /// compares exactly these spellings.
        /// </summary>
        public const string TemplateObjectIsaviewName = "TemplateObjectIsaviewName";
        public const string TemplatePropertiesName = "TemplatePropertiesName";
        public const string TemplateVariableName = "TemplateVariableName";
        public const string TemplateTemplatePropertiesName = "TemplateTemplatePropertiesName";
        /// <summary>
        /// Object-kind keys, one per shape or control type listed. Because the values are plain
        /// text equal to their names, they work as dictionary keys or switch labels as well as
        /// resource names.
        /// </summary>
        public const string ObjArc = "ObjArc";
        public const string ObjWebContainer = "ObjWebContainer";
        public const string ObjTriangle = "ObjTriangle";
        public const string ObjSelectSlide = "ObjSelectSlide";
        public const string ObjScreen = "ObjScreen";
        public const string ObjRoundedRectangle = "ObjRoundedRectangle";
        public const string ObjRectangle = "ObjRectangle";
        public const string ObjPolygon = "ObjPolygon";
        public const string ObjLine = "ObjLine";
        public const string ObjImage = "ObjImage";
        public const string ObjGroup = "ObjGroup";
        public const string ObjGauge = "ObjGauge";
        public const string ObjEllipse = "ObjEllipse";
        public const string ObjEditBox = "ObjEditBox";
        public const string ObjButton = "ObjButton";
        public const string ObjBarMeter = "ObjBarMeter";
        public const string ObjArrow = "ObjArrow";

        /// <summary>
        /// AttributeUsage with AttributeTargets.All lets this attribute go on any target. Left at
        /// their defaults, AllowMultiple is false and Inherited is true. Because the nested type
        /// shares its simple name with System.ComponentModel.DescriptionAttribute, an unqualified
        /// use inside ISaViewConstant binds to this type. Code outside with a using for
        /// System.ComponentModel binds to the framework type unless it qualifies the name.
        /// </summary>
        [System.AttributeUsage(System.AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            /// <summary>
            /// False until Description is first read, then true for the life of this instance. It
            /// makes the resource lookup happen at most once per attribute object.
            /// </summary>
            bool _replaced;

            /// <summary>
            /// Stores the key through the base constructor, which places it in the protected
            /// DescriptionValue. Nothing is looked up here, so building the attribute needs no
            /// resources to be available.
            /// </summary>
            public DescriptionAttribute(string description) : base(description)
            {
            }

            /// <summary>
            /// The base property is virtual, so code reading Description through a
            /// System.ComponentModel.DescriptionAttribute reference still runs this getter. The
            /// localised text is produced lazily on that first read.
            /// </summary>
            public override string Description
            {
                // Trace: built with "DescriptionMaximum", DescriptionValue starts as
                // "DescriptionMaximum". The first read sets the flag, passes "DescriptionMaximum"
                // and the current UI culture to GetString, stores the result and returns it. Every
                // later read skips the lookup and returns the stored text.
                get
                {
                    // Only the first read enters this branch. After that, a change to
                    // CultureInfo.CurrentUICulture does not alter the text this instance reports.
                    if (!_replaced)
                    {
                        // The flag is set before the lookup. If GetString throws, the exception
                        // leaves this read, and later reads return DescriptionValue as it was,
                        // still holding the raw key.
                        _replaced = true;
                        // base.Description still returns the key at this point, because
                        // DescriptionValue has not yet been overwritten. The lookup result is
                        // assigned with no check on its value, so whatever GetString returns is
                        // what Description reports from then on.
                        DescriptionValue = ISaVIEW.ResourceManager.GetString(base.Description, System.Globalization.CultureInfo.CurrentUICulture);
                    }

                    // Reads the base property, which returns DescriptionValue. After the branch
                    // above, that is the looked-up text; on later calls it is the text stored on
                    // the first call.
                    return base.Description;
                }
            }
        }

        /// <summary>
        /// Same targeting rules as the description attribute above. Inside ISaViewConstant, an
        /// unqualified DisplayNameAttribute refers to this nested type rather than the framework
        /// one.
        /// </summary>
        [System.AttributeUsage(System.AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {

            /// <summary>
            /// Once-only marker for the display-name lookup, set on the first read of DisplayName
            /// and never cleared.
            /// </summary>
            bool _replaced;

            /// <summary>
            /// Keeps the key in the base class's protected DisplayNameValue. No resource access
            /// happens until DisplayName is read.
            /// </summary>
            public DisplayNameAttribute(string displayName) : base(displayName)
            {
            }

            /// <summary>
            /// Overrides the virtual framework property, so readers holding a
            /// System.ComponentModel.DisplayNameAttribute reference get the localised text too.
            /// </summary>
            public override string DisplayName
            {
                // Trace: built with "NameMaximum", the first read sets the flag, looks up
                // "NameMaximum" for the current UI culture and stores the result in
                // DisplayNameValue. That read and every later one return the stored value.
                get
                {
                    // The branch runs once per instance, so the culture in effect at the first
                    // read decides the text for the rest of the instance's life.
                    if (!_replaced)
                    {
                        // Set ahead of the lookup. A throwing GetString therefore leaves the raw
                        // key in place for all later reads, with no retry.
                        _replaced = true;
                        // At this moment base.DisplayName still yields the original key, which is
                        // why it can serve as the lookup name. The result replaces
                        // DisplayNameValue unchecked.
                        DisplayNameValue = ISaVIEW.ResourceManager.GetString(base.DisplayName, System.Globalization.CultureInfo.CurrentUICulture);
                    }

                    // Returns DisplayNameValue through the base getter, which after the first call
                    // holds the looked-up text.
                    return base.DisplayName;
                }
            }
        }

        /// <summary>
        /// Targeting rules match the other two nested attributes. No flag field is needed here,
        /// because the framework CategoryAttribute already calls GetLocalizedString only once, on
        /// its first read of Category.
        /// </summary>
        [System.AttributeUsage(System.AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
        {

            /// <summary>
            /// Passes the key to the base constructor, which keeps it as the category text until
            /// the first read of Category.
            /// </summary>
            public CategoryAttribute(string category) : base(category)
            {
            }

            /// <summary>
            /// Replaces the framework's own lookup entirely, so every category name given to this
            /// type is resolved through ISaVIEW.ResourceManager, including names the framework
            /// would otherwise recognise. The framework Category getter keeps the original text
            /// when this method returns null, and otherwise adopts the returned string.
            /// </summary>
            protected override string GetLocalizedString(string value)
            {
                // Looks up the key with the UI culture current at the first read of Category.
                // Later culture changes do not repeat the call for this instance.
                return ISaVIEW.ResourceManager.GetString(value, System.Globalization.CultureInfo.CurrentUICulture);
            }

        }


    }
}
