/*
 * Exposes an integer node setting that defaults to 0 and is shown as current-culture text. Its
 * validation is delegated to the node manager, and the manager gates writes only while the
 * connection is offline.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Node
{
    internal class IgnoreOfflineComm : BasicChangingData<int, IDsiNode>, IIgnoreOfflineComm
    {
        public IgnoreOfflineComm(IDsiNode manager)
            : base(manager, "IgnoreOfflineComm")
        {
        }

        public override Datum<int> GetData(int value, DateTime utcTimeStamp)
        {
            return new Datum<int>(value, value.ToString(CultureInfo.CurrentCulture), utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public override Datum<int> Default
        {
            get
            {
                return GetData(0, DateTime.MinValue);
            }
        }

        public ValidateResponse<int> TryGetValue(string valueString)
        {
            // Ignores the input text and reports success with the value 0 for any string.
            return new ValidateResponse<int>(0, Result.GetSuccessResult());
        }

        public IWritable<int> WriteSource { get; set; }

        public ValidateResponse<int> Validate(int value)
        {
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                // When online, writing is permitted without asking the manager; when offline, the
                // manager's CanWrite decides.
                if (Manager.Connection.IsOffline())
                {
                    return Manager.CanWrite(this);
                }
                return Result.GetSuccessResult();
            }
        }
    }
}
