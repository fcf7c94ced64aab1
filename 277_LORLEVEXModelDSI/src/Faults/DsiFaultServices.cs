/*
 * Boolean command items for the device fault object, where a value can only be written as true.
 * DsiFaultServices holds the path id and description and parses and validates input, while
 * DsiClearFaults is the same item also exposed through IClearFaults. Text from users or scripts
 * goes through TryGetValue, and the parsed value then goes through Validate. The owning Manager
 * decides whether the value is valid and whether writing is currently allowed.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.Faults
{
    /// <summary>
    /// Adds no behaviour of its own; it only marks the clear-faults item with the IClearFaults
    /// interface.
    /// </summary>
    internal class DsiClearFaults : DsiFaultServices, LORLEVEX.Model.Core.AddIns.IClearFaults
    {
        #region initialization
        public DsiClearFaults(IDsiFaultsClass owner, String pathID, String description)
            : base(owner, pathID, description)
        {
        }
        #endregion
    }

    internal class DsiFaultServices : BasicChangingData<bool, IDsiFaultsClass>, IDsiFaultService
    {
        #region initialization
        public DsiFaultServices(IDsiFaultsClass owner, String pathID, String description)
            : base(owner, pathID)
        {
            m_description = description;
        }
        #endregion

        # region IData, used by UI for showing your data object

        public override Datum<bool> GetData(bool value, DateTime utcTimeStamp)
        {
            return new Datum<bool>(value, value.ToString(), utcTimeStamp);
        }

        private String m_description;
        public override String Description
        {
            get { return m_description; }
        }

        public override Datum<bool> Default
        {
            get
            {
                return GetData(true, DateTime.MinValue);
            }
        }

        # endregion IData

        # region IValueSource, is used for writing your data object (by users or scripts).

        /// <summary>
        /// Accepts anything Boolean.TryParse takes, such as "True" or "false", and otherwise the
        /// byte strings "0" and "1". Input like "2" or "yes" returns false together with an
        /// invalid-value result headed for this item.
        /// </summary>
        public ValidateResponse<bool> TryGetValue(String valueString)
        {
            bool value;
            if (Boolean.TryParse(valueString, out value))
            {
                return new ValidateResponse<bool>(value, Result.GetSuccessResult());
            }
            else
            {
                byte values;
                if (Byte.TryParse(valueString, out values) && (values == 0 || values == 1))
                {
                    return new ValidateResponse<bool>(values == 1, Result.GetSuccessResult());
                }
                else
                {
                    Result badFormatResult = new Result("string was not a boolean or a '0' or '1'.",
                                                                DescriptionHelper.InvalidValueHeader(this));
                    return new ValidateResponse<bool>(false, badFormatResult);
                }
            }
        }
        public IWritable<bool> WriteSource
        {
            get;
            set;
        }
        #endregion IValueSource

        #region IWritableData

        /// <summary>
        /// A false value is refused here before the manager is asked; true is the only value passed
        /// on to Manager.Validate.
        /// </summary>
        public ValidateResponse<bool> Validate(bool value)
        {
            if (!value)
            {
                return new ValidateResponse<bool>(value, new Result("Can only write true"));
            }
            return Manager.Validate(this, true);
        }

        public Result CanWrite
        {
            get
            {
                return Manager.CanWrite(this);
            }
        }

        #endregion

    }
}
