/*
 * Holds the writable LinkCommand value of the parameter class under "LinkCommand". Text input is
 * turned into a value by TryGetValue, and both the value check in Validate and the write
 * permission in CanWrite are handed to the owning manager. The Datum text is the enum's ToString
 * form.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System.Globalization;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Parameters
{
    class DpiLinkCommandValue : BasicChangingData<LinkCommand, IDpiParametersClass>, IDpiLinkCommandValue
    {
        public const string PathName = "LinkCommand";
        public DpiLinkCommandValue(IDpiParametersClass manager)
            : base(manager, PathName)
        {
        }

        public override Datum<LinkCommand> GetData(LinkCommand value, DateTime utcTimeStamp)
        {
            // ToString gives the member name, or the number when the value matches no named
            // member.
            return new Datum<LinkCommand>(value, value.ToString(), utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Properties.Resources.LinkCommandDescription;
            }
        }

        public override Datum<LinkCommand> Default
        {
            get
            {
                // default(LinkCommand) is the enum's zero value, stamped DateTime.MinValue.
                return GetData(default(LinkCommand), DateTime.MinValue);
            }
        }

        #region IWritableData<LinkCommand> Members

        /// <summary>
        /// Tries the enum name first, then a plain byte such as "3", which is cast even when no
        /// member has that number. Any other input returns default(LinkCommand) with a failure
        /// Result whose localized message quotes the input. Range checking is left to Validate.
        /// </summary>
        public ValidateResponse<LinkCommand> TryGetValue(string valueString)
        {
            LinkCommand linkCommand;
            if (Enum.TryParse<LinkCommand>(valueString, out linkCommand))
            {
                return new ValidateResponse<LinkCommand>(linkCommand, Result.GetSuccessResult());
            }

            byte b;
            if (byte.TryParse(valueString, out b))
            {
                return new ValidateResponse<LinkCommand>(
                    (LinkCommand)b, Result.GetSuccessResult());
            }
            
            return new ValidateResponse<LinkCommand>(
                default(LinkCommand),
                new Result(
                    "could not parse string as enum or byte.",
                    DescriptionHelper.InvalidValueHeader(this),
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.ErrorParseLang_Message,
                        valueString)));
        }

        /// <summary>
        /// Assigned from outside this class; nothing here reads or sets it.
        /// </summary>
        public IWritable<LinkCommand> WriteSource { get; set; }

        #endregion

        public ValidateResponse<LinkCommand> Validate(LinkCommand value)
        {
            // The manager decides whether the value is acceptable; nothing is checked locally.
            return base.Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            // The manager alone decides whether this value can be written.
            get { return base.Manager.CanWrite(this); }
        }
    }
}
