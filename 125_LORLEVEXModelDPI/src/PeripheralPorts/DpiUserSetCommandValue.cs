/*
 * Carries user set commands for the peripheral ports class as a writable, validated changing data
 * value. A command is checked locally for a defined command code and for source and destination
 * indexes inside the manager's user set selections. Only then is it handed to the manager for its
 * own validation, and write permission is likewise decided by the manager.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    internal class DpiUserSetCommandValue : BasicChangingData<UserSetCommandData, IDpiPeripheralPortsClass>, IDpiUserSetCommandValue
    {
        public const string PathName = "UserSetCommand";

        #region Virtual Members

        public DpiUserSetCommandValue(IDpiPeripheralPortsClass owner)
            : base(owner, PathName)
        {
        }

        #endregion
        #region Implementation

        public override Datum<UserSetCommandData> GetData(UserSetCommandData value, DateTime utcTimeStamp)
        {
            return new Datum<UserSetCommandData>(value, value.ToString(), utcTimeStamp);
        }
        public override string Description
        {
            get
            {
                return Properties.Resources.UserSetCmdDescription;
            }
        }
        public override Datum<UserSetCommandData> Default
        {
            get
            {
                // The default is a Nop with source and destination 0, stamped with
                // DateTime.MinValue.
                return GetData(new UserSetCommandData(UserSetCommand.Nop, 0, 0), DateTime.MinValue);
            }
        }

        #endregion

        #region ISaveValue Members

        public ValidateResponse<UserSetCommandData> TryGetValue(string valueString)
        {
            return new ValidateResponse<UserSetCommandData>(null, new Result("Cannot parse data from a string."));
        }

        #endregion
        #region IWritableData<UserSetCommandData> Members

        public IWritable<UserSetCommandData> WriteSource { get; set; }

        #endregion

        #region IValidateData<UserSetCommandData> Members

        /// <summary>
        /// Checks run in order, and the first failure returns with the offending value attached.
        /// Example: with three user set selections, source 2 passes but destination 3 fails the
        /// third check. With an empty selection list, even index 0 is rejected, including the
        /// default's.
        /// </summary>
        public ValidateResponse<UserSetCommandData> Validate(UserSetCommandData value)
        {
            if (!Enum.IsDefined(typeof(UserSetCommand), value.Command))
            {
                return new ValidateResponse<UserSetCommandData>(value, new Result("User Set Command value not valid", Properties.Resources.UserSet_CommandValueNotValid));
            }
            if (value.Source >= Manager.UserSetSelections.Count)
            {
                return new ValidateResponse<UserSetCommandData>(value, new Result("User Set Source value not valid", Properties.Resources.UserSet_SourceValueNotValid));
            }
            if (value.Destination >= Manager.UserSetSelections.Count)
            {
                return new ValidateResponse<UserSetCommandData>(value, new Result("User Set Destination value not valid", Properties.Resources.UserSet_DestinationValueNotValid));
            }
            // Only values that clear all three local checks reach the manager's validation, whose
            // result is returned unchanged.
            return Manager.Validate(this, value);
        }

        #endregion

        #region IWritableData<UserSetCommandData> Members

        public Result CanWrite
        {
            // Write permission for this value is left entirely to the manager.
            get { return Manager.CanWrite(this); }
        }

        #endregion
    }
}
