/*
 * Defines the value types behind the process displays. One is an immutable set of parameter
 * number, scaling factor and custom text for a single item. The others are a definition record and
 * a live record, each holding an ordered list of per-item data. Both records use the freeze
 * pattern of their base types: setters call FailIfImmutable, cloning copies each list item so
 * clones share no items, and OnFrozen freezes every item before swapping the list for a read-only
 * view. Record equality compares only the parts chosen by the record-type flags, while the hash
 * always covers every field.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    /// <summary>
    /// Cannot change after construction, because all three setters are private.
    /// </summary>
    [Serializable]
    public class DpiProcessDisplayFullAllInfo
    {
        public ushort ParameterNumber { get; private set; }
        public short ScalingFactorValue { get; private set; }
        public string CustomTextString { get; private set; }
        public DpiProcessDisplayFullAllInfo(ushort parameterNumber, short scalingFactor, string customTextString)
        {
            this.ParameterNumber = parameterNumber;
            this.ScalingFactorValue = scalingFactor;
            this.CustomTextString = customTextString;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(ParameterNumber, ScalingFactorValue, CustomTextString);
        }
        public override bool Equals(object obj)
        {
            var other = obj as DpiProcessDisplayFullAllInfo;
            if (ReferenceEquals(this, other)) { return true; }
            // The custom text is compared after trimming surrounding whitespace, so "Speed" and
            // "Speed  " count as equal.
            return other != null && this.ParameterNumber == other.ParameterNumber && this.ScalingFactorValue == other.ScalingFactorValue && this.CustomTextString.Trim() == other.CustomTextString.Trim();
        }
        
        public override string ToString()
        {
            // The scaling factor is stored in hundredths, so 250 is shown as 2.5.
            return string.Format(CultureInfo.CurrentCulture, Properties.Resources.ValueString_ProcDispInfo, ParameterNumber, CustomTextString, (decimal)ScalingFactorValue / 100);
        }
    }

    #region Definition
    /// <summary>
    /// Definition record holding a scale-factor limit and the ordered default settings of each
    /// process display.
    /// </summary>
    public class ProcessDisplayDefinitionData : RecordInfo
    {
        #region DB
        private ushort m_scaleFactorLimits;
        public ushort ScaleFactorLimits { get { return m_scaleFactorLimits; } set { this.FailIfImmutable(); m_scaleFactorLimits = value; } }
        public IList<ProcessDisplayItemDefinitionData> ProcessDisplays { get; private set; }
        #endregion DB
 
        public ProcessDisplayDefinitionData()
        {
            ProcessDisplays = new List<ProcessDisplayItemDefinitionData>();
        }        
        
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as ProcessDisplayDefinitionData;
            // The as cast yields null for a record of another type, which makes the two records
            // unequal.
            if (other.RefEquals((ProcessDisplayDefinitionData)null))
            {
                return false;
            }

            bool rc = true;
            // Fields take part only when the Database flag is requested; with no such flag, any
            // two definition records compare equal.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                rc &= this.ScaleFactorLimits == other.ScaleFactorLimits;
                // Order matters: SequenceEqual compares the items pairwise with their own Equals.
                rc &= this.ProcessDisplays.SequenceEqual(other.ProcessDisplays);
            }

            return rc;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(ScaleFactorLimits, ProcessDisplays.GetSequenceHash());
        }

        /// <summary>
        /// Each item is cloned unfrozen, so edits to the copy never reach the items of this record.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            IList<ProcessDisplayItemDefinitionData> clonedProcsDisps = new List<ProcessDisplayItemDefinitionData>();
            foreach (var procDispDef in this.ProcessDisplays)
            {
                clonedProcsDisps.Add((ProcessDisplayItemDefinitionData)procDispDef.CloneUnfrozen());
            }
            return new ProcessDisplayDefinitionData()
            {
                ScaleFactorLimits = this.ScaleFactorLimits,
                /*
                 * IList is mutable, need to ensure no shared sets between instances
                 * the read-only property will be set in the onFrozen Method
                 */
                ProcessDisplays = new List<ProcessDisplayItemDefinitionData>(clonedProcsDisps)
            };           
        }
        /// <summary>
        /// Freezes the items before the list, so a frozen record never exposes a mutable item.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            foreach (var item in this.ProcessDisplays)
            {
                item.Freeze();
            }
            // Replacing the list with a read-only view stops items from being added or removed
            // once frozen.
            this.ProcessDisplays = this.ProcessDisplays.AsReadOnly();
        }
    }
    /// <summary>
    /// Default settings of one process display, frozen along with its parent definition record.
    /// </summary>
    public class ProcessDisplayItemDefinitionData : FreezableBase
    {
        #region DB
        private ushort m_defaultParameterInstanceNumber;
        private short m_defaultScalingFactorValue;
        /// <summary>
        /// The text starts empty rather than null.
        /// </summary>
        private string m_defaultCustomTextString = string.Empty;
        public ushort DefaultParameterInstanceNumber { get { return m_defaultParameterInstanceNumber; } set { this.FailIfImmutable(); m_defaultParameterInstanceNumber = value; } }
        public short DefaultScalingFactorValue { get { return m_defaultScalingFactorValue; } set { this.FailIfImmutable(); m_defaultScalingFactorValue = value; } }
        public string DefaultCustomTextString { get { return m_defaultCustomTextString; } set { this.FailIfImmutable(); m_defaultCustomTextString = value; } }
        #endregion DB
        /// <summary>
        /// Copies the three values into a new, unfrozen instance.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new ProcessDisplayItemDefinitionData()
            {
                DefaultParameterInstanceNumber = this.DefaultParameterInstanceNumber,
                DefaultScalingFactorValue = this.DefaultScalingFactorValue,
                DefaultCustomTextString = this.DefaultCustomTextString
            };
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(DefaultParameterInstanceNumber, DefaultScalingFactorValue, DefaultCustomTextString);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ProcessDisplayItemDefinitionData;
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Unlike DpiProcessDisplayFullAllInfo, the text here must match exactly, including
            // whitespace.
            return other.IsNotNull() && DefaultParameterInstanceNumber == other.DefaultParameterInstanceNumber && DefaultScalingFactorValue == other.DefaultScalingFactorValue && DefaultCustomTextString == other.DefaultCustomTextString;
        }
    }
    #endregion Definition
    #region Live
    /// <summary>
    /// Current settings of one process display, matching the definition item field for field; the
    /// upload adapter fills it from parsed drive data and the XML adapter from saved data.
    /// </summary>
    public class ProcessDisplayItemLiveData : FreezableBase
    {
        #region DB
        private ushort m_parameterInstanceNumber;
        private short m_scalingFactorValue;
        private string m_customTextString = string.Empty;
        public ushort ParameterInstanceNumber { get { return m_parameterInstanceNumber; } set { this.FailIfImmutable(); m_parameterInstanceNumber = value; } }
        public short ScalingFactorValue { get { return m_scalingFactorValue; } set { this.FailIfImmutable(); m_scalingFactorValue = value; } }
        public string CustomTextString { get { return m_customTextString; } set { this.FailIfImmutable(); m_customTextString = value; } }
        #endregion DB
        public override IFreezable CloneUnfrozen()
        {
            return new ProcessDisplayItemLiveData()
            {
                ParameterInstanceNumber = this.ParameterInstanceNumber,
                ScalingFactorValue = this.ScalingFactorValue,
                CustomTextString = this.CustomTextString
            };
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(ParameterInstanceNumber, ScalingFactorValue, CustomTextString);
        }

        public override bool Equals(object obj)
        {
            ProcessDisplayItemLiveData liveData = obj as ProcessDisplayItemLiveData;
            if (ReferenceEquals(this, liveData))
            {
                return true;
            }
            return liveData.IsNotNull() && ParameterInstanceNumber == liveData.ParameterInstanceNumber && ScalingFactorValue == liveData.ScalingFactorValue && CustomTextString == liveData.CustomTextString;
        }
    }


    /// <summary>
    /// Live record holding the current settings of every process display, where each entry's
    /// position in the list matches its display's position.
    /// </summary>
    public class ProcessDisplayLiveData : RecordInfo
    {
        #region DB
        public IList<ProcessDisplayItemLiveData> ProcessDisplays { get; private set; }
        #endregion DB

        public ProcessDisplayLiveData()
        {
            ProcessDisplays = new List<ProcessDisplayItemLiveData>();
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as ProcessDisplayLiveData;
            if (other.RefEquals((ProcessDisplayLiveData)null))
            {
                return false;
            }

            bool rc = true;
            // The list counts only when the ConfigNvsData flag is requested; otherwise any two
            // live records compare equal.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                rc &= this.ProcessDisplays.SequenceEqual(other.ProcessDisplays);
            }

            return rc;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(ProcessDisplays.GetSequenceHash());
        }

        /// <summary>
        /// Deep-copies the items just as the definition record does, so a clone can be edited
        /// without touching this record.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            IList<ProcessDisplayItemLiveData> clonedProcsDisps = new List<ProcessDisplayItemLiveData>();
            foreach (var procDispDef in this.ProcessDisplays)
            {
                clonedProcsDisps.Add((ProcessDisplayItemLiveData)procDispDef.CloneUnfrozen());
            }
            return new ProcessDisplayLiveData()
            {
                /*
                 * IList is mutable, need to ensure no shared sets between instances
                 * the read-only property will be set in the onFrozen Method
                 */
                ProcessDisplays = new List<ProcessDisplayItemLiveData>(clonedProcsDisps)
            };
        }
        /// <summary>
        /// Freezes each item, then makes the list read-only.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            foreach (var item in this.ProcessDisplays)
            {
                item.Freeze();
            }
            this.ProcessDisplays = this.ProcessDisplays.AsReadOnly();
        }
    }
    #endregion Live
}
