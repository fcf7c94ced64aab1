namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.ModelInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Vsx.Globalization;
    using System.ComponentModel;

    /// <summary>
    /// A class the build Command.
    /// </summary>
    public class BuildCommand : AsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the BuildCommand class.
        /// </summary>
        public BuildCommand(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Provide an interface for the base class.
        /// </summary>
        protected override void OnExecute(DoWorkEventArgs e)
        {
            // BuildExecute is called with false, and its return value is ignored. If no build
            // manager is registered, nothing happens.
            IBuildTaskManager buildTaskMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IBuildTaskManager)) as IBuildTaskManager;
            if (buildTaskMgr != null)
            {
                buildTaskMgr.BuildExecute(false);
            }
        }

        public override string DisplayText
        {
            get { return ControllerStatusRes.BuildCommandCaption; }
        }
    }
}
