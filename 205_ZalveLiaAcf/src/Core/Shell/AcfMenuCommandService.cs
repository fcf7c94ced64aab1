using System;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// The command service of an ACF window pane: the pane's own commands first, then those of the
    /// services that the pane's provider reaches.
    /// </summary>
    public class AcfMenuCommandService : OleMenuCommandService
    {
        public AcfMenuCommandService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
