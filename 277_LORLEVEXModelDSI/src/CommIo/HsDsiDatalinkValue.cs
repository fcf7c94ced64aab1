/*
 * Presents one DSI parameter's internal value as a uint datalink value and keeps the two in step
 * in both directions. The constructor takes the read and write sources from the parameter and
 * registers UpdateDataFromParameter to run when the parameter's internal value changes; SetData
 * pushes local changes back into that internal value. Each direction is gated by the same
 * UpdatedDataSet check with its arguments swapped. A value is a parameter instance number, with 0
 * meaning disabled; GetData turns it into display text. Validation runs local checks first (range,
 * existence, parameter flags, links to other datalinks, duplicates in the same list), then defers
 * to Manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Properties;
using System.Globalization;

namespace LORLEVEX.Model.DSI.CommIo
{
    internal class HsDsiDatalinkValue :
        BasicChangingData<uint, IHsDsiHostIoClass>,                             // basic stuff
        IStdDriveDatalinkValue,                                                 // proxy defined
        IWritableData<uint>,                                                    // there is directly associated parameter
        ITrendData
    {
        #region overloaded methods

        /// <summary>
        /// Returns an english only description of this object that cannot be directly displayed and is used in a non-UI context.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Dereferences m_parameter, so this needs a parameter to be present.
            return String.Format(CultureInfo.InvariantCulture, Resources.Wired_To_Parameter_0, m_parameter.Instance.ToString(CultureInfo.InvariantCulture));
        }
        #endregion overloaded methods

        #region Public constructor and initialization methods

        public HsDsiDatalinkValue(IHsDsiHostIoClass owner, IDsiParameterItem parameter, IEnumerable<IStdDriveDatalinkValue> datalinksInSameList, string pathID, string description, bool isToDeviceDatalink)
            : base(owner, pathID)
        {
            m_parameter = parameter;
            m_datalinksInSameList = datalinksInSameList;
            IsToDeviceDatalink = isToDeviceDatalink;
            m_description = description;

            if (m_parameter.IsNotNull() && m_parameter.InternalValue.WriteSource.IsNotNull())
            {
                // WriteSource stays null unless the parameter's internal value has a write source.
                WriteSource = new DatalinkProxyWriter(m_parameter);
            }

            ReadSource = m_parameter.InternalValue.ReadSource;

            // Keeps the SingleSync that routes changes of the parameter's internal value into
            // UpdateDataFromParameter.
            m_updater = SingleSync.Create<DsiInternalValue>(m_parameter.InternalValue, UpdateDataFromParameter);
        }

        public void Initialize()
        {
            // Seeds Data from Default, which is the parameter's default instance converted by
            // GetData and stamped with DateTime.MinValue.
            Data = Default.ChangeTime(DateTime.MinValue);
        }
        #endregion Public constructor and initialization methods

        #region Private Data updating methods

        private void UpdateDataFromParameter(Datum<DsiInternalValue> parameterData, UpdatedDataSet updater)
        {
            // SetData runs the same check with its arguments reversed, so a change moves in one
            // direction through the pair.
            if (updater.HasBeenUpdatedLess(this, m_parameter.InternalValue))
            {
                // Calls base.SetData rather than the override, so a value that came from the
                // parameter is not written back to it.
                base.SetData(GetData((uint)parameterData.Value.Value, parameterData.UtcTimeStamp), updater);
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater) 
        {
            // Holding SyncRoot makes the local update and the write-through to the parameter
            // happen as one step for other SetData callers on this object.
            lock (SyncRoot)
            {
                var result = base.SetData(data, updater);
                // The cast assumes the datum carries a uint, so any other Datum type throws
                // InvalidCastException.
                var tdatum = (Datum<uint>)data;

                if (updater.HasBeenUpdatedLess(m_parameter.InternalValue, this))
                {
                    // Narrows to UInt16, so 70000 would become 4464. SelfValidate rejects values
                    // above UInt16.MaxValue before they get this far.
                    m_parameter.InternalValue.SetData(m_parameter.InternalValue.GetData((UInt16)tdatum.Value, data.UtcTimeStamp), updater);
                }

                // Returns the result of the local update whether or not the parameter was written.
                return result;
            }
        }

        /// <summary>
        /// Get a datum associated with this object
        /// </summary>
        /// <param name="value"></param>
        /// <param name="utcTimeStamp"></param>
        /// <returns></returns>
        public override Datum<uint> GetData(uint value, DateTime utcTimeStamp)
        {
            String displayText;

            // First show the easy cases, the null case and the outlier case.
            if (value == 0)
            {                
                // Zero is the disabled link and is never looked up as a parameter.
                displayText = Resources.DefaultDisabledText;
            }
            else
            {
                IDsiParameterItem parameter;
                // The lookup narrows to UInt16, so 65537 would find instance 1. The text shows the
                // owning module's port number and the parameter's offline name.
                if (((IDsiModuleData)Manager).Parameters.Items.TryGetValue((UInt16)value, out parameter))
                {
                    displayText = String.Format(CultureInfo.CurrentCulture,
                            Resources.PortNumberName,
                            ((IStdDriveModuleData)parameter.Manager).PortNumber,
                            parameter.Name.OfflineValue.Value);
                }
                else
                {
                    // A number with no matching parameter still gives a datum, shown as question
                    // marks.
                    displayText = Resources.QuestionMarks;
                }
            }

            // The same number serves as both the stored value and the trend value.
            return new Datum<uint>(value, displayText, value, utcTimeStamp);
        }

        #endregion Private Data updating methods

        #region Implementation of StdDriveDatalink

        public override string Description
        {
            get
            {
                return m_description;
            }
        }

        public override Datum<uint> Default
        {
            get 
            {
                // Without a parameter the default is the disabled value 0.
                if (m_parameter.IsNull()) { return GetData(0, DateTime.MinValue); }
                return GetData((UInt16)m_parameter.DefaultInternalData.Data.Value.Value, DateTime.MinValue); 
            }
        }

        public DatumVariantType DataUsage
        {
            // Matches TryGetData, which reads trendValue.UInt_64.
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData(0, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get
            {
                // Takes the key at the last position of Items as the maximum. An empty collection
                // gives the disabled value.
                int count = ((IDsiModuleData)Manager).Parameters.Items.Count;
                if (count == 0) { return GetData(0, DateTime.MinValue); }

                return GetData((uint)((IDsiModuleData)Manager).Parameters.Items.Keys[count - 1], DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Narrows the 64-bit trend value to uint and always reports success, even for
            // instances that don't exist.
            data = GetData((uint)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        public ValidateResponse<uint> TryGetValue(string valueString)
        {
            uint value;
            // Numeric parsing comes first, so "12" means instance 12 even if a parameter is named
            // "12". Range checking is left to Validate.
            if (UInt32.TryParse(valueString, out value))
            {
                return new ValidateResponse<uint>(value, Result.GetSuccessResult());
            }
            else
            {
                foreach (IDsiParameterItem iter in ((IDsiModuleData)Manager).Parameters.Items.Values)
                {
                    // Matches names case-insensitively in the current culture and returns the
                    // first match. This reads Name.Data, while GetData displays Name.OfflineValue.
                    if (String.Equals(valueString, iter.Name.Data.Value, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return new ValidateResponse<uint>(iter.Instance, Result.GetSuccessResult());
                    }
                }

                Result result = new Result("unable to parse as uint or parameter name", DescriptionHelper.InvalidValueHeader(this), Resources.UnableToParse);
                // On failure the value is 0 together with the error result.
                return new ValidateResponse<uint>(0, result);
            }
        }
        #endregion Implementation of StdDriveDatalink

        #region Implementation of ILinkComponent

        public IWritable<uint> WriteSource { get; private set; }

        public ValidateResponse<uint> Validate(uint value)
        {
            // Validates against the list of datalinks given to the constructor.
            return Validate(value, m_datalinksInSameList);
        }

        /// <summary>
        /// Validates the component.  
        /// </summary>
        /// <param name="value"></param>
        /// <param name="enabledDatalinks"></param>
        /// <returns></returns>
        public ValidateResponse<uint> Validate(uint value, IEnumerable<IStdDriveDatalinkValue> enabledDatalinks)
        {
            var result = SelfValidate(value, enabledDatalinks);
            // Manager is consulted only after the local checks pass. The response returned is the
            // one SelfValidate built.
            if (!result.Result.IsSuccess()) { return result; }

            Manager.Validate(this, result);
            return result;
        }

        private ValidateResponse<uint> SelfValidate(uint value, IEnumerable<IStdDriveDatalinkValue> enabledDatalinks)
        {
            // Zero (disabled) goes straight to Manager and skips every parameter check below.
            if (value == 0) { return Manager.Validate(this, value); }

            // Parameter instances are keyed by UInt16, so larger numbers can't name a parameter.
            if (value > UInt16.MaxValue)
            {
                return new ValidateResponse<uint>(value, CommonStrings.OutOfRangeError(Math2.ToLocalString(value), 0.ToString(CultureInfo.CurrentCulture), UInt16.MaxValue.ToString(CultureInfo.CurrentCulture)));
            }

            // Checks the number against this datalink's own parameter, using that parameter's
            // descriptor type.
            var parameterResponse = m_parameter.InternalValue.Validate(new DsiInternalValue((UInt16)value, m_parameter.Descriptor.Data.Value.ParameterType));
            if (!parameterResponse.Result.IsSuccess()) { return new ValidateResponse<uint>(value, parameterResponse.Result); }
         
            IDsiParameterItem foundParameter;
            if (!((IDsiModuleData)Manager).Parameters.Items.TryGetValue((UInt16)value, out foundParameter))
            {
                 return new ValidateResponse<uint>(value, new Result("parameter doesn't exist", DescriptionHelper.InvalidValueHeader(this), String.Format(CultureInfo.CurrentCulture, Resources.DLBadParError_Message, value)));
            }

            // A hidden, read-only or not-datalink-in target gives an error with a message naming
            // the value. The read-only and not-datalink-in checks apply only to links into the
            // device.
            if (foundParameter.Descriptor.Data.Value.Hidden)
            {
                return new ValidateResponse<uint>(value, new Result("Cannot datalink to a parameter that is hidden", DescriptionHelper.InvalidValueHeader(this), String.Format(CultureInfo.CurrentCulture, Resources.DLBadParError_Message, value)));
            }

            if (IsToDeviceDatalink && foundParameter.Descriptor.Data.Value.ReadOnly)
            {
                return new ValidateResponse<uint>(value, new Result("input datalinks cannot point to readonly parameters", DescriptionHelper.InvalidValueHeader(this),
                    String.Format(CultureInfo.CurrentCulture, Resources.DLROParError_Message1, value, foundParameter.Name)));
            }

            if (IsToDeviceDatalink && foundParameter.Descriptor.Data.Value.NotDatalinkIn)
            {
                return new ValidateResponse<uint>(value, new Result("input datalink cannot point to parameter that is 'not datalink in'", DescriptionHelper.InvalidValueHeader(this),
                    String.Format(CultureInfo.CurrentCulture, Resources.DLNDLIParError_Message, value, foundParameter.Name)));
            }

            // Rejects a target that is itself one of this port's controller comm-io parameters.
            if (Manager.GetCommIoParameters(IoParameterSetType.Controller, ((IStdDriveModuleData)Manager).PortNumber).Contains(foundParameter))
            {
                return new ValidateResponse<uint>(value, new Result("cannot have one datalink reference another datalink", DescriptionHelper.InvalidValueHeader(this),
                    String.Format(CultureInfo.CurrentCulture, Resources.DlToDlError_Message, foundParameter.Name)));
            }

            // A null list skips the duplicate check; GetLegalValues relies on this.
            if (enabledDatalinks.IsNotNull())
            {
                bool thisFound = false;
                Result dupResult = Result.GetSuccessResult();
                foreach (var otherDatalink in enabledDatalinks)
                {
                    // Identifies this object by reference, so it is never counted as its own
                    // duplicate.
                    if (otherDatalink.RefEquals(this)) { thisFound = true; continue; }
                    if (value != ((IChangingData<uint>)otherDatalink).Data.Value) { continue; }

                    // When several links clash, the message names the last clashing link found.
                    dupResult = new Result(String.Format(CultureInfo.InvariantCulture, "two datalinks ({0}, {1}) with same value ({2})", Description, otherDatalink.Description, value),
                        Resources.DupDatalink_Header,
                        String.Format(CultureInfo.CurrentCulture, Resources.DupDatalink_Message, Description, otherDatalink.Description, value));
                }

                // The duplicate error is reported only when this object is in the list, so a list
                // that leaves it out never fails on duplicates.
                if (thisFound && !dupResult.IsSuccess()) { return new ValidateResponse<uint>(value, dupResult); }
            }

            return new ValidateResponse<uint>(value, Result.GetSuccessResult());
        }

        /// <summary>
        /// Returns success if we can write to all referenced structures.
        /// </summary>
        public Result CanWrite
        {
            get
            {
                // Checks run in order: a parameter must exist, the parameter instance must be
                // writable, then Manager decides.
                if (m_parameter.IsNull())
                {
                    return new Result("No parameter to write to");
                }
                var iResult = m_parameter.InstanceCanWrite;
                if (!iResult.IsSuccess()) { return iResult; }
                return Manager.CanWrite(this);
            }
        }

        public bool IsToDeviceDatalink
        {
            get; private set;
        }

        /// <summary>
        /// Returns all non zero, non-self valid datalink values.  This is guaranteed to be sorted by datalink value
        /// </summary>
        /// <returns></returns>
        public Dictionary<IStdDriveParameterItem, uint> GetLegalValues()
        {
            Dictionary<IStdDriveParameterItem, uint> checkParameters = new Dictionary<IStdDriveParameterItem, uint>();

            // This function is functionally welded to one derived class
            // i.e. it knows there is no dependancy on other instances between parameters.
            // this is necessary to have a generic wizard to set up datalinks
            foreach (IDsiParameterItem iter in m_parameter.Manager.Items.Values)
            {
                // First pass runs only the local checks on each parameter of this parameter's
                // manager. Duplicates are ignored because no list is passed.
                if (!SelfValidate(iter.Instance, null).Result.IsSuccess()) { continue; }
                checkParameters.Add(iter, iter.Instance);
            }

            // Manager validates the remaining numbers as one batch. A parameter is kept only if
            // its number came back with success. For example, if instances 3 and 7 pass the local
            // checks but Manager rejects 7, only 3 is returned.
            IEnumerable<ValidateResponse<uint>> responses = Manager.Validate(this, checkParameters.Values);
            HashSet<uint> validData = new HashSet<uint>(responses.Where(a => a.Result.IsSuccess()).Select(a => a.Data));
            var onlyValid = checkParameters.Where(parameter => validData.Contains(parameter.Value)).ToDictionary(parameter => parameter.Key, parameter => parameter.Value);
            return onlyValid;
        }

        public bool TryGetParameter(uint value, out IStdDriveParameterItem parameter)
        {
            parameter = null;
            // Zero and numbers above UInt16.MaxValue never name a parameter.
            if (value == 0 || value > UInt16.MaxValue) { return false; }

            IDsiParameterItem hsParameter;
            // The result of TryGetValue is ignored; a missing instance leaves hsParameter null, so
            // the null check below gives the answer.
            m_parameter.Manager.Items.TryGetValue((UInt16)value, out hsParameter);
            parameter = hsParameter;
            return parameter.IsNotNull();
        }


        public bool TryGetValue(IStdDriveParameterItem parameter, out uint value)
        {
            value = 0;

            // A null parameter maps to value 0, the disabled link, and counts as success.
            if (parameter.IsNull()) { return true; }

            // The parameter must live on this module's node, be a DSI parameter item, and belong
            // to port 0. Otherwise the method returns false with value 0.
            if (((IStdDriveModuleData)parameter.Manager).Node.RefNotEquals(((IDsiModuleData)Manager).Node)) { return false; }

            var hsParameter = parameter as IDsiParameterItem;
            if (hsParameter.IsNull()) { return false; }

            if (((IStdDriveModuleData)hsParameter.Manager).PortNumber != 0) { return false; }

            // The link value is simply the parameter's instance number.
            value = hsParameter.Instance;
            return true;
        }

        #endregion Implementation of ILinkComponent

        #region private variables
        private string m_description;

		private SingleSync m_updater;

        private IDsiParameterItem m_parameter;

        /// <summary>
        /// The datalinks used for the duplicate check when Validate is called without an explicit
        /// list.
        /// </summary>
        private IEnumerable<IStdDriveDatalinkValue> m_datalinksInSameList;

        #endregion private variables
    }

}
