/*
 * Describes a DPI module that hosts DeviceLogix. It holds the configuration, logic-enable, HLP and
 * software and firmware JSON values. It launches and closes the DeviceLogix editor and raises
 * events when the editor opens or an editor operation starts and finishes. Comparison methods
 * check DeviceLogix data against another module, against defaults, or between two live-data sets.
 * Live data moves in bulk through SetLiveData and GetLiveData.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  [Guid("62B92289-CCF6-421F-9CAC-AA0C5B54645F")]
  public interface IDpiDeviceLogixClass : IDpiModuleData,
                                          IStdDriveModuleData
  {
    IDpiDeviceLogixConfigProperties ConfigProperties
    {
      get;
    }

    IDpiDeviceLogixLogicEnable LogicEnable
    {
      get;
    }

    void LaunchDeviceLogixEditor(TaskToken token);

    Boolean EditorLaunched
    {
      get;
    }

    IDpiDeviceLogixHlpData HlpData
    {
      get;
    }

    IDpiDeviceLogixSoftwareJson SoftwareJson
    {
      get;
    }

    IDpiDeviceLogixFirmwareJson FirmwareJson
    {
      get;
    }

    /// <summary>
    /// Closing returns a Result, while launching returns nothing. Use EditorLaunched and
    /// IsMyEditorLaunched to tell whether any editor, or this module's own editor, is open.
    /// </summary>
    Result CloseDeviceLogixEditor();

    /// <summary>
    /// Indicates whether THIS module was the module which launched the Device Logix editor.
    /// </summary>
    Boolean IsMyEditorLaunched
    {
      get;
    }

    Boolean CanSendNativeCipMessages
    {
      get;
    }

    Boolean CanSendDpiCipAccessMessages
    {
      get;
    }

    Boolean VerifyEditorConfiguration();

    /// <summary>
    /// EditorOpenChanged carries DeviceLogixOpenEventArgs, while the start and finish events carry
    /// plain EventArgs, so subscribers learn only that an operation began or ended.
    /// </summary>
    event EventHandler<DeviceLogixOpenEventArgs> EditorOpenChanged;

    event EventHandler<EventArgs> EditorOperationStartedEvent;

    event EventHandler<EventArgs> EditorOperationFinishedEvent;

    DeviceLogixCatalogData CatalogData
    {
      get;
      set;
    }

    Byte[] DeviceLogixCapabilities
    {
      get;
    }

    /// <summary>
    /// Indicates whether HLP blocks may be transferred OUTSIDE of (defined) configuration blocks.
    /// </summary>
    Boolean DownloadDlxHlpOutsideOfConfigBlocks
    {
      get;
    }

    Response<List<CipMessage>> GetHlpDownloadData();

    CompareResult CompareDlx(IModule target);

    CompareResult CompareDlxToDefaults();

    CompareResult CompareDlx(DeviceLogixLiveData toUpdate,
                             DeviceLogixLiveData source);

    DeviceLogixDefinitionData DefinitionData
    {
      get;
      set;
    }

    void SetLiveData(DeviceLogixLiveData data,
                     SetLiveDataOptions options,
                     DateTime utcTimeStamp,
                     UpdatedDataSet updater);

    DeviceLogixLiveData GetLiveData(RecordTypes loadTypes,
                                    GetLiveDataOptions options);

    DeviceLogixEditorState GetDeviceLogixEditorState(TaskToken token);

    TaskToken ProgressDialogTaskData
    {
      get;
      set;
    }

    DeviceLogixPlugin DlxPlugin
    {
      get;
    }
  }
}
