/*
 * Extends the standard upload port with a DPI read that takes a piecemeal switch and the
 * RecordTypes to load. It exposes upload adapters as a set and as a GUID-keyed ordered dictionary.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  public interface IDpiUploadPort : IStdDriveUploadPort, ILongReadable
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }

    void Read(TaskToken token,
              Boolean piecemeal,
              RecordTypes recordType);

    ISet<IUploadAdapter> UploadAdapters
    {
      get;
    }

    IConcurrentOrderedDictionary<System.Guid, IUploadAdapter> AllUploadAdapters
    {
      get;
    }
  }
}
