/*
 * Exposes the device logix logic-enabled status as a changing data item of its manager. Values are
 * shown through their local string. Writes are limited to the two known statuses, and write
 * permission and further validation are left to the manager. The default is built lazily once and
 * stamped with DateTime.MinValue.
 */
namespace LORLEVEX.Model.DPI.DeviceLogix
{
    using System;
    using System.Collections.Generic;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.DPI;
    using Properties;
    using Utilities.DeviceLogix;

    internal class DpiDeviceLogixLogicEnable : BasicChangingData<LogicEnabledStatus, IDpiDeviceLogixClass>, IDpiDeviceLogixLogicEnable
    {
        public const string PathName = "LogicEnable";
        private Datum<LogicEnabledStatus> m_default;

        public DpiDeviceLogixLogicEnable(IDpiDeviceLogixClass manager) : base(manager, PathName)
        {            
        }

        public override Datum<LogicEnabledStatus> Default
        {
            get
            {
                // The default is created on first read and cached, so every later read returns the
                // same Datum instance.
                if (m_default.IsNull())
                {
                    m_default = GetData(default(LogicEnabledStatus), DateTime.MinValue);
                }

                return m_default;
            }
        }

        public override string Description
        {
            get { return Properties.Resources.DeviceLogixLogicEnable_Desc; }
        }

        public IWritable<LogicEnabledStatus> WriteSource { get; set; }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        public override Datum<LogicEnabledStatus> GetData(LogicEnabledStatus value, DateTime utcTimeStamp)
        {
            return new Datum<LogicEnabledStatus>(value, value.ToLocalString(), utcTimeStamp);
        }

        /// <summary>
        /// Parsing from text is not supported. Every call returns a failed response that carries
        /// the default status and the UnableToParse message, whatever the input string is.
        /// </summary>
        public ValidateResponse<LogicEnabledStatus> TryGetValue(string valueString)
        {
            const string logMessage = "Cannot parse ConfigProperties data from a string.";
            var result = new Result(logMessage, Properties.Resources.UnableToParse);

            return new ValidateResponse<LogicEnabledStatus>(default(LogicEnabledStatus), result);
        }

        public ValidateResponse<LogicEnabledStatus> Validate(LogicEnabledStatus value)
        {
            // Values outside the two legal statuses are rejected here before the manager sees
            // them. For example, an integer cast to LogicEnabledStatus that matches neither member
            // fails with "Cannot set unknown status".
            if (this.GetLegalValues().Contains(value) == false)
            {
                return new ValidateResponse<LogicEnabledStatus>(value, new Result("Cannot set unknown status"));
            }

            return Manager.Validate(this, value);
        }

        public ICollection<LogicEnabledStatus> GetLegalValues()
        {
            return new List<LogicEnabledStatus>
            {
                LogicEnabledStatus.LogicEnabled_Status,
                LogicEnabledStatus.LogicDisabled_Status,
            };
        }
    }
}
