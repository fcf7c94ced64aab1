using System;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.CommonLibrary.Utility
{
    /// <summary>
    /// The shell's own global service lookup behind IVisualStudioShell; tests hand in another.
    /// </summary>
    public class VisualStudioShellInstance : IVisualStudioShell
    {
        public object GetGlobalService(Type t)
        {
            return Package.GetGlobalService(t);
        }
    }
}
