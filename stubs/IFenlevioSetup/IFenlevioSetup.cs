// Stand-in for the API of the installer engine (the setup host that loads the install plug-ins).
// The engine is a host and is not rebuilt: these are only the types and members that the
// CommonInstallPlugin plug-ins call. A host (e.g. stubs/SetupEngineExample) implements them.
namespace IFenlevioSetup
{
    /// <summary>How the setup runs. Plug-ins of different engine versions name silent mode
    /// Silent or eSilent; both are the same mode.</summary>
    public enum InstallUIMode
    {
        Full,
        Basic,
        UI_Hide,
        Silent,
        eSilent = Silent
    }

    /// <summary>Kind of an unattended (command-line) parameter asked by a plug-in.</summary>
    public enum UnattendedParamType
    {
        eString,
        ePath
    }

    /// <summary>Kind of an MSI property that a plug-in sets on a product.</summary>
    public enum MsiPropertyType
    {
        ePublic,
        ePrivate
    }

    /// <summary>The stage of the install for which the engine calls a plug-in.</summary>
    public interface IFenlevioSetupStage
    {
        bool IsStage_Initialize();
        bool IsStage_ProductSelectedForInstallChanged();
        bool IsStage_SetupLanguageChanged();
        bool IsStage_PreConfigureFeatures();
        bool IsStage_PreInstall();
        bool IsStage_PostInstall();
    }

    /// <summary>The engine's services to a plug-in: the log, the UI state and the questions it
    /// answers.</summary>
    public interface IFenlevioSetupCallback
    {
        /// <summary>Writes one line to the setup log; the parts are joined as text.</summary>
        void WriteToLog(params object[] message);
        InstallUIMode GetInstallUIMode();
        bool IsContinuing();
        bool IsPlaybackMode();
        bool IsInstallMode();
        string GetSoftwareBundleEdition();
        void ShowExceptionPage(string title, string message, bool showHelp, string helpUrl, string detail, bool exitSetup);
        void SetRootInstallPath(string path);
        void AddToBackupList(string folder);
        void SetActionText(string text);
        void DisableInstallNow();
        void EnableNextButton(bool enable);
    }

    /// <summary>The product (one package of the setup) that a stage is run for.</summary>
    public interface IFenlevioSetupProduct
    {
        string GetName();
        bool IsInstalled();
        bool IsUpgrade();
        bool IsSelectedForInstall();
        void SetSelectedForInstall(bool selected);
        void SetRequired(bool required);
        void SetExtraCommandLineString(string commandLine, bool replace);
        void SetMsiProperty(MsiPropertyType type, string property);
        void OutputStringToConsole(string text, bool newLine);
        /// <summary>Reads an unattended parameter of the setup into value; value is left as it
        /// is when the parameter was not given.</summary>
        void GetPluginParameter(string name, UnattendedParamType type, ref string value, bool required);
        void SetInvalidParameter(string name);
        void AddPluginPageWithIdentify(IInstallPage page, string identifier);
    }

    /// <summary>A wizard page that a plug-in adds to the setup.</summary>
    public interface IInstallPage
    {
        bool ShouldSkip();
        bool OnNext();
        void Reload();
        bool ShouldReload();
        void ReloadRequired();
    }
}
