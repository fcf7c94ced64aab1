using System;
using System.ComponentModel;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System.Diagnostics.Contracts;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    ///     This data record will describe the commands that can be written to the module.
    ///     It is also readable in order to determine sync.
    /// </summary>
    internal class DpiCommandValue : BasicChangingData<DpiConfigCommands, IDpiConfigClass>, IDpiCommandValue
    {
        internal const string PathName = "CommandValue";

        [Pure]
        public override bool IsSupported
        {
            get
            {
                // Requires the class descriptor to advertise config command support before the
                // base rules apply.
                if (!Manager.Descriptor.HasFlag(DpiConfigClassDescriptor.SupportsConfigCommand))
                {
                    return false;
                }
                return base.IsSupported;
            }
        }

        public DpiCommandValue(DpiConfigClass owner)
            : base(owner, PathName)
        {
        }

        [Pure]
        public override Datum<DpiConfigCommands> GetData(DpiConfigCommands value, DateTime utcTimeStamp)
        {
            // Both the display text and the numeric value come from the raw byte of the command.
            return new Datum<DpiConfigCommands>(value, ((byte)value).ToString(CultureInfo.CurrentCulture), (byte)value, utcTimeStamp);
        }

        /// <summary>
        ///     The description that can be displayed in the UI.
        /// </summary>
        public override string Description
        {
            get
            {
                return Resources.ConfigCommandDescription;
            }
        }

        [Pure]
        public override Datum<DpiConfigCommands> Default
        {
            get
            {
                return GetData(DpiConfigCommands.NOP, DateTime.MinValue);
            }
        }

       [Pure]
        public ValidateResponse<DpiConfigCommands> TryGetValue(string valueString)
        {
            DpiConfigCommands newValue;
            // Enum.TryParse also accepts numeric strings, including values with no named member.
            if (Enum.TryParse(valueString, out newValue))
            {
                return new ValidateResponse<DpiConfigCommands>(newValue, Result.GetSuccessResult());
            }
            byte valueByte;
            // Reached only when the enum parse fails; accepts any value from 0 to 255 as a raw
            // command.
            if (byte.TryParse(valueString, out valueByte))
            {
                return new ValidateResponse<DpiConfigCommands>((DpiConfigCommands)valueByte, Result.GetSuccessResult());
            }
            var errorResult = new Result("unable to parse string as enum or byte", this.InvalidValueHeader(), string.Format(CultureInfo.CurrentCulture, Resources.ErrorParseConfigCommand_Message, valueString));
            // On failure the value is NoneOrSetDefaults, so callers must check the result rather
            // than the value.
            return new ValidateResponse<DpiConfigCommands>(DpiConfigCommands.NOP, errorResult);
        }

        public IWritable<DpiConfigCommands> WriteSource { get; set; }

        /// <summary>
        ///     Run the specified value against the validations for this type and return a result
        ///     and the modified value (if any) if the result is successful
        /// </summary>
        /// <param name="value">
        ///     The value to be validated
        /// </param>
        /// <returns>
        ///     The validation result and value (which may be different)
        /// </returns>
        public ValidateResponse<DpiConfigCommands> Validate(DpiConfigCommands value)
        {
            return Manager.Validate(this, value);
        }

        [Pure]
        public Result CanWrite
        {
            get
            {
                if (!IsSupported)
                {
                    return new Result("Config Command isn't supported");
                }
                return Manager.CanWrite(this);
            }
        }

        public DatumVariantType DataUsage
        {
            get
            {
                return DatumVariantType.UInt_64;
            }
        }

        #region ITrendData Members

        public Datum Minimum
        {
            get
            {
                return GetData(DpiConfigCommands.NOP, DateTime.MinValue);
            }
        }

        public Datum Maximum
        {
            get
            {
                // The trend range covers the whole byte, 0 to 255, not only the named commands.
                return GetData((DpiConfigCommands)255, DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The 64-bit trend value is cast straight to the enum, without checking it against the
            // 0 to 255 range.
            data = GetData((DpiConfigCommands)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion
    }
}
