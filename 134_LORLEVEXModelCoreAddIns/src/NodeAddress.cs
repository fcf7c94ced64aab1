using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core.AddIns.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.AddIns
{
  /// <summary>
  /// Class to hold info about Node Addresses.
  /// </summary>
  public class NodeAddress
  {
    #region DLX Node Type Guids

    public const string EthernetIPNodeTypeGuidString = "FE9570B8-2A40-4112-968D-CCA20DE7403F";

    public const string DeviceNetNodeTypeGuidString = "3C379343-E3D7-4C54-8E11-B533CD2AADA8";

    public const string ControlNetNodeTypeGuidString = "8C7D7229-6C9A-45FC-9C9F-A08F195FF1EE";

    public static readonly Guid EthernetIPNodeTypeGuid = new Guid(EthernetIPNodeTypeGuidString);

    public static readonly Guid DeviceNetNodeTypeGuid = new Guid(DeviceNetNodeTypeGuidString);

    public static readonly Guid ControlNetNodeTypeGuid = new Guid(ControlNetNodeTypeGuidString);

    #endregion

    /// <summary>
    /// Property to store the GUID of the Node Type.  By doing it this way rather than implementing Node Type, this has no dependency on the DLX AddIn.
    /// </summary>
    public Guid NodeType { get; private set; }

    /// <summary>
    /// Property to store the node value.  For DeviceNet, Control Net and Controller, it will be byte, for EthernetIP, it will be IPv4Address.  
    /// </summary>
    public object Address { get; private set; }

    /// <summary>
    /// Constructor that sets the type and address.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="address"></param>
    public NodeAddress(Guid type, object address)
    {
      NodeType = type;
      Address = address;
    }



    /// <summary>
    /// Method to calculate the next available IPv4Address object in the list attached to the controller.
    /// </summary>
    /// <param name="startAddress">Address value at which to start.  Set this value to the last address from which you need to calculate the next addresss.  It will be incremented automatically.</param>
    /// <param name="usedAddresses">List of IPv4Address objects that are currently assigned to Nodes.</param>
    /// <returns>The next address in this series of IPv4Address values.</returns>
    public static IPv4Address GetNextAvailableIPAddress(IPv4Address startAddress, List<NodeAddress> usedAddresses)
    {
      List<IPv4Address> usedIPAddresses = new List<IPv4Address>();
      foreach (NodeAddress address in usedAddresses)
      {
        // Only EthernetIP entries that actually hold an IPv4Address count as used. Other node
        // types are ignored.
        if (address.NodeType == EthernetIPNodeTypeGuid && (address.Address is IPv4Address))
          usedIPAddresses.Add((IPv4Address)address.Address);
      }
      return GetNextAvailableIPAddress(startAddress, usedIPAddresses);
    }

    /// <summary>
    /// Private method that does the work of calculating the next available IPv4Address object in the list attached to the controller.
    /// </summary>
    /// <param name="current">Value for which to start the search. </param>
    /// <param name="used">List of of IPv4Addresses.</param>
    /// <returns>The next available IPv4Address in the list attached to the controller.</returns>
    private static IPv4Address GetNextAvailableIPAddress(IPv4Address current, List<IPv4Address> used)
    {
      // The start address itself is tested first, so it is returned unchanged when it is free.
      IPv4Address result = current;  
      // The stop test needs exactly 256 used entries. Any other count keeps stepping through
      // addresses while the current one is in the list.
      if (used.Count == 256) //We've used all the addresses
        return result;
      if (used.Contains(result)) //This one is used, so we recursively call this method with the increment.
      {
        // Each used address adds one recursion level, so a long run of used addresses makes the
        // call stack deeper.
        result++;
        return GetNextAvailableIPAddress(result, used); //Call this method until we find an address that is not in the list.
      }
      else
        return result; //We've found an address that has not been used.  This is the next available IP address.
    }



    /// <summary>
    /// Method to calculate the next available single byte object in the list attached to the controller.
    /// </summary>
    /// <param name="addresstype">Node type of the addresses to consider.</param>
    /// <param name="startAddress">Address value at which to start.  Set this value to the last address from which you need to calculate the next address.  It will be incremented automatically.</param>
    /// <param name="min">minimum value.</param>
    /// <param name="max">maximum value.</param>
    /// <param name="usedAddresses">List of single byte objects that are currently assigned to Nodes.</param>
    /// <returns>The next address in this series of byte values.</returns>
    public static byte GetNextAvailableSingleByteAddress(Guid addresstype, byte startAddress, byte min, byte max, List<NodeAddress> usedAddresses)
    {
      List<byte> usedSingleByteAddresses = new List<byte>();
      foreach (NodeAddress address in usedAddresses)
      {
        // A non-null Address of a matching type must be a boxed byte; any other type fails the
        // unboxing cast.
        if (address.NodeType == addresstype && address.Address != null)
          usedSingleByteAddresses.Add((byte)address.Address);
      }
      return GetNextAvailableSingleByteAddress(startAddress, usedSingleByteAddresses, min, max);
    }

    /// <summary>
    /// Private method that does the work of calculating the next available single byte object in the list attached to the controller.
    /// </summary>
    /// <param name="current">Value to check against the list. </param>
    /// <param name="used">List of of single byte.</param>
    /// <param name="min">minimum value.</param>
    /// <param name="max">maximum value.</param>
    /// <returns>The next available single byte in the list attached to the controller.</returns>
    private static byte GetNextAvailableSingleByteAddress(byte current, List<byte> used, byte min, byte max)
    {
      byte result = current;
      // The range includes both ends. For min 1 and max 63, numberInRange is 63.
      int numberInRange = max - min + 1;
      // When the used count reaches the range size, the start address is returned as it is, even
      // if it is taken.
      if (used.Count >= numberInRange) return result; //We've used all the addresses
      if (used.Contains(result)) //This one is used, so we recursively call this method with the increment.
      {
        // Stepping past max wraps to min. For min 1 and max 63, after 63 the next value tried is
        // 1.
        if (result < max)
          result = (byte)(result + 1);
        else
          result = min;
        return GetNextAvailableSingleByteAddress(result, used, min, max); //Call this method until we find an address that is not in the list.
      }
      else
        return result; //We've found an address that has not been used.  This is the next available address.
    }
  }
}
