using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
  /// <summary>
  /// COM identity of the dynamic mapping module; must stay stable.
  /// </summary>
  [Guid("42F4EC51-7DA7-454E-B6C2-B6B047B58657")]
  public interface IDpiDynamicPeripheralClass : IDpiModuleData,
                                                IStdDriveModuleData
  {
    DynamicPeripheralDefinitionData DefinitionData
    {
      get;
      set;
    }

    IReadOnlyList<IDpiDynamicPeripheralItem> Items
    {
      get;
    }

    /// <summary>
    /// Indicates the current parameter status of the output items (which only consist of selector parameters).
    /// </summary>
    IList<IDpiBasicParameterItem> GetDynamicPeripheralParameters();

    void SetLiveData(DynamicPeripheralLiveData data,
                     SetLiveDataOptions options,
                     DateTime utcTimeStamp,
                     UpdatedDataSet updater);

    DynamicPeripheralLiveData GetLiveData(RecordTypes loadTypes,
                                          GetLiveDataOptions options);

    /// <summary>
    /// Indicates whether there is a reason why writing the dynamic peripheral connection is currently
    /// a bad idea, i.e. if any drive parameters are blocked, they should not be written as we may
    /// create a messed scenario with drive mapping permission (and end up overwriting the selection, in end).
    /// </summary>
    Result BlockParameters
    {
      get;
      set;
    }

    /// <summary>
    /// When set, comparison covers only the class data, not its parameters.
    /// </summary>
    Boolean CompareClassNotParameters
    {
      get;
      set;
    }
  }
}
