/*
 * Serializable holder for one external tag's report row. It keeps the tag's name, type,
 * controller, address, description, access type, update rate, value limits and scaling figures. It
 * stores whatever callers assign and does no conversion. The scaling limits are only recorded here
 * and are not applied to any value.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class ExternalTagReportData
    {
        #region "Local Variables"
        /// <summary>
        /// The string fields have no initializer and read as null until set. The numeric fields
        /// default to 0, and Scaling defaults to false.
        /// </summary>
        private string _dtype;
        private string _name;
        private int _updateRate;
        private bool _scaling;
        private double _minValue;
        private double _maxValue;
        private string _accType;
        /// <summary>
        /// The raw and scaled limits are float while MinValue and MaxValue are double, so a value
        /// copied from the double pair into the float pair can lose precision.
        /// </summary>
        private float _rawMin;
        private float _rawMax;
        private float _scaledMin;
        private float _scaledMax;
        private string _controller;
        private string _address;
        private string _desc;
        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Type
        {
            get { return _dtype; }
            set { _dtype = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public string Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        public string AccessType
        {
            get { return _accType; }
            set { _accType = value; }
        }

        /// <summary>
        /// UpdateRate is a plain int. No range or minimum is enforced here.
        /// </summary>
        public int UpdateRate
        {
            get { return _updateRate; }
            set { _updateRate = value; }
        }

        /// <summary>
        /// Scaling only records whether scaling is on. RawMin through ScaledMax are stored whatever
        /// its value.
        /// </summary>
        public bool Scaling
        {
            get { return _scaling; }
            set { _scaling = value; }
        }

        public float RawMin
        {
            get { return _rawMin; }
            set { _rawMin = value; }
        }

        public float RawMax
        {
            get { return _rawMax; }
            set { _rawMax = value; }
        }

        public float ScaledMin
        {
            get { return _scaledMin; }
            set { _scaledMin = value; }
        }

        public float ScaledMax
        {
            get { return _scaledMax; }
            set { _scaledMax = value; }
        }
        #endregion
    }
}
