/*
 * Holds a file count and file information keyed by integer.
 */
using System.Collections.Generic;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  internal class Stream_FileGroupElementData
  {
    public int nNumberOfFiles;
    public Dictionary<int, SFileInfo> FileData;
  }
}
