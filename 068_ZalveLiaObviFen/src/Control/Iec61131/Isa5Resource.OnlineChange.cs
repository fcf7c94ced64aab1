using System.IO;
using ZalveLia.ObviFen.Legacy;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource
    {
        /// <summary>
        /// Whether the compiler outputs that a run-mode change builds on are there: the link report
        /// saved at the last download and the symbols of the resource.
        /// </summary>
        public bool IsOnlineChangeRequiredFilesExist
        {
            get
            {
                FileSystemInfo path = GetFileSystemPath();
                if (path == null)
                {
                    return false;
                }
                string savedReport = Path.Combine(path.FullName, string.Format("{0}_MdfLinkReport.s.mtc", OriginalName));
                return File.Exists(savedReport) && CompilerOutputs.GetResourceSymbolsDebugFileInfo(path.FullName, OriginalName).Exists;
            }
        }
    }
}
