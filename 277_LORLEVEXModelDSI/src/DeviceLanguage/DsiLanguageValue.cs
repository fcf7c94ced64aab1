/*
 * keeps the device language as a StdDriveLanguage and keeps it in step with the drive parameter
 * whose number is set by SetParameter. A language and a parameter value are mapped either through
 * catalog pairs given to AddAvailableLanguages or, when transposing is on, by using the enum's
 * number directly. InitParameterSync finds the parameter lazily. It subscribes
 * UpdateLanguageForParameter to the parameter's changes and installs a LanguageProxyWriter, so
 * writing a language becomes a parameter write. SetData pushes each language change back to the
 * parameter, so either side can change first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.CommIo;

namespace LORLEVEX.Model.DSI.DeviceLanguage
{
    internal class DsiLanguageValue : BasicChangingData<StdDriveLanguage, IDsiDeviceLanguageClass>, IDsiLanguageValue
    {
        //parameter which is changed to write language
        ushort m_parameterNumber;
        /// <summary>
        /// stays null until the parameter has been found and subscribed to; InitParameterSync
        /// checks it so the lookup and subscription happen only once.
        /// </summary>
        SingleSync m_sync;

        //Cached values for valid languages which can be used
        Dictionary<StdDriveLanguage, int> m_languageToParameter;
        /// <summary>
        /// the reverse of m_languageToParameter, used when a parameter value comes in;
        /// AddAvailableLanguages fills both maps together.
        /// </summary>
        Dictionary<int, StdDriveLanguage> m_parameterToLanguage;
        /// <summary>
        /// null until InitParameterSync finds m_parameterNumber in Manager.Parameters.Items; it
        /// stays null if the number is 0 or not in that list.
        /// </summary>
        IDsiParameterItem m_languageParameter;

        
        //should we just transpose the parameter values to languages?
        bool m_transposeParameterValues;

        /// <summary>
        /// the maps start empty and are consulted only when transposing is off.
        /// </summary>
        public DsiLanguageValue(IDsiDeviceLanguageClass owner)
            : base(owner, "DeviceLanguage")
        {
            m_languageToParameter = new Dictionary<StdDriveLanguage, int>();
            m_parameterToLanguage = new Dictionary<int, StdDriveLanguage>();

        }

        #region wrote out interface properties - IStdDriveLanguageValue, IWritableData

        /// <summary>
        /// when ToLocalString gives null or empty text, the UnknownLanguage resource is shown
        /// instead; the numeric part of the datum is the enum value as a ulong.
        /// </summary>
        public override Datum<StdDriveLanguage> GetData(StdDriveLanguage value, DateTime utcTimeStamp)
        {
            String convertedValue = value.ToLocalString();
            if (string.IsNullOrEmpty(convertedValue))
            {
                convertedValue = LORLEVEX.Model.DSI.Properties.Resources.UnknownLanguage;
            }

            return new Datum<StdDriveLanguage>(value, convertedValue, (ulong)value, utcTimeStamp);
        }

        public override string Description
        {
            get { return Properties.Resources.DeviceLanguage_Desc; }
        }

        public override Datum<StdDriveLanguage> Default
        {
            get { return GetData(StdDriveLanguage.English, DateTime.MinValue); }
        }

        #endregion

        #region IGetValue

        /// <summary>
        /// tries three parsers in order: Enum.TryParse, then a plain byte, then StdDriveHelper's
        /// local-name parse. Enum.TryParse also accepts numeric strings, so a number may already
        /// succeed at the first step. On failure the value is English with a failing Result, so
        /// callers must check the Result and not the value.
        /// </summary>
        public ValidateResponse<StdDriveLanguage> TryGetValue(string valueString)
        {
            StdDriveLanguage returnLanguage;
            if (Enum.TryParse(valueString, out returnLanguage))
            {
                return new ValidateResponse<StdDriveLanguage>(returnLanguage, Result.GetSuccessResult());
            }

            byte languageAsByte;
            if (byte.TryParse(valueString, out languageAsByte))
            {
                return new ValidateResponse<StdDriveLanguage>((StdDriveLanguage)languageAsByte, Result.GetSuccessResult());
            }

            if (StdDriveHelper.TryParseLocalLanguage(valueString, out returnLanguage))
            {
                return new ValidateResponse<StdDriveLanguage>(returnLanguage, Result.GetSuccessResult());
            }

            var result = new Result("could not parse string as enum or byte",
                DescriptionHelper.InvalidValueHeader(this),
                String.Format(System.Globalization.CultureInfo.CurrentCulture, LORLEVEX.Model.DSI.Properties.Resources.LanguageErrorMessage, valueString));
            return new ValidateResponse<StdDriveLanguage>(StdDriveLanguage.English, result);
        }

        #endregion

        #region IWriteData

        public IWritable<StdDriveLanguage> WriteSource
        {
            get;
            private set;
        }

        public ValidateResponse<StdDriveLanguage> Validate(StdDriveLanguage value)
        {
            int parameterValue;
            // the response begins with the write-value line text and a success-or-failure result;
            // the steps below may replace that result or return a different response.
            var response = new ValidateResponse<StdDriveLanguage>(value, ((IChangingData<StdDriveLanguage>)this).WriteValueLine(value));

            // when transposing, the language's number is checked as a raw parameter value by the
            // parameter's own validation; for example, language 3 is validated as parameter value
            // 3. A failure returns at once without asking the manager, and a success keeps the
            // parameter's side effects.
            if (m_transposeParameterValues)
            {
                InitParameterSync();

                parameterValue = (int)value;

                var internalValidate = m_languageParameter.InternalValue.Validate(new DsiInternalValue(parameterValue,  m_languageParameter.Descriptor.Data.Value.ParameterType));

                if (!internalValidate.Result.IsSuccess())
                {
                    response.Result = internalValidate.Result;
                    return response;
                }

                response.SideEffects.AddRange(internalValidate.SideEffects);
            }
            else if (!m_languageToParameter.TryGetValue(value, out parameterValue))
            {
                return new ValidateResponse<StdDriveLanguage>(value, new Result("could not get parameter value for language"));
            }
            
            // the manager sees the response last and may change it.
            this.Manager.Validate(this, response);
            return response;
        }

        public Result CanWrite
        {
            get
            {
                // the checks run in order and the first failure is returned: the parameter must
                // exist, the parameter instance must be writable, then the manager decides.
                InitParameterSync();

                if(m_languageParameter.IsNull())
                {
                    return new Result("language parameter doesn't exist");
                }

                Result paramWrite = m_languageParameter.InstanceCanWrite;

                if (!paramWrite.IsSuccess())
                {
                    return paramWrite;
                }

                return Manager.CanWrite(this);
            }
        }

        #endregion

        #region IDsiLanguageValue Members

        public DatumVariantType DataUsage
        {
            get
            {
                return DatumVariantType.Double;
            }
        }

        public Datum Minimum
        {
            get
            {
                return GetData(StdDriveLanguage.English, DateTime.MinValue);
            }
        }

        public Datum Maximum
        {
            //max possible value
            get
            {
                return GetData((StdDriveLanguage)255, DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // the trend's UInt_64 is cut to a byte, so 258 reads as language 2; this always
            // succeeds.
            data = GetData((StdDriveLanguage)(byte)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                // the language is stored first, then pushed to the parameter only when
                // updater.HasBeenUpdatedLess allows it. UpdateLanguageForParameter uses the same
                // check with its arguments swapped, which decides when a change is passed back the
                // other way within one UpdatedDataSet.
                bool setData = base.SetData(data, updater);

                if (m_languageParameter.IsNotNull() && updater.HasBeenUpdatedLess(m_languageParameter.InternalValue, this))
                {
                    UpdateParameterForLanguage((Datum<StdDriveLanguage>)data, updater);
                }

                return setData;
            }
        }

        /// <summary>
        /// maps the language the same way Validate does; a language with no catalog pair is logged
        /// and the parameter is left alone. The new parameter datum takes the language's time
        /// stamp.
        /// </summary>
        void UpdateParameterForLanguage(Datum<StdDriveLanguage> langValue, UpdatedDataSet updater)
        {
            
            var time = m_languageParameter.InternalValue.Data.UtcTimeStamp;

            int value;

            if (m_transposeParameterValues)
            {
                value = (int)langValue.Value;
            }
            else if (!m_languageToParameter.TryGetValue(langValue.Value, out value))
            {
                //if language doesn't have a parameter, don't update, and log a warning
                Logger.Instance.Warn(new Result("cannot translate language to parameter value: " + langValue.String));
                return;
            }
            
            //set the data
            m_languageParameter.InternalValue.SetData(m_languageParameter.InternalValue.GetData(value, langValue.UtcTimeStamp), updater);
        }

        /// <summary>
        /// runs through m_sync whenever the parameter changes. A parameter value with no catalog
        /// pair becomes English rather than being skipped. When transposing, the value is cut to a
        /// byte, so 260 becomes language 4. The SetData call may push the value back to the
        /// parameter, subject to the updater check.
        /// </summary>
        void UpdateLanguageForParameter(Datum<DsiInternalValue> data, UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                if (updater.HasBeenUpdatedLess(this, m_languageParameter.InternalValue))
                {
                    StdDriveLanguage newLanguage;

                    if (m_transposeParameterValues)
                    {
                        newLanguage = (StdDriveLanguage)(byte)data.Value.Value;
                    }
                    else if (!m_parameterToLanguage.TryGetValue(data.Value.Value, out newLanguage))
                    {
                        newLanguage = StdDriveLanguage.English;
                    }

                    SetData(GetData(newLanguage, data.UtcTimeStamp), updater);
                }
            }
        }

        internal void SetTransposeParameterValues(bool transpose)
        {
            m_transposeParameterValues = transpose;
        }

        /// <summary>
        /// 0 means there is no parameter, because InitParameterSync looks up only numbers above 0.
        /// Once the lookup succeeds it is never repeated, so set this before the first call.
        /// </summary>
        internal void SetParameter(ushort parameterNumber)
        {
            m_parameterNumber = parameterNumber;
        }

        /// <summary>
        /// the lookup is tried again on every call until the parameter is found. If the parameter
        /// has no WriteSource, this value's WriteSource stays null.
        /// </summary>
        void InitParameterSync()
        {
            lock (SyncRoot)
            {
                if (m_sync.IsNull() && m_parameterNumber > 0)
                {
                    Manager.Parameters.Items.TryGetValue(m_parameterNumber, out m_languageParameter);

                    if (m_languageParameter.IsNotNull())
                    {
                        //listen to language parameter changes
                        m_sync = SingleSync.Create(m_languageParameter.InternalValue, UpdateLanguageForParameter);

                        if (m_languageParameter.InternalValue.WriteSource.IsNotNull())
                        {
                            //this is done so we can write and will get validated
                            this.WriteSource = new LanguageProxyWriter(this, m_languageParameter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// turns a language into a DsiInternalValue of the parameter's type and passes it on to the
        /// parameter's own WriteSource, which the constructor hands to the base class.
        /// </summary>
        class LanguageProxyWriter : ProxyWriteTranslator<StdDriveLanguage, DsiInternalValue>
        {
            IDsiParameterItem m_parameter;
            DsiLanguageValue m_owner;

            public LanguageProxyWriter(DsiLanguageValue owner, IDsiParameterItem parameter)
                : base(parameter.InternalValue.WriteSource)
            {
                this.m_parameter = parameter;
                this.m_owner = owner;
            }

            protected override Result TryCreateProxyValue(StdDriveLanguage value, out DsiInternalValue proxyValue)
            {
                proxyValue = null;
                DateTime time = m_owner.m_languageParameter.InternalValue.Data.UtcTimeStamp;

                int parameterValue;

                // uses the same mapping rule as Validate; a language with no catalog pair fails,
                // and the message gives its number in decimal.
                if (m_owner.m_transposeParameterValues)
                {
                    parameterValue = (int)value;
                }
                else if (!m_owner.m_languageToParameter.TryGetValue(value, out parameterValue))
                {
                    return new Result("cannot translate language to parameter value: " + Math2.ToDecString((int)value));
                }
                
                proxyValue = new DsiInternalValue(parameterValue, m_parameter.Descriptor.Data.Value.ParameterType);

                return Result.GetSuccessResult();
            }
        }

        /// <summary>
        /// runs the lazy parameter lookup; it has no effect until the parameter list holds
        /// m_parameterNumber.
        /// </summary>
        public void ParametersInitialized()
        {
            InitParameterSync();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated language or a repeated parameter
        /// value, so the catalog pairs must be one-to-one; pairs added before such a throw are
        /// kept.
        /// </summary>
        internal void AddAvailableLanguages(IEnumerable<Tuple<int, StdDriveLanguage>> catalogLanguageValues)
        {
            foreach (var language in catalogLanguageValues)
            {
                m_languageToParameter.Add(language.Item2, language.Item1);
                m_parameterToLanguage.Add(language.Item1, language.Item2);
            }
        }

        public IDsiParameterItem Parameter
        {
            get
            {
                // may return null when the parameter number is 0 or not found.
                InitParameterSync();
                return m_languageParameter;
            }
        }

        /// <summary>
        /// gets the languages which are available given the state of the drive
        /// </summary>
        public IEnumerable<StdDriveLanguage> AvailableLanguages
        {
            get
            {
                // when transposing, an enum parameter gives its enum keys as languages. Otherwise
                // every integer from the parameter's minimum to its maximum inclusive is used,
                // each cut to a byte, so a minimum of 0 and a maximum of 3 give languages 0, 1, 2
                // and 3.
                if (m_transposeParameterValues)
                {
                    InitParameterSync();

                    //look for value enum attribute
                    var enumAttrParam = m_languageParameter as IDsiParameterItemEnum;

                    if (enumAttrParam.IsNotNull())
                    {
                        return enumAttrParam.EnumValues.Keys.Cast<StdDriveLanguage>();
                    }
                    //create a list of values in the range
                    else
                    {
                        List<StdDriveLanguage> returnList = new List<StdDriveLanguage>();

                        for (int i = m_languageParameter.MinimumInternalData.Data.Value.Value; i <= m_languageParameter.MaximumInternalData.Data.Value.Value; i++)
                        {
                            returnList.Add((StdDriveLanguage)(byte)i);
                        }

                        return returnList;
                    }
                }

                // without transposing, only languages that have a catalog pair are offered.
                return m_languageToParameter.Keys;
            }
        }

        #endregion

        #region IStdDriveLanguageValue Members

        IStdDriveDeviceLanguageClass IStdDriveLanguageValue.Manager
        {
            get { return this.Manager; }
        }

        IStdDriveParameterItem IStdDriveLanguageValue.Parameter
        {
            get { return this.Parameter; }
        }

        #endregion

        /// <summary>
        /// lists the ports to reset so a new language takes effect. First come all ports except
        /// port 0, the connected port, and port 1 when it holds IHsDsiCommIoClass data, in
        /// Node.Ports order. Port 0 follows if present. The connected port comes last, unless it is
        /// null, 0, or holds that data. If Ports enumerates 0, 1, 2 and 3 with 2 connected and no
        /// such data, the result is 1, 3, 0, 2.
        /// </summary>
        public List<byte> GetPortsToResetToApplyLanguage()
        {
            var properPorts = new List<byte>();
            var portConnected = ((IDsiModuleData)this.Manager).Node.PortManagement.Data.Value.ConnectedPort;

            foreach (var port in ((IDsiModuleData)this.Manager).Node.Ports)
            {
                if (port.Key == 0)
                {
                    continue;
                }

                if (port.Key == portConnected)
                {
                    continue;
                }

                if (port.Key == 1 && port.Value.Data.ContainsKey(typeof(IHsDsiCommIoClass).GUID))
                {
                    continue;
                }

                properPorts.Add(port.Key);
            }


            if (((IDsiModuleData)this.Manager).Node.Ports.ContainsKey((byte)0))
            {
                properPorts.Add((byte)0);
            }

            if (portConnected.HasValue && portConnected != 0 && !((IDsiModuleData)this.Manager).Node.Ports[(byte)portConnected].Data.ContainsKey(typeof(IHsDsiCommIoClass).GUID))
            {
                properPorts.Add((byte)portConnected);
            }

            return properPorts;
        }
    }
}
