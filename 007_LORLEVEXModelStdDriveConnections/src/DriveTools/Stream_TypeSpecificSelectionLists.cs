/*
 * Maps each indirect type-specific instance to the selection list parsed for it.
 */
using LORLEVEX.Model.DPI.Parameters;
using System.Collections.Generic;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  internal class Stream_TypeSpecificSelectionLists
  {
    public Dictionary<DpiIndirectTypeSpecificInstances, SSelectionList> selectionLists;
  }
}
