/*
 * This view model holds one external hardware tag for an editor and sends each user edit to a
 * tag-manager service, fetched from the Visual Studio global service provider, before it accepts
 * the edit. Each setter calls SetRuntimeProperty. On Ok it stores the field, clears any error info
 * and raises a tag-property notification with the old and new value. SetValue runs the other way:
 * it writes fields directly and raises only plain property-changed events, with no runtime call. A
 * Type change backs up min, max and scaling into the _last* fields and sets nonDatatypeChange
 * false while it drives the MaxValue, MinValue or Scaling setters; SetValue("DataType") swaps
 * those backups back. ToTabbedString renders the tag as one tab-separated row.
 */
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.CommonLibrary.Runtime;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcBridgePackage.Interfaces;
using System.Windows.Forms;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public class VMExtTag : VMTagBase, IEditableObject
    {
        /// <summary>
        /// The Type setter compares the current MaxValue and MinValue with the new data type's
        /// limits using this tolerance. A setter runs only when they differ by more than 1e-9,
        /// which avoids a runtime call for a value that already matches.
        /// </summary>
        private const double TagValueTolerance = 0.000000001; //Tag value tolerance.
        /// <summary>
        /// In the Scaling setter, a stored range value below this is treated as unset and replaced
        /// by a default before comparing. A difference within it raises no notification.
        /// </summary>
        private const float ScalingMaxMinValueTolerance = 0.00000001f; //Raw and scaled min/max tolerance.
        /// <summary>
        /// This stands in for a stored max (raw or scaled) that is below the tolerance, so the
        /// comparison in the Scaling setter has a nonzero old value.
        /// </summary>
        private const float DefaultScaledMaxValue = 2;
        /// <summary>
        /// This stands in for a stored min below the tolerance. The Scaling setter uses it for
        /// RawMin as well as ScaledMin.
        /// </summary>
        private const float DefaultScaledMinValue = 1;

        /// <summary>
        /// The tag limit for External Hardware Tags.
        /// </summary>
        public static int KTagLimit = 1500;

        #region Private Fields

        /// <summary>
        /// The getter of Type turns this into a description string, and SetValue("DataType")
        /// rebuilds it from the runtime integer.
        /// </summary>
        private DataType _dtype;
        private string _name;
        private int _updateRate;
        private bool _scaling;
        private double _minValue;
        private double _maxValue;
        private string _accType;
        private float _rawMin;
        private float _rawMax;
        private float _scaledMin;
        private float _scaledMax;
        private string _controller;
        private string _address;
        private string _desc;
        
        //Saving the min max and scaling values on Datatype change.
        private double _lastMinValue;
        /// <summary>
        /// This holds the max from before the last Type change or SetValue("DataType") swap. It
        /// pairs with _lastMinValue and _lastScalingValue as one backed-up set.
        /// </summary>
        private double _lastMaxValue;
        /// <summary>
        /// The Type setter and SetValue("DataType") write this as part of the backup. The Scaling
        /// setter also overwrites it on every call, before it contacts the runtime.
        /// </summary>
        private bool _lastScalingValue;
        /// <summary>
        /// This is true in normal editing. The data-type paths set it false while they call the
        /// MaxValue, MinValue and Scaling setters, so those setters skip their own tag
        /// notifications and Scaling skips its runtime read-back. It must be set back to true
        /// afterwards, or later user edits of those properties would raise no notifications.
        /// </summary>
        private bool nonDatatypeChange = true;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Constructor for VMExtTag
        /// </summary>
        /// <param name="id">External Tag Id.</param>
        /// <param name="name">External Tag Name.</param>
        /// <param name="type">External Tag DataType String.</param>
        /// <param name="controller">External Tag Controller.</param>
        /// <param name="address">External Tag Address.</param>
        /// <param name="desc">External Tag Description.</param>
        /// <param name="accType">External Tag Access Type.</param>
        /// <param name="updateRate">External Tag Update Rate in ms.</param>
        /// <param name="scaling">External Tag Scaling Bool True/False.</param>
        /// <param name="minValue">External Tag Min Value.</param>
        /// <param name="maxValue">External Tag Max Value.</param>
        /// <param name="rawMin">External Tag Raw Min Value.</param>
        /// <param name="rawMax">External Tag Raw Max Value.</param>
        /// <param name="scaledMin">External Tag Scaled Min Value.</param>
        /// <param name="scaledMax">External Tag Scaled Max Value.</param>
        public VMExtTag(int id, string name, DataType type, string controller, string address, string desc, string accType, int updateRate, bool scaling, double minValue, double maxValue, float rawMin, float rawMax, float scaledMin, float scaledMax)
        {
            // The fields are stored as given. Nothing is sent to the runtime or checked, and no
            // notification is raised, so construction has no side effects.
            _id = id;
            _name = name;
            _dtype = type;
            _controller = controller;
            _address = address;
            _desc = desc;
            _accType = accType;
            _updateRate = updateRate;
            _scaling = scaling;
            _minValue = minValue;
            _maxValue = maxValue;
            _rawMin = rawMin;
            _rawMax = rawMax;
            _scaledMin = scaledMin;
            _scaledMax = scaledMax;
        }

        /// <summary>
        /// Copy Constructor used for VMExtTagEdit
        /// </summary>
        public VMExtTag(VMExtTag extTag)
        {
            // The fields are copied directly rather than through the setters, so no runtime call
            // or notification happens. The data type goes through its description string and back
            // via DataTypes.FromDesc.
            _name = extTag.Name;
            _dtype = DataTypes.FromDesc(extTag.Type);
            _controller = extTag.Controller;
            _address = extTag.Address;
            _accType = extTag.AccessType;
            _updateRate = extTag.UpdateRate;
            _scaling = extTag.Scaling;
            _minValue = extTag.MinValue;
            _maxValue = extTag.MaxValue;
            _rawMin = extTag.RawMin;
            _rawMax = extTag.RawMax;
            _scaledMin = extTag.ScaledMin;
            _scaledMax = extTag.ScaledMax;
            _desc = extTag.Description;
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// This returns NothingToVerify when no tag-manager service is available. Every caller
        /// compares only against Ok, so without the service each setter behaves as if the runtime
        /// had rejected the value.
        /// </summary>
        protected override int SetRuntimeProperty(string name, object value)
        {
            // This initial Fail is overwritten on every path; each branch below returns its own
            // result.
            int res = (int)VerifyResult.Fail;

            // The service is looked up on every call. The `as` cast yields null if the registered
            // service does not implement IPVcTagManager, and that is handled like a missing
            // service.
            IPVcTagManager tagManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
            if (tagManager == null)
            {
                return (int)VerifyResult.NothingToVerify;
            }

            // The runtime identifies the tag by _id and the property by the same name string the
            // setters pass in.
            bool ret = tagManager.SetExternalTagProperty(_id, name, value);
            if (!ret)
            {
                return (int)VerifyResult.Fail;
            }

            res = (int)VerifyResult.Ok;

            return res;
        }

        #endregion Protected Methods

        #region Public Properties

        public string Name
        {
            get { return _name; }
            set
            {
                // A string inequality test is ordinal and case-sensitive, so "Tag1" to "tag1"
                // still goes to the runtime, while an unchanged name makes no call at all.
                if (_name != value)
                {
                    // Any result other than Ok, including a missing service, keeps the old name
                    // and shows a modal error box instead of setting error info.
                    int found = SetRuntimeProperty("Name", value);
                    if (found == (int)VerifyResult.Ok)
                    {
                        string old = _name;
                        _name = value;
                        ClearErrorInfo("Name");

                        NotifyTagPropertyChanged("Name", old, _name);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.TagNameMustUnique, PVcTagEditorPkgStrRes.InvalidValue, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        public string Type
        {
            get { return DataTypes.ToDesc(_dtype); }
            set
            {
                // The description is turned into a DataType and then into the runtime's integer
                // code. That integer is what the runtime and NotifyTagPropertyChanged receive.
                DataType newType = DataTypes.FromDesc(value);
                int newDataType = DataTypes.GetRuntimeDataType(newType);
                int rtDataType = SetRuntimeProperty("DataType", newDataType);

                // If the runtime rejects the new type, nothing changes locally and no notification
                // is raised.
                if (rtDataType == (int)VerifyResult.Ok)
                {
                    // This old code has to be read before _dtype is overwritten.
                    int oldDataType = DataTypes.GetRuntimeDataType(_dtype);

                    // backing-up the current min, max and scaling set by user.
                    _lastMinValue = _minValue;
                    // The current values are backed up before the setters below can overwrite
                    // them, so SetValue("DataType") can restore them later.
                    _lastMaxValue = _maxValue;
                    _lastScalingValue = _scaling;

                    // The new type must be in place before the checks below, because GetMax and
                    // GetMin are asked about it.
                    _dtype = newType;

                    // Will make second method calls within called property Set accessors.
                    nonDatatypeChange = false;

                    // With nonDatatypeChange false, the Scaling setter still sends false to the
                    // runtime but raises no Scaling notification and does not read the range
                    // values back.
                    if (_dtype == DataType.Boolean || _dtype == DataType.String)
                    {
                        //Boolean and String does not have Min Max and hence does not have scaling.
                        this.Scaling = false;
                    }
                    else
                    {
                        // Max is reset before min. If MaxValue already equals the new type's max
                        // to within 1e-9, no runtime call is made; otherwise the MaxValue setter
                        // sends the type's max.
                        if (Math.Abs(this.MaxValue - DataTypes.GetMax(_dtype)) > TagValueTolerance)
                        {
                            this.MaxValue = DataTypes.GetMax(_dtype);
                        }
                        if (Math.Abs(this.MinValue - DataTypes.GetMin(_dtype)) > TagValueTolerance)
                        {
                            this.MinValue = DataTypes.GetMin(_dtype);
                        }
                    }

                    // Reset the indicator.
                    nonDatatypeChange = true;

                    // One DataType notification carries the old and new runtime codes for the
                    // whole change. The MaxValue and MinValue updates above were kept quiet for
                    // this reason.
                    NotifyTagPropertyChanged("DataType", oldDataType, newDataType);
                    //Notify Property changed for all even if not all fields changed.
                    NotifyPropertyChanged("DataType");
                }
            }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                string newvalue = value;
                // Null and empty are passed through as they are; anything else is trimmed, so "
                // DB1 " is sent as "DB1".
                if (!string.IsNullOrEmpty(newvalue))
                {
                    //Address line editor in tag editor trims the leadng and trailing spaces.
                    newvalue = newvalue.Trim();
                }

                int found = SetRuntimeProperty("Address", newvalue);

                if (found == (int)VerifyResult.Ok)
                {
                    string prev = _address;
                    _address = newvalue;
                    ClearErrorInfo("Address");
                    this.NotifyTagPropertyChanged("Address", prev, _address);
                    this.NotifyPropertyChanged("Address");
                }
                else
                {
                    // On rejection the value as passed in, not the trimmed one, is stored, and an
                    // error is attached. No tag notification is raised.
                    this._address = value;
                    SetErrorInfo("Address", GeneralError, PVcTagEditorPkgStrRes.InvalidTagAddress);
                }
            }
        }

        public string Description
        {
            get { return _desc; }
            set
            {
                // A rejected description leaves the old text in place and sets no error info.
                int found = SetRuntimeProperty("Description", value);
                if (found == (int)VerifyResult.Ok)
                {
                    string old = _desc;
                    _desc = value;

                    NotifyTagPropertyChanged("Description", old, _desc);
                }
            }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                // On rejection the value is still stored and error info is set, so the bound field
                // keeps the entered number while it is flagged invalid.
                int found = SetRuntimeProperty("MaxValue", value);
                if (found == (int)VerifyResult.Ok)
                {
                    double old = _maxValue;
                    _maxValue = value;
                    ClearErrorInfo("MaxValue");
                    // During a Type change this stays quiet, so only the single DataType
                    // notification is raised.
                    if (this.nonDatatypeChange)
                        NotifyTagPropertyChanged("MaxValue", old, this._maxValue);
                }
                else
                {
                    _maxValue = value;

                    SetErrorInfo("MaxValue", GeneralError, PVcTagEditorPkgStrRes.InvalidMaxValue);
                }
            }
        }

        public double MinValue
        {
            get { return _minValue; }
            set
            {
                // This mirrors MaxValue: the value is stored either way, error info is kept in
                // step with the result, and the notification is skipped during a Type change.
                int found = SetRuntimeProperty("MinValue", value);
                if (found == (int)VerifyResult.Ok)
                {
                    double old = _minValue;
                    _minValue = value;
                    ClearErrorInfo("MinValue");
                    if (this.nonDatatypeChange) NotifyTagPropertyChanged("MinValue", old, this._minValue);
                }
                else
                {
                    _minValue = value;

                    SetErrorInfo("MinValue", GeneralError, PVcTagEditorPkgStrRes.InvalidMinValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the external tag controller string.
        /// </summary>
        public string Controller
        {
            get { return _controller; }
            set
            {
                // A rejected controller is still stored, with error info attached.
                int found = SetRuntimeProperty("Controller", value);
                if (found == (int)VerifyResult.Ok)
                {
                    string Old = _controller;
                    _controller = value;
                    ClearErrorInfo("Controller");
                    this.NotifyTagPropertyChanged("Controller", Old, _controller);
                }
                else
                {
                    this._controller = value;
                    SetErrorInfo("Controller", GeneralError, PVcTagEditorPkgStrRes.InvalidControllerSetting);
                }
            }
        }

        /// <summary>
        /// Gets or sets the external tag AccessType string.
        /// </summary>
        public string AccessType
        {
            get { return _accType; }
            set
            {
                // Both the old and new access types are turned into runtime integers. The runtime
                // and the notification get integers, while _accType keeps the display string.
                int oldType = AccTypeFromString(_accType);
                int newType = AccTypeFromString(value);

                int found = SetRuntimeProperty("AccessType", newType);

                if (found == (int)VerifyResult.Ok)
                {
                    _accType = value;
                }

                NotifyTagPropertyChanged("AccessType", oldType, newType);
            }
        }

        /// <summary>
        /// Only exact matches of the localized Write or ReadWrite strings change the result. Any
        /// other string, including null or empty, maps to Reading, so "Read" and "" both give
        /// MvDE_Reading.
        /// </summary>
        public int AccTypeFromString(string acc)
        {
            int type = (int)AccessTypeEnum.MvDE_Reading;

            if (acc == PVcTagEditorPkgStrRes.Write)
            {
                type = (int)AccessTypeEnum.MvDE_Writing;
            }
            else if (acc == PVcTagEditorPkgStrRes.ReadWrite)
            {
                type = (int)AccessTypeEnum.MvDE_ReadingWriting;
            }

            return type;
        }

        /// <summary>
        /// This is the reverse of AccTypeFromString. An integer matching neither writing code gives
        /// the localized Read string.
        /// </summary>
        private string AccTypeFromInt(int acc)
        {
            string type = PVcTagEditorPkgStrRes.Read;

            if (acc == (int)AccessTypeEnum.MvDE_Writing)
            {
                type = PVcTagEditorPkgStrRes.Write;
            }

            if (acc == (int)AccessTypeEnum.MvDE_ReadingWriting)
            {
                type = PVcTagEditorPkgStrRes.ReadWrite;
            }

            return type;
        }

        public int UpdateRate
        {
            get { return _updateRate; }
            set
            {
                // The rate is in milliseconds, as the constructor docs say. A rejected rate is
                // kept with an error attached.
                int found = SetRuntimeProperty("UpdateRate", value);
                if (found == (int)VerifyResult.Ok)
                {
                    int old = _updateRate;
                    _updateRate = value;
                    ClearErrorInfo("UpdateRate");
                    this.NotifyTagPropertyChanged("UpdateRate", old, _updateRate);
                }
                else
                {
                    this._updateRate = value;
                    SetErrorInfo("UpdateRate", GeneralError, PVcTagEditorPkgStrRes.InvalidControllerUpdateRate);
                }
            }
        }
        
        public bool Scaling
        {
            get { return _scaling; }
            set
            {
                // The previous value is captured so a notification is raised only when the flag
                // actually flips.
                bool oldValue = _scaling;

                // Store the previous scaling info before overwritting.
                _lastScalingValue = _scaling;

                int found = SetRuntimeProperty("Scaling", value);

                // Simply set the scaling value as there will always be a call to send 
                // scaling value.
                _scaling = value;

                // Only this method is to be called when user is just changing the scaling 
                // for the current datatype.
                if (this.nonDatatypeChange == true)
                {
                    // Notify the GUI to refresh.
                    if (oldValue != this._scaling)
                    {
                        NotifyTagPropertyChanged("Scaling", oldValue, this._scaling);
                    }

                    // Notify runtime of the raw min and raw max, scaled min and scaled max values.
                    IPVcTagManager tagManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
                    // After a user toggle, the tag is read back from the runtime so the four range
                    // fields match what the runtime now holds for it.
                    if (tagManager != null)
                    {
                        ExternalTag tag;
                        bool ret = tagManager.GetExternalTag(_id, out tag);
                        if (ret)
                        {
                            // Example: if _rawMin is 0, the old value compared becomes 1. A
                            // runtime RawMin of 1 then raises no notification, and a runtime
                            // RawMin of 0 raises RawMin 1→0.
                            float curValue = _rawMin; // hold old value
                            if (curValue < ScalingMaxMinValueTolerance)
                            {
                                curValue = DefaultScaledMinValue;
                            }

                            // A null RawMin from the runtime becomes 0. The field is overwritten
                            // whether or not a notification follows.
                            this._rawMin = tag.RawMin != null ? (float)tag.RawMin : 0;

                            //Send back raw min and raw max, scaled min and scaled max after scaling is changed.
                            if (Math.Abs(curValue - this._rawMin) > ScalingMaxMinValueTolerance)
                            {
                                NotifyTagPropertyChanged("RawMin", curValue, this._rawMin);
                            }

                            // Raw max uses the same steps with a default of 2. For example, a
                            // stored -5 is compared as 2 against the runtime's value.
                            curValue = _rawMax;

                            if (curValue < ScalingMaxMinValueTolerance)
                            {
                                curValue = DefaultScaledMaxValue;
                            }

                            this._rawMax = tag.RawMax != null ? (float)tag.RawMax : 0;
                            if (Math.Abs(curValue - this._rawMax) > ScalingMaxMinValueTolerance)
                            {
                                NotifyTagPropertyChanged("RawMax", curValue, this._rawMax);
                            }

                            // Scaled min uses the same substitution and read-back, with a default
                            // of 1.
                            curValue = _scaledMin;

                            if (curValue < ScalingMaxMinValueTolerance)
                            {
                                curValue = DefaultScaledMinValue;
                            }

                            this._scaledMin = tag.ScaledMin != null ? (float)tag.ScaledMin : 0;
                            if (Math.Abs(curValue - this._scaledMin) > ScalingMaxMinValueTolerance)
                            {
                                NotifyTagPropertyChanged("ScaledMin", curValue, this._scaledMin);
                            }

                            // Scaled max uses the same substitution and read-back, with a default
                            // of 2.
                            curValue = _scaledMax;

                            if (curValue < ScalingMaxMinValueTolerance)
                            {
                                curValue = DefaultScaledMaxValue;
                            }

                            this._scaledMax = tag.ScaledMax != null ? (float)tag.ScaledMax : 0;
                            if (Math.Abs(curValue - this._scaledMax) > ScalingMaxMinValueTolerance)
                            {
                                NotifyTagPropertyChanged("ScaledMax", curValue, this._scaledMax);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the external tag RawMin value.
        /// </summary>
        public float RawMin
        {
            get { return _rawMin; }
            set
            {
                // No min-below-max check is made here; whether the value is valid is left to the
                // runtime's result. A rejected value is stored with error info.
                int found = SetRuntimeProperty("RawMin", value);
                if (found == (int)VerifyResult.Ok)
                {
                    float old = _rawMin;
                    _rawMin = value;
                    ClearErrorInfo("RawMin");
                    this.NotifyTagPropertyChanged("RawMin", old, _rawMin);
                }
                else
                {
                    this._rawMin = value;

                    SetErrorInfo("RawMin", GeneralError, PVcTagEditorPkgStrRes.InvalidRawMin);
                }
            }
        }
        /// <summary>
        /// Gets or sets the external tag RawMax value.
        /// </summary>
        public float RawMax
        {
            get { return _rawMax; }
            set
            {
                // This follows the RawMin pattern: the value is stored either way, and the error
                // info follows the runtime result.
                int found = SetRuntimeProperty("RawMax", value);
                if (found == (int)VerifyResult.Ok)
                {
                    float old = _rawMax;
                    _rawMax = value;
                    ClearErrorInfo("RawMax");
                    this.NotifyTagPropertyChanged("RawMax", old, _rawMax);
                }
                else
                {
                    this._rawMax = value;

                    SetErrorInfo("RawMax", GeneralError, PVcTagEditorPkgStrRes.InvalidRawMax);
                }
            }
        }
        /// <summary>
        /// Gets or sets the external tag ScaledMin value.
        /// </summary>
        public float ScaledMin
        {
            get { return _scaledMin; }
            set
            {
                // This follows the RawMin pattern for the scaled lower bound.
                int found = SetRuntimeProperty("ScaledMin", value);
                if (found == (int)VerifyResult.Ok)
                {
                    float old = _scaledMin;
                    _scaledMin = value;
                    ClearErrorInfo("ScaledMin");
                    this.NotifyTagPropertyChanged("ScaledMin", old, _scaledMin);
                }
                else
                {
                    _scaledMin = value;

                    SetErrorInfo("ScaledMin", GeneralError, PVcTagEditorPkgStrRes.InvalidScaledMin);
                }
            }
        }
        /// <summary>
        /// Gets or sets the external tag ScaledMax value.
        /// </summary>
        public float ScaledMax
        {
            get { return _scaledMax; }
            set
            {
                // This follows the RawMin pattern for the scaled upper bound.
                int found = SetRuntimeProperty("ScaledMax", value);
                if (found == (int)VerifyResult.Ok)
                {
                    float old = _scaledMax;
                    _scaledMax = value;
                    ClearErrorInfo("ScaledMax");
                    this.NotifyTagPropertyChanged("ScaledMax", old, _scaledMax);
                }
                else
                {
                    _scaledMax = value;

                    SetErrorInfo("ScaledMax", GeneralError, PVcTagEditorPkgStrRes.InvalidScaledMax);
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// This writes a field directly, without the runtime, and returns the previous value in the
        /// form the runtime uses: an integer code for DataType and AccessType, and the field's own
        /// type otherwise. An unknown name changes nothing and returns null. A boxed value of the
        /// wrong type throws InvalidCastException at the cast.
        /// </summary>
        public override object SetValue(string propertName, object value)
        {
            object old = null;

            if (propertName == "Name")
            {
                old = Name;
                _name = (string)value;
                NotifyPropertyChanged("Name");
            }
            else if (propertName == "DataType")
            {
                // The old value is returned as the runtime integer, the same form that the Type
                // setter's notification used.
                old = DataTypes.GetRuntimeDataType(_dtype);
                int tagType = (int)value;
                _dtype = DataTypes.GetDataType(tagType);


                // The current and backed-up values swap places. Example: a numeric tag with min 0,
                // max 100 and scaling true is changed to Boolean, and the setter backs up
                // 0/100/true. This call restores 0/100/true and stores the Boolean-state values as
                // the new backup, so a later call swaps them back.
                double oldMaxValue = _maxValue;
                double oldMinValue = _minValue;
                bool oldScalingValue = _scaling;

                // Restore the min, max and scaling setting that was set by user.
                _maxValue = _lastMaxValue;
                _minValue = _lastMinValue;
                _scaling = _lastScalingValue;

                // Storing the latest previous values set by user, else will be overwritten
                // by the above step.
                _lastMinValue = oldMinValue;
                _lastMaxValue = oldMaxValue;
                _lastScalingValue = oldScalingValue;

                // With the flag false, the Scaling setter below sends the restored value to the
                // runtime without a tag notification or read-back.
                nonDatatypeChange = false;

                // Boolean and String are forced to false even if the restored backup says true.
                if (_dtype == DataType.Boolean || _dtype == DataType.String)
                {
                    //Boolean and String does not have Min Max and hence does not have scaling.
                    this.Scaling = false;
                }
                else
                {
                    //Scaling might have been changed by the previous code, hence call the accesor.
                    this.Scaling = _scaling;
                }

                // The flag is reset before the plain notifications, so later user edits notify
                // normally again.
                nonDatatypeChange = true;

                // Implictly call the corresponding properties only once. Else it will make multiple
                // calls to server.
                NotifyPropertyChanged("Scaling");
                // Plain change events for Type, MaxValue and MinValue are raised once each, after
                // all four fields are settled.
                NotifyPropertyChanged("Type");
                NotifyPropertyChanged("MaxValue");
                NotifyPropertyChanged("MinValue");
            }
            else if (propertName == "Address")
            {
                old = Address;
                _address = (string)value;
                NotifyPropertyChanged("Address");
            }
            else if (propertName == "Description")
            {
                old = Description;
                _desc = (string)value;
                NotifyPropertyChanged("Description");
            }
            else if (propertName == "Controller")
            {
                old = Controller;
                _controller = (string)value;
                NotifyPropertyChanged("Controller");
            }
            else if (propertName == "AccessType")
            {
                // The old value is the current display string turned into its runtime integer. The
                // incoming integer is turned back into a localized string.
                old = AccTypeFromString(AccessType);
                _accType = AccTypeFromInt((int)value);
                NotifyPropertyChanged("AccessType");
            }
            else if (propertName == "UpdateRate")
            {
                old = UpdateRate;
                _updateRate = (int)value;
                NotifyPropertyChanged("UpdateRate");
            }
            else if (propertName == "Scaling")
            {
                old = Scaling;
                // Unlike the Scaling setter, this reads no range values back from the runtime;
                // only the field changes.
                _scaling = (bool)value;
                NotifyPropertyChanged("Scaling");
            }
            else if (propertName == "MaxValue")
            {
                old = MaxValue;
                // The boxed value must be a double, and the same holds for MinValue. The four
                // range cases below require a boxed float.
                _maxValue = (double)value;
                NotifyPropertyChanged("MaxValue");
            }
            else if (propertName == "MinValue")
            {
                old = MinValue;
                _minValue = (double)value;
                NotifyPropertyChanged("MinValue");
            }
            else if (propertName == "RawMin")
            {
                old = RawMin;
                _rawMin = (float)value;
                NotifyPropertyChanged("RawMin");
            }
            else if (propertName == "RawMax")
            {
                old = RawMax;
                _rawMax = (float)value;
                NotifyPropertyChanged("RawMax");
            }
            else if (propertName == "ScaledMin")
            {
                old = ScaledMin;
                _scaledMin = (float)value;
                NotifyPropertyChanged("ScaledMin");
            }
            else if (propertName == "ScaledMax")
            {
                old = ScaledMax;
                _scaledMax = (float)value;
                NotifyPropertyChanged("ScaledMax");
            }

            return old;
        }

        /// <summary>
        /// The row always has 14 fields, each followed by a tab, so it ends with a tab. The order
        /// is Name, Type, Address, Controller, Description, Min, Max, AccessType, UpdateRate,
        /// Scaling, RawMin, RawMax, ScaledMin, ScaledMax. Numbers are formatted with the current
        /// culture.
        /// </summary>
        public override string ToTabbedString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // String and Boolean tags leave min, max and all four scaling columns blank, while
            // still writing the Scaling flag itself.
            if (_dtype == DataType.String || _dtype == DataType.Boolean)
            {
                sb.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t",
                 Name, Type, Address, Controller, Description, string.Empty, string.Empty, AccessType, UpdateRate, Scaling, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                // Numeric tags always show min and max. The four scaling columns are filled only
                // when Scaling is true; otherwise they are blank, such as
                // "…\t0\t100\tRead\t500\tFalse\t\t\t\t\t".
                if (Scaling)
                {
                    sb.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t",
                    Name, Type, Address, Controller, Description, MinValue, MaxValue, AccessType, UpdateRate, Scaling, RawMin, RawMax, ScaledMin, ScaledMax);
                }
                else
                {
                    sb.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t",
                    Name, Type, Address, Controller, Description, MinValue, MaxValue, AccessType, UpdateRate, Scaling, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }

            return sb.ToString();
        }

        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
        }
        #endregion Public Methods
    }
}
