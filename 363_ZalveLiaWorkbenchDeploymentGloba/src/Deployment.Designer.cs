#define CODE_ANALYSIS

namespace ZalveLia.Workbench.Deployment.Globalization {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des textes localisés.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Deployment {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Deployment() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Workbench.Deployment.Globalization.Deployment", typeof(Deployment).Assembly);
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
        ///   Recherche une chaîne localisée semblable à Ajouter un nouvel équipement.
        /// </summary>
        public static string AddNewDevice {
            get {
                return ResourceManager.GetString("AddNewDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un nouvel équipement à partir d&apos;un modèle.
        /// </summary>
        public static string AddNewDeviceFromTemplate {
            get {
                return ResourceManager.GetString("AddNewDeviceFromTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un réseau.
        /// </summary>
        public static string AddNewNetwork {
            get {
                return ResourceManager.GetString("AddNewNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleurs.
        /// </summary>
        public static string CategoryColor {
            get {
                return ResourceManager.GetString("CategoryColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options de présentation.
        /// </summary>
        public static string CategoryLayout {
            get {
                return ResourceManager.GetString("CategoryLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Propriétés....
        /// </summary>
        public static string ContextMenuItem_Properties {
            get {
                return ResourceManager.GetString("ContextMenuItem_Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vue du déploiement.
        /// </summary>
        public static string DeploymentView {
            get {
                return ResourceManager.GetString("DeploymentView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Décalage de position des équipements pour chaque nouvelle ligne du réseau (pourcentage).
        /// </summary>
        public static string DescriptionDevicePositionOffsetPerRow {
            get {
                return ResourceManager.GetString("DescriptionDevicePositionOffsetPerRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nombre d&apos;équipement maximum sur chaque ligne du réseau.
        /// </summary>
        public static string DescriptionNbDevicePerRow {
            get {
                return ResourceManager.GetString("DescriptionNbDevicePerRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur de l&apos;état Arrêt en attente.
        /// </summary>
        public static string DescriptionStatusBreakColor {
            get {
                return ResourceManager.GetString("DescriptionStatusBreakColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur de l&apos;état Erreur.
        /// </summary>
        public static string DescriptionStatusErrorColor {
            get {
                return ResourceManager.GetString("DescriptionStatusErrorColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur de l&apos;état Arrêt sur état.
        /// </summary>
        public static string DescriptionStatusIdleColor {
            get {
                return ResourceManager.GetString("DescriptionStatusIdleColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur de l&apos;état Hors-ligne.
        /// </summary>
        public static string DescriptionStatusOfflineColor {
            get {
                return ResourceManager.GetString("DescriptionStatusOfflineColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur de l&apos;état Opérationel.
        /// </summary>
        public static string DescriptionStatusRunColor {
            get {
                return ResourceManager.GetString("DescriptionStatusRunColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur de l&apos;état Arrêt MMI.
        /// </summary>
        public static string DescriptionStatusStopColor {
            get {
                return ResourceManager.GetString("DescriptionStatusStopColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur de l&apos;état Inconnu.
        /// </summary>
        public static string DescriptionStatusUnknownColor {
            get {
                return ResourceManager.GetString("DescriptionStatusUnknownColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée contenant l&apos;adresse de l&apos;aide du déploiement.
        /// </summary>
        public static string HelpDeployment {
            get {
                return ResourceManager.GetString("HelpDeployment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Décalage de position des équipements pour chaque nouvelle ligne du réseau.
        /// </summary>
        public static string NameDevicePositionOffsetPerRow {
            get {
                return ResourceManager.GetString("NameDevicePositionOffsetPerRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Equipements par ranger.
        /// </summary>
        public static string NameNbDevicePerRow {
            get {
                return ResourceManager.GetString("NameNbDevicePerRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Arrêt en attente.
        /// </summary>
        public static string NameStatusBreakColor {
            get {
                return ResourceManager.GetString("NameStatusBreakColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur.
        /// </summary>
        public static string NameStatusErrorColor {
            get {
                return ResourceManager.GetString("NameStatusErrorColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Arrêt sur état.
        /// </summary>
        public static string NameStatusIdleColor {
            get {
                return ResourceManager.GetString("NameStatusIdleColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hors-ligne.
        /// </summary>
        public static string NameStatusOfflineColor {
            get {
                return ResourceManager.GetString("NameStatusOfflineColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opérationnel.
        /// </summary>
        public static string NameStatusRunColor {
            get {
                return ResourceManager.GetString("NameStatusRunColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Arrêt MMI.
        /// </summary>
        public static string NameStatusStopColor {
            get {
                return ResourceManager.GetString("NameStatusStopColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inconnu.
        /// </summary>
        public static string NameStatusUnknownColor {
            get {
                return ResourceManager.GetString("NameStatusUnknownColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Propriétés de l&apos;équipement.
        /// </summary>
        public static string PropertyPageTitle_DevicePage {
            get {
                return ResourceManager.GetString("PropertyPageTitle_DevicePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Propriétés du réseau.
        /// </summary>
        public static string PropertyPageTitle_NetworkPage {
            get {
                return ResourceManager.GetString("PropertyPageTitle_NetworkPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Propriétés de la forme.
        /// </summary>
        public static string PropertyPageTitle_ShapePage {
            get {
                return ResourceManager.GetString("PropertyPageTitle_ShapePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reconstruire la présentation.
        /// </summary>
        public static string RebuildLayout {
            get {
                return ResourceManager.GetString("RebuildLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vues.
        /// </summary>
        public static string SolutionExplorerNodeCaptionSolutionViews {
            get {
                return ResourceManager.GetString("SolutionExplorerNodeCaptionSolutionViews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Poste de travail.
        /// </summary>
        public static string Workstation {
            get {
                return ResourceManager.GetString("Workstation", resourceCulture);
            }
        }
    }
}
