using System;
using System.Linq;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Device.Services;
using NORSAREX.Logger;

namespace NORSAREX.OnlineOffline.Transactions
{
    /// <summary>Log lines about the configuration objects that go to and from the device.</summary>
    public static class TransactionHelper
    {
        public static void LogCIPObjectInfo(IConfigObject configObject)
        {
            if (configObject == null) return;
            LcLogger.DebugFormat(typeof(TransactionHelper).ToString(), "Configuration object {0}: class 0x{1:X4}, instance 0x{2:X4}, {3} bytes",
                configObject.Key, configObject.ClassCode, configObject.InstanceId, configObject.ToPacket().Length);
        }
    }

    /// <summary>
    /// Runs a chain of transactions: each one whose preconditions hold (after its corrective
    /// action, if needed) is executed; the chain ends at the first failure, which the transaction
    /// handles, or when no next transaction follows.
    /// </summary>
    public class TransactionManager : ITransactionManager
    {
        public void Run(ITransaction trx)
        {
            while (trx != null)
            {
                trx.Initialize();
                if (!trx.CheckPreconditions())
                {
                    trx.TakeCorrectiveAction();
                    if (!trx.CheckPreconditions())
                    {
                        trx.HandleFailureStates();
                        return;
                    }
                }
                trx.Execute();
                if (!trx.CheckPostconditions())
                {
                    trx.HandleFailureStates();
                    return;
                }
                trx = trx.Next();
            }
        }
    }

    /// <summary>A step of a user action: on success the state manager moves on, on failure it goes back to idle.</summary>
    public abstract class TransactionBase : ITransaction
    {
        protected TransactionBase(IStateManager manager)
        {
            Manager = manager;
        }

        protected IStateManager Manager { get; private set; }

        protected IOnlineSession Session
        {
            get { return Manager.Session; }
        }

        protected bool Succeeded { get; set; }

        public virtual void Initialize()
        {
            Succeeded = false;
        }

        public virtual bool CheckPreconditions()
        {
            return true;
        }

        public virtual void TakeCorrectiveAction()
        {
        }

        public abstract void Execute();

        public virtual bool CheckPostconditions()
        {
            return Succeeded;
        }

        public virtual void HandleFailureStates()
        {
            LcLogger.DebugFormat(ToString(), "{0} failed for device {1}.", GetType().Name, Session.DeviceId);
            Manager.IsUserActionSuccess = false;
            Manager.GoToIdle();
        }

        public ITransaction Next()
        {
            return Manager.GoToNextState() ? Manager.NextTransaction : null;
        }
    }

    /// <summary>Has the device's pipe server connect to the session's online path.</summary>
    public class ConnectTransaction : TransactionBase
    {
        public ConnectTransaction(IStateManager manager)
            : base(manager)
        {
        }

        public override bool CheckPreconditions()
        {
            return !string.IsNullOrWhiteSpace(Session.OnlinePath);
        }

        public override void Execute()
        {
            Succeeded = Session.SetCIPPath();
        }
    }

    /// <summary>
    /// Reads the identity object of the connected device: its vendor and device type must be
    /// those of a light curtain that the device metadata knows.
    /// </summary>
    public class CheckIdentityTransaction : TransactionBase
    {
        public CheckIdentityTransaction(IStateManager manager)
            : base(manager)
        {
        }

        public override void Execute()
        {
            IConfigObject identity = Session.UploadConfigObject(ConfigObjectKeys.IdentityObj);
            if (identity == null)
            {
                LcLogger.Error(ToString(), "The identity object could not be read.");
                return;
            }
            TransactionHelper.LogCIPObjectInfo(identity);
            string vendor = identity.GetValue(IdentityObjFullNames.VendorId);
            string deviceType = identity.GetValue(IdentityObjFullNames.DeviceType);
            Succeeded = DeviceServices.DevicesMetaData.MetaDataParser.DeviceIdentitiesList.Any(
                d => d.VenderID.ToString() == vendor && d.DeviceType.ToString() == deviceType);
            if (!Succeeded)
            {
                LcLogger.ErrorFormat(ToString(), "The device (vendor {0}, type {1}) is no light curtain.", vendor, deviceType);
            }
        }
    }
}
