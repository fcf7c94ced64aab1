using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The command of the device's time object (such as clearing all timers); it is only written.
    /// </summary>
    class DpiTimeCommandWriteValue : BasicChangingData<DpiTimeService, IDpiTimeClass>, IDpiTimeCommandWriteValue
    {
        internal DpiTimeCommandWriteValue(IDpiTimeClass owner, String pathId)
            : base(owner, pathId)
        {
        }

        public override Datum<DpiTimeService> GetData(DpiTimeService value, DateTime utcTimeStamp)
        {
            return new Datum<DpiTimeService>(value, value.ToString(), (byte)value, utcTimeStamp);
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.Desc_TimeCommand; }
        }

        public override Datum<DpiTimeService> Default
        {
            get { return GetData(DpiTimeService.NOP, DateTime.MinValue); }
        }

        public ValidateResponse<DpiTimeService> TryGetValue(string valueString)
        {
            DpiTimeService value;
            if (Enum.TryParse(valueString, out value) && Enum.IsDefined(typeof(DpiTimeService), value))
            {
                return new ValidateResponse<DpiTimeService>(value, Result.GetSuccessResult());
            }

            var result = new Result("enum isn't defined",
                DescriptionHelper.InvalidValueHeader(this),
                String.Format(CultureInfo.CurrentCulture, Resources.UnknownTimeService_Message, valueString));
            return new ValidateResponse<DpiTimeService>(DpiTimeService.NOP, result);
        }

        public IWritable<DpiTimeService> WriteSource { get; set; }

        public ValidateResponse<DpiTimeService> Validate(DpiTimeService value)
        {
            if (!Enum.IsDefined(typeof(DpiTimeService), value))
            {
                return new ValidateResponse<DpiTimeService>(value, new Result("enum isn't defined",
                    DescriptionHelper.InvalidValueHeader(this),
                    String.Format(CultureInfo.CurrentCulture, Resources.UnknownTimeService_Message, value)));
            }
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }
    }
}
