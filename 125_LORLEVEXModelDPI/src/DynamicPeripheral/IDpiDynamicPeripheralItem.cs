using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
  /// <summary>
  /// One mapping slot, chosen when its selector parameter holds SelectorEnumerationValue.
  /// </summary>
  public interface IDpiDynamicPeripheralItem
  {
    UInt16 Instance
    {
      get;
    }

    Byte PortNumber
    {
      get;
    }

    /// <summary>
    /// Configured parameter numbers; the Actual pair below shows what the drive is using now.
    /// </summary>
    UInt16 FirstParameterNumber
    {
      get;
    }

    UInt16 SecondParameterNumber
    {
      get;
    }

    UInt16 FirstActualParameterNumber
    {
      get;
    }

    UInt16 SecondActualParameterNumber
    {
      get;
    }

    /// <summary>
    /// Config and Actual selector numbers can differ until the configuration is applied.
    /// </summary>
    UInt16 SelectorParameterNumberConfig
    {
      get;
    }

    UInt16 SelectorParameterNumberActual
    {
      get;
    }

    /// <summary>
    /// Indicates the value that the Selector Parameter must have in order to use this item.
    /// If it -is- this value, then the value of firstActualParameterNumber, secondActualParameterNumber,
    /// activeValue1 and activeValue2 will tell us what the drive is actually using to look for in/out data.
    /// </summary>
    Byte SelectorEnumerationValue
    {
      get;
    }

    /// <summary>
    /// Mapping table entries for this item.
    /// </summary>
    IReadOnlyList<DynamicPeripheralDefinitionItemMappingTableData> MappingData
    {
      get;
    }

    IDpiDynamicPeripheralClass Manager
    {
      get;
    }
  }
}
