// The older drive data model's result and wizard-browser contracts that this browser answers to;
// the host that opens the browser calls it through IWizardBrowser and IWizardBrowser2. Only what
// the browser uses stands here; results are the drive model's Result (success is null).
using System.Collections.Generic;
using System.Windows.Forms;
using UdcHostAppType = LORLEVEX.DrivePresentationModels.PresentationModels.UdcHostAppType;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using RA.IDF.BasicObjects;
using RA.IDF.GUI.IBaseUserControl;
using GalroLiaIDF;

namespace RA.IDF.BasicObjects
{
    /// <summary>
    /// The text of a failed result: what the user is told, and what goes to the log.
    /// </summary>
    public class ResultInfoErrorText
    {
        public ResultInfoErrorText(string message, string logInfo)
        {
            Message = message;
            LogInfo = logInfo;
        }

        public string Message { get; private set; }

        public string LogInfo { get; private set; }
    }

    /// <summary>
    /// A result of the browser's calls. Failures are Result objects; success is null, as for Result.
    /// </summary>
    public class ResultInfo : Result
    {
        public ResultInfo(bool success, ResultInfoErrorText errorText)
            : base(errorText.LogInfo, errorText.Message)
        {
        }

        public static new ResultInfo GetSuccessResult()
        {
            return null;
        }
    }
}

namespace RA.IDF.ActionButton.Wizards
{
    /// <summary>
    /// The wizard browser as the host calls it for a drive module.
    /// </summary>
    public interface IWizardBrowser
    {
        IWizardBrowser CreateNewBrowser();

        bool HasDiagrams(IModule module, UdcHostAppType hostApp);

        bool HasWizards(IModule module, UdcHostAppType hostApp);

        ResultInfo GetDiagramsForm(IModule module, UdcHostAppType hostApp, out Form diagramForm);

        void LaunchWizardBrowser(IWin32Window ownerWindow, IModule module, UdcHostAppType hostApp);
    }

    /// <summary>
    /// The same calls for a host that hands in itself (IUDCHost).
    /// </summary>
    public interface IWizardBrowser2
    {
        bool HasDiagrams(IModule module, UdcHostAppType hostApp, IUDCHost udcHost);

        ResultInfo GetDiagrams(IModule module, UdcHostAppType hostApp, out bool hasDiagrams, IUDCHost udcHost);

        bool HasWizards(IModule module, UdcHostAppType hostApp, IUDCHost udcHost);

        ResultInfo GetListOfWizards(IModule module, ClientLevelFlags clientInstallLevel, UdcHostAppType hostApp, out List<CompatibleWizard> wizards, IUDCHost udcHost);

        void LaunchWizardBrowser(IWin32Window ownerWindow, IModule module, UdcHostAppType hostApp, IUDCHost udcHost);

        ResultInfo GetDiagramsForm(IModule module, UdcHostAppType hostApp, out Form diagramForm, IUDCHost udcHost);
    }
}
