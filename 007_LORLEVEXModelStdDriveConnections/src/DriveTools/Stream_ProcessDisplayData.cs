/*
 * Holds a scale limit, an instance count and process display instances keyed by integer.
 */
using System.Collections.Generic;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  internal class Stream_ProcessDisplayData
  {
    public int nScaleLimit;
    public int nNumberOfInstances;
    public Dictionary<int, SProcessDisplayInstance> processDisplayInstances;
  }
}
