// Stands in for the drive database manager's client data call-back server: it polls the advised
// parameters of the stand-in drives at the asked rate and calls the client's function back with
// one record per parameter (number, raw value, link, engineering text, raw text). The call-back
// contract carries the function and the records as 32-bit values, so it serves 32-bit processes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using DriveStandIn;
using Interop.RADrvDBMgr;

namespace Interop.RADrvClientDataCallBackLib
{
    public class RADriveClientDataCallBackClass : DriveServerObject, IRADriveClientDataCallBack
    {
        static RADriveClientDataCallBackClass() { DriveServerObjects.Register(); }

        private const int UpdateParameters = 1;

        private delegate void CallBack(int nEventType, int nSchemaInstance, int nMsgID, int lUpdateRate, int nMyParam, int nParameters, IntPtr records);

        private readonly List<int[]> requests = new List<int[]>();
        private readonly Dictionary<long, int> last = new Dictionary<long, int>();
        private CallBack callBack;
        private int param;
        private Timer timer;

        public void Advise(object connectionPoints, int nParam, int pfnCallBack, object reserved)
        {
            if (IntPtr.Size != 4)
                throw new COMException("The call-back server serves 32-bit clients only", Schemas.E_FAIL);
            callBack = (CallBack)Marshal.GetDelegateForFunctionPointer(new IntPtr(pfnCallBack), typeof(CallBack));
            param = nParam;
        }

        public void Unadvise()
        {
            StopDataAcquisition();
            callBack = null;
        }

        public void StartDataAcquisition()
        {
            if (callBack == null) throw new COMException("Not advised", Schemas.E_FAIL);
            int rate = 1000;
            lock (requests) foreach (int[] r in requests) if (r[2] > 0) rate = Math.Min(rate, r[2]);
            timer = new Timer(s => Poll(), null, 0, rate);
        }

        public void StopDataAcquisition()
        {
            if (timer != null) timer.Dispose();
            timer = null;
        }

        public void AddAdviseReq(string strRequest) { lock (requests) requests.Add(Unpack(strRequest)); }
        public void RemoveAdviseReq(string strRequest) { Remove(strRequest); }

        public void AddAdviseVirtualParameterReq(string strRequest) { NoItems(strRequest); }
        public void RemoveAdviseVirtualParameterReq(string strRequest) { NoItems(strRequest); }
        public void AddAdviseDiagnosticItemReq(string strRequest) { NoItems(strRequest); }
        public void RemoveAdviseDiagnosticItemReq(string strRequest) { NoItems(strRequest); }

        public void StartDeviceStatusUpdate(int nSchemaInstance) { Schemas.Get(nSchemaInstance); }
        public void StopDeviceStatusUpdate(int nSchemaInstance) { Schemas.Get(nSchemaInstance); }

        private static void NoItems(string strRequest)
        {
            int[] r = Unpack(strRequest);
            Schemas.Get(r[1]);
            Schemas.Fail("The device has no virtual parameters or diagnostic items");
        }

        private void Remove(string strRequest)
        {
            int[] r = Unpack(strRequest);
            lock (requests) requests.RemoveAll(x => string.Join(",", x) == string.Join(",", r));
        }

        /// <summary>Two UTF-16 chars an int, low half first.</summary>
        private static int[] Unpack(string request)
        {
            int[] values = new int[request.Length / 2];
            for (int i = 0; i < values.Length; i++) values[i] = request[2 * i] | (request[2 * i + 1] << 16);
            if (values.Length < 5 || !Schemas.Exists(values[1])) Schemas.Fail("Bad request");
            return values;
        }

        /// <summary>Sends the parameters whose value changed (all of them the first time, and at
        /// every poll for a request with priority UpdateAllAtRate).</summary>
        private void Poll()
        {
            List<int[]> copy;
            lock (requests) copy = new List<int[]>(requests);
            foreach (int[] r in copy)
            {
                if (!Schemas.Exists(r[1]) || r[4] == 0) continue;
                SchemaInstance s = Schemas.Get(r[1]);
                List<int> numbers = new List<int>();
                List<int> values = new List<int>();
                for (int i = 0; i < r[4] && 5 + i < r.Length; i++)
                {
                    StandInParameter p = StandInNetwork.Parameter(s.Drive, s.Port, r[5 + i]);
                    if (p == null) continue;
                    long key = ((long)r[1] << 32) | (uint)p.Number;
                    int old;
                    lock (last)
                    {
                        if (r[3] == 0 && last.TryGetValue(key, out old) && old == p.Value) continue;
                        last[key] = p.Value;
                    }
                    numbers.Add(p.Number);
                    values.Add(p.Value);
                }
                if (numbers.Count > 0) Send(s, numbers, values, r[2]);
            }
        }

        private void Send(SchemaInstance s, List<int> numbers, List<int> values, int rate)
        {
            const int size = 20;
            IntPtr records = Marshal.AllocHGlobal(size * numbers.Count);
            List<IntPtr> strings = new List<IntPtr>();
            try
            {
                for (int i = 0; i < numbers.Count; i++)
                {
                    string text;
                    s.Drive.ConvertParameterInternalValueToEngineer(s.Port, numbers[i], values[i], out text);
                    IntPtr eng = Marshal.StringToBSTR(text ?? "");
                    IntPtr raw = Marshal.StringToBSTR(values[i].ToString());
                    strings.Add(eng);
                    strings.Add(raw);
                    IntPtr rec = records + size * i;
                    Marshal.WriteInt32(rec, 0, numbers[i]);
                    Marshal.WriteInt32(rec, 4, values[i]);
                    Marshal.WriteInt32(rec, 8, 0);
                    Marshal.WriteInt32(rec, 12, eng.ToInt32());
                    Marshal.WriteInt32(rec, 16, raw.ToInt32());
                }
                CallBack cb = callBack;
                if (cb != null) cb(2, s.Number, UpdateParameters, rate, param, numbers.Count, records);
            }
            finally
            {
                foreach (IntPtr p in strings) Marshal.FreeBSTR(p);
                Marshal.FreeHGlobal(records);
            }
        }
    }
}
