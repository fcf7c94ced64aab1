/*
 * Holds the device's ADC configuration signature, a GUID paired with a validity flag, as a
 * changing datum. The value is supported only when both the base extended-support bit and the
 * AdcConfigSignature extended bit are set. UpdateIsValid changes only the flag, while
 * UpdateSignatureIfInvalid replaces an invalid signature with a fresh valid GUID. Reading and
 * writing are gated by ConnectedCommSupports, which inspects the connected module and the
 * connection state. The value is string-only, so TryGetData returns a failure Result, and Minimum
 * and Maximum are both the default value.
 */
using System;
using System.Globalization;

using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.Node;

using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    class DsiAdcConfigSignatureValue : BasicChangingData<AdcConfigSigValue, IStdDriveDeviceInfoClass>, IStdDriveAdcConfigSignatureValue
    {
        public DsiAdcConfigSignatureValue(IDsiDeviceInfoClass owner)
            : base(owner, "AdcConfigSignature")
        {
        }

        /// <summary>
        /// The extended bits are tested only after the base bit confirms that extended bits exist.
        /// Both bits must be set before the base class is asked.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                IDsiDeviceInfoClass di = (IDsiDeviceInfoClass)this.Manager;

                if (!di.SupportBits.Data.Value.HasFlag(DsiSupportBits.ExtendedSupportBits))
                {
                    return false;
                }

                if (!di.ExtendedSupportBits.Data.Value.HasFlag(DsiExtendedSupportBits.AdcConfigSignature))
                {
                    return false;
                }

                return base.IsSupported;
            }
        }

        public void UpdateIsValid(bool isValid, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // The manager lock is taken before this value's lock, the same order used in
            // UpdateSignatureIfInvalid and in DsiNVSCRC. Taking them in the opposite order
            // elsewhere could deadlock.
            lock (Manager.SyncRoot)
            {
                    lock (SyncRoot)
                    {
                        Datum<AdcConfigSigValue> currentValue = Data;
                        // The current GUID is kept and only the validity flag is replaced.
                        Datum<AdcConfigSigValue> newValue = GetData(new AdcConfigSigValue(currentValue.Value.Value, isValid), utcTimeStamp);
                        // SetData is called only when the datum actually differs, so the updater
                        // receives nothing when the flag already matches.
                        if (newValue != currentValue)
                        {
                            SetData(newValue, updater);
                        }
                    }
                }
        }

        public AdcConfigSigValue UpdateSignatureIfInvalid(UpdatedDataSet updater)
        {
            lock (Manager.SyncRoot)
            {
                DateTime utcTimeStamp = DateTime.UtcNow;
                lock (SyncRoot)
                {
                    AdcConfigSigValue currentValue = Data.Value;
                    if (!currentValue.IsValid)
                    {
                        // Only an invalid signature is replaced, with a new version-1 GUID marked
                        // valid. A valid signature is returned unchanged, so repeated calls give
                        // the same GUID until something marks it invalid.
                        currentValue = new AdcConfigSigValue(Math2.GetV1Guid(), true);
                        this.SetData(currentValue, utcTimeStamp, updater);
                    }
                    return currentValue;
                }
            }
        }

        public override Datum<AdcConfigSigValue> GetData(AdcConfigSigValue value, DateTime utcTimeStamp)
        {
            // The display string is the GUID's default ToString form, which is 32 hex digits in
            // hyphen-separated groups.
            return new Datum<AdcConfigSigValue>(value, value.Value.ToString(), utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Resources.AdcConfigSig_Desc;
            }
        }

        public override Datum<AdcConfigSigValue> Default
        {
            get
            {
                // The default is Guid.Empty marked invalid, so the first UpdateSignatureIfInvalid
                // call on a default value generates a real signature.
                return this.GetData(new AdcConfigSigValue(Guid.Empty, false), DateTime.MinValue);
            }
        }

        /// <summary>
        /// A GUID parsed from text is always marked invalid. Unparsable text returns the default
        /// value together with a failure Result.
        /// </summary>
        public ValidateResponse<AdcConfigSigValue> TryGetValue(string valueString)
        {
            Guid newVal;
            if (!Guid.TryParse(valueString, out newVal))
            {
                Result failureResult = new Result("provided value isn't a GUID: " + valueString, LORLEVEX.Model.DSI.Properties.Resources.UnableToParse, String.Empty);
                return new ValidateResponse<AdcConfigSigValue>(default(AdcConfigSigValue), failureResult);
            }
            else return new ValidateResponse<AdcConfigSigValue>(new AdcConfigSigValue(newVal, false), Result.GetSuccessResult());
        }

        public IWritable<AdcConfigSigValue> WriteSource
        {
            get;
            set;
        }

        public ValidateResponse<AdcConfigSigValue> Validate(AdcConfigSigValue value)
        {
            return this.Manager.Validate(this, value);
        }

        /// <summary>
        /// If a connected module exists and it lacks AdcSupportedNetworkInterface while not being
        /// this owner, the result is false. If it passes that check and the connection is offline,
        /// the result follows whether IgnoreOfflineComm can be written. Otherwise the result is
        /// true. With no connected module, the result is true only when the connection is offline.
        /// </summary>
        public bool ConnectedCommSupports
        {
            get
            {
                IDsiNode node = (IDsiNode)this.Manager.Node;
                if (node.ConnectedModule.IsNotNull())
                {
                    if (!node.ConnectedModule.DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DsiExtendedSupportBits.AdcSupportedNetworkInterface)
                        && !node.ConnectedModule.RefEquals(this.Manager.Owner))
                    {
                        return false;
                    }
                    else if (node.Connection.IsOffline())
                    {
                        return node.IgnoreOfflineComm.CanWrite.IsSuccess();
                    }
                    return true;
                }
                return node.Connection.IsOffline();
            }
        }    

        public Result CanWrite
        {
            get
            {
                if (!ConnectedCommSupports)
                {
                    // The connection check comes before the manager's own CanWrite, so an
                    // unsupported path fails with this message.
                    return new Result("can only edit signature via connection that supports the messages");
                }
                return this.Manager.CanWrite(this);
            }
        }

        public bool CanRead
        {
            get
            {
                // Reading needs an online connection and a path that supports the messages.
                // Offline is rejected first, even though ConnectedCommSupports alone can return
                // true when offline.
                if (this.Manager.Connection.IsOffline())
                {
                    return false;
                }
                else if (!ConnectedCommSupports)
                {
                    return false;
                }
                else return true;
            }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.StringOnly; }
        }

        /// <summary>
        /// Minimum and Maximum are both the default value because a GUID signature has no numeric
        /// range.
        /// </summary>
        public Datum Minimum
        {
            get { return GetData(default(AdcConfigSigValue), DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(default(AdcConfigSigValue), DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = null;
            // The out datum is null on return, and the failure text uses this value's Description.
            return new Result("try get data doesn't work for string data types.", Resources.UnableToGetData_Header, String.Format(CultureInfo.CurrentCulture, Resources.UnableToGetData_Message, Description));
        }
    }
}
