/*
 * Models the writable process command of the process display group as a datum named
 * "ProcessCommand" on the group itself. A written string first goes through TryGetValue, which
 * accepts an enum member name or a byte number. It then goes through Validate, which admits only
 * DefaultInitialization or the zero value and passes those on to the manager's own validation.
 * CanWrite also defers to the manager, and WriteSource holds whichever writer has been attached.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    internal class DpiProcessCommand : BasicChangingData<DpiProcessDisplayProcessCommand, IDpiProcessDisplayClass>, IDpiProcessCommand
    {
        public DpiProcessCommand(IDpiProcessDisplayClass owner)
            : base(owner, "ProcessCommand")
        {
        }

        #region Implemented Methods
        public override Datum<DpiProcessDisplayProcessCommand> GetData(DpiProcessDisplayProcessCommand value, DateTime utcTimeStamp)
        {
            // The byte cast gives the raw numeric value, and ToString gives the enum member name,
            // or the number when no member matches.
            return new Datum<DpiProcessDisplayProcessCommand>(value, value.ToString(), (byte)value, utcTimeStamp);
        }
        #endregion Implemented Methods

        #region Inherited Methods

        public override string Description
        {
            get
            {
                return Properties.Resources.ProcessCommandDescription;
            }
        }
        public override Datum<DpiProcessDisplayProcessCommand> Default
        {
            // The default is the enum's zero value, whatever member that happens to be.
            get { return GetData((DpiProcessDisplayProcessCommand)0, DateTime.MinValue); }
        }
        #endregion Inherited Methods

        #region IWritable Implemented Methods/Properties
        public ValidateResponse<DpiProcessDisplayProcessCommand> TryGetValue(string valueString)
        {
            DpiProcessDisplayProcessCommand cmd;
            // Enum.TryParse matches member names case-sensitively and also accepts numeric text,
            // so the byte parse below only sees strings that it rejects.
            if (Enum.TryParse<DpiProcessDisplayProcessCommand>(valueString, out cmd))
            {
                return new ValidateResponse<DpiProcessDisplayProcessCommand>(cmd, Result.GetSuccessResult());
            }
            byte cmdAsNumber;
            // Accepts plain numbers from 0 to 255; text such as "300" fails here and reaches the
            // failure result.
            if (byte.TryParse(valueString, out cmdAsNumber))
            {
                return new ValidateResponse<DpiProcessDisplayProcessCommand>((DpiProcessDisplayProcessCommand)cmdAsNumber, Result.GetSuccessResult());
            }
            // On failure the zero command still comes back, paired with a failing result, so
            // callers must check the result before they use the value.
            return new ValidateResponse<DpiProcessDisplayProcessCommand>((DpiProcessDisplayProcessCommand)0, new Result("unable to parse string as byte"));
        }
        public IWritable<DpiProcessDisplayProcessCommand> WriteSource { get; set; }
        public ValidateResponse<DpiProcessDisplayProcessCommand> Validate(DpiProcessDisplayProcessCommand value)
        {
            // Any value other than DefaultInitialization or zero is rejected before the manager is
            // asked; for example, a parsed 5 fails with the unknown-command message.
            if (value != DpiProcessDisplayProcessCommand.DefaultInitialization && (byte)value != 0)
            {
                return new ValidateResponse<DpiProcessDisplayProcessCommand>(value, new Result("data isn't one of the two valid enumerations.", this.InvalidValueHeader(), string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnknownDpiProcessDisplayProcessCommand_Message, value.ToString())));
            }
            // Values that pass the local check still need the manager's approval.
            return Manager.Validate(this, value);
        }
        public Result CanWrite
        {
            get
            {
                return Manager.CanWrite(this);
            }
        }
        #endregion IWritable Implemented Methods/Properties
    }
}
