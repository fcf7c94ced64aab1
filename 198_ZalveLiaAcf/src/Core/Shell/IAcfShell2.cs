/*
 * Extends the shell with its main frame window as an IWin32Window.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using System.Windows.Forms;

    public interface IAcfShell2 : IAcfShell
    {

        IWin32Window MainFrameWindow { get; }
    }
}
