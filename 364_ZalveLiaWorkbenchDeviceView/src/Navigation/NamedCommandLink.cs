namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System.Runtime.InteropServices;
    using ZalveLia.Acf.Core.Shell;

    /// <summary>
    /// A link to a named command.
    /// </summary>
    public class NamedCommandLink : NavigationLink
    {
        private string _commandName;

        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        public string CommandName
        {
            get
            {
                return this._commandName;
            }

            set
            {
                if (this._commandName != value)
                {
                    this._commandName = value;
                    this.NotifyPropertyChanged(() => this.CommandName);
                }
            }
        }

        /// <inheritdoc />
        public override void GoToLink()
        {
            // A COMException, for example when no command has that name, is swallowed, so the link
            // does nothing. Other exceptions still propagate.
            try
            {
                var dte = (EnvDTE.DTE)AcfShell.Shell.GetService(typeof(EnvDTE.DTE));
                // The command runs with an empty argument string.
                dte.ExecuteCommand(this.CommandName, string.Empty);
            }
            catch (COMException)
            {
                // command not found.
            }
        }
    }
}
