namespace ZalveLia.GaltaBex.Globalization {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Control {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Control() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.GaltaBex.Globalization.Control", typeof(Control).Assembly);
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
        ///   Recherche une chaîne localisée semblable à &lt;ApplicationRunTimeOptions&gt;.
        /// </summary>
        public static string ApplicationRunTimeOptions {
            get {
                return ResourceManager.GetString("ApplicationRunTimeOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opérateurs arithmétiques.
        /// </summary>
        public static string Arithmetic {
            get {
                return ResourceManager.GetString("Arithmetic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données des éléments du tableau.
        /// </summary>
        public static string ArrayDataTypeDescription {
            get {
                return ResourceManager.GetString("ArrayDataTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dimension du tableau.
        /// </summary>
        public static string ArrayDimensionDescription {
            get {
                return ResourceManager.GetString("ArrayDimensionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauvegarde.
        /// </summary>
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vitesse de communication.
        /// </summary>
        public static string BaudRate {
            get {
                return ResourceManager.GetString("BaudRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opérateur BDD.
        /// </summary>
        public static string Bdd {
            get {
                return ResourceManager.GetString("Bdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Booleen.
        /// </summary>
        public static string Boolean {
            get {
                return ResourceManager.GetString("Boolean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;executer cette opéartion lorsque l&apos;adresse est null ou un vide..
        /// </summary>
        public static string CannotPerformOperationWhenDrvAddressIsEmpty {
            get {
                return ResourceManager.GetString("CannotPerformOperationWhenDrvAddressIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contrôle de courant (CC).
        /// </summary>
        public static string CcMode {
            get {
                return ResourceManager.GetString("CcMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options du compilateur.
        /// </summary>
        public static string CompilerOptions {
            get {
                return ResourceManager.GetString("CompilerOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration.
        /// </summary>
        public static string ConfigurationDescription {
            get {
                return ResourceManager.GetString("ConfigurationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opération non disponible: fabrique de connexion non disponible..
        /// </summary>
        public static string ConnectionFactoryUnavailable {
            get {
                return ResourceManager.GetString("ConnectionFactoryUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations pour connexions.
        /// </summary>
        public static string ConnectionInfo {
            get {
                return ResourceManager.GetString("ConnectionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations non disponible..
        /// </summary>
        public static string ConnectionInfoUnavailable {
            get {
                return ResourceManager.GetString("ConnectionInfoUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de connexion non disponible..
        /// </summary>
        public static string ConnectionInfoUnavailableName {
            get {
                return ResourceManager.GetString("ConnectionInfoUnavailableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de connexion de codeur/décodeur.
        /// </summary>
        public static string ConnectionTemplateDescription {
            get {
                return ResourceManager.GetString("ConnectionTemplateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Constantes.
        /// </summary>
        public static string Constant {
            get {
                return ResourceManager.GetString("Constant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction de Conversion.
        /// </summary>
        public static string ConversionFunctions_Caption {
            get {
                return ResourceManager.GetString("ConversionFunctions_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Point de conversion.
        /// </summary>
        public static string ConversionPoint_Description {
            get {
                return ResourceManager.GetString("ConversionPoint_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de chaque point de conversion.
        /// </summary>
        public static string ConversionTable_Description {
            get {
                return ResourceManager.GetString("ConversionTable_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copier.
        /// </summary>
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cycle de l&apos;application.
        /// </summary>
        public static string CycleTiming {
            get {
                return ResourceManager.GetString("CycleTiming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bits de données.
        /// </summary>
        public static string DataBits {
            get {
                return ResourceManager.GetString("DataBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opération non disponible: Il manque de convertisseur de type de donnée..
        /// </summary>
        public static string DataTypeConverterUnavailable {
            get {
                return ResourceManager.GetString("DataTypeConverterUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Generer du code mort.
        /// </summary>
        public static string DeadCode {
            get {
                return ResourceManager.GetString("DeadCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Décrypetr les POUs avant d&apos;importer&gt;.
        /// </summary>
        public static string DecryptManyPousBeforeImporting {
            get {
                return ResourceManager.GetString("DecryptManyPousBeforeImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Décrypetr le POU avant d&apos;importer&gt;.
        /// </summary>
        public static string DecryptOnePouBeforeImporting {
            get {
                return ResourceManager.GetString("DecryptOnePouBeforeImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de connexion.
        /// </summary>
        public static string DefaultDescriptionConnectionInfo {
            get {
                return ResourceManager.GetString("DefaultDescriptionConnectionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information d&apos;équipement.
        /// </summary>
        public static string DefaultDescriptionDeviceInfo {
            get {
                return ResourceManager.GetString("DefaultDescriptionDeviceInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de la fonction.
        /// </summary>
        public static string DefaultDescriptionFunction {
            get {
                return ResourceManager.GetString("DefaultDescriptionFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description du bloc fonction.
        /// </summary>
        public static string DefaultDescriptionFunctionBlock {
            get {
                return ResourceManager.GetString("DefaultDescriptionFunctionBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de la Bibliothèque GaltaBex.
        /// </summary>
        public static string DefaultDescriptionIsa3Library {
            get {
                return ResourceManager.GetString("DefaultDescriptionIsa3Library", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information du réseau.
        /// </summary>
        public static string DefaultDescriptionNetworkInfo {
            get {
                return ResourceManager.GetString("DefaultDescriptionNetworkInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pou.
        /// </summary>
        public static string DefaultDescriptionPou {
            get {
                return ResourceManager.GetString("DefaultDescriptionPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description du Programme.
        /// </summary>
        public static string DefaultDescriptionProgram {
            get {
                return ResourceManager.GetString("DefaultDescriptionProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IP.
        /// </summary>
        public static string DefaultNameComInterfaceIp {
            get {
                return ResourceManager.GetString("DefaultNameComInterfaceIp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sérial.
        /// </summary>
        public static string DefaultNameComInterfaceSerial {
            get {
                return ResourceManager.GetString("DefaultNameComInterfaceSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simulateur.
        /// </summary>
        public static string DefaultNameComInterfaceSimulator {
            get {
                return ResourceManager.GetString("DefaultNameComInterfaceSimulator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utilisateur.
        /// </summary>
        public static string DefaultNameComInterfaceUser {
            get {
                return ResourceManager.GetString("DefaultNameComInterfaceUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Aucune information&gt;.
        /// </summary>
        public static string DefaultPouDescriptionValue {
            get {
                return ResourceManager.GetString("DefaultPouDescriptionValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot défini.
        /// </summary>
        public static string DefinedWord_Caption {
            get {
                return ResourceManager.GetString("DefinedWord_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot défini.
        /// </summary>
        public static string DefinedWord_Description {
            get {
                return ResourceManager.GetString("DefinedWord_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un mot défini ayant le même nom que {0} a été trouvé..
        /// </summary>
        public static string DefinedWordWithSameNameFound {
            get {
                return ResourceManager.GetString("DefinedWordWithSameNameFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations pour l&apos;équipement.
        /// </summary>
        public static string DeviceInfo {
            get {
                return ResourceManager.GetString("DeviceInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction bloc spécifiques de l&apos;équipement.
        /// </summary>
        public static string DeviceSpecificFunctionBlockDescription {
            get {
                return ResourceManager.GetString("DeviceSpecificFunctionBlockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction spécifiques de l&apos;équipement.
        /// </summary>
        public static string DeviceSpecificFunctionDescription {
            get {
                return ResourceManager.GetString("DeviceSpecificFunctionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Langage spécifique d&apos;équipement.
        /// </summary>
        public static string DeviceSpecificLanguage {
            get {
                return ResourceManager.GetString("DeviceSpecificLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables directes.
        /// </summary>
        public static string DirectVariableDescription {
            get {
                return ResourceManager.GetString("DirectVariableDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cette adresse de variable directe {0} a déjà été utilisée..
        /// </summary>
        public static string DirectVariableDuplicateVariable {
            get {
                return ResourceManager.GetString("DirectVariableDuplicateVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur dans la variable directe {0}..
        /// </summary>
        public static string DirectVariableError {
            get {
                return ResourceManager.GetString("DirectVariableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cette adresse est utilisée par une variable qui se trouve dans un autre programme ayant un nom d&apos;instance identique..
        /// </summary>
        public static string DuplicateVariableModbusAddress {
            get {
                return ResourceManager.GetString("DuplicateVariableModbusAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Types de données élémentaires.
        /// </summary>
        public static string ElementaryDataType_Description {
            get {
                return ResourceManager.GetString("ElementaryDataType_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Erreur de chargement de la grille SFC&gt;.
        /// </summary>
        public static string ErrorAtSfcLoad {
            get {
                return ResourceManager.GetString("ErrorAtSfcLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur dans la vérification.
        /// </summary>
        public static string ErrorChecking {
            get {
                return ResourceManager.GetString("ErrorChecking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cycle à cycle.
        /// </summary>
        public static string ExecutionModeCycleToCycle {
            get {
                return ResourceManager.GetString("ExecutionModeCycleToCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temps réel.
        /// </summary>
        public static string ExecutionModeRealTime {
            get {
                return ResourceManager.GetString("ExecutionModeRealTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données attendu: {0}..
        /// </summary>
        public static string ExpectedDataType {
            get {
                return ResourceManager.GetString("ExpectedDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à informations de l&apos;équipement.
        /// </summary>
        public static string ExpectedDeviceInfo {
            get {
                return ResourceManager.GetString("ExpectedDeviceInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de l&apos;équipement {0}.
        /// </summary>
        public static string ExpectedDeviceInfoName {
            get {
                return ResourceManager.GetString("ExpectedDeviceInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à informations des équipements.
        /// </summary>
        public static string ExpectedDeviceInfoNames {
            get {
                return ResourceManager.GetString("ExpectedDeviceInfoNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à fichier de documents.
        /// </summary>
        public static string ExpectedDocumentFile {
            get {
                return ResourceManager.GetString("ExpectedDocumentFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à action SFC qualifiées.
        /// </summary>
        public static string ExpectedSfcActionQualifiers {
            get {
                return ResourceManager.GetString("ExpectedSfcActionQualifiers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données attendus.
        /// </summary>
        public static string ExpectingDataType {
            get {
                return ResourceManager.GetString("ExpectingDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Doit attendre le type de données: {0}..
        /// </summary>
        public static string ExpectingDataTypeName {
            get {
                return ResourceManager.GetString("ExpectingDataTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le type de données de l&apos;élément.
        /// </summary>
        public static string ExpectingElementDataType {
            get {
                return ResourceManager.GetString("ExpectingElementDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Doit attaendre le type de données de l&apos;élément ayant le nom: {0}..
        /// </summary>
        public static string ExpectingElementDataTypeName {
            get {
                return ResourceManager.GetString("ExpectingElementDataTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variable d&apos;élément possible.
        /// </summary>
        public static string ExpectingElementVariable {
            get {
                return ResourceManager.GetString("ExpectingElementVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Doit attendre une variable d&apos;élément ayant le nom: {0}..
        /// </summary>
        public static string ExpectingElementVariableName {
            get {
                return ResourceManager.GetString("ExpectingElementVariableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attend lien de {0}..
        /// </summary>
        public static string ExpectingLinkFrom {
            get {
                return ResourceManager.GetString("ExpectingLinkFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Doit attendre le lien de l&apos;étape à transition ayant le nom: {0}..
        /// </summary>
        public static string ExpectingLinkStepToTransition {
            get {
                return ResourceManager.GetString("ExpectingLinkStepToTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attend le lien à {0}..
        /// </summary>
        public static string ExpectingLinkTo {
            get {
                return ResourceManager.GetString("ExpectingLinkTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attend le lien de transition à l&apos;étape ayant le nom: {0}..
        /// </summary>
        public static string ExpectingLinkTransitionToStep {
            get {
                return ResourceManager.GetString("ExpectingLinkTransitionToStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètre d&apos;OEM attendu.
        /// </summary>
        public static string ExpectingOEMParameter {
            get {
                return ResourceManager.GetString("ExpectingOEMParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les paramètres OEM élémentaires attend une valeur par défaut valide..
        /// </summary>
        public static string ExpectingOemParameterElementaryDefaultValue {
            get {
                return ResourceManager.GetString("ExpectingOemParameterElementaryDefaultValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attend un port IO tout entier..
        /// </summary>
        public static string ExpectingOneIOPort {
            get {
                return ResourceManager.GetString("ExpectingOneIOPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attend un fournisseur d&apos;usine de pièces i être spécifié pour le pou en cours..
        /// </summary>
        public static string ExpectingPartFactoryProvider {
            get {
                return ResourceManager.GetString("ExpectingPartFactoryProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Expression.
        /// </summary>
        public static string Expression {
            get {
                return ResourceManager.GetString("Expression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bloc fonction externe.
        /// </summary>
        public static string ExternalFunctionBlockDescription {
            get {
                return ResourceManager.GetString("ExternalFunctionBlockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction externe.
        /// </summary>
        public static string ExternalFunctionDescription {
            get {
                return ResourceManager.GetString("ExternalFunctionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La valeur initiale ne peut pas être assignée à la variable locale {0}..
        /// </summary>
        public static string FBInvalidInitialValue {
            get {
                return ResourceManager.GetString("FBInvalidInitialValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description des champs.
        /// </summary>
        public static string FieldDescription {
            get {
                return ResourceManager.GetString("FieldDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de creer l&apos;instance de {0}. Raison: {1}.
        /// </summary>
        public static string FncInvalidInitialValue {
            get {
                return ResourceManager.GetString("FncInvalidInitialValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bloc fonction.
        /// </summary>
        public static string FunctionBlockDescription {
            get {
                return ResourceManager.GetString("FunctionBlockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction.
        /// </summary>
        public static string FunctionDescription {
            get {
                return ResourceManager.GetString("FunctionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options General.
        /// </summary>
        public static string GeneralSettings {
            get {
                return ResourceManager.GetString("GeneralSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Générer l&apos;information de débogage.
        /// </summary>
        public static string GenerateDebugInfo {
            get {
                return ResourceManager.GetString("GenerateDebugInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Si cette option est activéé, l&apos;information de débogage sera généré pour chaque POUs..
        /// </summary>
        public static string GenerateDebugInfoDescription {
            get {
                return ResourceManager.GetString("GenerateDebugInfoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Types de données génériques.
        /// </summary>
        public static string GenericDataTypeDescription {
            get {
                return ResourceManager.GetString("GenericDataTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mots globalement définie pour tous les programmes inclus dans cette ressource..
        /// </summary>
        public static string GlobalDefinedWordsDescription {
            get {
                return ResourceManager.GetString("GlobalDefinedWordsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mots globalement définis.
        /// </summary>
        public static string GlobalDefinedWordsDescriptionName {
            get {
                return ResourceManager.GetString("GlobalDefinedWordsDescriptionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables globales définies pour tous les programmes inclus dans cette ressource..
        /// </summary>
        public static string GlobalVariableDescription {
            get {
                return ResourceManager.GetString("GlobalVariableDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables globales.
        /// </summary>
        public static string GlobalVariables {
            get {
                return ResourceManager.GetString("GlobalVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables globales.
        /// </summary>
        public static string GlobalVariablesName {
            get {
                return ResourceManager.GetString("GlobalVariablesName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contrôle de flux matériel.
        /// </summary>
        public static string HardwareFlowControl {
            get {
                return ResourceManager.GetString("HardwareFlowControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le genereuteur de fichier HIE est introuvable..
        /// </summary>
        public static string HieGeneratorNotFound {
            get {
                return ResourceManager.GetString("HieGeneratorNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le parser de fichier HIE est introuvable, Veuillez redémarrer l&apos;éditeur ZalveLia..
        /// </summary>
        public static string HieParserNotFound {
            get {
                return ResourceManager.GetString("HieParserNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Méthode in-line non supporté..
        /// </summary>
        public static string InlineNotSupported {
            get {
                return ResourceManager.GetString("InlineNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le canal de l&apos;Paramètre d&apos;OEM des E/S est inexploitable.
        /// </summary>
        public static string InoperableIoOemParameterChannel {
            get {
                return ResourceManager.GetString("InoperableIoOemParameterChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur dans l&apos;adressage de la variable directe {0}..
        /// </summary>
        public static string InvalidAddressForDirectVariable {
            get {
                return ResourceManager.GetString("InvalidAddressForDirectVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La longueur du nom du POU {0} combiné avec le nom la variable {1} quelle contient n&apos;est pas valide. Voyez l&apos;aide pour plus d&apos;information..
        /// </summary>
        public static string InvalidCombinedPouAndVariableNameLength {
            get {
                return ResourceManager.GetString("InvalidCombinedPouAndVariableNameLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La longueur du nom est invalide..
        /// </summary>
        public static string InvalidCombinedPouAndVariableNameLengthShort {
            get {
                return ResourceManager.GetString("InvalidCombinedPouAndVariableNameLengthShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de la carte d&apos;E/S.
        /// </summary>
        public static string IoBoardDescription {
            get {
                return ResourceManager.GetString("IoBoardDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E/S de configuration.
        /// </summary>
        public static string IoConfigurationDescription {
            get {
                return ResourceManager.GetString("IoConfigurationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Equipement d&apos;E/S.
        /// </summary>
        public static string IoEquipmentDescription {
            get {
                return ResourceManager.GetString("IoEquipmentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Equipement d&apos;E/S.
        /// </summary>
        public static string IoEquipmentSlotDescription {
            get {
                return ResourceManager.GetString("IoEquipmentSlotDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OEM paramètres.
        /// </summary>
        public static string IoOemParameterDescription {
            get {
                return ResourceManager.GetString("IoOemParameterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;information de débogage est généré.
        /// </summary>
        public static string IsGeneratingDebugInfo {
            get {
                return ResourceManager.GetString("IsGeneratingDebugInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Label.
        /// </summary>
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code des POUs.
        /// </summary>
        public static string LanguageContainerDescription {
            get {
                return ResourceManager.GetString("LanguageContainerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code des POUs.
        /// </summary>
        public static string LanguageContainerDescriptionName {
            get {
                return ResourceManager.GetString("LanguageContainerDescriptionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opération non disponible: Il manque de fabrique de code de POU..
        /// </summary>
        public static string LanguageContainerUnavailable {
            get {
                return ResourceManager.GetString("LanguageContainerUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fournisseur d&apos;usine de pièces de bibliothèque TUX n&apos;est pas disponible.
        /// </summary>
        public static string LibraryPouFactoryUnavailable {
            get {
                return ResourceManager.GetString("LibraryPouFactoryUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables locales qui sont relatives à chaque pou de {0}.
        /// </summary>
        public static string LocalVariableDescription {
            get {
                return ResourceManager.GetString("LocalVariableDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables locales de {0}.
        /// </summary>
        public static string LocalVariables {
            get {
                return ResourceManager.GetString("LocalVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables locales de {0}.
        /// </summary>
        public static string LocalVariablesName {
            get {
                return ResourceManager.GetString("LocalVariablesName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Affichage de l&apos;adresse Modbus.
        /// </summary>
        public static string ModbusAddressDisplayDescription {
            get {
                return ResourceManager.GetString("ModbusAddressDisplayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Décimal.
        /// </summary>
        public static string ModbusAddressDisplayName {
            get {
                return ResourceManager.GetString("ModbusAddressDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nombre de passage.
        /// </summary>
        public static string NbPass {
            get {
                return ResourceManager.GetString("NbPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réseau.
        /// </summary>
        public static string Network {
            get {
                return ResourceManager.GetString("Network", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0}x.
        /// </summary>
        public static string NewVariableIdentifier {
            get {
                return ResourceManager.GetString("NewVariableIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réseau non modifiable..
        /// </summary>
        public static string NonModifiableNetwork {
            get {
                return ResourceManager.GetString("NonModifiableNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information du réseau non modifiable..
        /// </summary>
        public static string NonModifiableNetworkInfo {
            get {
                return ResourceManager.GetString("NonModifiableNetworkInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;N&apos;a pas SFC&gt;.
        /// </summary>
        public static string NoSfc {
            get {
                return ResourceManager.GetString("NoSfc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opérateurs Standard.
        /// </summary>
        public static string OperatorDescription {
            get {
                return ResourceManager.GetString("OperatorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le numéro de la carte est operationnel seulement pour équipements complexes..
        /// </summary>
        public static string OptionalBoardNumberIsOnlyUsedForComplexEquipment {
            get {
                return ResourceManager.GetString("OptionalBoardNumberIsOnlyUsedForComplexEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parité.
        /// </summary>
        public static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Variables directes partiales qui sont relatives à chaque pou de {0}.
        /// </summary>
        public static string PartialDirectVariableDescription {
            get {
                return ResourceManager.GetString("PartialDirectVariableDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Port.
        /// </summary>
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liste des pous.
        /// </summary>
        public static string PouAggregator {
            get {
                return ResourceManager.GetString("PouAggregator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Corps.
        /// </summary>
        public static string PouBody {
            get {
                return ResourceManager.GetString("PouBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le générateur de code de POU est inaccessible..
        /// </summary>
        public static string PouBodyGeneratorNotFound {
            get {
                return ResourceManager.GetString("PouBodyGeneratorNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le POU parent est inaccessible..
        /// </summary>
        public static string PouBodyParentPouNotFound {
            get {
                return ResourceManager.GetString("PouBodyParentPouNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le parseur de code de POU est inaccessible..
        /// </summary>
        public static string PouBodyParserNotFound {
            get {
                return ResourceManager.GetString("PouBodyParserNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Commentaire.
        /// </summary>
        public static string PouComment {
            get {
                return ResourceManager.GetString("PouComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description.
        /// </summary>
        public static string PouDescription {
            get {
                return ResourceManager.GetString("PouDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Arithmétiques.
        /// </summary>
        public static string PouGroupNameArithmetic {
            get {
                return ResourceManager.GetString("PouGroupNameArithmetic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manipulations de tableaux.
        /// </summary>
        public static string PouGroupNameArrayManip {
            get {
                return ResourceManager.GetString("PouGroupNameArrayManip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opérations binaires.
        /// </summary>
        public static string PouGroupNameBinOps {
            get {
                return ResourceManager.GetString("PouGroupNameBinOps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opérations booléennes.
        /// </summary>
        public static string PouGroupNameBoolOps {
            get {
                return ResourceManager.GetString("PouGroupNameBoolOps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comparateurs.
        /// </summary>
        public static string PouGroupNameComparators {
            get {
                return ResourceManager.GetString("PouGroupNameComparators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Convertisseurs.
        /// </summary>
        public static string PouGroupNameConverters {
            get {
                return ResourceManager.GetString("PouGroupNameConverters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonctions de convertions.
        /// </summary>
        public static string PouGroupNameConvertionFunction {
            get {
                return ResourceManager.GetString("PouGroupNameConvertionFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compteurs.
        /// </summary>
        public static string PouGroupNameCounter {
            get {
                return ResourceManager.GetString("PouGroupNameCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manipulations de données.
        /// </summary>
        public static string PouGroupNameDataManip {
            get {
                return ResourceManager.GetString("PouGroupNameDataManip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichiers.
        /// </summary>
        public static string PouGroupNameFile {
            get {
                return ResourceManager.GetString("PouGroupNameFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Interne.
        /// </summary>
        public static string PouGroupNameInternal {
            get {
                return ResourceManager.GetString("PouGroupNameInternal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contrôles de procédé.
        /// </summary>
        public static string PouGroupNameProcessControl {
            get {
                return ResourceManager.GetString("PouGroupNameProcessControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SFC.
        /// </summary>
        public static string PouGroupNameSFC {
            get {
                return ResourceManager.GetString("PouGroupNameSFC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Générations de signaux.
        /// </summary>
        public static string PouGroupNameSignalGen {
            get {
                return ResourceManager.GetString("PouGroupNameSignalGen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manipulations de chaînes de caractères.
        /// </summary>
        public static string PouGroupNameStringManip {
            get {
                return ResourceManager.GetString("PouGroupNameStringManip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Système.
        /// </summary>
        public static string PouGroupNameSystem {
            get {
                return ResourceManager.GetString("PouGroupNameSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temporels.
        /// </summary>
        public static string PouGroupNameTime {
            get {
                return ResourceManager.GetString("PouGroupNameTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion d&apos;alarmes.
        /// </summary>
        public static string PouGroupNameAlarmMan {
            get {
                return ResourceManager.GetString("PouGroupNameAlarmMan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définie par l&apos;utilisateur dans l&apos;application.
        /// </summary>
        public static string PouGroupNameUserDefinedInApplication {
            get {
                return ResourceManager.GetString("PouGroupNameUserDefinedInApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définie par l&apos;utilisateur dans une librairie.
        /// </summary>
        public static string PouGroupNameUserDefinedInLibrary {
            get {
                return ResourceManager.GetString("PouGroupNameUserDefinedInLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à En ligne.
        /// </summary>
        public static string PouInline {
            get {
                return ResourceManager.GetString("PouInline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Langage.
        /// </summary>
        public static string PouLanguage {
            get {
                return ResourceManager.GetString("PouLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom.
        /// </summary>
        public static string PouName {
            get {
                return ResourceManager.GetString("PouName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        public static string PouType {
            get {
                return ResourceManager.GetString("PouType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un POU ayant le même nom que {0} a été trouvé..
        /// </summary>
        public static string PouWithSameNameFound {
            get {
                return ResourceManager.GetString("PouWithSameNameFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le générateur de code de ressource est inaccessible..
        /// </summary>
        public static string PplGeneratorNotFound {
            get {
                return ResourceManager.GetString("PplGeneratorNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le parseur de code de ressource est inaccessible..
        /// </summary>
        public static string PplParserNotFound {
            get {
                return ResourceManager.GetString("PplParserNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Programme.
        /// </summary>
        public static string ProgramDescription {
            get {
                return ResourceManager.GetString("ProgramDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Projet.
        /// </summary>
        public static string ProjectCodeGenerationFormat {
            get {
                return ResourceManager.GetString("ProjectCodeGenerationFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lecture.
        /// </summary>
        public static string ReadAccess {
            get {
                return ResourceManager.GetString("ReadAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lecture/écriture.
        /// </summary>
        public static string ReadWriteAccess {
            get {
                return ResourceManager.GetString("ReadWriteAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liste des ressources.
        /// </summary>
        public static string ResAggregator {
            get {
                return ResourceManager.GetString("ResAggregator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ressource.
        /// </summary>
        public static string ResourceDescription {
            get {
                return ResourceManager.GetString("ResourceDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Essai.
        /// </summary>
        public static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le retourné valeur du POU a été enlevé.
        /// </summary>
        public static string ReturnTypeVariableUnavailable {
            get {
                return ResourceManager.GetString("ReturnTypeVariableUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le parser de code de ressource des appareils est inaccessible..
        /// </summary>
        public static string RscDefParserNotFound {
            get {
                return ResourceManager.GetString("RscDefParserNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le parser de code de ressource est inaccessible..
        /// </summary>
        public static string RscParserNotFound {
            get {
                return ResourceManager.GetString("RscParserNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de supprimer la dernière barreau..
        /// </summary>
        public static string RungCannnotBeEmpty {
            get {
                return ResourceManager.GetString("RungCannnotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations circuit série.
        /// </summary>
        public static string SerialConnectionInfoCategory {
            get {
                return ResourceManager.GetString("SerialConnectionInfoCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations pour moniteur de réseau.
        /// </summary>
        public static string SharedConnectionInfoCategory {
            get {
                return ResourceManager.GetString("SharedConnectionInfoCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Te répondeur.
        /// </summary>
        public static string Slave {
            get {
                return ResourceManager.GetString("Slave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hôte IP.
        /// </summary>
        public static string SocketHostIp {
            get {
                return ResourceManager.GetString("SocketHostIp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Port.
        /// </summary>
        public static string SocketPort {
            get {
                return ResourceManager.GetString("SocketPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Décrypter le POU avant d&apos;exportation&gt;.
        /// </summary>
        public static string SourceLsfFileEncrypted {
            get {
                return ResourceManager.GetString("SourceLsfFileEncrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bloc fonction standard.
        /// </summary>
        public static string StandardFunctionBlockDescription {
            get {
                return ResourceManager.GetString("StandardFunctionBlockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction standard.
        /// </summary>
        public static string StandardFunctionDescription {
            get {
                return ResourceManager.GetString("StandardFunctionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bits d&apos;arrêts.
        /// </summary>
        public static string StopBits {
            get {
                return ResourceManager.GetString("StopBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il y a une erreur de syntaxe à proximité de {0}..
        /// </summary>
        public static string SyntaxError {
            get {
                return ResourceManager.GetString("SyntaxError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bloc fonction systeme.
        /// </summary>
        public static string SystemFunctionBlockDescription {
            get {
                return ResourceManager.GetString("SystemFunctionBlockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction système.
        /// </summary>
        public static string SystemFunctionDescription {
            get {
                return ResourceManager.GetString("SystemFunctionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target.
        /// </summary>
        public static string Target {
            get {
                return ResourceManager.GetString("Target", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de connexion TCP, UDP et Ethernet.
        /// </summary>
        public static string TcpIpConnectionInfoCategory {
            get {
                return ResourceManager.GetString("TcpIpConnectionInfoCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Délai d&apos;attente pour la réponse.
        /// </summary>
        public static string TimeOut {
            get {
                return ResourceManager.GetString("TimeOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trop de cible dans le projet. Vérifiez que la propriété Cible de la ressource n&apos;est pas partagée entre plusieurs ressources..
        /// </summary>
        public static string TooManyTargetsError {
            get {
                return ResourceManager.GetString("TooManyTargetsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier de variables local inaccessible..
        /// </summary>
        public static string UnableLoadLocalVariables {
            get {
                return ResourceManager.GetString("UnableLoadLocalVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} est non installé..
        /// </summary>
        public static string UnableLoadProjectComment {
            get {
                return ResourceManager.GetString("UnableLoadProjectComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier de documents inaccessible..
        /// </summary>
        public static string UnableLoadProjectDocumentation {
            get {
                return ResourceManager.GetString("UnableLoadProjectDocumentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier des propriétés de projet inaccessible..
        /// </summary>
        public static string UnableLoadProjectProperties {
            get {
                return ResourceManager.GetString("UnableLoadProjectProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de sauvegarder le commentaire du projet. Vérifiez si le produit est installé..
        /// </summary>
        public static string UnableSaveProjectComment {
            get {
                return ResourceManager.GetString("UnableSaveProjectComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de sauvegarder la documentation du projet..
        /// </summary>
        public static string UnableSaveProjectDocumentation {
            get {
                return ResourceManager.GetString("UnableSaveProjectDocumentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de sauvegarder les propriétés du projet..
        /// </summary>
        public static string UnableSaveProjectProperties {
            get {
                return ResourceManager.GetString("UnableSaveProjectProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validateur de type de donnée non défini..
        /// </summary>
        public static string UndefinedDataTypeValidator {
            get {
                return ResourceManager.GetString("UndefinedDataTypeValidator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de bibliothèque pour importer inexistant.
        /// </summary>
        public static string UndefinedImportLibrary {
            get {
                return ResourceManager.GetString("UndefinedImportLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Usine de conteneurs de langue de texte non défini..
        /// </summary>
        public static string UndefinedTextLanguageContainerFactory {
            get {
                return ResourceManager.GetString("UndefinedTextLanguageContainerFactory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Validateur de variable non défini..
        /// </summary>
        public static string UndefinedVariableValidator {
            get {
                return ResourceManager.GetString("UndefinedVariableValidator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information de réseau inattendue..
        /// </summary>
        public static string UnecpectedNetworkInfo {
            get {
                return ResourceManager.GetString("UnecpectedNetworkInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations du réseau {0} inattendu..
        /// </summary>
        public static string UnecpectedNetworkInfoName {
            get {
                return ResourceManager.GetString("UnecpectedNetworkInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La longueur de dimension de tableau inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedArrayDimensionLength {
            get {
                return ResourceManager.GetString("UnexpectedArrayDimensionLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inattendu type d&apos;élément de tableau..
        /// </summary>
        public static string UnexpectedArrayItemType {
            get {
                return ResourceManager.GetString("UnexpectedArrayItemType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inattendu type d&apos;élément de tableau &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedArrayItemTypeName {
            get {
                return ResourceManager.GetString("UnexpectedArrayItemTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Longueur inattendue de tableau &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedArrayLength {
            get {
                return ResourceManager.GetString("UnexpectedArrayLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Longueurs inattendue des tableaux min &apos;{0}&apos; et max {1}..
        /// </summary>
        public static string UnexpectedArrayLengthMinMax {
            get {
                return ResourceManager.GetString("UnexpectedArrayLengthMinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Source de canal inattendue..
        /// </summary>
        public static string UnexpectedChannelSource {
            get {
                return ResourceManager.GetString("UnexpectedChannelSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Source de canal {0} inattendue.
        /// </summary>
        public static string UnexpectedChannelSourceName {
            get {
                return ResourceManager.GetString("UnexpectedChannelSourceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Encodage inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedCharEncoding {
            get {
                return ResourceManager.GetString("UnexpectedCharEncoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à POU enfant inattendue..
        /// </summary>
        public static string UnexpectedChildPou {
            get {
                return ResourceManager.GetString("UnexpectedChildPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à POU enfant inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedChildPouName {
            get {
                return ResourceManager.GetString("UnexpectedChildPouName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Port de communication inattendu pour &apos;{0}&apos; de réseau com interface..
        /// </summary>
        public static string UnexpectedComPortForNetworkComInterface {
            get {
                return ResourceManager.GetString("UnexpectedComPortForNetworkComInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Port de communication inattendu pour &apos;{0}&apos; de réseau com interface..
        /// </summary>
        public static string UnexpectedComPortForNetworkComInterfaceName {
            get {
                return ResourceManager.GetString("UnexpectedComPortForNetworkComInterfaceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inattendu convertissante fonction de point où rien n&apos;a été trouvé..
        /// </summary>
        public static string UnexpectedConversionFunction {
            get {
                return ResourceManager.GetString("UnexpectedConversionFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Signature de variable directe inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedDirectVariableSignature {
            get {
                return ResourceManager.GetString("UnexpectedDirectVariableSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Signature de variable directe inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedDirectVariableSignatureName {
            get {
                return ResourceManager.GetString("UnexpectedDirectVariableSignatureName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Taille de variable directe inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedDirectVariableSize {
            get {
                return ResourceManager.GetString("UnexpectedDirectVariableSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données élémentaire inattendu..
        /// </summary>
        public static string UnexpectedElementaryType {
            get {
                return ResourceManager.GetString("UnexpectedElementaryType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données élémentaire inattendu &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedElementaryTypeName {
            get {
                return ResourceManager.GetString("UnexpectedElementaryTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données d&apos;élément inattendu..
        /// </summary>
        public static string UnexpectedElementDataType {
            get {
                return ResourceManager.GetString("UnexpectedElementDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données d&apos;élément inattendu &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedElementDataTypeName {
            get {
                return ResourceManager.GetString("UnexpectedElementDataTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de donnée stockage inattendu..
        /// </summary>
        public static string UnexpectedEnumDataType {
            get {
                return ResourceManager.GetString("UnexpectedEnumDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nature de variable de port d&apos;E/S inattendue..
        /// </summary>
        public static string UnexpectedIOPortVariableKind {
            get {
                return ResourceManager.GetString("UnexpectedIOPortVariableKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nature de POU de bibliothèque inattendue..
        /// </summary>
        public static string UnexpectedLibraryPouKind {
            get {
                return ResourceManager.GetString("UnexpectedLibraryPouKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liens SFC plusieurs-à-plusieurs incontrôlables incontrôlables..
        /// </summary>
        public static string UnexpectedManyToManySfcLinks {
            get {
                return ResourceManager.GetString("UnexpectedManyToManySfcLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format de l&apos;adresse de Modbus inattendu &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedModbusAddressFormat {
            get {
                return ResourceManager.GetString("UnexpectedModbusAddressFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à un lien orphelin inattendu..
        /// </summary>
        public static string UnexpectedOrphanLink {
            get {
                return ResourceManager.GetString("UnexpectedOrphanLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de projet inattendu &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedProjectFileName {
            get {
                return ResourceManager.GetString("UnexpectedProjectFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Redéfinition du type inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedRedefinitionDataTpye {
            get {
                return ResourceManager.GetString("UnexpectedRedefinitionDataTpye", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cible inattendue de ressource..
        /// </summary>
        public static string UnexpectedResourceTarget {
            get {
                return ResourceManager.GetString("UnexpectedResourceTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cible de ressource {0} inattendue.
        /// </summary>
        public static string UnexpectedResourceTargetName {
            get {
                return ResourceManager.GetString("UnexpectedResourceTargetName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Qualifieur d&apos;action SFC inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedSfcActionQualifier {
            get {
                return ResourceManager.GetString("UnexpectedSfcActionQualifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de stockage inattendu..
        /// </summary>
        public static string UnexpectedStandardDataType {
            get {
                return ResourceManager.GetString("UnexpectedStandardDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Longueur de chaîne inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedStringLength {
            get {
                return ResourceManager.GetString("UnexpectedStringLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Longueurs inattendue du min &apos;{0}&apos; et du max &apos;{1}&apos; de la chaîne..
        /// </summary>
        public static string UnexpectedStringLengthMinMax {
            get {
                return ResourceManager.GetString("UnexpectedStringLengthMinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données de structure inattendue..
        /// </summary>
        public static string UnexpectedStructureDataType {
            get {
                return ResourceManager.GetString("UnexpectedStructureDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de données par bande inattendue..
        /// </summary>
        public static string UnexpectedSubrangeDataType {
            get {
                return ResourceManager.GetString("UnexpectedSubrangeDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Format de valeur inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedValueFormat {
            get {
                return ResourceManager.GetString("UnexpectedValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de variable inattendue..
        /// </summary>
        public static string UnexpectedVariableKind {
            get {
                return ResourceManager.GetString("UnexpectedVariableKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Taille de variable inattendue &apos;{0}&apos;..
        /// </summary>
        public static string UnexpectedVariableSize {
            get {
                return ResourceManager.GetString("UnexpectedVariableSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bloc fonction défini par l&apos;utilisateur.
        /// </summary>
        public static string UserFunctionBlockDescription {
            get {
                return ResourceManager.GetString("UserFunctionBlockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction défini par l&apos;utilisateur.
        /// </summary>
        public static string UserFunctionDescription {
            get {
                return ResourceManager.GetString("UserFunctionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur pas la plus valable..
        /// </summary>
        public static string ValueNotLinkable {
            get {
                return ResourceManager.GetString("ValueNotLinkable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur du type.
        /// </summary>
        public static string ValueOfTypeDescription {
            get {
                return ResourceManager.GetString("ValueOfTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;adresse de Modbus ne peut pas être utilisé par la variable externe..
        /// </summary>
        public static string VariableModbusAddressNotPermitted {
            get {
                return ResourceManager.GetString("VariableModbusAddressNotPermitted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;adresse de Modbus est hors de la gamme..
        /// </summary>
        public static string VariableModbusOutOfRange {
            get {
                return ResourceManager.GetString("VariableModbusOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;adresse de Modbus &apos;{0}&apos; est hors de la gamme de la min &apos;{1}&apos; à maximum &apos;{2}&apos;..
        /// </summary>
        public static string VariableModbusOutOfRangeMinMax {
            get {
                return ResourceManager.GetString("VariableModbusOutOfRangeMinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une variable ayant le même nom que {0} a été trouvé..
        /// </summary>
        public static string VariableWithSameNameFound {
            get {
                return ResourceManager.GetString("VariableWithSameNameFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Des paramètres ont été changés. Vous devrez peut-être actualiser certaines vues pour voir tout le projet..
        /// </summary>
        public static string WarningRefreshNeededSettingsChanged {
            get {
                return ResourceManager.GetString("WarningRefreshNeededSettingsChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Écriture.
        /// </summary>
        public static string WriteAccess {
            get {
                return ResourceManager.GetString("WriteAccess", resourceCulture);
            }
        }
    }
}
