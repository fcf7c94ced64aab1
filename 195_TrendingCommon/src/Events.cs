/*
 * Delegate signatures for UI requests (print, help viewer, project information, help topic) and
 * for file errors, each carrying the affected file name.
 */
namespace Trending.Common
{
    public delegate void PrintDialogRequested();
    public delegate void HelpViewerRequested();
    public delegate void TrendProjectInformationRequested();
    public delegate void HelpTopicChanged(string topic);
    public delegate void IOError(string filename);
    public delegate void FileIsUsedByAnotherProcess(string filename);
}
