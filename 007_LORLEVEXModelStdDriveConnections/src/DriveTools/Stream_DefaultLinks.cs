/*
 * Holds default links as a map from one integer to another.
 */
using System.Collections.Generic;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  internal class Stream_DefaultLinks
  {
    public Dictionary<int, int> DefaultLinks;
  }
}
