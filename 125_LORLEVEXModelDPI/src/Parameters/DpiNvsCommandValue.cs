/*
 * Holds the writable NVSWriteCommand value of the parameter class under "NvsCommand". Initialize
 * must run before Default is read. It chooses the reset command used as the default from the
 * device's extended support bits and, on an offline connection, installs an
 * NvsCommandOfflineTranslator as WriteSource. Text parsing tries the enum name, then a byte.
 * CanWrite refuses while any protection level is active and otherwise asks the manager.
 */
using System;
using System.Globalization;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.Parameters
{
    class DpiNvsCommandValue : BasicChangingData<NVSWriteCommand, IDpiParametersClass>, IDpiNvsCommandValue
    {
        public const string PathName = "NvsCommand";
        /// <summary>
        /// Holds the enum's zero value until Initialize assigns it.
        /// </summary>
        private NVSWriteCommand m_defaultResetToDefaults;

        public DpiNvsCommandValue(IDpiParametersClass owner)
            : base(owner, PathName)
        { }

        public void Initialize(DeviceInfo.IDpiExtendedSupportBitsValue extendedSupportBits)
        {
            // With the NvsCommandValue_4 bit the default becomes LoadSomeDefaults; without it,
            // LoadDefaults.
            m_defaultResetToDefaults = GetDefaultResetToDefaults(extendedSupportBits);
            // The translator is installed only when offline; online, WriteSource keeps whatever
            // was assigned from outside.
            if(Manager.Connection.IsOffline())
                WriteSource = new NvsCommandOfflineTranslator(this);
        }

        private NVSWriteCommand GetDefaultResetToDefaults(DeviceInfo.IDpiExtendedSupportBitsValue extendedSupportBits)
        {
            // HasAnyFlag succeeds if any bit of NvsCommandValue_4 is present in the extended
            // support value.
            if(extendedSupportBits.Data.Value.HasAnyFlag(DpiProductExtendedSupportOptions.NvsCommandValue_4))
                return NVSWriteCommand.LoadSomeDefaults;
            return NVSWriteCommand.LoadDefaults;
        }

        public override Datum<NVSWriteCommand> GetData(NVSWriteCommand value, DateTime utcTimeStamp)
        {
            return new Datum<NVSWriteCommand>(value, value.ToString(), utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Properties.Resources.NvsCommandDescription;
            }
        }

        public override Datum<NVSWriteCommand> Default
        {
            get
            {
                // Reflects the command chosen in Initialize, stamped DateTime.MinValue.
                return GetData(m_defaultResetToDefaults, DateTime.MinValue);
            }
        }

        #region IWritableData<NvsWriteCommand> Members

        /// <summary>
        /// Enum name first, then a byte cast straight to the enum even if no member has that
        /// number. Otherwise the zero value is returned with a failure Result that quotes the
        /// input.
        /// </summary>
        public ValidateResponse<NVSWriteCommand> TryGetValue(string valueString)
        {
            NVSWriteCommand nvsWriteCommand;
            if (Enum.TryParse<NVSWriteCommand>(valueString, out nvsWriteCommand))
            {
                return new ValidateResponse<NVSWriteCommand>(nvsWriteCommand, Result.GetSuccessResult());
            }

            byte b;
            if (byte.TryParse(valueString, out b))
            {
                return new ValidateResponse<NVSWriteCommand>(
                    (NVSWriteCommand)b, Result.GetSuccessResult());
            }
            
            return new ValidateResponse<NVSWriteCommand>(
                default(NVSWriteCommand),
                new Result(
                    "could not parse string as enum or byte",
                    DescriptionHelper.InvalidValueHeader(this),
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.ErrorParseLang_Message,
                        valueString)));
        }

        public IWritable<NVSWriteCommand> WriteSource { get; set; }

        #endregion

        public ValidateResponse<NVSWriteCommand> Validate(NVSWriteCommand value)
        {
            // Validation of the command is handed entirely to the manager.
            return base.Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get 
            {
                // Any bit of ProtectionLevelMask in the protection mode blocks the write before
                // the manager is asked. The failure Result has empty header and message strings.
                if (Manager.DeviceInfo.ProtectionMode.Data.Value.HasAnyFlag(DeviceInfo.ProtectionLevels.ProtectionLevelMask))
                    return new Result(
                        "Cannot write while Implicit Security is active",
                        string.Empty,
                        string.Empty);

                return Manager.CanWrite(this); 
            }
        }
    }
}
