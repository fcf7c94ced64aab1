/*
 * Installer found by install tools through RunInstaller(true); InitializeComponent registers the
 * service to run as LocalSystem with automatic start.
 */
using FTActivationBoost;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace FTActivationBoost
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        ServiceProcessInstaller serviceProcessInstaller;
        ServiceInstaller serviceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
