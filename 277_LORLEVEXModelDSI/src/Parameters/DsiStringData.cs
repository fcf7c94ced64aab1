/*
 * A text parameter value whose display string is the text itself. It keeps a default and an
 * offline value; SetOfflineAndDefault sets both together with the current data, and every SetData
 * notifies the owning item's instance data. Text has no numeric form, so Minimum and Maximum are
 * empty strings and TryGetData always fails.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.DSI.Parameters
{
    internal class DsiStringData : BasicChangingData<string, IDsiParametersClass>,
        IStdDriveParameterTextValue
    {
        private string m_description;
        private string m_default;

        public DsiStringData(IDsiParameterItem owner, string defaultValue, string pathID, string description)
        : base(owner.Manager, pathID)
        {
            ParameterItem = owner;
            m_default = defaultValue;
            m_description = description;
            // OfflineValue starts as the default, timestamped DateTime.MinValue.
            OfflineValue = Default;
        }

        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            // The text is both the value and its display string.
            return new Datum<string>(value, value, utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return m_description;
            }
        }

        public override Datum<string> Default
        {
            get
            {
                // A new datum is built on each read, timestamped DateTime.MinValue.
                return GetData(m_default, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Sets offline, default and current data to one value with a DateTime.MinValue timestamp;
        /// Data is assigned directly rather than through SetData, so instance data is not notified.
        /// </summary>
        public void SetOfflineAndDefault(string value)
        {
            var val = GetData(value, DateTime.MinValue);
            OfflineValue = val;
            m_default = value;
            Data = val;
        }

        public Datum<string> OfflineValue { get; set; }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // Instance data is told even when base.SetData reports no change.
            var dataUpdated = base.SetData(data, updater);
            // let the parameter know in case anything else needs to be updated
            ParameterItem.AnyInstanceData.InstanceValueUpdated(dataUpdated, data.UtcTimeStamp, updater);
            return dataUpdated;
        }

        public IDsiParameterItem ParameterItem { get; private set; }

        public DatumVariantType DataUsage
        {
            get
            {
                return DatumVariantType.StringOnly;
            }
        }

        public Datum Minimum
        {
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = null;
            // Always fails with data set to null; the message names this value's description.
            return new Result("try get data doesn't work for string data types.", Properties.Resources.UnableToGetData_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToGetData_Message, Description));
        }

        IStdDriveParameterItem IStdDriveParameterTextValue.ParameterItem
        {
            get { return ParameterItem; }
        }

        public IStdDriveParameterClass Manager
        {
            get
            {
                return base.Manager;
            }
        }
    }
}
