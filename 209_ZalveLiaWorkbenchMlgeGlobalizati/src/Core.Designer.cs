namespace ZalveLia.Workbench.Mlge.Globalization {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressources fortement typées destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Core {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Core() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Workbench.Mlge.Globalization.Core", typeof(Core).Assembly);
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
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Above.
        /// </summary>
        public static string Above {
            get {
                return ResourceManager.GetString("Above", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Add breakpoint.
        /// </summary>
        public static string AddBreakpoint {
            get {
                return ResourceManager.GetString("AddBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indicates POU window resizability (depends on POU validation).
        /// </summary>
        public static string AutoResizeDescription {
            get {
                return ResourceManager.GetString("AutoResizeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Auto Resize.
        /// </summary>
        public static string AutoResizeName {
            get {
                return ResourceManager.GetString("AutoResizeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Auto Zoom.
        /// </summary>
        public static string AutoZoomHorizontalMenuItemName {
            get {
                return ResourceManager.GetString("AutoZoomHorizontalMenuItemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Below.
        /// </summary>
        public static string Below {
            get {
                return ResourceManager.GetString("Below", resourceCulture);
            }
        }
        
        public static string BlockSettingsCategory {
            get {
                return ResourceManager.GetString("BlockSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Branch.
        /// </summary>
        public static string Branch {
            get {
                return ResourceManager.GetString("Branch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Breakpoint.
        /// </summary>
        public static string BreakpointName {
            get {
                return ResourceManager.GetString("BreakpointName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Specifies the caption of current POU.
        /// </summary>
        public static string CaptionDescription {
            get {
                return ResourceManager.GetString("CaptionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Caption.
        /// </summary>
        public static string CaptionName {
            get {
                return ResourceManager.GetString("CaptionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU shape default width (in number of grid cells).
        /// </summary>
        public static string DefaulNbCellsShapeWidthDescription {
            get {
                return ResourceManager.GetString("DefaulNbCellsShapeWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default shape width.
        /// </summary>
        public static string DefaulNbCellsShapeWidthName {
            get {
                return ResourceManager.GetString("DefaulNbCellsShapeWidthName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Abort.
        /// </summary>
        public static string DefaultAbortLabel {
            get {
                return ResourceManager.GetString("DefaultAbortLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Allow undefined function block instance selector to open automatically various items like POU parameters, SFC Transition, Relax coil dialog boxes, etc.
        /// </summary>
        public static string DefaultAutomaticSelectorInvocationDescription {
            get {
                return ResourceManager.GetString("DefaultAutomaticSelectorInvocationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Automatic Selector Invocation.
        /// </summary>
        public static string DefaultAutomaticSelectorInvocationName {
            get {
                return ResourceManager.GetString("DefaultAutomaticSelectorInvocationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set the background colour of the POU drawing area.
        /// </summary>
        public static string DefaultBackgroundColorDescription {
            get {
                return ResourceManager.GetString("DefaultBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Background Color.
        /// </summary>
        public static string DefaultBackgroundColorName {
            get {
                return ResourceManager.GetString("DefaultBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes transparency level (0 to 255).
        /// </summary>
        public static string DefaultBlockAlphaDescription {
            get {
                return ResourceManager.GetString("DefaultBlockAlphaDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transparency.
        /// </summary>
        public static string DefaultBlockAlphaName {
            get {
                return ResourceManager.GetString("DefaultBlockAlphaName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes text colour while online.
        /// </summary>
        public static string DefaultBlockOnlineTextColorDescription {
            get {
                return ResourceManager.GetString("DefaultBlockOnlineTextColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Block Online Text Color.
        /// </summary>
        public static string DefaultBlockOnlineTextColorName {
            get {
                return ResourceManager.GetString("DefaultBlockOnlineTextColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes text colour (comments, labels, jumps).
        /// </summary>
        public static string DefaultBlockTextColorDescription {
            get {
                return ResourceManager.GetString("DefaultBlockTextColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Text Color.
        /// </summary>
        public static string DefaultBlockTextColorName {
            get {
                return ResourceManager.GetString("DefaultBlockTextColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string DefaultCancelLabel {
            get {
                return ResourceManager.GetString("DefaultCancelLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU cell height.
        /// </summary>
        public static string DefaultCellHeightDescription {
            get {
                return ResourceManager.GetString("DefaultCellHeightDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default cell height.
        /// </summary>
        public static string DefaultCellHeightName {
            get {
                return ResourceManager.GetString("DefaultCellHeightName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU cell width.
        /// </summary>
        public static string DefaultCellWidthDescription {
            get {
                return ResourceManager.GetString("DefaultCellWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default cell width.
        /// </summary>
        public static string DefaultCellWidthName {
            get {
                return ResourceManager.GetString("DefaultCellWidthName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Close.
        /// </summary>
        public static string DefaultCloseLabel {
            get {
                return ResourceManager.GetString("DefaultCloseLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rung background colour.
        /// </summary>
        public static string DefaultColorRungBackgroundDescription {
            get {
                return ResourceManager.GetString("DefaultColorRungBackgroundDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung Background Color.
        /// </summary>
        public static string DefaultColorRungBackgroundName {
            get {
                return ResourceManager.GetString("DefaultColorRungBackgroundName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rung comments position.
        /// </summary>
        public static string DefaultCommentPositionDescription {
            get {
                return ResourceManager.GetString("DefaultCommentPositionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default comment position.
        /// </summary>
        public static string DefaultCommentPositionName {
            get {
                return ResourceManager.GetString("DefaultCommentPositionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment.
        /// </summary>
        public static string DefaultCommentShapeText {
            get {
                return ResourceManager.GetString("DefaultCommentShapeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set display block image.
        /// </summary>
        public static string DefaultDisplayBlockImageDescription {
            get {
                return ResourceManager.GetString("DefaultDisplayBlockImageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Block Image.
        /// </summary>
        public static string DefaultDisplayBlockImageName {
            get {
                return ResourceManager.GetString("DefaultDisplayBlockImageName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set POU drawing area grid visibility.
        /// </summary>
        public static string DefaultDisplayGridDescription {
            get {
                return ResourceManager.GetString("DefaultDisplayGridDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Grid.
        /// </summary>
        public static string DefaultDisplayGridName {
            get {
                return ResourceManager.GetString("DefaultDisplayGridName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set blocks visibility. Instance name or prototype name is diplayed.
        /// </summary>
        public static string DefaultDisplayInstanceNameDescription {
            get {
                return ResourceManager.GetString("DefaultDisplayInstanceNameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Instance Name.
        /// </summary>
        public static string DefaultDisplayInstanceNameName {
            get {
                return ResourceManager.GetString("DefaultDisplayInstanceNameName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set the visibility of labels and jump shapes. They are always visible while editing.
        /// </summary>
        public static string DefaultDisplayLabelDescription {
            get {
                return ResourceManager.GetString("DefaultDisplayLabelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Label.
        /// </summary>
        public static string DefaultDisplayLabelName {
            get {
                return ResourceManager.GetString("DefaultDisplayLabelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set variables display mode. Variable renaming only possible from VWB.
        /// </summary>
        public static string DefaultDisplayModeDescription {
            get {
                return ResourceManager.GetString("DefaultDisplayModeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Variable.
        /// </summary>
        public static string DefaultDisplayModeName {
            get {
                return ResourceManager.GetString("DefaultDisplayModeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Define if double click in POU drawing area should open related POU.
        /// </summary>
        public static string DefaultDoubleClickOpensPouBodyDescription {
            get {
                return ResourceManager.GetString("DefaultDoubleClickOpensPouBodyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Double Click Opens POU Body.
        /// </summary>
        public static string DefaultDoubleClickOpensPouBodyName {
            get {
                return ResourceManager.GetString("DefaultDoubleClickOpensPouBodyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set FBD POU border shape color.
        /// </summary>
        public static string DefaultFBBackgroundColorDescription {
            get {
                return ResourceManager.GetString("DefaultFBBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FBD POU Border Shape Color.
        /// </summary>
        public static string DefaultFBBackgroundColorName {
            get {
                return ResourceManager.GetString("DefaultFBBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set FBD POU background drawing area gradient color.
        /// </summary>
        public static string DefaultFBGradientColorDescription {
            get {
                return ResourceManager.GetString("DefaultFBGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FBD POU Background Gradient Color.
        /// </summary>
        public static string DefaultFBGradientColorName {
            get {
                return ResourceManager.GetString("DefaultFBGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set FittoWindow Width option enable state.
        /// </summary>
        public static string DefaultFitToWindowWidthEnabledDescription {
            get {
                return ResourceManager.GetString("DefaultFitToWindowWidthEnabledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fit To Window Width Enabled.
        /// </summary>
        public static string DefaultFitToWindowWidthEnabledName {
            get {
                return ResourceManager.GetString("DefaultFitToWindowWidthEnabledName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set the font used to display text in POU drawing area.
        /// </summary>
        public static string DefaultFontDescription {
            get {
                return ResourceManager.GetString("DefaultFontDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Font.
        /// </summary>
        public static string DefaultFontName {
            get {
                return ResourceManager.GetString("DefaultFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU EN/ENO forcing in compitibility mode.
        /// </summary>
        public static string DefaultForceEnEnoDescription {
            get {
                return ResourceManager.GetString("DefaultForceEnEnoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Force EN/ENO.
        /// </summary>
        public static string DefaultForceEnEnoName {
            get {
                return ResourceManager.GetString("DefaultForceEnEnoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set FUNC POU border shape color.
        /// </summary>
        public static string DefaultFuncBackgroundColorDescription {
            get {
                return ResourceManager.GetString("DefaultFuncBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FUNC POU border shape color.
        /// </summary>
        public static string DefaultFuncBackgroundColorName {
            get {
                return ResourceManager.GetString("DefaultFuncBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set FUNC POU background shape gradient color.
        /// </summary>
        public static string DefaultFuncGradientColorDescription {
            get {
                return ResourceManager.GetString("DefaultFuncGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FUNC POU border color.
        /// </summary>
        public static string DefaultFuncGradientColorName {
            get {
                return ResourceManager.GetString("DefaultFuncGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set grid cells size.
        /// </summary>
        public static string DefaultGridSizeDescription {
            get {
                return ResourceManager.GetString("DefaultGridSizeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default Pen Width.
        /// </summary>
        public static string DefaultGridSizeName {
            get {
                return ResourceManager.GetString("DefaultGridSizeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Help.
        /// </summary>
        public static string DefaultHelpLabel {
            get {
                return ResourceManager.GetString("DefaultHelpLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ignore.
        /// </summary>
        public static string DefaultIgnoreLabel {
            get {
                return ResourceManager.GetString("DefaultIgnoreLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Label.
        /// </summary>
        public static string DefaultLabelShapeText {
            get {
                return ResourceManager.GetString("DefaultLabelShapeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU shape default height (in number of grid cells).
        /// </summary>
        public static string DefaultNbCellsShapeHeightDescription {
            get {
                return ResourceManager.GetString("DefaultNbCellsShapeHeightDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default shape height.
        /// </summary>
        public static string DefaultNbCellsShapeHeightName {
            get {
                return ResourceManager.GetString("DefaultNbCellsShapeHeightName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU shape default width (in number of grid cells).
        /// </summary>
        public static string DefaultNbCellsShapeWidthDescription {
            get {
                return ResourceManager.GetString("DefaultNbCellsShapeWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Default shape width.
        /// </summary>
        public static string DefaultNbCellsShapeWidthName {
            get {
                return ResourceManager.GetString("DefaultNbCellsShapeWidthName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No.
        /// </summary>
        public static string DefaultNoLabel {
            get {
                return ResourceManager.GetString("DefaultNoLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string DefaultOkLabel {
            get {
                return ResourceManager.GetString("DefaultOkLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set OP POU border shape color.
        /// </summary>
        public static string DefaultOpBackgroundColorDescription {
            get {
                return ResourceManager.GetString("DefaultOpBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OP POU border shape color.
        /// </summary>
        public static string DefaultOpBackgroundColorName {
            get {
                return ResourceManager.GetString("DefaultOpBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set OP POU background shape gradient color.
        /// </summary>
        public static string DefaultOpGradientColorDescription {
            get {
                return ResourceManager.GetString("DefaultOpGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OP POU border color.
        /// </summary>
        public static string DefaultOpGradientColorName {
            get {
                return ResourceManager.GetString("DefaultOpGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes pen width.
        /// </summary>
        public static string DefaultPenWidthDescription {
            get {
                return ResourceManager.GetString("DefaultPenWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pen Width.
        /// </summary>
        public static string DefaultPenWidthName {
            get {
                return ResourceManager.GetString("DefaultPenWidthName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set colour of links that don&apos;t carry power flow.
        /// </summary>
        public static string DefaultPowerFlowFalseColorDescription {
            get {
                return ResourceManager.GetString("DefaultPowerFlowFalseColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power Flow False Color.
        /// </summary>
        public static string DefaultPowerFlowFalseColorName {
            get {
                return ResourceManager.GetString("DefaultPowerFlowFalseColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set color of links that carry power flow.
        /// </summary>
        public static string DefaultPowerFlowTrueColorDescription {
            get {
                return ResourceManager.GetString("DefaultPowerFlowTrueColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power Flow True Color.
        /// </summary>
        public static string DefaultPowerFlowTrueColorName {
            get {
                return ResourceManager.GetString("DefaultPowerFlowTrueColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indicates behavior when closing POU windows with unsaved edits (depends on manual update button value).
        /// </summary>
        public static string DefaultPromptForUpdateDescription {
            get {
                return ResourceManager.GetString("DefaultPromptForUpdateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prompt For Update.
        /// </summary>
        public static string DefaultPromptForUpdateName {
            get {
                return ResourceManager.GetString("DefaultPromptForUpdateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retry.
        /// </summary>
        public static string DefaultRetryLabel {
            get {
                return ResourceManager.GetString("DefaultRetryLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toggles rung header links alignment between Function Block Diagram (FBD) and Ladder Logic Diagram (LLD) languages.
        /// </summary>
        public static string DefaultRungAllAlignedDescription {
            get {
                return ResourceManager.GetString("DefaultRungAllAlignedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung All Aligned.
        /// </summary>
        public static string DefaultRungAllAlignedName {
            get {
                return ResourceManager.GetString("DefaultRungAllAlignedName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rung background colour.
        /// </summary>
        public static string DefaultRungColorDescription {
            get {
                return ResourceManager.GetString("DefaultRungColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung Background Color.
        /// </summary>
        public static string DefaultRungColorName {
            get {
                return ResourceManager.GetString("DefaultRungColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set the text colour for rung comments in Structured Text (ST) editor.
        /// </summary>
        public static string DefaultRungCommentColorDescription {
            get {
                return ResourceManager.GetString("DefaultRungCommentColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung Comment Color.
        /// </summary>
        public static string DefaultRungCommentColorName {
            get {
                return ResourceManager.GetString("DefaultRungCommentColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rung comments visibility.
        /// </summary>
        public static string DefaultRungDisplayCommentDescription {
            get {
                return ResourceManager.GetString("DefaultRungDisplayCommentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung Comments visibility.
        /// </summary>
        public static string DefaultRungDisplayCommentName {
            get {
                return ResourceManager.GetString("DefaultRungDisplayCommentName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rung number colour.
        /// </summary>
        public static string DefaultRungLabelColorDescription {
            get {
                return ResourceManager.GetString("DefaultRungLabelColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung Number Color.
        /// </summary>
        public static string DefaultRungLabelColorName {
            get {
                return ResourceManager.GetString("DefaultRungLabelColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rung power rails colour.
        /// </summary>
        public static string DefaultRungPowerRailColorDescription {
            get {
                return ResourceManager.GetString("DefaultRungPowerRailColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung Power Rails Color.
        /// </summary>
        public static string DefaultRungPowerRailColorName {
            get {
                return ResourceManager.GetString("DefaultRungPowerRailColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set the text colour for rung comments of non structured languages (FBD, LLD, IL).
        /// </summary>
        public static string DefaultRungTextCommentColorDescription {
            get {
                return ResourceManager.GetString("DefaultRungTextCommentColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung Text Comment Color.
        /// </summary>
        public static string DefaultRungTextCommentColorName {
            get {
                return ResourceManager.GetString("DefaultRungTextCommentColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes transparency level (0 to 255).
        /// </summary>
        public static string DefaultVariableAlphaDescription {
            get {
                return ResourceManager.GetString("DefaultVariableAlphaDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transparency.
        /// </summary>
        public static string DefaultVariableAlphaName {
            get {
                return ResourceManager.GetString("DefaultVariableAlphaName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set variable access points background color.
        /// </summary>
        public static string DefaultVariableBackgroundColorDescription {
            get {
                return ResourceManager.GetString("DefaultVariableBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable Background Color.
        /// </summary>
        public static string DefaultVariableBackgroundColorName {
            get {
                return ResourceManager.GetString("DefaultVariableBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set variable access points background gradient color.
        /// </summary>
        public static string DefaultVariableGradientColorDescription {
            get {
                return ResourceManager.GetString("DefaultVariableGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable Background Gradient Color.
        /// </summary>
        public static string DefaultVariableGradientColorName {
            get {
                return ResourceManager.GetString("DefaultVariableGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes text colour while online.
        /// </summary>
        public static string DefaultVariableOnlineTextColorDescription {
            get {
                return ResourceManager.GetString("DefaultVariableOnlineTextColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable Online Text Color.
        /// </summary>
        public static string DefaultVariableOnlineTextColorName {
            get {
                return ResourceManager.GetString("DefaultVariableOnlineTextColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes text colour.
        /// </summary>
        public static string DefaultVariableTextColorDescription {
            get {
                return ResourceManager.GetString("DefaultVariableTextColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Text Color.
        /// </summary>
        public static string DefaultVariableTextColorName {
            get {
                return ResourceManager.GetString("DefaultVariableTextColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shapes width (in number of grid cells).
        /// </summary>
        public static string DefaultVariableWidthDescription {
            get {
                return ResourceManager.GetString("DefaultVariableWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Width.
        /// </summary>
        public static string DefaultVariableWidthName {
            get {
                return ResourceManager.GetString("DefaultVariableWidthName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Yes.
        /// </summary>
        public static string DefaultYesLabel {
            get {
                return ResourceManager.GetString("DefaultYesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Delete breakpoint.
        /// </summary>
        public static string DeleteBreakpoint {
            get {
                return ResourceManager.GetString("DeleteBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Direct Coil.
        /// </summary>
        public static string DirectCoil {
            get {
                return ResourceManager.GetString("DirectCoil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Disable breakpoint.
        /// </summary>
        public static string DisableBreakpoint {
            get {
                return ResourceManager.GetString("DisableBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alpha.
        /// </summary>
        public static string DisplayName_Alpha {
            get {
                return ResourceManager.GetString("DisplayName_Alpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Background Color.
        /// </summary>
        public static string DisplayName_BACKGROUND_COLOR {
            get {
                return ResourceManager.GetString("DisplayName_BACKGROUND_COLOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Background Gradient Color.
        /// </summary>
        public static string DisplayName_BACKGROUND_GRADIENT_COLOR {
            get {
                return ResourceManager.GetString("DisplayName_BACKGROUND_GRADIENT_COLOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment Position.
        /// </summary>
        public static string DisplayName_COMMENT_POSITION {
            get {
                return ResourceManager.GetString("DisplayName_COMMENT_POSITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Color.
        /// </summary>
        public static string DisplayName_CommentColor {
            get {
                return ResourceManager.GetString("DisplayName_CommentColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Mode.
        /// </summary>
        public static string DisplayName_DISPLAY_MODE {
            get {
                return ResourceManager.GetString("DisplayName_DISPLAY_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Visibility.
        /// </summary>
        public static string DisplayName_DisplayComment {
            get {
                return ResourceManager.GetString("DisplayName_DisplayComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Visibility.
        /// </summary>
        public static string DisplayName_DisplayLabel {
            get {
                return ResourceManager.GetString("DisplayName_DisplayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transparency.
        /// </summary>
        public static string DisplayName_FBDAlpha {
            get {
                return ResourceManager.GetString("DisplayName_FBDAlpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Font.
        /// </summary>
        public static string DisplayName_FONT {
            get {
                return ResourceManager.GetString("DisplayName_FONT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Color.
        /// </summary>
        public static string DisplayName_FONT_COLOR {
            get {
                return ResourceManager.GetString("DisplayName_FONT_COLOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grid.
        /// </summary>
        public static string DisplayName_GRID {
            get {
                return ResourceManager.GetString("DisplayName_GRID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Header Alpha.
        /// </summary>
        public static string DisplayName_HeaderAlpha {
            get {
                return ResourceManager.GetString("DisplayName_HeaderAlpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Negation.
        /// </summary>
        public static string DisplayName_IsNegation {
            get {
                return ResourceManager.GetString("DisplayName_IsNegation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Color.
        /// </summary>
        public static string DisplayName_LabelColor {
            get {
                return ResourceManager.GetString("DisplayName_LabelColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Layout Mode.
        /// </summary>
        public static string DisplayName_LAYOUT_MODE {
            get {
                return ResourceManager.GetString("DisplayName_LAYOUT_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Is Arrow.
        /// </summary>
        public static string DisplayName_LINK_IS_ARROW {
            get {
                return ResourceManager.GetString("DisplayName_LINK_IS_ARROW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Link Style.
        /// </summary>
        public static string DisplayName_LINK_LINE_STYLE {
            get {
                return ResourceManager.GetString("DisplayName_LINK_LINE_STYLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Link Type.
        /// </summary>
        public static string DisplayName_LINK_LINE_TYPE {
            get {
                return ResourceManager.GetString("DisplayName_LINK_LINE_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Link Type.
        /// </summary>
        public static string DisplayName_LINK_TYPE {
            get {
                return ResourceManager.GetString("DisplayName_LINK_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Link With Jump.
        /// </summary>
        public static string DisplayName_LINK_WITH_JUMP {
            get {
                return ResourceManager.GetString("DisplayName_LINK_WITH_JUMP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier.
        /// </summary>
        public static string DisplayName_Modifier {
            get {
                return ResourceManager.GetString("DisplayName_Modifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Online Text Color.
        /// </summary>
        public static string DisplayName_OnlineFont_Color {
            get {
                return ResourceManager.GetString("DisplayName_OnlineFont_Color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Color.
        /// </summary>
        public static string DisplayName_PEN_COLOR {
            get {
                return ResourceManager.GetString("DisplayName_PEN_COLOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pen Width.
        /// </summary>
        public static string DisplayName_PEN_WIDTH {
            get {
                return ResourceManager.GetString("DisplayName_PEN_WIDTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power Rails Color.
        /// </summary>
        public static string DisplayName_PowerRailColor {
            get {
                return ResourceManager.GetString("DisplayName_PowerRailColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All Aligned.
        /// </summary>
        public static string DisplayName_RungAllAligned {
            get {
                return ResourceManager.GetString("DisplayName_RungAllAligned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Color.
        /// </summary>
        public static string DisplayName_RungColor {
            get {
                return ResourceManager.GetString("DisplayName_RungColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot dispose &quot;{0}&quot; instance, attempt to dispose valid &quot;{1}&quot; instance.
        /// </summary>
        public static string DrawingDisposeFailed {
            get {
                return ResourceManager.GetString("DrawingDisposeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Editor.
        /// </summary>
        public static string EditorSettingsCategory {
            get {
                return ResourceManager.GetString("EditorSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Enable breakpoint.
        /// </summary>
        public static string EnableBreakpoint {
            get {
                return ResourceManager.GetString("EnableBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bottom.
        /// </summary>
        public static string EnumCommentPosition_Bottom {
            get {
                return ResourceManager.GetString("EnumCommentPosition_Bottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Left.
        /// </summary>
        public static string EnumCommentPosition_Left {
            get {
                return ResourceManager.GetString("EnumCommentPosition_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à None.
        /// </summary>
        public static string EnumCommentPosition_None {
            get {
                return ResourceManager.GetString("EnumCommentPosition_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Right.
        /// </summary>
        public static string EnumCommentPosition_Right {
            get {
                return ResourceManager.GetString("EnumCommentPosition_Right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Top.
        /// </summary>
        public static string EnumCommentPosition_Top {
            get {
                return ResourceManager.GetString("EnumCommentPosition_Top", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occurred in core code.
        ///Please backup your project then send “C:\ProgramData\ZalveLia\MLGE.mlge.log” with a description of your actions.
        ///Thank you.
        ///Please restart application.
        ///
        ///Error message was:
        ///{0}.
        /// </summary>
        public static string ERROR_MESSAGE_CoreCatch {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CoreCatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop because it creates a circular reference.
        /// </summary>
        public static string ErrorDroppingFbWithCircularReference {
            get {
                return ResourceManager.GetString("ErrorDroppingFbWithCircularReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop because it is from an other project.
        /// </summary>
        public static string ErrorDroppingFromDifferentControllers {
            get {
                return ResourceManager.GetString("ErrorDroppingFromDifferentControllers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop a library to a library.
        /// </summary>
        public static string ErrorDroppingLibraryToLibrary {
            get {
                return ResourceManager.GetString("ErrorDroppingLibraryToLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop the parent function block in the child.
        /// </summary>
        public static string ErrorDroppingParentFbIntoChild {
            get {
                return ResourceManager.GetString("ErrorDroppingParentFbIntoChild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop the selected POU inside itself.
        /// </summary>
        public static string ErrorDroppingPouIntoItself {
            get {
                return ResourceManager.GetString("ErrorDroppingPouIntoItself", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop a project to a library.
        /// </summary>
        public static string ErrorDroppingProjectToLibrary {
            get {
                return ResourceManager.GetString("ErrorDroppingProjectToLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop the SFC child in the parent.
        /// </summary>
        public static string ErrorDroppingSFCChildIntoParent {
            get {
                return ResourceManager.GetString("ErrorDroppingSFCChildIntoParent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible to drop the parent SFC POU in the child.
        /// </summary>
        public static string ErrorDroppingTopParentSFCIntoChild {
            get {
                return ResourceManager.GetString("ErrorDroppingTopParentSFCIntoChild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to paste or drag-and-drop a POU with the same name as an existing {0}: {1}.
        ///Please rename.
        /// </summary>
        public static string ErrorDuplicatePouName {
            get {
                return ResourceManager.GetString("ErrorDuplicatePouName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to save Mlge settings in registry.
        /// </summary>
        public static string ErrorMsgCantSaveSetting {
            get {
                return ResourceManager.GetString("ErrorMsgCantSaveSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occurred while generating file from the {0}.
        /// </summary>
        public static string ErrorMsgErrorWhileGeneratingFile {
            get {
                return ResourceManager.GetString("ErrorMsgErrorWhileGeneratingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occurred while saving file {0}.
        /// </summary>
        public static string ErrorMsgErrorWhileSavingFile {
            get {
                return ResourceManager.GetString("ErrorMsgErrorWhileSavingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Could not save, invalid target bitmap.
        /// </summary>
        public static string ErrorMsgInvalidBitmap {
            get {
                return ResourceManager.GetString("ErrorMsgInvalidBitmap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Could not save, invalid stencil information.
        /// </summary>
        public static string ErrorMsgInvalidStencilInfo {
            get {
                return ResourceManager.GetString("ErrorMsgInvalidStencilInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The POU &quot;{0}&quot; cannot be opened in the selected language.
        /// </summary>
        public static string ErrorUnableToOpenPou {
            get {
                return ResourceManager.GetString("ErrorUnableToOpenPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unknow variable or variable not set.
        /// </summary>
        public static string ErrorVariableUnknowOrNotSet {
            get {
                return ResourceManager.GetString("ErrorVariableUnknowOrNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error occurs while casting the {0} component aggregated reference to the {0} component disposable interface.
        /// </summary>
        public static string ExceptionCastToIAcfPouInstanceType {
            get {
                return ResourceManager.GetString("ExceptionCastToIAcfPouInstanceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception thrown in QEQS method &quot;{0}&quot;.
        /// </summary>
        public static string ExceptionMessageQEQS {
            get {
                return ResourceManager.GetString("ExceptionMessageQEQS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save stencil of control &quot;{0}&quot; because {1} {2} is changed
        ///New value: {3} .
        /// </summary>
        public static string ExceptionMessageSaveFlag {
            get {
                return ResourceManager.GetString("ExceptionMessageSaveFlag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Execution Order.
        /// </summary>
        public static string ExecutionOrder {
            get {
                return ResourceManager.GetString("ExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project Location Path.
        /// </summary>
        public static string FilePathDescription {
            get {
                return ResourceManager.GetString("FilePathDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File Path.
        /// </summary>
        public static string FilePathName {
            get {
                return ResourceManager.GetString("FilePathName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set the style for edges (links) of BLDC, FBD and LLD  bodies.
        /// </summary>
        public static string ForceLanguageLinkStyleDescription {
            get {
                return ResourceManager.GetString("ForceLanguageLinkStyleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Language Link Style.
        /// </summary>
        public static string ForceLanguageLinkStyleName {
            get {
                return ResourceManager.GetString("ForceLanguageLinkStyleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Function Block Instance &quot;{0}&quot; not opened.
        ///Type &quot;{1}&quot; unknown.
        ///Please fix or remove it.
        /// </summary>
        public static string FunctionBlockInstanceOpenFailed {
            get {
                return ResourceManager.GetString("FunctionBlockInstanceOpenFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        public static string InfoCategory {
            get {
                return ResourceManager.GetString("InfoCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert Branch.
        /// </summary>
        public static string InsertBranch {
            get {
                return ResourceManager.GetString("InsertBranch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert _Ladder Elements(s).
        /// </summary>
        public static string InsertLadderElements {
            get {
                return ResourceManager.GetString("InsertLadderElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert Rung.
        /// </summary>
        public static string InsertRung {
            get {
                return ResourceManager.GetString("InsertRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Instruction Block.
        /// </summary>
        public static string InstructionBlock {
            get {
                return ResourceManager.GetString("InstructionBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid shape. Expecting &quot;{0}&quot; instance.Actual shape data:
        ///Type: &quot;{1}&quot;
        ///Declaration type: &quot;{2}&quot;
        ///Reference: &quot;{3}&quot;.
        /// </summary>
        public static string InvalidShapeAcfElement {
            get {
                return ResourceManager.GetString("InvalidShapeAcfElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jump.
        /// </summary>
        public static string Jump {
            get {
                return ResourceManager.GetString("Jump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Got &quot;{0}&quot; object creation event.
        /// </summary>
        public static string Log_StencilAdd {
            get {
                return ResourceManager.GetString("Log_StencilAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Got &quot;{0}&quot; object creation event. Prepare application ressources.
        /// </summary>
        public static string Log_StencilProcess {
            get {
                return ResourceManager.GetString("Log_StencilProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à - MLGE.
        /// </summary>
        public static string MainWindowTitleSuffix {
            get {
                return ResourceManager.GetString("MainWindowTitleSuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Disable Power Flow Relax.
        /// </summary>
        public static string ModeCoilLikePowerFlow_StatusBarMsg_Disable {
            get {
                return ResourceManager.GetString("ModeCoilLikePowerFlow_StatusBarMsg_Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enable Power Flow Relax.
        /// </summary>
        public static string ModeCoilLikePowerFlow_StatusBarMsg_Enable {
            get {
                return ResourceManager.GetString("ModeCoilLikePowerFlow_StatusBarMsg_Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Disable Relaxation.
        /// </summary>
        public static string ModeRelax_StatusBarMsg_Disable {
            get {
                return ResourceManager.GetString("ModeRelax_StatusBarMsg_Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enable Relaxation.
        /// </summary>
        public static string ModeRelax_StatusBarMsg_Enable {
            get {
                return ResourceManager.GetString("ModeRelax_StatusBarMsg_Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Move Execution Order.
        /// </summary>
        public static string MoveExecutionOrder {
            get {
                return ResourceManager.GetString("MoveExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Move Execution Order After.
        /// </summary>
        public static string MoveExecutionOrderAfter {
            get {
                return ResourceManager.GetString("MoveExecutionOrderAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Move Execution Order Before.
        /// </summary>
        public static string MoveExecutionOrderBefore {
            get {
                return ResourceManager.GetString("MoveExecutionOrderBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Move Group Execution Order After.
        /// </summary>
        public static string MoveGroupExecutionOrderAfter {
            get {
                return ResourceManager.GetString("MoveGroupExecutionOrderAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Move Group Execution Order Before.
        /// </summary>
        public static string MoveGroupExecutionOrderBefore {
            get {
                return ResourceManager.GetString("MoveGroupExecutionOrderBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unknow language &quot;{0}&quot;.
        /// </summary>
        public static string MsgUnknowLanguage {
            get {
                return ResourceManager.GetString("MsgUnknowLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Open Contact.
        /// </summary>
        public static string OpenContact {
            get {
                return ResourceManager.GetString("OpenContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Open POU _Body.
        /// </summary>
        public static string OpenPouBody {
            get {
                return ResourceManager.GetString("OpenPouBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape alpha value (0 to 255).
        /// </summary>
        public static string PropertyDesc_Alpha {
            get {
                return ResourceManager.GetString("PropertyDesc_Alpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape background color. Depends on shape.
        /// </summary>
        public static string PropertyDesc_BkgColor {
            get {
                return ResourceManager.GetString("PropertyDesc_BkgColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape  background  gradient color Depends on shape.
        /// </summary>
        public static string PropertyDesc_BkgGradientColor {
            get {
                return ResourceManager.GetString("PropertyDesc_BkgGradientColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rung comment color (ST editor).
        /// </summary>
        public static string PropertyDesc_CommentColor {
            get {
                return ResourceManager.GetString("PropertyDesc_CommentColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU description.
        /// </summary>
        public static string PropertyDesc_CommentDescription {
            get {
                return ResourceManager.GetString("PropertyDesc_CommentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set FBD rung comments  position.
        /// </summary>
        public static string PropertyDesc_CommentPosition {
            get {
                return ResourceManager.GetString("PropertyDesc_CommentPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indicates shape deletability.
        /// </summary>
        public static string PropertyDesc_Deletable {
            get {
                return ResourceManager.GetString("PropertyDesc_Deletable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape drawing mode.
        /// </summary>
        public static string PropertyDesc_DISPLAY_MODE {
            get {
                return ResourceManager.GetString("PropertyDesc_DISPLAY_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display alias name if defined or name otherwise.
        /// </summary>
        public static string PropertyDesc_DisplayAlias {
            get {
                return ResourceManager.GetString("PropertyDesc_DisplayAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set comment shape visibility.
        /// </summary>
        public static string PropertyDesc_DisplayComment {
            get {
                return ResourceManager.GetString("PropertyDesc_DisplayComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set label and jump shape visibility. They are always visible while editing.
        /// </summary>
        public static string PropertyDesc_DisplayLabel {
            get {
                return ResourceManager.GetString("PropertyDesc_DisplayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set function block diagram (FBD) shapes transparency level (0 to 255).
        /// </summary>
        public static string PropertyDesc_FBDAlpha {
            get {
                return ResourceManager.GetString("PropertyDesc_FBDAlpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape text font.
        /// </summary>
        public static string PropertyDesc_Font {
            get {
                return ResourceManager.GetString("PropertyDesc_Font", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape text color.
        /// </summary>
        public static string PropertyDesc_Font_Color {
            get {
                return ResourceManager.GetString("PropertyDesc_Font_Color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set signle address instruction block (SSAIB), communication block (COMM) header shape transparency level (0 to 255).
        /// </summary>
        public static string PropertyDesc_HeaderAlpha {
            get {
                return ResourceManager.GetString("PropertyDesc_HeaderAlpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set if link shape is arrow..
        /// </summary>
        public static string PropertyDesc_IsArrow {
            get {
                return ResourceManager.GetString("PropertyDesc_IsArrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU instance can be an if link shape is enabled..
        /// </summary>
        public static string PropertyDesc_IsNegation {
            get {
                return ResourceManager.GetString("PropertyDesc_IsNegation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape label color (contact,coil label, jump label, etc.).
        /// </summary>
        public static string PropertyDesc_LabelColor {
            get {
                return ResourceManager.GetString("PropertyDesc_LabelColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU body language.
        /// </summary>
        public static string PropertyDesc_LanguageKind {
            get {
                return ResourceManager.GetString("PropertyDesc_LanguageKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set Layout mode for the selected POU.
        /// </summary>
        public static string PropertyDesc_LayoutMode {
            get {
                return ResourceManager.GetString("PropertyDesc_LayoutMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set Link Line Style.
        /// </summary>
        public static string PropertyDesc_LineStyle {
            get {
                return ResourceManager.GetString("PropertyDesc_LineStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set if the link is a vertical or horizontal link.
        /// </summary>
        public static string PropertyDesc_LineType {
            get {
                return ResourceManager.GetString("PropertyDesc_LineType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set link type.
        /// </summary>
        public static string PropertyDesc_LinkType {
            get {
                return ResourceManager.GetString("PropertyDesc_LinkType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set if the link has a jump.
        /// </summary>
        public static string PropertyDesc_LinkWithJump {
            get {
                return ResourceManager.GetString("PropertyDesc_LinkWithJump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape Ladder modifier (contact, coil, etc.).
        /// </summary>
        public static string PropertyDesc_Modifer {
            get {
                return ResourceManager.GetString("PropertyDesc_Modifer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indicates shape displacement possibility.
        /// </summary>
        public static string PropertyDesc_Movable {
            get {
                return ResourceManager.GetString("PropertyDesc_Movable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set language container count for the selected shape.
        /// </summary>
        public static string PropertyDesc_NbLanguageContainer {
            get {
                return ResourceManager.GetString("PropertyDesc_NbLanguageContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set block sub sight count for the selected shape.
        /// </summary>
        public static string PropertyDesc_NbSubSight {
            get {
                return ResourceManager.GetString("PropertyDesc_NbSubSight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape text color while online.
        /// </summary>
        public static string PropertyDesc_OnlineFont_Color {
            get {
                return ResourceManager.GetString("PropertyDesc_OnlineFont_Color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape pen color. Depends on shape.
        ///.
        /// </summary>
        public static string PropertyDesc_PenColor {
            get {
                return ResourceManager.GetString("PropertyDesc_PenColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set shape pen width.
        /// </summary>
        public static string PropertyDesc_PenWidth {
            get {
                return ResourceManager.GetString("PropertyDesc_PenWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set current POU name.
        /// </summary>
        public static string PropertyDesc_PouName {
            get {
                return ResourceManager.GetString("PropertyDesc_PouName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set power rail color.
        /// </summary>
        public static string PropertyDesc_PowerRailColor {
            get {
                return ResourceManager.GetString("PropertyDesc_PowerRailColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indicates shape resizability.
        /// </summary>
        public static string PropertyDesc_Resizable {
            get {
                return ResourceManager.GetString("PropertyDesc_Resizable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enables or disables automatic link alignment between FBD (Function Block Diagram) and LLD (Ladder Logic Diagram) in current FBD POU. This property is for the selected rung headers..
        /// </summary>
        public static string PropertyDesc_RungAllAligned {
            get {
                return ResourceManager.GetString("PropertyDesc_RungAllAligned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set rungs background color.
        /// </summary>
        public static string PropertyDesc_RungColor {
            get {
                return ResourceManager.GetString("PropertyDesc_RungColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indicates shape selectability.
        /// </summary>
        public static string PropertyDesc_Selectable {
            get {
                return ResourceManager.GetString("PropertyDesc_Selectable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Indicates variable shape selectability.
        /// </summary>
        public static string PropertyDesc_Selectable5 {
            get {
                return ResourceManager.GetString("PropertyDesc_Selectable5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable name &quot;{0}&quot; or &quot;{1}&quot;. Change the name in &quot;{2}&quot;.
        /// </summary>
        public static string PropertyDesc_VariableName {
            get {
                return ResourceManager.GetString("PropertyDesc_VariableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description.
        /// </summary>
        public static string PropertyName_CommentDescription {
            get {
                return ResourceManager.GetString("PropertyName_CommentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Deletable.
        /// </summary>
        public static string PropertyName_Deletable {
            get {
                return ResourceManager.GetString("PropertyName_Deletable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alias.
        /// </summary>
        public static string PropertyName_DisplayAlias {
            get {
                return ResourceManager.GetString("PropertyName_DisplayAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Language.
        /// </summary>
        public static string PropertyName_LanguageKind {
            get {
                return ResourceManager.GetString("PropertyName_LanguageKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Layout Mode.
        /// </summary>
        public static string PropertyName_LayoutMode {
            get {
                return ResourceManager.GetString("PropertyName_LayoutMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Movable.
        /// </summary>
        public static string PropertyName_Movable {
            get {
                return ResourceManager.GetString("PropertyName_Movable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Language Container Count.
        /// </summary>
        public static string PropertyName_NbLanguageContainer {
            get {
                return ResourceManager.GetString("PropertyName_NbLanguageContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sub Sight Count.
        /// </summary>
        public static string PropertyName_NbSubSight {
            get {
                return ResourceManager.GetString("PropertyName_NbSubSight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string PropertyName_PouName {
            get {
                return ResourceManager.GetString("PropertyName_PouName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Resizable.
        /// </summary>
        public static string PropertyName_Resizable {
            get {
                return ResourceManager.GetString("PropertyName_Resizable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selectable.
        /// </summary>
        public static string PropertyName_Selectable {
            get {
                return ResourceManager.GetString("PropertyName_Selectable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable Name.
        /// </summary>
        public static string PropertyName_VariableName {
            get {
                return ResourceManager.GetString("PropertyName_VariableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Define POU drawing area background color.
        /// </summary>
        public static string PropertyPageDesc_BackgroundColor {
            get {
                return ResourceManager.GetString("PropertyPageDesc_BackgroundColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Define project workbench background color.
        /// </summary>
        public static string PropertyPageDesc_BackgroundColorContainer {
            get {
                return ResourceManager.GetString("PropertyPageDesc_BackgroundColorContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Block Shapes.
        /// </summary>
        public static string PropertyPageTitle_Block {
            get {
                return ResourceManager.GetString("PropertyPageTitle_Block", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment Shape.
        /// </summary>
        public static string PropertyPageTitle_CommentShape {
            get {
                return ResourceManager.GetString("PropertyPageTitle_CommentShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Corner Shape.
        /// </summary>
        public static string PropertyPageTitle_CornerShape {
            get {
                return ResourceManager.GetString("PropertyPageTitle_CornerShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Label Shape.
        /// </summary>
        public static string PropertyPageTitle_LabelShape {
            get {
                return ResourceManager.GetString("PropertyPageTitle_LabelShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Link Shape.
        /// </summary>
        public static string PropertyPageTitle_LinkShape {
            get {
                return ResourceManager.GetString("PropertyPageTitle_LinkShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MLGE.
        /// </summary>
        public static string PropertyPageTitle_MainWindow {
            get {
                return ResourceManager.GetString("PropertyPageTitle_MainWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simple Element Shape.
        /// </summary>
        public static string PropertyPageTitle_SimpleElementShape {
            get {
                return ResourceManager.GetString("PropertyPageTitle_SimpleElementShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simple Shape.
        /// </summary>
        public static string PropertyPageTitle_SimpleShape {
            get {
                return ResourceManager.GetString("PropertyPageTitle_SimpleShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unknow Container.
        /// </summary>
        public static string PropertyPageTitle_UnknownContainer {
            get {
                return ResourceManager.GetString("PropertyPageTitle_UnknownContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable Access Shape.
        /// </summary>
        public static string PropertyPageTitle_VariableAccessShape {
            get {
                return ResourceManager.GetString("PropertyPageTitle_VariableAccessShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reset.
        /// </summary>
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reset Execution Order.
        /// </summary>
        public static string ResetExecutionOrder {
            get {
                return ResourceManager.GetString("ResetExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Return.
        /// </summary>
        public static string Return {
            get {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rungs.
        /// </summary>
        public static string RungsSettingsCategory {
            get {
                return ResourceManager.GetString("RungsSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ??.
        /// </summary>
        public static string RungUndeterminedNumber {
            get {
                return ResourceManager.GetString("RungUndeterminedNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sama.
        /// </summary>
        public static string SamaPropertyPageTitle {
            get {
                return ResourceManager.GetString("SamaPropertyPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Shapes Transparency Level.
        /// </summary>
        public static string SettingDisplayName_DEFAULT_ALPHA {
            get {
                return ResourceManager.GetString("SettingDisplayName_DEFAULT_ALPHA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cell Size.
        /// </summary>
        public static string SettingDisplayName_DEFAULT_CELL_SIZE {
            get {
                return ResourceManager.GetString("SettingDisplayName_DEFAULT_CELL_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show Execution Order.
        /// </summary>
        public static string ShowExecutionOrder {
            get {
                return ResourceManager.GetString("ShowExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start Re_numbering Execution Order.
        /// </summary>
        public static string StartRenumberingExecutionOrder {
            get {
                return ResourceManager.GetString("StartRenumberingExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SAMA Monitoring refresh done.
        /// </summary>
        public static string StatusBarMsg_MonitoringRefreshFinish {
            get {
                return ResourceManager.GetString("StatusBarMsg_MonitoringRefreshFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refreshing SAMA Monitoring data.
        /// </summary>
        public static string StatusBarMsg_MonitoringRefreshStart {
            get {
                return ResourceManager.GetString("StatusBarMsg_MonitoringRefreshStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SAMA Monitoring first step refresh done.
        /// </summary>
        public static string StatusBarMsg_MonitoringRefreshStep1Finish {
            get {
                return ResourceManager.GetString("StatusBarMsg_MonitoringRefreshStep1Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refreshing SAMA Monitoring data.
        ///First step running.
        /// </summary>
        public static string StatusBarMsg_MonitoringRefreshStep1Running {
            get {
                return ResourceManager.GetString("StatusBarMsg_MonitoringRefreshStep1Running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refreshing SAMA Monitoring data.
        ///Second step running.
        /// </summary>
        public static string StatusBarMsg_MonitoringRefreshStep2Running {
            get {
                return ResourceManager.GetString("StatusBarMsg_MonitoringRefreshStep2Running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Stop Renumbering Execution Order.
        /// </summary>
        public static string StopRenumberingExecutionOrder {
            get {
                return ResourceManager.GetString("StopRenumberingExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Surround with Branch.
        /// </summary>
        public static string SurroundWithBranch {
            get {
                return ResourceManager.GetString("SurroundWithBranch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Swap Execution Order.
        /// </summary>
        public static string SwapExecutionOrder {
            get {
                return ResourceManager.GetString("SwapExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Swap Group Execution Order.
        /// </summary>
        public static string SwapGroupExecutionOrder {
            get {
                return ResourceManager.GetString("SwapGroupExecutionOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Toggle Boolean Value.
        /// </summary>
        public static string ToggleBoolValue {
            get {
                return ResourceManager.GetString("ToggleBoolValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à _Toggle Manual Mode.
        /// </summary>
        public static string ToggleManualMode {
            get {
                return ResourceManager.GetString("ToggleManualMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Block.
        /// </summary>
        public static string ToolboxItem_Block {
            get {
                return ResourceManager.GetString("ToolboxItem_Block", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment.
        /// </summary>
        public static string ToolboxItem_Comment {
            get {
                return ResourceManager.GetString("ToolboxItem_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Corner.
        /// </summary>
        public static string ToolboxItem_Corner {
            get {
                return ResourceManager.GetString("ToolboxItem_Corner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Block.
        /// </summary>
        public static string ToolboxItem_InstructionBlock {
            get {
                return ResourceManager.GetString("ToolboxItem_InstructionBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jump.
        /// </summary>
        public static string ToolboxItem_Jump {
            get {
                return ResourceManager.GetString("ToolboxItem_Jump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Label.
        /// </summary>
        public static string ToolboxItem_Label {
            get {
                return ResourceManager.GetString("ToolboxItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Region.
        /// </summary>
        public static string ToolboxItem_Region {
            get {
                return ResourceManager.GetString("ToolboxItem_Region", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Return.
        /// </summary>
        public static string ToolboxItem_Return {
            get {
                return ResourceManager.GetString("ToolboxItem_Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung.
        /// </summary>
        public static string ToolboxItem_Rung {
            get {
                return ResourceManager.GetString("ToolboxItem_Rung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables.
        /// </summary>
        public static string VariablesSettingsCategory {
            get {
                return ResourceManager.GetString("VariablesSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à View.
        /// </summary>
        public static string ViewSettingsCategory {
            get {
                return ResourceManager.GetString("ViewSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project model changed.
        ///The data loaded is no more consistent.
        ///
        ///see &quot;C:\ProgramData\ZalveLia\MLGE.mlge.log&quot; for more details.
        ///
        ///Don&apos;t save project until you reload project or
        ///restart MLGE and reload project.
        /// </summary>
        public static string WarningMsgProjectStructureChanged {
            get {
                return ResourceManager.GetString("WarningMsgProjectStructureChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unknow POU: &quot;{0}&quot;. Operation skipped.
        /// </summary>
        public static string WarningWbPasteUnknownPOU {
            get {
                return ResourceManager.GetString("WarningWbPasteUnknownPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to load ACF file for MLGE stencil {0}..
        /// </summary>
        public static string WbAcfMLgeFailedToLoad {
            get {
                return ResourceManager.GetString("WbAcfMLgeFailedToLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Free form.
        /// </summary>
        public static string WbLayoutMode_FreeForm {
            get {
                return ResourceManager.GetString("WbLayoutMode_FreeForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Full document.
        /// </summary>
        public static string WbLayoutMode_FullDocument {
            get {
                return ResourceManager.GetString("WbLayoutMode_FullDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Structured.
        /// </summary>
        public static string WbLayoutMode_Structured {
            get {
                return ResourceManager.GetString("WbLayoutMode_Structured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loading program.
        /// </summary>
        public static string WbLoadProgram {
            get {
                return ResourceManager.GetString("WbLoadProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to complete the operation. Shape pasting not allowed..
        /// </summary>
        public static string WbPasteAccessDenied {
            get {
                return ResourceManager.GetString("WbPasteAccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paste failed..
        /// </summary>
        public static string WbPastedFailed {
            get {
                return ResourceManager.GetString("WbPastedFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Generic input for FBs/DFBs/Program/Methods/Transition (BOOL or ANY_NUM).
        /// </summary>
        public static string WbPouCallPortIn {
            get {
                return ResourceManager.GetString("WbPouCallPortIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Generic output for FBs/DFBs//Program/Methods/Transition (BOOL or ANY_NUM).
        /// </summary>
        public static string WbPouCallPortOut {
            get {
                return ResourceManager.GetString("WbPouCallPortOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coil.
        /// </summary>
        public static string WbSfcLevel2CoilModifier_Coil {
            get {
                return ResourceManager.GetString("WbSfcLevel2CoilModifier_Coil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Closed : Enabled if True.
        /// </summary>
        public static string WbSfcLevel2ContactModifier_ClosedContact {
            get {
                return ResourceManager.GetString("WbSfcLevel2ContactModifier_ClosedContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opened : Enabled if False.
        /// </summary>
        public static string WbSfcLevel2ContactModifier_OpenedContact {
            get {
                return ResourceManager.GetString("WbSfcLevel2ContactModifier_OpenedContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alias : {0}.
        /// </summary>
        public static string WbToolTipAlias {
            get {
                return ResourceManager.GetString("WbToolTipAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment : {0}.
        /// </summary>
        public static string WbToolTipComment {
            get {
                return ResourceManager.GetString("WbToolTipComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name : {0}.
        /// </summary>
        public static string WbToolTipName {
            get {
                return ResourceManager.GetString("WbToolTipName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type : {0}.
        /// </summary>
        public static string WbToolTipType {
            get {
                return ResourceManager.GetString("WbToolTipType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ErrorMessage : &quot;{1}&quot;.
        /// </summary>
        public static string WbValueValidation {
            get {
                return ResourceManager.GetString("WbValueValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alias.
        /// </summary>
        public static string WbVariableDisplayMode_Alias {
            get {
                return ResourceManager.GetString("WbVariableDisplayMode_Alias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string WbVariableDisplayMode_Name {
            get {
                return ResourceManager.GetString("WbVariableDisplayMode_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target name // Alias.
        /// </summary>
        public static string WbVariableDisplayMode_NameAndAlias {
            get {
                return ResourceManager.GetString("WbVariableDisplayMode_NameAndAlias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target name // Wiring string.
        /// </summary>
        public static string WbVariableDisplayMode_NameAndWiring {
            get {
                return ResourceManager.GetString("WbVariableDisplayMode_NameAndWiring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Can&apos;t save view settings.
        ///{0}.
        /// </summary>
        public static string WbViewSettingSaveFailed {
            get {
                return ResourceManager.GetString("WbViewSettingSaveFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment position.
        /// </summary>
        public static string XMLName_CommentPosition {
            get {
                return ResourceManager.GetString("XMLName_CommentPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Mode.
        /// </summary>
        public static string XMLName_DisplayMode {
            get {
                return ResourceManager.GetString("XMLName_DisplayMode", resourceCulture);
            }
        }
    }
}
