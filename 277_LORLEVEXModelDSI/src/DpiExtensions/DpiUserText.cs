/*
 * Exposes the unit's user text as a changeable string value owned by the DPI extensions module.
 * Incoming values become Datum objects with null mapped to empty text. Validate rejects text that
 * a non-Unicode unit cannot encode as West European, or that is longer than 16 characters, and
 * then defers to the manager's own checks. Writes are allowed only when the manager permits them
 * and the connected communication path supports the messages. WriteSource and ReadSource are
 * assigned by the owning module during its initialization, and a successful SetData also tells the
 * device info that configuration changed.
 */
using System;
using System.Globalization;
using LORLEVEX.Utilities;                          //for Result
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;                         //for IDataManager
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.StdDrive;                     //for DescriptionHelper
using LORLEVEX.Model.StdDrive.DeviceInfo;          //for IStdDriveDeviceInfoClass
using LORLEVEX.Model.DSI.Node;                     //for IDsiNode

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    /// <summary>
    /// DPI unit user text.
    /// </summary>
    internal class DpiUserText : BasicChangingData<string, IDsiDpiExtensionsClass>, IDsiUserText
    {
        /// <summary>
        /// Passes the owner and the name UserText to the base class.
        /// </summary>
        public DpiUserText(IDsiDpiExtensionsClass owner)
            : base(owner, "UserText")
        { }

        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            // A null value is stored as empty text, so the returned Datum never holds null.
            if (value.IsNull())
                value = string.Empty;

            return new Datum<string>(value, value, utcTimeStamp);
        }

        public override string Description
        {
            get { return Properties.Resources.UserText; }
        }

        public override Datum<string> Default
        {
            // The default is empty text stamped with DateTime.MinValue.
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        /// <summary>
        /// is config port requesting comm supports edit groups
        /// </summary>
        public bool ConnectedCommSupports
        {
            get
            {
                IDsiNode dsiNode = Manager.Node;
                // When this node's connected module is the owner, the messages are reachable
                // directly; otherwise the answer depends on whether the offline comm can write.
                if (dsiNode.ConnectedModule.RefEquals(Manager.Owner))
                    return true;
                else
                    return dsiNode.IgnoreOfflineComm.CanWrite.IsSuccess();
            }
        }

        public ValidateResponse<string> TryGetValue(string valueString)
        {
            // Any string parses as itself with a success result; the real checks happen in
            // Validate.
            return new ValidateResponse<string>(valueString, Result.GetSuccessResult());
        }

        public Core.IWritable<string> WriteSource { get; set; }

        public ValidateResponse<string> Validate(string value)
        {
            if (value == null)
                value = string.Empty;

            // The encoding test runs first, so text that is both too long and not encodable
            // reports the encoding cause.
            if (!Manager.DeviceInfo.IsUnicode && !OtherEncoding.WestEurope.MeetsEncoding(value))
            {
                return new ValidateResponse<string>(value, new Result(
                   "non-unicode user text must be able to be encoded by West European",
                   this.InvalidValueHeader(),
                   Properties.Resources.InvalidUserText_Message,
                   new string[] { Properties.Resources.InvalidUserText_CauseA_1 }
                   ));
            }
            // The limit counts .NET chars, so a 16-character value passes and a 17-character value
            // fails; a character outside the Basic Multilingual Plane counts as two.
            if (value.Length > 16)
            {
                return new ValidateResponse<string>(value, new Result(
                    "value is more than 16 characters long",
                    this.InvalidValueHeader(),
                    Properties.Resources.InvalidUserText_Message,
                    new string[] { Properties.Resources.InvalidUserText_CauseB_1 }
                    ));
            }
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                // A refusal from the manager is returned unchanged, before the connection check.
                Result result = Manager.CanWrite(this);
                if (!result.IsSuccess())
                    return result;
                if (!ConnectedCommSupports)
                    return new Result("can only edit groups via connection that supports the messages");
                return Result.GetSuccessResult();
            }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.StringOnly; }
        }

        public Datum Minimum
        {
            // Minimum and Maximum both return empty text; a string has no numeric range.
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Always fails and leaves data null; this string value cannot be built from a trend
            // value.
            data = null;
            return new Result(
                "try get data doesn't work for string data types.",
                Properties.Resources.UnableToGetData_Header,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToGetData_Message,
                Description)
            );
        }

        #region Local Methods

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // ConfigValueChanged is raised only when the base reports that the stored value
            // actually changed, and it carries the new datum's timestamp.
            bool dataChanged = base.SetData(data, updater);
            if (dataChanged)
                Manager.DeviceInfo.ConfigValueChanged(updater, data.UtcTimeStamp);

            return dataChanged;
        }

        #endregion
    }
}
