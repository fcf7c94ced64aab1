/*
 * Extends the standard download port with DPI writes. Write takes a piecemeal switch and
 * CipDownloadDualPort takes DpiDownloadOptions. Adapters are exposed both as a set and as a
 * GUID-keyed ordered dictionary.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  public interface IDpiDownloadPort : IStdDriveDownloadPort
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }

    void Write(TaskToken token,
               Boolean piecemeal);

    void CipDownloadDualPort(TaskToken token,
                             DpiDownloadOptions options);

    ISet<IDownloadAdapter> DownloadAdapters
    {
      get;
    }

    IConcurrentOrderedDictionary<System.Guid, IDownloadAdapter> AllDownloadAdapters
    {
      get;
    }
  }
}
