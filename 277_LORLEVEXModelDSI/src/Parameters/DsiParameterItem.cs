/*
 * Models one numbered DSI parameter as a set of data objects: name, units, descriptor, internal
 * and scaled default/minimum/maximum, live internal and scaled values, plus an online-read holder
 * and an any-data holder. Each object is registered under a path id of the form
 * "Param_<number>_<suffix>". TryGetInstance splits such a path, and TryGetChangingData maps the
 * suffix back to an object. Internal 16-bit values and scaled values are converted using the
 * descriptor's scale base, multiplier, divisor and offset. Validation checks a value against the
 * minimum/maximum data before passing it to the value's WriteValueLine. UpdateReadSources wires
 * readers and writers after construction, using one layout for diagnostics owners and another for
 * live ones.
 */
namespace LORLEVEX.Model.DSI.Parameters {
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.DSI.ControlIo;
    using LORLEVEX.Model.StdDrive.Parameters;
    using System;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Common functionality for DSI parameters
    /// </summary>
    internal class DsiParameterItem : IDsiParameterItem, IStdDriveParameterItem {
        /// <summary>
        /// Leading part of every path id built here; TryGetInstance relies on this exact text and
        /// on the '_' that follows the number.
        /// </summary>
        public const string PathIdParamPrefix = "Param_";

        /// <summary>
        /// Suffixes appended after "Param_&lt;number&gt;_"; TryGetChangingData switches on these
        /// same strings, so each object's suffix must stay equal to the case that returns it.
        /// </summary>
        public const string PathIdOnlineFull = "OnlineFull";
        public const string PathIdAnyInstanceData = "AnyInstanceData";
        public const string PathIdName = "Name";
        public const string PathIdUnits = "Units";
        public const string PathIdDescriptor = "Descriptor";
        public const string PathIdInternalDefault = "InternalDefault";
        public const string PathIdInternalMinimum = "InternalMinimum";
        public const string PathIdInternalMaximum = "InternalMaximum";
        public const string PathIdScaledDefault = "ScaledDefault";
        public const string PathIdScaledMinimum = "ScaledMinimum";
        public const string PathIdScaledMaximum = "ScaledMaximum";
        public const string PathIdInternalValue = "InternalValue";
        public const string PathIdScaledValue = "ScaledValue";

        /// <summary>
        /// Parameter collection that created this item; it supplies descriptions, ControlIO,
        /// PortNumber and the IsDiagnostics flag used by the write and read-source logic.
        /// </summary>
        private IDsiParametersClass m_owner;

        private DsiStringData m_name;
        private DsiStringData m_units;
        private DsiParameterDescData m_descriptor;
        private DsiParameterInternalValue m_internalValue;
        private DsiParameterScaledValue m_scaledValue;
        private DsiParameterInternalData m_internalDefault;
        private DsiParameterInternalData m_internalMinimum;
        private DsiParameterInternalData m_internalMaximum;
        private DsiParameterScaledData m_scaledDefault;
        private DsiParameterScaledData m_scaledMinimum;
        private DsiParameterScaledData m_scaledMaximum;
        private DsiOnlineReadFull m_onlineReadFull;
        private ItemAnyData m_anyInstanceData;

        /// <summary>
        /// ReloadLanguageData locks on this object while it replaces language-dependent text.
        /// </summary>
        public object ItemSyncRoot { get; private set; }


        #region ctor and init

        /// <summary>
        /// Creation order matters: m_descriptor must exist before the scaled objects, because
        /// ConvertInternalToScaled reads Descriptor.Data.Value. The internal
        /// default/minimum/maximum must exist before their scaled counterparts, which are derived
        /// from them. m_onlineReadFull.Initialize runs only after every data object has been
        /// assigned.
        /// </summary>
        public DsiParameterItem(IDsiParametersClass owner, ushort parameter, ParametersDefinitionItemData definitionData) {
            ItemSyncRoot = new object();
            m_owner = owner;
            Instance = parameter;
            // For parameter 12 this gives "Param_12_", so the name object's path id becomes
            // "Param_12_Name".
            string itemPathId = PathIdParamPrefix + parameter.ToDecString() + "_";

            m_onlineReadFull = new DsiOnlineReadFull(this, 
                                                     owner.GetDescription(parameter, DescriptionType.FullData), 
                                                     itemPathId + PathIdOnlineFull);

            m_anyInstanceData = new ItemAnyData(this, 
                                                owner.GetDescription(parameter, DescriptionType.AnyData), 
                                                itemPathId + PathIdAnyInstanceData);

            // The name starts empty; ReloadLanguageData fills it from language data.
            m_name = new DsiStringData(this, String.Empty,
                                       itemPathId + PathIdName, Manager.GetDescription(Instance, DescriptionType.Name));

            m_units = new DsiStringData(this, definitionData.Units, 
                                        itemPathId + PathIdUnits, Manager.GetDescription(Instance, DescriptionType.Units));

            m_descriptor = new DsiParameterDescData(this, definitionData.Descriptor, 
                                                    itemPathId + PathIdDescriptor, Manager.GetDescription(Instance, DescriptionType.Descriptor));

            DsiParameterDescriptor descriptor = definitionData.Descriptor;

            // The boolean is false for the default and true for the minimum and maximum; the
            // scaled objects below use the same pattern.
            m_internalDefault = new DsiParameterInternalData(this,
                                                                  new DsiInternalValue(definitionData.Default, descriptor.ParameterType),
                                                                  itemPathId + PathIdInternalDefault, Manager.GetDescription(Instance, DescriptionType.InternalDefault),
                                                                  false);

            m_internalMinimum = new DsiParameterInternalData(this,
                                                                  new DsiInternalValue(definitionData.Minimum, descriptor.ParameterType),
                                                                  itemPathId + PathIdInternalMinimum, Manager.GetDescription(Instance, DescriptionType.InternalMinimum),
                                                                  true);

            m_internalMaximum = new DsiParameterInternalData(this,
                                                                  new DsiInternalValue(definitionData.Maximum, descriptor.ParameterType),
                                                                  itemPathId + PathIdInternalMaximum, Manager.GetDescription(Instance, DescriptionType.InternalMaximum),
                                                                  true);

            // The scaled default, minimum and maximum are computed once here from the internal
            // objects' Default values through the descriptor's scaling.
            m_scaledDefault = new DsiParameterScaledData(this, 
                                                         ConvertInternalToScaled(DefaultInternalData.Default,false), 
                                                         itemPathId + PathIdScaledDefault, Manager.GetDescription(Instance, DescriptionType.ScaledDefault),
                                                         false);

            m_scaledMinimum = new DsiParameterScaledData(this, 
                                                         ConvertInternalToScaled(MinimumInternalData.Default, false), 
                                                         itemPathId + PathIdScaledMinimum, Manager.GetDescription(Instance, DescriptionType.ScaledMinimum),
                                                         true);

            m_scaledMaximum = new DsiParameterScaledData(this, 
                                                         ConvertInternalToScaled(MaximumInternalData.Default, false), 
                                                         itemPathId + PathIdScaledMaximum, Manager.GetDescription(Instance, DescriptionType.ScaledMaximum),
                                                         true);

            m_internalValue = new DsiParameterInternalValue(this,
                                                            itemPathId + PathIdInternalValue, Manager.GetDescription(Instance, DescriptionType.InternalValue));

            m_scaledValue = new DsiParameterScaledValue(this,
                                                        itemPathId + PathIdScaledValue, Manager.GetDescription(Instance, DescriptionType.ScaledValue));

            // Called last so that every object it may reach through this item is already
            // constructed.
            m_onlineReadFull.Initialize();
        }
        /// <summary>
        /// Splits a full path id into parameter number and suffix. For "Param_12_Name" the search
        /// for '_' starts after the prefix (index 6) and finds index 8, giving parameter 12 and
        /// dataId "Name". Returns false, with parameter 0 and dataId null, on null input, a missing
        /// prefix, no second '_', a '_' as the last character, or a number that does not parse as
        /// ushort (for example "Param__Name", "Param_-1_Name" or "Param_70000_Name").
        /// </summary>
        public static bool TryGetInstance(string pathId, out ushort parameter, out string dataId) {
            parameter = 0;
            dataId = null;
            if(pathId.IsNull()) { return false; }
            if(!pathId.StartsWith(PathIdParamPrefix, StringComparison.Ordinal)) { return false; }
            // Only the first '_' after the number counts, so "Param_3_A_B" yields dataId "A_B".
            int delimPos = pathId.IndexOf('_', PathIdParamPrefix.Length);
            if((delimPos < 0)||(delimPos==(pathId.Length-1))) { return false; }

            if(!ushort.TryParse(pathId.Substring(PathIdParamPrefix.Length, delimPos-PathIdParamPrefix.Length),out parameter)) { return false; }
            dataId = pathId.Substring(delimPos + 1);
            return true;
        }
        /// <summary>
        /// Expects the bare suffix, meaning the dataId from TryGetInstance, not the full
        /// "Param_&lt;n&gt;_" path; the cases compare against the suffix constants only.
        /// </summary>
        public bool TryGetChangingData(string pathId, out IChangingData changingData) {
            changingData = null;
            switch(pathId) {
                case PathIdOnlineFull:
                    changingData = m_onlineReadFull;
                    break;
                case PathIdAnyInstanceData:
                    changingData = AnyInstanceData;
                    break;
                case PathIdName:
                    changingData = Name;
                    break;
                case PathIdUnits:
                    changingData = Units;
                    break;
                case PathIdDescriptor:
                    changingData = Descriptor;
                    break;
                case PathIdInternalDefault:
                    changingData = DefaultInternalData;
                    break;
                case PathIdInternalMinimum:
                    changingData = MinimumInternalData;
                    break;
                case PathIdInternalMaximum:
                    changingData = MaximumInternalData;
                    break;
                case PathIdScaledDefault:
                    changingData = DefaultScaledData;
                    break;
                case PathIdScaledMinimum:
                    changingData = MinimumScaledData;
                    break;
                case PathIdScaledMaximum:
                    changingData = MaximumScaledData;
                    break;
                case PathIdInternalValue:
                    changingData = InternalValue;
                    break;
                case PathIdScaledValue:
                    changingData = ScaledValue;
                    break;
            }
            // An unknown suffix leaves changingData null, so the method returns false.
            return changingData.IsNotNull();
        }
        /// <summary>
        /// Handles changes in language values
        /// </summary>
        /// <param name="langData"></param>
        internal virtual void ReloadLanguageData(ParametersLanguageItemData langData) {
            // Only the name and the four scaled objects are refreshed here; units, the descriptor
            // and the internal objects keep their current content.
            lock(ItemSyncRoot) {
                m_name.SetOfflineAndDefault(langData.Name);
                m_scaledValue.ReloadLanguage();
                m_scaledDefault.ReloadLanguage();
                m_scaledMinimum.ReloadLanguage();
                m_scaledMaximum.ReloadLanguage();
            }
        }
        #endregion
        #region IDsiParameterItem Members

        ///<summary>
        /// The parameter's 'item' instance
        ///</summary>
        public ushort Instance { get; private set; }
        public IDsiParametersClass Manager { get { return m_owner; } }
        /// <summary>
        /// Checks run in order. A read-only descriptor fails first. A run-read-only descriptor
        /// fails only when ControlIO is supported and the common status has the Active flag. In
        /// every other case the result is success. Both checks read the current descriptor data,
        /// not its default.
        /// </summary>
        public virtual Result InstanceCanWrite {
            get {
                if(Descriptor.Data.Value.ReadOnly) {
                    return new Result("Cannot write to read-only parameter",
                                            Properties.Resources.ReadOnly_Header,
                                            Properties.Resources.ReadOnlyReason_ReadOnly);
                } else if( Descriptor.Data.Value.ReadOnlyIfRunning && Manager.ControlIO.IsSupported && 
                    Manager.ControlIO.DsiCommonStatus.Data.Value.HasFlag(DsiCommonStatuses.Active) ) {
                    return new Result("Run-Read-Only & device is active",
                                        Properties.Resources.ReadOnly_Header,
                                        Properties.Resources.ReadOnlyReason_Active);
                }
                return Result.GetSuccessResult();
            }
        }
        /// <summary>
        /// Returns true only when the owner is not in diagnostics mode, the default descriptor is
        /// not read-only, and it is not RAM-only. For example, a non-diagnostics owner with a
        /// writable but RAM-only default descriptor gives false.
        /// </summary>
        public bool IsConfigParameter {
            get {
                if(!(!Manager.IsDiagnostics && !Descriptor.Default.Value.ReadOnly) ||
                     Descriptor.Default.Value.RamOnly) {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A value equal to the maximum or minimum passes, because the comparisons are strict.
        /// Out-of-range values return a failed result whose header carries the port number and
        /// instance. An in-range value is passed to InternalValue.WriteValueLine, and that call's
        /// result becomes the response result.
        /// </summary>
        public virtual ValidateResponse<DsiInternalValue> InstanceValidate(DsiInternalValue internalValue) {
            if(internalValue > MaximumInternalData.Data.Value) {
                return new ValidateResponse<DsiInternalValue>( internalValue,
                    new Result("value is beyond maximum",
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParamOutOfRange_Header, Manager.PortNumber, Instance),
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax,
                                                        internalValue.ToString(), MaximumInternalData.Data.String))
                );
            }
            if(internalValue < MinimumInternalData.Data.Value) {
                return new ValidateResponse<DsiInternalValue>(internalValue,
                    new Result("value is beyond minimum",
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParamOutOfRange_Header, Manager.PortNumber, Instance),
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin,
                                                        internalValue.ToString(), MinimumInternalData.Data.String)));
            }
            return new ValidateResponse<DsiInternalValue>(internalValue, InternalValue.WriteValueLine(internalValue));
        }

        /// <summary>
        /// Same flow as the internal overload, but compares against the scaled minimum/maximum data
        /// and passes the value to ScaledValue.WriteValueLine.
        /// </summary>
        public virtual ValidateResponse<DsiScaledValue> InstanceValidate(DsiScaledValue scaledValue) {
            if(scaledValue > MaximumScaledData.Data.Value) {
                return new ValidateResponse<DsiScaledValue>(scaledValue,
                   new Result("value is beyond maximum",
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParamOutOfRange_Header, Manager.PortNumber, Instance),
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax,
                                                        scaledValue.ToString(), MaximumScaledData.Data.String)));
            }
            if(scaledValue < MinimumScaledData.Data.Value) {
                return new ValidateResponse<DsiScaledValue>(scaledValue,
                    new Result("value is beyond minimum",
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParamOutOfRange_Header, Manager.PortNumber, Instance),
                      string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin,
                                        scaledValue.ToString(), MinimumScaledData.Data.String)));
            }
            return new ValidateResponse<DsiScaledValue>(scaledValue, ScaledValue.WriteValueLine(scaledValue));
        }
        /// <summary>
        /// Virtual so a derived item can return different resource text.
        /// </summary>
        protected internal virtual string ParameterX() { return Properties.Resources.ParameterX; }

        /// <summary>
        /// Rebuilds the internal value from the datum using the descriptor's current parameter
        /// type, scales it, and keeps the input's UTC timestamp. In this class GetFullScaledData
        /// does not read isMinMax.
        /// </summary>
        public Datum<DsiScaledValue> ConvertInternalToScaled(Datum<DsiInternalValue> internalData, bool isMinMax) {
            DsiParameterDescriptor descr = Descriptor.Data.Value;
            // The number is cast to ushort and tagged with the current parameter type, so a later
            // change to the descriptor's type changes how the same raw value is treated.
            DsiInternalValue internalValue = new DsiInternalValue((ushort)internalData.Value.Value, descr.ParameterType);
            DsiScaledValue scaledValue = internalValue.ScaleValue(
                                    descr.ScaleBase,
                                    descr.ScaleMultiplier,
                                    descr.ScaleDivisor,
                                    descr.ScaleOffset);
            return GetFullScaledData(scaledValue, isMinMax, internalData.UtcTimeStamp);
        }
        /// <summary>
        /// Reverse of ConvertInternalToScaled. When TryUnscaleValue fails, its result is returned
        /// and internalData stays null. On success the internal datum takes the scaled datum's UTC
        /// timestamp.
        /// </summary>
        public Result TryConvertScaledToInternal(Datum<DsiScaledValue> scaledData, bool isMinMax, out Datum<DsiInternalValue> internalData) {
            DsiParameterDescriptor descr = Descriptor.Data.Value;

            // The scaled value is rebuilt with the descriptor's current type and divisor before
            // unscaling.
            DsiScaledValue scaledValue = new DsiScaledValue(scaledData.Value.Value, descr.ParameterType, descr.ScaleDivisor);

            internalData = null;
            DsiInternalValue internalValue;
            Result result = scaledValue.TryUnscaleValue(
                                    descr.ScaleBase,
                                    descr.ScaleMultiplier,
                                    descr.ScaleDivisor,
                                    descr.ScaleOffset,
                                    out internalValue);
            if(!result.IsSuccess()) { return result; }
            internalData = GetFullInternalData(internalValue, isMinMax, scaledData.UtcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Normalises a value to ushort with the current parameter type and wraps it as a datum
        /// holding the value, its string form, its raw number and the given time; isMinMax is not
        /// read here.
        /// </summary>
        public virtual Datum<DsiInternalValue> GetFullInternalData(
            DsiInternalValue internalValue, bool isMinMax, DateTime utcTime) {
            internalValue = new DsiInternalValue(
                                (ushort)internalValue.Value, Descriptor.Data.Value.ParameterType);
            return new Datum<DsiInternalValue>(internalValue, internalValue.ToString(), internalValue.Value, utcTime);
        }

        /// <summary>
        /// Rebuilds the scaled value with the current parameter type and scale divisor, then wraps
        /// it as a datum with its string form and the given time; isMinMax is not read here.
        /// </summary>
        public virtual Datum<DsiScaledValue> GetFullScaledData(
            DsiScaledValue scaledValue, bool isMinMax, DateTime utcTime) {
            DsiParameterDescriptor descr = Descriptor.Data.Value;
            scaledValue = new DsiScaledValue(scaledValue.Value, descr.ParameterType, descr.ScaleDivisor);
            return new Datum<DsiScaledValue>(scaledValue, scaledValue.ToString(), scaledValue.Value, utcTime);
        }

        /// <summary>
        /// Helpers that tag a raw number with the descriptor's current type; the scaled form also
        /// takes the current divisor.
        /// </summary>
        public DsiInternalValue GetInternalValue(int value) {
            return new DsiInternalValue(value, Descriptor.Data.Value.ParameterType);
        }

        public DsiScaledValue GetScaledValue(double value) {
            return new DsiScaledValue(value, Descriptor.Data.Value.ParameterType, Descriptor.Data.Value.ScaleDivisor);
        }

        public IDsiParameterDescData Descriptor { [DebuggerStepThrough] get { return m_descriptor; } }

        public IStdDriveParameterTextValue Name { [DebuggerStepThrough] get { return m_name; } }

        public IStdDriveParameterTextValue Units { [DebuggerStepThrough] get { return m_units; } }

        public IDsiParameterData<DsiInternalValue> MinimumInternalData { [DebuggerStepThrough] get { return m_internalMinimum; } }

        public IDsiParameterData<DsiInternalValue> MaximumInternalData { [DebuggerStepThrough] get { return m_internalMaximum; } }

        public IDsiParameterData<DsiInternalValue> DefaultInternalData { [DebuggerStepThrough] get { return m_internalDefault; } }

        public IDsiParameterData<DsiScaledValue> MinimumScaledData { [DebuggerStepThrough] get { return m_scaledMinimum; } }

        public IDsiParameterData<DsiScaledValue> MaximumScaledData { [DebuggerStepThrough] get { return m_scaledMaximum; } }

        public IDsiParameterData<DsiScaledValue> DefaultScaledData { [DebuggerStepThrough] get { return m_scaledDefault; } }

        public IDsiParameterInternalValue InternalValue { [DebuggerStepThrough] get { return m_internalValue; } }

        public IDsiParameterScaledValue ScaledValue { [DebuggerStepThrough] get { return m_scaledValue; } }

        public IItemAnyData AnyInstanceData { [DebuggerStepThrough] get { return m_anyInstanceData; } }

        /// <summary>
        /// Parses against the current descriptor. On failure internalData is null and the parse
        /// result is returned. On success the value is wrapped with the given timestamp and
        /// isMinMax set to false.
        /// </summary>
        public virtual Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<DsiInternalValue> internalData) {
            DsiInternalValue internalValue;
            Result result = TryParseInternalValue(internalString, Descriptor.Data.Value, out internalValue);
            if(!result.IsSuccess()) {
                internalData = null;
                return result;
            }
            internalData = GetFullInternalData(internalValue, false, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        /// <summary>
        /// Accepts whole numbers through int.TryParse and otherwise falls back to double.TryParse;
        /// both use the current culture. The range is the 16-bit range of the parameter type:
        /// -32768..32767 for SignedShort, 0..65535 otherwise. The check is done on the double
        /// before truncation, so "65535.5" is rejected, while "12.7" passes and is stored as 12.
        /// </summary>
        public static Result TryParseInternalValue(string internalString, DsiParameterDescriptor descriptor, out DsiInternalValue internalValue) {
            internalValue = null;
            int intVal;
            double doubVal;
            if(!int.TryParse(internalString, out intVal)) {
                if(!double.TryParse(internalString, out doubVal)) {
                    return CommonStrings.NotANumberError(internalString);
                }
            }
            else { doubVal = intVal; }
            int minValue;
            int maxValue;
            if(descriptor.ParameterType==DsiParameterType.SignedShort) {
                minValue = (int)short.MinValue;
                maxValue = (int)short.MaxValue;
            }
            else {
                minValue = ushort.MinValue;
                maxValue = ushort.MaxValue;
            }
            if(doubVal<minValue) {
                return CommonStrings.OutOfRangeError(internalString, minValue.ToLocalString(),maxValue.ToLocalString());
            }
            if(doubVal>maxValue) {
                return CommonStrings.OutOfRangeError(internalString, minValue.ToLocalString(), maxValue.ToLocalString());
            }
            // The int conversion truncates toward zero, and the ushort conversion keeps the 16-bit
            // pattern in the default unchecked context. For a SignedShort, -5 passes the range
            // check and is stored as 65531, with the parameter type passed alongside.
            internalValue = new DsiInternalValue((ushort)(int)doubVal, descriptor.ParameterType);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Two parsing steps: TryCreateFromString on the current scaled value works as a format
        /// check, and if it succeeds TryParseScaledValue parses the string again and overwrites
        /// scaledValue. Any failure from either step gets the out-of-range header with port number
        /// and instance, whatever its cause.
        /// </summary>
        public virtual Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DsiScaledValue> scaledData) {
            scaledData = null;
            DsiScaledValue scaledValue;
            Result result = ScaledValue.Data.Value.TryCreateFromString(scaledString, out scaledValue);
            // The scaled minimum and maximum are read here only so they can be shown in
            // TryParseScaledValue's error text.
            double minValue = MinimumScaledData.Data.Value.Value;
            double maxValue = MaximumScaledData.Data.Value.Value;
            if(result.IsSuccess()) {
                result = TryParseScaledValue(
                   scaledString, Descriptor.Data.Value, minValue, maxValue, out scaledValue);
            }
            if(result.IsSuccess()) {
                scaledData = GetFullScaledData(scaledValue, false, utcTimeStamp);
            }
            else {
                result.Header = string.Format(
                        CultureInfo.CurrentCulture, Properties.Resources.ParamOutOfRange_Header, Manager.PortNumber, Instance);
            }
            return result;
        }

        /// <summary>
        /// Uses the same int-then-double parsing as TryParseInternalValue, and the same 16-bit
        /// limits chosen by parameter type. The minValue and maxValue arguments do not bound the
        /// value; they appear only, truncated to int, in the out-of-range message.
        /// </summary>
        public static Result TryParseScaledValue(string valueString, DsiParameterDescriptor descriptor, double minValue, double maxValue,
            out DsiScaledValue scaledlValue) {
            scaledlValue = null;
            int intVal;
            double doubVal;
            if(!int.TryParse(valueString, out intVal)) {
                if(!double.TryParse(valueString, out doubVal)) {
                    return CommonStrings.NotANumberError(valueString);
                }
            }
            else { doubVal = intVal; }

            int minLimit;
            int maxLimit;
            if(descriptor.ParameterType==DsiParameterType.SignedShort) {
                minLimit = (int)short.MinValue;
                maxLimit = (int)short.MaxValue;
            }
            else {
                minLimit = ushort.MinValue;
                maxLimit = ushort.MaxValue;
            }
            if(doubVal<minLimit) {
                    return CommonStrings.OutOfRangeError(valueString, ((int)minValue).ToLocalString(), 
                        ((int)maxValue).ToLocalString());
            }
            if(doubVal>maxLimit) {
                    return CommonStrings.OutOfRangeError(valueString, ((int)minValue).ToLocalString(),
                        ((int)maxValue).ToLocalString());
            }
            scaledlValue = new DsiScaledValue(doubVal, descriptor.ParameterType, (ushort)intVal);
            return Result.GetSuccessResult();
        }
        #endregion

        /// <summary>
        /// Wires readers and writers from the factory. It must run before the data objects can read
        /// from or write to a source. The scaled value gets a writer only when the factory returns
        /// one for the internal value; otherwise the scaled writer is left unchanged.
        /// </summary>
        public void UpdateReadSources(IParametersLiveAdapterFactory readSourceFactory) {
            m_internalValue.WriteSource = readSourceFactory.GetValueReaderWriter(InternalValue);
            if(m_internalValue.WriteSource.IsNotNull()) {
                m_scaledValue.WriteSource = new DsiParameterScaledValue.ScaledValueWriter(ScaledValue);
            }
            // In diagnostics mode every data object, including the live values, reads through the
            // single online-full reader.
            if(m_owner.IsDiagnostics) {
                IReadable readSource = readSourceFactory.GetOnlineFullReader(m_onlineReadFull);
                m_anyInstanceData.ReadSource = readSource;
                m_onlineReadFull.ReadSource = readSource;
                m_name.ReadSource = readSource;
                m_units.ReadSource = readSource;
                m_descriptor.ReadSource = readSource;
                m_internalMinimum.ReadSource = readSource;
                m_internalMaximum.ReadSource = readSource;
                m_internalDefault.ReadSource = readSource;
                m_scaledMinimum.ReadSource = readSource;
                m_scaledMaximum.ReadSource = readSource;
                m_scaledDefault.ReadSource = readSource;
                m_internalValue.ReadSource = readSource;
                m_scaledValue.ReadSource = readSource;
            }
            else {
                // For live use, the internal value's writer is also the reader for the internal,
                // scaled and any-data objects. A writer that does not implement IReadable makes
                // this cast throw InvalidCastException, and a null writer gives a null reader.
                IReadable readSource = (IReadable)m_internalValue.WriteSource;
                m_internalValue.ReadSource = readSource;
                m_scaledValue.ReadSource = readSource;
                m_anyInstanceData.ReadSource = readSource;

                // The descriptive data (name, units, descriptor and limits) still reads through
                // the online-full reader.
                readSource = readSourceFactory.GetOnlineFullReader(m_onlineReadFull);
                m_onlineReadFull.ReadSource = readSource;

                m_name.ReadSource = readSource;
                m_units.ReadSource = readSource;
                m_descriptor.ReadSource = readSource;
                m_internalMinimum.ReadSource = readSource;
                m_internalMaximum.ReadSource = readSource;
                m_internalDefault.ReadSource = readSource;
                m_scaledMinimum.ReadSource = readSource;
                m_scaledMaximum.ReadSource = readSource;
                m_scaledDefault.ReadSource = readSource;
            }
        }

        /// <summary>
        /// Explicit implementation that exposes the same owner under the drive-level interface.
        /// </summary>
        IStdDriveParameterClass IStdDriveParameterItem.Manager { get { return m_owner; } }
        /// <summary>
        /// Alias of Instance for the drive-level interface.
        /// </summary>
        public ushort Number { get { return Instance; } }
    }
}
