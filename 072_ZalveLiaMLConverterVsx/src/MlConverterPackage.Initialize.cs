using System;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using ZalveLia.MLConverter.CAMCCW;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Start of the package: the services it declares (the CCW project helper, the GUID service,
    /// the log, the conversion reports), the "Convert" menu command, the solution and build
    /// listeners, then an unattended conversion when the command line asks for one.
    /// </summary>
    public sealed partial class MlConverterPackage
    {
        protected override void Initialize()
        {
            base.Initialize();

            IServiceContainer container = this;
            container.AddService(typeof(log4net.ILog), InitializeLog.SetupLogs(), true);
            container.AddService(typeof(SCCWProject), new CCWProject(), true);
            container.AddService(typeof(SGuidService), new GuidService(), true);
            container.AddService(typeof(IReportGenerator), new ReportGenerator(), true);

            var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (mcs != null)
            {
                showMlConverterMenuCommand = new OleMenuCommand(ShowMlConverter, new CommandID(GuidList.GuidMlConverterCmdSet, 0x0101));
                showMlConverterMenuCommand.BeforeQueryStatus += BeforeQueryStatus;
                mcs.AddCommand(showMlConverterMenuCommand);
            }

            solutionListener = new ConverterPackageSolutionListener(this);
            solutionListener.Initialize();

            var dte = GetService(typeof(DTE)) as DTE;
            if (dte != null)
            {
                buildEvents = dte.Events.BuildEvents;
                buildEvents.OnBuildBegin += BuildEventsOnBuildBegin;
            }

            UpdateInstructionMappingFileIfRequired_DEBUGONLY();
            ProcessCommandLine();
        }
    }
}
