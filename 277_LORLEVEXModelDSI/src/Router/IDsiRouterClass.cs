/*
 * Router data of a DSI module, extending the standard drive router contract. Like parameters, its
 * live data moves in and out as RouterLiveData.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DSI.Router
{
    [Guid("BE96FD39-B32B-4543-B526-53DB1174F974")]
    public interface IDsiRouterClass : IStdDriveRouterClass, IDsiModuleData
    {
        void SetLiveData(RouterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
        RouterLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
    }
}
