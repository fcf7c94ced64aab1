using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
    /// <summary>
    /// Definition record of the device's high speed trend: the buffer and sample rate of each mode,
    /// the trigger options and the supported options.
    /// </summary>
    public class HighSpeedTrendDefinitionData : RecordInfo
    {
        private IList<TrendConfigurationOption> m_trendConfigurationOptions = new List<TrendConfigurationOption>();
        private TriggerOptions m_triggerOptions;
        private OptionSupportBits m_optionSupportBits;

        /// <summary>
        /// Filled in place until the record is frozen.
        /// </summary>
        public IList<TrendConfigurationOption> TrendConfigurationOptions
        {
            get { return m_trendConfigurationOptions; }
        }

        public TriggerOptions TriggerOptions
        {
            get { return m_triggerOptions; }
            set
            {
                FailIfImmutable();
                m_triggerOptions = value;
            }
        }

        public OptionSupportBits OptionSupportBits
        {
            get { return m_optionSupportBits; }
            set
            {
                FailIfImmutable();
                m_optionSupportBits = value;
            }
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as HighSpeedTrendDefinitionData;
            if (other.IsNull())
            {
                return false;
            }

            var result = true;
            if (recordType.HasFlag(RecordTypes.Database))
            {
                result &= TriggerOptions == other.TriggerOptions &&
                          OptionSupportBits == other.OptionSupportBits &&
                          TrendConfigurationOptions.SequenceEqual(other.TrendConfigurationOptions);
            }
            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(TriggerOptions, OptionSupportBits, TrendConfigurationOptions.GetSequenceHash());
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            var clone = new HighSpeedTrendDefinitionData
            {
                TriggerOptions = TriggerOptions,
                OptionSupportBits = OptionSupportBits
            };
            foreach (var option in TrendConfigurationOptions)
            {
                clone.TrendConfigurationOptions.Add((TrendConfigurationOption)option.CloneUnfrozen());
            }
            return clone;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            foreach (var option in m_trendConfigurationOptions)
            {
                option.Freeze();
            }
            m_trendConfigurationOptions = m_trendConfigurationOptions.AsReadOnly();
        }
    }
}
