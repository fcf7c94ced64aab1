/*
 * Holds a drive's display language as a language value and keeps it two-way synced with one
 * numeric device parameter. Initialize must run first: it stores the language-to-number map,
 * builds the reverse map, and picks a default from the current UI culture. ParametersInitialized
 * then finds the parameter item and links its value to SyncUpdate. After that, a change on either
 * side is copied to the other inside the same UpdatedDataSet. Setting a language also reports a
 * configuration change to the device info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using U = LORLEVEX.Model.DPI.Properties.Resources;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    /// <summary>
    /// Until Initialize runs, the default is language 0 and no parameter is linked, so SetData
    /// changes only the local value.
    /// </summary>
    internal class DpiLanguageValue
        : BasicChangingData<StdDriveLanguage, IDpiDeviceLanguageClass>,
          IDpiLanguageValue
    {
        /// <summary>
        /// Explicit interface members expose the same manager and parameter under the StdDrive
        /// interface types.
        /// </summary>
        IStdDriveDeviceLanguageClass IStdDriveLanguageValue.Manager
        {
            get { return Manager; }
        }

        IStdDriveParameterItem IStdDriveLanguageValue.Parameter
        {
            get { return Parameter; }
        }

        /// <summary>
        /// The list offered to callers comes from the manager's supported-languages value, not from
        /// the keys of the parameter map.
        /// </summary>
        IEnumerable<StdDriveLanguage> IStdDriveLanguageValue.AvailableLanguages
        {
            get { return Manager.SupportedLanguages.Languages; }
        }
        public IDpiParameterItem Parameter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_paramItem; }
        }

        private IDpiParameterItem m_paramItem;
        /// <summary>
        /// Zero means no parameter number, and InitParamSync then does not look up a parameter
        /// item.
        /// </summary>
        private ushort m_paramNum;

        private SingleSync m_sync;

        /// <summary>
        /// The map goes from language to parameter number; m_parToLang holds the same pairs
        /// reversed, for values read from the device.
        /// </summary>
        private IDictionary<StdDriveLanguage, Int32> m_parameterLanguages;
        private Dictionary<Int32, StdDriveLanguage> m_parToLang;

        private Datum<StdDriveLanguage> m_default;


        public DpiLanguageValue(IDpiDeviceLanguageClass owner)
            : base(owner, "DeviceLanguage")
        {
            m_default = GetData(0, DateTime.MinValue);
        }


        /// <summary>
        /// The default is the language matching the current UI culture's LCID if there is one, else
        /// the first key of the map, else 0. For an empty map with no LCID match, the default is
        /// language 0.
        /// </summary>
        public void Initialize(ushort parameter, IDictionary<StdDriveLanguage, Int32> parameterLanguages)
        {
            m_parameterLanguages = parameterLanguages;
            // 'wrap' the parameter-language dictionary, to allow conversion the other way
            m_parToLang = new Dictionary<Int32, StdDriveLanguage>();
            m_parToLang.AddRange(
                from kvp in m_parameterLanguages
                select new KeyValuePair<Int32, StdDriveLanguage>( kvp.Value, kvp.Key) );

            m_paramNum = parameter;
            StdDriveLanguage initLanguage;
            if(!DpiDisplayLanguageClass.TryGetLanguageForLcid(System.Globalization.CultureInfo.CurrentUICulture.LCID, out initLanguage))
            {
                if(parameterLanguages.Count > 0)
                {
                    initLanguage = parameterLanguages.Keys.First();
                }
                else
                {
                    initLanguage = 0;
                }
            }
            m_default = GetData(initLanguage, DateTime.MinValue);
        }
        public bool SupportsLanguageChange
        {
            get 
            {
                return
                    !Manager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.LanguageCode_ReadOnly) &&
                    !Manager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral) &&
                    !DpiInterpreter.IsInBootMode(Manager.DeviceInfo.SupportBits.Data.Value);
            }
        }

        /// <summary>
        /// Only a created sync marks this as done, so if no parameter item is found, a later call
        /// looks it up again.
        /// </summary>
        private  void InitParamSync()
        {
            if (m_sync.IsNull())
            {
                if (m_paramNum > 0)
                {
                    Manager.Parameters.Items.TryGetValue(m_paramNum, out m_paramItem);
                }

                if( m_paramItem.IsNotNull() )
                {
                    m_sync = SingleSync.Create(m_paramItem.InternalValue, SyncUpdate);

                    // Once the parameter is linked, its device default replaces the culture-based
                    // default chosen in Initialize.
                    m_default = GetData(GetLanguageValueForParameterValue(m_paramItem.DefaultInternalData.Data.Value.GetUIntToWrite()), DateTime.MinValue);

                    // The current language is written to the parameter only while connected, so
                    // the device follows the language chosen from the OS culture.
                    if( !Manager.Connection.IsOffline() )
                    {
                        using( var ds = new UpdatedDataSet(Manager.Node) )
                        {
                            // ensure the param language is up to date wrt to the OS
                            m_paramItem.InternalValue.SetData(GetParameterValueForLanguageValue(Data), ds);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the linked parameter changes. Copying the value only when the updater has
        /// written this object less than the parameter stops the copy from echoing back through
        /// SetData.
        /// </summary>
        private void SyncUpdate(Datum<DpiParameterData> data, UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                if (updater.HasBeenUpdatedLess(this, m_paramItem.InternalValue))
                {
                    base.SetData(GetLanguageValueForParameterValue(data), updater);
                }
            }
        }


        /// <summary>
        /// Sets the local value first, then pushes it to the parameter under that parameter's lock.
        /// This is the mirror of the check in SyncUpdate, so each update crosses over at most once.
        /// </summary>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            bool updated = base.SetData(data, updater);
            if (m_paramItem.IsNotNull())
            {
                lock (m_paramItem.InternalValue.SyncRoot)
                {
                    if (updater.HasBeenUpdatedLess(m_paramItem.InternalValue, this))
                    {
                        var paramValue = GetParameterValueForLanguageValue((Datum<StdDriveLanguage>)(object)data);
                        m_paramItem.InternalValue.SetData(paramValue, updater);
                    }
                }
            }

            // The configuration change is reported only when the local value really changed,
            // whether or not the parameter was written.
            if( updated )
            {
                Manager.DeviceInfo.ConfigValueChanged(updater, data.UtcTimeStamp);
            }

            return updated;
        }

        



        
        public void ParametersInitialized()
        {
            InitParamSync();
        }

        /// <summary>
        /// The numeric form is the enum value widened through uint. If the language has no local
        /// name, the shared unknown-language text is shown.
        /// </summary>
        public override Datum<StdDriveLanguage> GetData(StdDriveLanguage value, DateTime utcTimeStamp)
        {
            string s = value.ToLocalString();
            if (string.IsNullOrEmpty(s)) s = U.UnknownLanguage;
            return new Datum<StdDriveLanguage>(value, s, (ulong)(uint)value, utcTimeStamp);
        }


        public override string Description
        {
            get
            {
                return U.Desc_DeviceLanguage;
            }
        }

        public override Datum<StdDriveLanguage> Default
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_default; }
        }

        #region IDpiLanguageValue Members

        /// <summary>
        /// Tries the enum name first, then a plain byte number, then a localized language name. If
        /// all three fail, it returns language 0 with a failure result.
        /// </summary>
        public ValidateResponse<StdDriveLanguage> TryGetValue(string valueString)
        {
            StdDriveLanguage result;
            if(Enum.TryParse<StdDriveLanguage>(valueString, out result))
            {
                return new ValidateResponse<StdDriveLanguage>(result, Result.GetSuccessResult());
            }

            byte x;
            if(byte.TryParse(valueString, out x))
            {
                return new ValidateResponse<StdDriveLanguage>((StdDriveLanguage)x, Result.GetSuccessResult());
            }

            if (valueString.TryParseLocalLanguage(out result))
            {
                return new ValidateResponse<StdDriveLanguage>(result, Result.GetSuccessResult());
            }

            var failResult = new Result(
                "could not parse string as enum or byte",
                this.InvalidValueHeader(),
                string.Format(CultureInfo.CurrentCulture, U.ErrorParseLang_Message, valueString));
            return new ValidateResponse<StdDriveLanguage>((StdDriveLanguage)0, failResult);
        }

        public IWritable<StdDriveLanguage> WriteSource
        {
            get;
            set;
        }

        /// <summary>
        /// Value 255 is refused here before the manager's own validation runs.
        /// </summary>
        public ValidateResponse<StdDriveLanguage> Validate(StdDriveLanguage value)
        {
            if (value == (StdDriveLanguage)(255))
            {
                return new ValidateResponse<StdDriveLanguage>(
                    value,
                    new Result(
                        "I don't allow writing 'auto-increment' as a value.",
                        U.CantWriteNextLang_Header,
                        U.CantWriteNextLang_Message));
            }
            return Manager.Validate<StdDriveLanguage>(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData(0, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            // The range shown runs from 0 to 255, and 255 is also the value Validate refuses.
            get { return GetData((StdDriveLanguage)(255), DateTime.MinValue); }
        }

        /// <summary>
        /// Only the low byte of the trend value is kept. For example, 0x1FF becomes 0xFF, which is
        /// language 255.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData((StdDriveLanguage)((byte)trendValue.UInt_64), utcTimeStamp);
            return Result.GetSuccessResult() ;
        }


        #endregion

        /// <summary>
        /// A parameter number with no mapped language gives language 0 but keeps the parameter's
        /// timestamp.
        /// </summary>
        private Datum<StdDriveLanguage> GetLanguageValueForParameterValue(Datum<DpiParameterData> paramValue)
        {
            StdDriveLanguage langValue;
            if (!m_parToLang.TryGetValue((Int32)paramValue.Value.GetUIntToWrite(), out langValue))
            {
                langValue = 0;
            }
            return GetData(langValue, paramValue.UtcTimeStamp);
        }

        public StdDriveLanguage GetLanguageValueForParameterValue(UInt32 paramValue)
        {
            StdDriveLanguage langValue;
            if (!m_parToLang.TryGetValue((Int32)paramValue, out langValue))
            {
                langValue = 0;
            }
            return langValue;
        }

        /// <summary>
        /// A language missing from the map is written as parameter number 0 and logged at info
        /// level. This needs m_paramItem to be set, which InitParamSync does before any caller
        /// reaches here.
        /// </summary>
        private Datum<DpiParameterData> GetParameterValueForLanguageValue(Datum<StdDriveLanguage> langValue)
        {
            Int32 paramValue;
            if (!m_parameterLanguages.TryGetValue(langValue.Value, out paramValue))
            {
                paramValue = 0;
                Logger.Instance.Info(new Result("unable to get parameter value for language", U.CantWriteNextLang_Header, string.Empty));
            }
            return m_paramItem.InternalValue.GetData(m_paramItem.GetInternalValue((UInt32)paramValue), langValue.UtcTimeStamp);
        }

        /// <summary>
        /// Returns a new empty list on every call.
        /// </summary>
        public List<byte> GetPortsToResetToApplyLanguage()
        {
            return new List<byte>();
        }
        
    }
}
