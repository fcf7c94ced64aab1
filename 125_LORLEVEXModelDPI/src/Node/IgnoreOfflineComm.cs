/*
 * Holds an integer setting of a DPI node whose writability depends on the connection: value and
 * display text come from the base data plumbing, while validation and the offline write check are
 * handed to the node manager passed to the constructor.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Node
{
    internal class IgnoreOfflineComm : Core.BasicChangingData<Int32, IDpiNode>, IIgnoreOfflineComm
    {
        public IgnoreOfflineComm(IDpiNode manager)
            : base(manager, nameof(IgnoreOfflineComm))
        {
        }

        public override String Description => String.Empty;

        public override Utilities.Datum<Int32> Default => GetData(0, DateTime.MinValue);

        public override Utilities.Datum<int> GetData(int value, DateTime utcTimeStamp)
        {
            // The display text is formatted with the current culture, so the same value can read
            // differently under different user locales.
            return new Utilities.Datum<int>(value, value.ToString(CultureInfo.CurrentCulture), utcTimeStamp);
        }

        public Utilities.ValidateResponse<Int32> TryGetValue(String valueString)
        {
            return new Utilities.ValidateResponse<Int32>(0, Utilities.Result.GetSuccessResult());
        }

        public Core.IWritable<Int32> WriteSource { get; set; }

        public Utilities.ValidateResponse<int> Validate(int value)
        {
            return Manager.Validate(this, value);
        }

        public Utilities.Result CanWrite
        {
            get
            {
                // The manager decides only while its connection reports offline; when online, the
                // write succeeds without asking it.
                if (base.Manager.Connection.IsOffline())
                {
                    return Manager.CanWrite(this);
                }

                return Utilities.Result.GetSuccessResult();
            }
        }
    }
}
