/*
 * Upload session that keeps the online session manager it was created with and records a failure
 * in an Exception property settable only inside the assembly.
 */
using System;
using ZalveLia.Acf.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5UploadSession : AcfUploadSession
    {
        private Isa5OnlineSessionManager _manager;

        public Isa5OnlineSessionManager Manager
        {
            get
            {
                return _manager;
            }
        }

        public Exception Exception { get; internal set; }

        internal Isa5UploadSession(Isa5OnlineSessionManager manager)
        {
            _manager = manager;
        }
    }
}
