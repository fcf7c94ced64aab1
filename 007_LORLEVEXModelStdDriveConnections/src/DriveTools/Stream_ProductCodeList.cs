/*
 * Holds a list of product codes, one byte each.
 */
using System.Collections.Generic;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_ProductCodeList
  {
    public List<byte> ProductCodeList;
  }
}
