namespace ZalveLia.Workbench.Mlge.Globalization {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SFC {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SFC() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Workbench.Mlge.Globalization.SFC", typeof(SFC).Assembly);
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
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan des actions dans la feuille..
        /// </summary>
        public static string ActionBlockBackgroundColorDescription {
            get {
                return ResourceManager.GetString("ActionBlockBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan des actions.
        /// </summary>
        public static string ActionBlockBackgroundColorName {
            get {
                return ResourceManager.GetString("ActionBlockBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan des actions dans la feuille..
        /// </summary>
        public static string ActionBlockBackgroundGradientColorDescription {
            get {
                return ResourceManager.GetString("ActionBlockBackgroundGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan.
        /// </summary>
        public static string ActionBlockBackgroundGradientColorName {
            get {
                return ResourceManager.GetString("ActionBlockBackgroundGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur des caractères.
        /// </summary>
        public static string ActionBlockFontColorName {
            get {
                return ResourceManager.GetString("ActionBlockFontColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Police de caractères.
        /// </summary>
        public static string ActionBlockFontName {
            get {
                return ResourceManager.GetString("ActionBlockFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actions.
        /// </summary>
        public static string ActionBlockSettingsCategory {
            get {
                return ResourceManager.GetString("ActionBlockSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Événement.
        /// </summary>
        public static string ActionBlockType_Event {
            get {
                return ResourceManager.GetString("ActionBlockType_Event", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan pour les rectangles actifs dans la feuille..
        /// </summary>
        public static string ActiveSquareBackColorDescription {
            get {
                return ResourceManager.GetString("ActiveSquareBackColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan de la forme active.
        /// </summary>
        public static string ActiveSquareBackColorName {
            get {
                return ResourceManager.GetString("ActiveSquareBackColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan pour les rectangles actifs dans la feuille..
        /// </summary>
        public static string ActiveSquareBackGradientColorDescription {
            get {
                return ResourceManager.GetString("ActiveSquareBackGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan de la forme active.
        /// </summary>
        public static string ActiveSquareBackGradientColorName {
            get {
                return ResourceManager.GetString("ActiveSquareBackGradientColorName", resourceCulture);
            }
        }
        
        public static string CommandDescription_InsertEventTransition {
            get {
                return ResourceManager.GetString("CommandDescription_InsertEventTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insère une étape initiale..
        /// </summary>
        public static string CommandDescription_InsertInitialStep {
            get {
                return ResourceManager.GetString("CommandDescription_InsertInitialStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insère un saut vers une étape..
        /// </summary>
        public static string CommandDescription_InsertJump {
            get {
                return ResourceManager.GetString("CommandDescription_InsertJump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insère un appel de macro, uniquement lorsqu&apos;au moins une macro a été définie dans l&apos;onglet Macros..
        /// </summary>
        public static string CommandDescription_InsertMacroCall {
            get {
                return ResourceManager.GetString("CommandDescription_InsertMacroCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insère un point de divergence ou de convergence..
        /// </summary>
        public static string CommandDescription_InsertSequenceControl {
            get {
                return ResourceManager.GetString("CommandDescription_InsertSequenceControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insère une étape ordinaire..
        /// </summary>
        public static string CommandDescription_InsertStep {
            get {
                return ResourceManager.GetString("CommandDescription_InsertStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajoute une transition devant ou après l&apos;étape en cours de sélection.
        ///Conversiona une transition vers événement en transition à temps si la transition est vide..
        /// </summary>
        public static string CommandDescription_InsertTransition {
            get {
                return ResourceManager.GetString("CommandDescription_InsertTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conteneur.
        /// </summary>
        public static string ContainerSettingsCategory {
            get {
                return ResourceManager.GetString("ContainerSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le type d&apos;affichage par défaut pour les points de divergence et de convergence..
        /// </summary>
        public static string DefaultDisplaySequenceControlTypeDescription {
            get {
                return ResourceManager.GetString("DefaultDisplaySequenceControlTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Point de divergence ou de convergence.
        /// </summary>
        public static string DefaultDisplaySequenceControlTypeName {
            get {
                return ResourceManager.GetString("DefaultDisplaySequenceControlTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nombre décimal associé à la transition..
        /// </summary>
        public static string DefaultDisplayTransitionPriorityDescription {
            get {
                return ResourceManager.GetString("DefaultDisplayTransitionPriorityDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Priorité.
        /// </summary>
        public static string DefaultDisplayTransitionPriorityName {
            get {
                return ResourceManager.GetString("DefaultDisplayTransitionPriorityName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Police de caractères par défaut pour les éléments dans la feuille..
        /// </summary>
        public static string DefaultFontDescription {
            get {
                return ResourceManager.GetString("DefaultFontDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan des sauts dans la feuille..
        /// </summary>
        public static string JumpBackgroundColorDescription {
            get {
                return ResourceManager.GetString("JumpBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan des sauts.
        /// </summary>
        public static string JumpBackgroundColorName {
            get {
                return ResourceManager.GetString("JumpBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan des sauts dans la feuille..
        /// </summary>
        public static string JumpBackgroundGradientColorDescription {
            get {
                return ResourceManager.GetString("JumpBackgroundGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan des sauts.
        /// </summary>
        public static string JumpBackgroundGradientColorName {
            get {
                return ResourceManager.GetString("JumpBackgroundGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur des caractères des sauts.
        /// </summary>
        public static string JumpFontColorName {
            get {
                return ResourceManager.GetString("JumpFontColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Police de caractères des sauts.
        /// </summary>
        public static string JumpFontName {
            get {
                return ResourceManager.GetString("JumpFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauts.
        /// </summary>
        public static string JumpSettingsCategory {
            get {
                return ResourceManager.GetString("JumpSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liens.
        /// </summary>
        public static string LinkSettingsCategory {
            get {
                return ResourceManager.GetString("LinkSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une convergence ne peut avoir plus d&apos;une transition en convergence..
        /// </summary>
        public static string LocalValidation_CantAddBottomConnectionConvergence {
            get {
                return ResourceManager.GetString("LocalValidation_CantAddBottomConnectionConvergence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une étape peut avoir seulement une connexion divergente..
        /// </summary>
        public static string LocalValidation_CantAddTopConnectionsDivergencence {
            get {
                return ResourceManager.GetString("LocalValidation_CantAddTopConnectionsDivergencence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de commencer une connexion sur cet objet.
        ///Seule la poignée de couleur verte peut servir de source pour une connexion à une étape ou un saut..
        /// </summary>
        public static string LocalValidation_CantStartConnection {
            get {
                return ResourceManager.GetString("LocalValidation_CantStartConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Destination déjà connectée sur une autre transition..
        /// </summary>
        public static string LocalValidation_ConnectionAlreadyExistOnDestination {
            get {
                return ResourceManager.GetString("LocalValidation_ConnectionAlreadyExistOnDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Source déjà connectée sur une autre transition..
        /// </summary>
        public static string LocalValidation_ConnectionAlreadyExistOnSource {
            get {
                return ResourceManager.GetString("LocalValidation_ConnectionAlreadyExistOnSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une étape ne peut pas être divergence et convergence..
        /// </summary>
        public static string LocalValidation_ConnectionExists {
            get {
                return ResourceManager.GetString("LocalValidation_ConnectionExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une étape doit avoir au moins une connexion en divergence.
        /// </summary>
        public static string LocalValidation_ConnectionRequired {
            get {
                return ResourceManager.GetString("LocalValidation_ConnectionRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seule les étapes peuvent être connectées ici..
        /// </summary>
        public static string LocalValidation_ExpectingStep {
            get {
                return ResourceManager.GetString("LocalValidation_ExpectingStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seuls les étapes ou les sauts peuvent être connectés ici..
        /// </summary>
        public static string LocalValidation_ExpectingStepJump {
            get {
                return ResourceManager.GetString("LocalValidation_ExpectingStepJump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seule les transitions peuvent être connectées ici..
        /// </summary>
        public static string LocalValidation_ExpectingTransition {
            get {
                return ResourceManager.GetString("LocalValidation_ExpectingTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Élément déjà connecté..
        /// </summary>
        public static string LocalValidation_ItemAlreadyConnected {
            get {
                return ResourceManager.GetString("LocalValidation_ItemAlreadyConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un saut doit suivre une transition..
        /// </summary>
        public static string LocalValidation_JumpMustFollowTransition {
            get {
                return ResourceManager.GetString("LocalValidation_JumpMustFollowTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une étape doit suivre une transition..
        /// </summary>
        public static string LocalValidation_StepMustFollowTransition {
            get {
                return ResourceManager.GetString("LocalValidation_StepMustFollowTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une convergence ne peut pas avoir plus de deux transitions en convergence..
        /// </summary>
        public static string LocalValidation_TooManyBottomConnectionConvergence {
            get {
                return ResourceManager.GetString("LocalValidation_TooManyBottomConnectionConvergence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un point de divergence ou de convergence peut avoir deux connexions..
        /// </summary>
        public static string LocalValidation_TooManyTopConnectionsDivergence {
            get {
                return ResourceManager.GetString("LocalValidation_TooManyTopConnectionsDivergence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une transition doit suivre une étape.
        /// </summary>
        public static string LocalValidation_TransitionMustFollowStep {
            get {
                return ResourceManager.GetString("LocalValidation_TransitionMustFollowStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan pour les rectangles des appels de macros..
        /// </summary>
        public static string MacroCallBackgroundColorDescription {
            get {
                return ResourceManager.GetString("MacroCallBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan de l&apos;appel de macro.
        /// </summary>
        public static string MacroCallBackgroundColorName {
            get {
                return ResourceManager.GetString("MacroCallBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan pour les rectangles des appels de macros..
        /// </summary>
        public static string MacroCallBackgroundGradientColorDescription {
            get {
                return ResourceManager.GetString("MacroCallBackgroundGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan de l&apos;appel de macro.
        /// </summary>
        public static string MacroCallBackgroundGradientColorName {
            get {
                return ResourceManager.GetString("MacroCallBackgroundGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur des caractères des appels de macros.
        /// </summary>
        public static string MacroCallFontColorName {
            get {
                return ResourceManager.GetString("MacroCallFontColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Police de caractères des appels de macros dans la feuille..
        /// </summary>
        public static string MacroCallFontDescription {
            get {
                return ResourceManager.GetString("MacroCallFontDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Police de caractères des appels de macro.
        /// </summary>
        public static string MacroCallFontName {
            get {
                return ResourceManager.GetString("MacroCallFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appels de macro.
        /// </summary>
        public static string MacroCallSettingsCategory {
            get {
                return ResourceManager.GetString("MacroCallSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter....
        /// </summary>
        public static string MenuItemName_Add {
            get {
                return ResourceManager.GetString("MenuItemName_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une action Book.
        /// </summary>
        public static string MenuItemName_AddBooAction {
            get {
                return ResourceManager.GetString("MenuItemName_AddBooAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un action a évenement.
        /// </summary>
        public static string MenuItemName_AddEventAction {
            get {
                return ResourceManager.GetString("MenuItemName_AddEventAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une transition a evenement.
        /// </summary>
        public static string MenuItemName_AddEventTransition {
            get {
                return ResourceManager.GetString("MenuItemName_AddEventTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une action IL.
        /// </summary>
        public static string MenuItemName_AddILAction {
            get {
                return ResourceManager.GetString("MenuItemName_AddILAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter l&apos;étape initiale.
        /// </summary>
        public static string MenuItemName_AddInitialStep {
            get {
                return ResourceManager.GetString("MenuItemName_AddInitialStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un saut.
        /// </summary>
        public static string MenuItemName_AddJump {
            get {
                return ResourceManager.GetString("MenuItemName_AddJump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une action LD.
        /// </summary>
        public static string MenuItemName_AddLDAction {
            get {
                return ResourceManager.GetString("MenuItemName_AddLDAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un appel de macro.
        /// </summary>
        public static string MenuItemName_AddMacroCall {
            get {
                return ResourceManager.GetString("MenuItemName_AddMacroCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une séquence de contrôle.
        /// </summary>
        public static string MenuItemName_AddSequenceControl {
            get {
                return ResourceManager.GetString("MenuItemName_AddSequenceControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une action SFC..
        /// </summary>
        public static string MenuItemName_AddSFCAction {
            get {
                return ResourceManager.GetString("MenuItemName_AddSFCAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une action ST.
        /// </summary>
        public static string MenuItemName_AddSTAction {
            get {
                return ResourceManager.GetString("MenuItemName_AddSTAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une étape.
        /// </summary>
        public static string MenuItemName_AddStep {
            get {
                return ResourceManager.GetString("MenuItemName_AddStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une action transition.
        /// </summary>
        public static string MenuItemName_AddTransition {
            get {
                return ResourceManager.GetString("MenuItemName_AddTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insérer....
        /// </summary>
        public static string MenuItemName_Insert {
            get {
                return ResourceManager.GetString("MenuItemName_Insert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déplacer l&apos;action vers le bas.
        /// </summary>
        public static string MenuItemName_MoveDown {
            get {
                return ResourceManager.GetString("MenuItemName_MoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déplacer l&apos;action vers le haut.
        /// </summary>
        public static string MenuItemName_MoveUp {
            get {
                return ResourceManager.GetString("MenuItemName_MoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionner.
        /// </summary>
        public static string MenuItemName_Select {
            get {
                return ResourceManager.GetString("MenuItemName_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à convertir.
        /// </summary>
        public static string MsgBoxTypeChange_BeginSentenceActionRedo {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_BeginSentenceActionRedo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Convertir.
        /// </summary>
        public static string MsgBoxTypeChange_BeginSentenceActionUndo {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_BeginSentenceActionUndo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conversion de type d&apos;élément.
        /// </summary>
        public static string MsgBoxTypeChange_Caption {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le diagramme est un contact.
        ///Souhaitez-vous le convertir en code structuré mémoire (ST) ?.
        /// </summary>
        public static string MsgBoxTypeChange_ContentLD {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_ContentLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le diagramme est code structuré mémoire.
        ///Souhaitez-vous le convertir en contact (LD) ?.
        /// </summary>
        public static string MsgBoxTypeChange_ContentST {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_ContentST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Action.
        /// </summary>
        public static string MsgBoxTypeChange_ItemAction {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_ItemAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transition.
        /// </summary>
        public static string MsgBoxTypeChange_ItemTransition {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_ItemTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} {1} en {3}.
        ///Vous ne serez pas en mode ci-joint avec le schéma de communication.
        ///Voir votre manuel avant de transférer le projet sur un automate..
        /// </summary>
        public static string MsgBoxTypeChange_Text {
            get {
                return ResourceManager.GetString("MsgBoxTypeChange_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actions &amp; Conditions.
        /// </summary>
        public static string NameForActionsAndConditionsTab {
            get {
                return ResourceManager.GetString("NameForActionsAndConditionsTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actions.
        /// </summary>
        public static string NameForActionsTab {
            get {
                return ResourceManager.GetString("NameForActionsTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conditions.
        /// </summary>
        public static string NameForConditionsTab {
            get {
                return ResourceManager.GetString("NameForConditionsTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Macros.
        /// </summary>
        public static string NameForMacrosTab {
            get {
                return ResourceManager.GetString("NameForMacrosTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à GRAFCET.
        /// </summary>
        public static string NameForSfcDiagramTab {
            get {
                return ResourceManager.GetString("NameForSfcDiagramTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan de la feuille quand on est en mode indépendant..
        /// </summary>
        public static string OfflineBackgroundColorDescription {
            get {
                return ResourceManager.GetString("OfflineBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan Hors connexion.
        /// </summary>
        public static string OfflineBackgroundColorName {
            get {
                return ResourceManager.GetString("OfflineBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur du quadrillage quand on est en mode indépendant..
        /// </summary>
        public static string OfflineGridColorDescription {
            get {
                return ResourceManager.GetString("OfflineGridColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur du quadrillage  Hors connexion.
        /// </summary>
        public static string OfflineGridColorName {
            get {
                return ResourceManager.GetString("OfflineGridColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan de la feuille quand on est en mode ci-joint..
        /// </summary>
        public static string OnlineBackgroundColorDescription {
            get {
                return ResourceManager.GetString("OnlineBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan Connecté.
        /// </summary>
        public static string OnlineBackgroundColorName {
            get {
                return ResourceManager.GetString("OnlineBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur du quadrillage quand on est en mode ci-joint..
        /// </summary>
        public static string OnlineGridColorDescription {
            get {
                return ResourceManager.GetString("OnlineGridColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur du quadrillage Connecté.
        /// </summary>
        public static string OnlineGridColorName {
            get {
                return ResourceManager.GetString("OnlineGridColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ports.
        /// </summary>
        public static string PortSettingsCategory {
            get {
                return ResourceManager.GetString("PortSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diagramme.
        /// </summary>
        public static string PropertyCategory_Diagram {
            get {
                return ResourceManager.GetString("PropertyCategory_Diagram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations.
        /// </summary>
        public static string PropertyCategory_Info {
            get {
                return ResourceManager.GetString("PropertyCategory_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration.
        /// </summary>
        public static string PropertyCategory_Settings {
            get {
                return ResourceManager.GetString("PropertyCategory_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur auquel l&apos;action a une association..
        /// </summary>
        public static string PropertyDescription_ActionBooleanVariable {
            get {
                return ResourceManager.GetString("PropertyDescription_ActionBooleanVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Texte du commentaire..
        /// </summary>
        public static string PropertyDescription_ActionComment {
            get {
                return ResourceManager.GetString("PropertyDescription_ActionComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Événement qui exécute l&apos;action où le bit action est activé..
        /// </summary>
        public static string PropertyDescription_ActionEventVariable {
            get {
                return ResourceManager.GetString("PropertyDescription_ActionEventVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chaîne de caractère décrivant l&apos;action..
        /// </summary>
        public static string PropertyDescription_ActionName {
            get {
                return ResourceManager.GetString("PropertyDescription_ActionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Qualifieur de l&apos;action..
        /// </summary>
        public static string PropertyDescription_ActionQualifier {
            get {
                return ResourceManager.GetString("PropertyDescription_ActionQualifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de la feuille de travail enfant à lancer..
        /// </summary>
        public static string PropertyDescription_ActionSFCChild {
            get {
                return ResourceManager.GetString("PropertyDescription_ActionSFCChild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisissez entre Conditions, Actions et Actions &amp; Conditions..
        /// </summary>
        public static string PropertyDescription_ActionType {
            get {
                return ResourceManager.GetString("PropertyDescription_ActionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définit la hauteur..
        /// </summary>
        public static string PropertyDescription_Height {
            get {
                return ResourceManager.GetString("PropertyDescription_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de l&apos;étape pour laquelle exécuter un saut..
        /// </summary>
        public static string PropertyDescription_JumpNextStep {
            get {
                return ResourceManager.GetString("PropertyDescription_JumpNextStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définit la position sur l&apos;axe des x..
        /// </summary>
        public static string PropertyDescription_Left {
            get {
                return ResourceManager.GetString("PropertyDescription_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de la macro à appeler..
        /// </summary>
        public static string PropertyDescription_MacroCall {
            get {
                return ResourceManager.GetString("PropertyDescription_MacroCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur booléenne de la négation de la transition..
        /// </summary>
        public static string PropertyDescription_Negation {
            get {
                return ResourceManager.GetString("PropertyDescription_Negation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisissez entre divergence ou convergence.
        /// </summary>
        public static string PropertyDescription_SequenceControlType {
            get {
                return ResourceManager.GetString("PropertyDescription_SequenceControlType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Texte du commentaire..
        /// </summary>
        public static string PropertyDescription_StepComment {
            get {
                return ResourceManager.GetString("PropertyDescription_StepComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définit l&apos;étape comme initiale ou non..
        /// </summary>
        public static string PropertyDescription_StepInitialStep {
            get {
                return ResourceManager.GetString("PropertyDescription_StepInitialStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chaîne de caractères décrivant l&apos;étape..
        /// </summary>
        public static string PropertyDescription_StepName {
            get {
                return ResourceManager.GetString("PropertyDescription_StepName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définit la position sur l&apos;axe des y..
        /// </summary>
        public static string PropertyDescription_Top {
            get {
                return ResourceManager.GetString("PropertyDescription_Top", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Texte du commentaire..
        /// </summary>
        public static string PropertyDescription_TransitionComment {
            get {
                return ResourceManager.GetString("PropertyDescription_TransitionComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chaîne de caractères décrivant la transition..
        /// </summary>
        public static string PropertyDescription_TransitionName {
            get {
                return ResourceManager.GetString("PropertyDescription_TransitionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Priorité de l&apos;action (Dans les transitions divergentes).
        /// </summary>
        public static string PropertyDescription_TransitionPriority {
            get {
                return ResourceManager.GetString("PropertyDescription_TransitionPriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionner le type de transition..
        /// </summary>
        public static string PropertyDescription_TransitionType {
            get {
                return ResourceManager.GetString("PropertyDescription_TransitionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définit la largeur..
        /// </summary>
        public static string PropertyDescription_Width {
            get {
                return ResourceManager.GetString("PropertyDescription_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BooleanVariable.
        /// </summary>
        public static string PropertyDisplayName_BooleanVariable {
            get {
                return ResourceManager.GetString("PropertyDisplayName_BooleanVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Commentaire.
        /// </summary>
        public static string PropertyDisplayName_Comment {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à EventVariable.
        /// </summary>
        public static string PropertyDisplayName_EventVariable {
            get {
                return ResourceManager.GetString("PropertyDisplayName_EventVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hauteur.
        /// </summary>
        public static string PropertyDisplayName_Height {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ÉtapesInitiales.
        /// </summary>
        public static string PropertyDisplayName_InitialStep {
            get {
                return ResourceManager.GetString("PropertyDisplayName_InitialStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gauche.
        /// </summary>
        public static string PropertyDisplayName_Left {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Macro.
        /// </summary>
        public static string PropertyDisplayName_MacroCall {
            get {
                return ResourceManager.GetString("PropertyDisplayName_MacroCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom.
        /// </summary>
        public static string PropertyDisplayName_Name {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Négation.
        /// </summary>
        public static string PropertyDisplayName_Negation {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Negation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prochaine étape.
        /// </summary>
        public static string PropertyDisplayName_NextStep {
            get {
                return ResourceManager.GetString("PropertyDisplayName_NextStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Priorité.
        /// </summary>
        public static string PropertyDisplayName_Priority {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Priority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Qualifieur.
        /// </summary>
        public static string PropertyDisplayName_Qualifier {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Qualifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SFC Enfant.
        /// </summary>
        public static string PropertyDisplayName_SFCChild {
            get {
                return ResourceManager.GetString("PropertyDisplayName_SFCChild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dessus.
        /// </summary>
        public static string PropertyDisplayName_Top {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Top", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        public static string PropertyDisplayName_Type {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Largeur.
        /// </summary>
        public static string PropertyDisplayName_Width {
            get {
                return ResourceManager.GetString("PropertyDisplayName_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à GRAFCET.
        /// </summary>
        public static string PropertyPageTitle {
            get {
                return ResourceManager.GetString("PropertyPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan des rectangles dans la feuille..
        /// </summary>
        public static string RectangleBackColorDescription {
            get {
                return ResourceManager.GetString("RectangleBackColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan du rectangle.
        /// </summary>
        public static string RectangleBackColorName {
            get {
                return ResourceManager.GetString("RectangleBackColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan pour les rectangles dans la feuille..
        /// </summary>
        public static string RectangleBackGradientColorDescription {
            get {
                return ResourceManager.GetString("RectangleBackGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan du rectangle.
        /// </summary>
        public static string RectangleBackGradientColorName {
            get {
                return ResourceManager.GetString("RectangleBackGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de l&apos;entrée d&apos;événement.
        /// </summary>
        public static string SelectEventInputDialog_Title {
            get {
                return ResourceManager.GetString("SelectEventInputDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de la sortie d&apos;événement.
        /// </summary>
        public static string SelectEventOutputDialog_Title {
            get {
                return ResourceManager.GetString("SelectEventOutputDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de l&apos;étape pour laquelle exécuter un saut.
        /// </summary>
        public static string SelectJumpNextStepDialog_Title {
            get {
                return ResourceManager.GetString("SelectJumpNextStepDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de la macro pour laquelle exécuter un saut..
        /// </summary>
        public static string SelectMacroForMacroCallDialog_Title {
            get {
                return ResourceManager.GetString("SelectMacroForMacroCallDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom du SFC enfant à lancer..
        /// </summary>
        public static string SelectSFCChildDialog_Title {
            get {
                return ResourceManager.GetString("SelectSFCChildDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Séquence de contrôle.
        /// </summary>
        public static string SequenceControl_Name {
            get {
                return ResourceManager.GetString("SequenceControl_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ET.
        /// </summary>
        public static string SequenceControlDrawingText_ConvergenceAnd {
            get {
                return ResourceManager.GetString("SequenceControlDrawingText_ConvergenceAnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OU.
        /// </summary>
        public static string SequenceControlDrawingText_ConvergenceOr {
            get {
                return ResourceManager.GetString("SequenceControlDrawingText_ConvergenceOr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ET.
        /// </summary>
        public static string SequenceControlDrawingText_DivergenceAnd {
            get {
                return ResourceManager.GetString("SequenceControlDrawingText_DivergenceAnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OU.
        /// </summary>
        public static string SequenceControlDrawingText_DivergenceOr {
            get {
                return ResourceManager.GetString("SequenceControlDrawingText_DivergenceOr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inconnu.
        /// </summary>
        public static string SequenceControlDrawingText_Unknown {
            get {
                return ResourceManager.GetString("SequenceControlDrawingText_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Orientation du séparateur pour les étapes i/o..
        /// </summary>
        public static string SplitterOrientationDescription {
            get {
                return ResourceManager.GetString("SplitterOrientationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Orientation du séparateur pour les étapes i/o.
        /// </summary>
        public static string SplitterOrientationName {
            get {
                return ResourceManager.GetString("SplitterOrientationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan pour les rectangles rond dans la feuille..
        /// </summary>
        public static string SquareBackColorDescription {
            get {
                return ResourceManager.GetString("SquareBackColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan du rectangle rond.
        /// </summary>
        public static string SquareBackColorName {
            get {
                return ResourceManager.GetString("SquareBackColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan pour les rectangles rond dans la feuille..
        /// </summary>
        public static string SquareBackGradientColorDescription {
            get {
                return ResourceManager.GetString("SquareBackGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan du rectangle rond.
        /// </summary>
        public static string SquareBackGradientColorName {
            get {
                return ResourceManager.GetString("SquareBackGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SFC.
        /// </summary>
        public static string StencilName {
            get {
                return ResourceManager.GetString("StencilName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur des caractères des étapes.
        /// </summary>
        public static string StepFontColorName {
            get {
                return ResourceManager.GetString("StepFontColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Police de caractères des étapes.
        /// </summary>
        public static string StepFontName {
            get {
                return ResourceManager.GetString("StepFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étapes.
        /// </summary>
        public static string StepSettingsCategory {
            get {
                return ResourceManager.GetString("StepSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Macro.
        /// </summary>
        public static string ToolboxItem_Macro {
            get {
                return ResourceManager.GetString("ToolboxItem_Macro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appel de macro.
        /// </summary>
        public static string ToolboxItem_MacroCall {
            get {
                return ResourceManager.GetString("ToolboxItem_MacroCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transition vers événement.
        /// </summary>
        public static string ToolboxItemName_EventTransition {
            get {
                return ResourceManager.GetString("ToolboxItemName_EventTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etape Initiale.
        /// </summary>
        public static string ToolboxItemName_InitialStep {
            get {
                return ResourceManager.GetString("ToolboxItemName_InitialStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saut.
        /// </summary>
        public static string ToolboxItemName_Jump {
            get {
                return ResourceManager.GetString("ToolboxItemName_Jump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appel de macro.
        /// </summary>
        public static string ToolboxItemName_MacroCall {
            get {
                return ResourceManager.GetString("ToolboxItemName_MacroCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Point de divergence ou de convergence.
        /// </summary>
        public static string ToolboxItemName_SequenceControl {
            get {
                return ResourceManager.GetString("ToolboxItemName_SequenceControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étape.
        /// </summary>
        public static string ToolboxItemName_Step {
            get {
                return ResourceManager.GetString("ToolboxItemName_Step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transition.
        /// </summary>
        public static string ToolboxItemName_Transition {
            get {
                return ResourceManager.GetString("ToolboxItemName_Transition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les actions ne peuvent pas dépasser les limites de l&apos;étape parente..
        /// </summary>
        public static string TooltipForActionDrawing {
            get {
                return ResourceManager.GetString("TooltipForActionDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une macro.
        /// </summary>
        public static string TooltipForAddMacroButton {
            get {
                return ResourceManager.GetString("TooltipForAddMacroButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réduire tout les blocs actions.
        /// </summary>
        public static string TooltipForCollapseAllButton {
            get {
                return ResourceManager.GetString("TooltipForCollapseAllButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réduire le bloc.
        /// </summary>
        public static string TooltipForCollapseButton {
            get {
                return ResourceManager.GetString("TooltipForCollapseButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer une macro.
        /// </summary>
        public static string TooltipForDeleteMacroButton {
            get {
                return ResourceManager.GetString("TooltipForDeleteMacroButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Agrandir tous les blocs actions.
        /// </summary>
        public static string TooltipForExpandAllButton {
            get {
                return ResourceManager.GetString("TooltipForExpandAllButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Agrandir le bloc.
        /// </summary>
        public static string TooltipForExpandButton {
            get {
                return ResourceManager.GetString("TooltipForExpandButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masquer tous les blocs actions.
        /// </summary>
        public static string TooltipForHideAllButton {
            get {
                return ResourceManager.GetString("TooltipForHideAllButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masquer le bloc.
        /// </summary>
        public static string TooltipForHideButton {
            get {
                return ResourceManager.GetString("TooltipForHideButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les sauts ne peuvent pas dépasser les limites de l&apos;étape parente..
        /// </summary>
        public static string TooltipForJumpDrawing {
            get {
                return ResourceManager.GetString("TooltipForJumpDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les appels de macro ne peuvent pas dépasser les limites de l&apos;étape parente..
        /// </summary>
        public static string TooltipForMacroCallDrawing {
            get {
                return ResourceManager.GetString("TooltipForMacroCallDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher les actions et les conditions dans des onglets séparés.
        /// </summary>
        public static string ToolTipForSelectLevel2TabLayoutButton {
            get {
                return ResourceManager.GetString("ToolTipForSelectLevel2TabLayoutButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le menu contextuel ne peut pas être invoqué sur un point de divergence ou de convergence..
        /// </summary>
        public static string TooltipForSequenceControlDrawing {
            get {
                return ResourceManager.GetString("TooltipForSequenceControlDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher tous les blocs actions.
        /// </summary>
        public static string TooltipForShowAllButton {
            get {
                return ResourceManager.GetString("TooltipForShowAllButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les étapes ne peuvent pas dépasser les limites de l&apos;étape parente..
        /// </summary>
        public static string TooltipForStepDrawing {
            get {
                return ResourceManager.GetString("TooltipForStepDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les transitions ne peuvent pas dépasser les limites de l&apos;étape parente..
        /// </summary>
        public static string TooltipForTransitionDrawing {
            get {
                return ResourceManager.GetString("TooltipForTransitionDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La couleur d&apos;arrière-plan pour les rectangles de transition..
        /// </summary>
        public static string TransitionBackgroundColorDescription {
            get {
                return ResourceManager.GetString("TransitionBackgroundColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur d&apos;arrière-plan de la transition.
        /// </summary>
        public static string TransitionBackgroundColorName {
            get {
                return ResourceManager.GetString("TransitionBackgroundColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan pour les rectangles de transition..
        /// </summary>
        public static string TransitionBackgroundGradientColorDescription {
            get {
                return ResourceManager.GetString("TransitionBackgroundGradientColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde couleur d&apos;arrière-plan de la transition.
        /// </summary>
        public static string TransitionBackgroundGradientColorName {
            get {
                return ResourceManager.GetString("TransitionBackgroundGradientColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur des caractères des transitions dans la feuille..
        /// </summary>
        public static string TransitionFontColorDescription {
            get {
                return ResourceManager.GetString("TransitionFontColorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur des caractères des transitions.
        /// </summary>
        public static string TransitionFontColorName {
            get {
                return ResourceManager.GetString("TransitionFontColorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Police de caractères des transitions dans la feuille..
        /// </summary>
        public static string TransitionFontName {
            get {
                return ResourceManager.GetString("TransitionFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transitions.
        /// </summary>
        public static string TransitionSettingsCategory {
            get {
                return ResourceManager.GetString("TransitionSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configurations de la vue.
        /// </summary>
        public static string ViewSettingsCategory {
            get {
                return ResourceManager.GetString("ViewSettingsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un point d&apos;arrêt d&apos;activation.
        /// </summary>
        public static string WBSFCAddActivationBreakpoint {
            get {
                return ResourceManager.GetString("WBSFCAddActivationBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un point d&apos;arrêt.
        /// </summary>
        public static string WBSFCAddBreakpoint {
            get {
                return ResourceManager.GetString("WBSFCAddBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un point d&apos;arrêt de désactivation.
        /// </summary>
        public static string WBSFCAddDeactivationBreakpoint {
            get {
                return ResourceManager.GetString("WBSFCAddDeactivationBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Car..
        /// </summary>
        public static string WbSFCCommentLenghtLimit {
            get {
                return ResourceManager.GetString("WbSFCCommentLenghtLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Forcer la transition.
        /// </summary>
        public static string WbSFCForceTransition {
            get {
                return ResourceManager.GetString("WbSFCForceTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actions et Conditions dans des onglets séparés.
        /// </summary>
        public static string WbSFCLevel2TabLayout_ActionsAndConditionsInSeparateTabs {
            get {
                return ResourceManager.GetString("WbSFCLevel2TabLayout_ActionsAndConditionsInSeparateTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toutes les Actions et Conditions dans le même onglet.
        /// </summary>
        public static string WbSFCLevel2TabLayout_AllActionsAndConditionsInOneTab {
            get {
                return ResourceManager.GetString("WbSFCLevel2TabLayout_AllActionsAndConditionsInOneTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retirer le point d&apos;arrêt.
        /// </summary>
        public static string WBSFCRemoveBreakpoint {
            get {
                return ResourceManager.GetString("WBSFCRemoveBreakpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Convergence ET.
        /// </summary>
        public static string WbSFCSequenceControlType_ConvergenceAnd {
            get {
                return ResourceManager.GetString("WbSFCSequenceControlType_ConvergenceAnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Convergence OU.
        /// </summary>
        public static string WbSFCSequenceControlType_ConvergenceOr {
            get {
                return ResourceManager.GetString("WbSFCSequenceControlType_ConvergenceOr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Divergence ET.
        /// </summary>
        public static string WbSFCSequenceControlType_DivergenceAnd {
            get {
                return ResourceManager.GetString("WbSFCSequenceControlType_DivergenceAnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Divergence OU.
        /// </summary>
        public static string WbSFCSequenceControlType_DivergenceOr {
            get {
                return ResourceManager.GetString("WbSFCSequenceControlType_DivergenceOr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inconnu.
        /// </summary>
        public static string WbSFCSequenceControlType_Unknown {
            get {
                return ResourceManager.GetString("WbSFCSequenceControlType_Unknown", resourceCulture);
            }
        }
    }
}
