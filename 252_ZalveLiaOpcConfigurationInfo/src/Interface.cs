namespace ZalveLia.Opc.ConfigurationInfo
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    #region Config

    /// <summary>
    /// Typed view of the settings. The Boolean members are backed by strings in Config, and their
    /// getters can throw on invalid text.
    /// </summary>
    public interface IConfiguration
    {
        // Document
        Version DocumentVersion { get; }
        // Project
        string ProjectPath { get; set; }
        /// <summary>
        /// Root folder for the multiple-project search.
        /// </summary>
        string MultipleProjectRootPath { get; set; }
        /// <summary>
        /// Niveau maximum d'examen des sous-dossiers en recherche multiple
        /// </summary>
        int MultipleProjectMaxDepth { get; set; }
        /// <summary>
        /// Utilise la recherche multiple
        /// </summary>
        bool UseMultipleProject { get; set; }
        /// <summary>
        /// Type d'environnement Zalvelia
        /// </summary>
        ZalveliaProjectType ProjectType { get; set; }
        // Target
        ZalveliaTargetType TargetType { get; set; }
        /// <summary>
        /// Réseau de liaison utilisé
        /// </summary>
        string DownloadNetwork { get; set; }
        /// <summary>
        /// Port TCP à utiliser pour la connexion au Simulateur ou CSim
        /// </summary>
        int TargetPortNumber { get; set; }
        /// <summary>
        /// Muménipicateur de timeout IXL (0 à 15)
        /// </summary>
        byte IxlTimeoutMultiFactor { get; set; }
        /// <summary>
        /// Durée entre deux connexions à la carte
        /// </summary>
        int ConnectRetryTimeInterval { get; set; } // ms
        /// <summary>
        /// Durée d'attente de la réponse à la connexion à la carte
        /// </summary>
        int ConnectNoResponseTimeOut { get; set; } // ms
        // Start
        /// <summary>
        /// Temps d'attente avant d'afficher la boîte de dialogue de gestion l'exécution, valeur 0: première question posée immédiatement, valeur 65535: jamais
        /// </summary>
        int ResourceStartDialogDelay { get; set; } // ms
        /// <summary>
        /// Configuration régionale par défaut.
        /// </summary>
        int CultureCode { get; set; }
        // UI
        /// <summary>
        /// Désactiver les boîtes de dialogue
        /// </summary>
        bool HideMessageBoxes { get; set; }
        /// <summary>
        /// Surveiller la variable des opérations en cours sur la carte / moteur
        /// </summary>
        bool UseManagementVariable { get; set; }
        /// <summary>
        /// Lock SingleMember update
        /// </summary>
        bool UseLockingSingleMember { get; set; }
        /// <summary>
        /// automatically adds Get Access for Each Item if it is not READMODE
        /// </summary>
        bool UseAutoRestAccessGetOnAllButWrite { get; set; }
        /// <summary>
        /// automatically adds Get Access for Each Item if it is WRITEMODE
        /// </summary>
        bool UseAutoRestAccessGetOnWrite { get; set; }
        /// <summary>
        /// pourcentage du téléchargement actuel dans le fichier.
        /// </summary>
        bool UseDownloadProgressByFile { get; set; }
        /// <summary>
        /// seuil de fréquence pour la pourcentage d'affichage du téléchargement.
        /// </summary>
        /// <remarks>0: display every 1%, 1: display every 2%, 2 : display every 5% >2 display every 10%.</remarks>
        byte DownloadProgressDisplayThreshHold { get; set; }
        /// <summary>
        /// active le log des modules chargées .
        /// </summary>
        bool LogLoadedElements { get; set; }
        /// <summary>
        /// chaque combien de ms on affiche l'état du chargement.
        /// </summary>
        int IntervalForLoggingLoadedElements { get; set; }
        /// <summary>
        /// Nombre d'essais du Ping
        /// </summary>
        int PingRetries { get; set; }
        /// <summary>
        /// Nombre maximum d'essais de connexion à la carte
        /// </summary>
        int ConnectMaxRetries { get; set; }
    }

    #endregion

    #region IDocument

    /// <summary>
    /// Liner les configurations (XML <--> Objet).
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// Importer la configuration dans un objet depuis le fichier.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        IConfiguration Load(string path);
        /// <summary>
        /// Importer la configuration dans un objet depuis le flux.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        IConfiguration Load(Stream stream);
        /// <summary>
        /// Enregister la configuration dans un fichier.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="path"></param>
        void Save(IConfiguration value, string path);
    }

    #endregion

    #region IsagraeType

    /// <summary>
    /// Type of ZalveLia environment
    /// </summary>
    public enum ZalveliaProjectType
    {
        /// <summary>
        /// The six IEC Workbench compiler environment
        /// </summary>
        [XmlEnum(Name = "0")]
        Galtabex = 0,
        /// <summary>
        /// The five IEC Workbench compiler environment
        /// </summary>
        [XmlEnum(Name = "1")]
        Zalvelia5,
    }

    /// <summary>
    /// Type of detected ZalveLia target
    /// </summary>
    public enum ZalveliaTargetType
    {
        /// <summary>
        /// ZalveLia Simulator V3.5+ - use DDE.
        /// </summary>
        [XmlEnum(Name = "0")]
        Simulator = 0,
        /// <summary>
        /// ZalveLia target TIC.
        /// </summary>
        [XmlEnum(Name = "1")]
        Tic,
        /// <summary>
        /// ZalveLia target C / ARM devices.
        /// </summary>
        [XmlEnum(Name = "2")]
        C, // Compilo C / ARM
    }

    #endregion
}
