/*
 * Describes DSI parameters. DsiOnlineFull bundles a descriptor with a parameter's current value,
 * name, units and limits. DsiParameterDescriptor records access flags, the parameter type and four
 * scale settings. The descriptor derives from FreezableBase, and every setter calls
 * FailIfImmutable before changing its field. CloneUnfrozen hands back a new instance with the same
 * settings, and Equals and GetHashCode cover the same ten settings, so equal descriptors hash
 * alike.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// Plain settable container with no validation; the limits and default are held as ints
    /// whatever the descriptor's ParameterType is.
    /// </summary>
    public class DsiOnlineFull
    {
        public DsiParameterDescriptor Descriptor { get; set; }
        public int Value { get; set; }
        public string Name { get; set; }
        public string Units { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int Default { get; set; }
    }

    [Serializable]
    public class DsiParameterDescriptor : FreezableBase
    {
        private bool m_readOnly = false;
        private bool m_readOnlyIfRunning = false;
        private bool m_hidden = false;
        /// <summary>
        /// Defaults describe an unsigned, writable, visible parameter with identity scaling: base,
        /// multiplier and divisor are 1 and the offset is 0.
        /// </summary>
        private DsiParameterType m_parameterType = DsiParameterType.UnsignedShort;
        private bool m_ramOnly = false;
        private ushort m_scaleMultiplier = 1;
        private ushort m_scaleBase = 1;
        private ushort m_scaleDivisor = 1;
        private short m_scaleOffset = 0;
        private bool m_notDatalinkIn = false;

        public bool ReadOnly { [DebuggerStepThrough] get { return m_readOnly; } set { FailIfImmutable(); m_readOnly = value; } }
        public bool ReadOnlyIfRunning { [DebuggerStepThrough] get { return m_readOnlyIfRunning; } set { FailIfImmutable(); m_readOnlyIfRunning = value; } }
        public bool Hidden { [DebuggerStepThrough] get { return m_hidden; } set { FailIfImmutable(); m_hidden = value; } }
        public DsiParameterType ParameterType { [DebuggerStepThrough] get { return m_parameterType; } set { FailIfImmutable(); m_parameterType = value; } }
        public bool RamOnly { [DebuggerStepThrough] get { return m_ramOnly; } set { FailIfImmutable(); m_ramOnly = value; } }
        /// <summary>
        /// Zero is refused for the multiplier, base and divisor: the setter logs a warning and
        /// keeps the previous value. Because these factors start at 1, they never hold zero.
        /// FailIfImmutable runs before the zero check.
        /// </summary>
        public ushort ScaleMultiplier { [DebuggerStepThrough] get { return m_scaleMultiplier; } set { FailIfImmutable(); if (value == 0) Logger.Instance.Warn("Setting multiplier scaler to 0"); else m_scaleMultiplier = value; } }
        public ushort ScaleBase { [DebuggerStepThrough] get { return m_scaleBase; } set { FailIfImmutable(); if (value == 0) Logger.Instance.Warn("Setting base scaler to 0"); else m_scaleBase = value; } }
        public ushort ScaleDivisor { [DebuggerStepThrough] get { return m_scaleDivisor; } set { FailIfImmutable(); if (value == 0) Logger.Instance.Warn("Setting divisor scaler to 0"); else m_scaleDivisor = value; } }
        public short ScaleOffset { [DebuggerStepThrough] get { return m_scaleOffset; } set { FailIfImmutable(); m_scaleOffset = value; } }
        public bool NotDatalinkIn { [DebuggerStepThrough] get { return m_notDatalinkIn; } set { FailIfImmutable(); m_notDatalinkIn = value; } }


        #region Overrides

        /// <summary>
        /// A null argument or any other type becomes null through the as cast and yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            DsiParameterDescriptor other = obj as DsiParameterDescriptor;
            if (other.IsNull()) return false;

            return (ReadOnly == other.ReadOnly)
                && (ReadOnlyIfRunning == other.ReadOnlyIfRunning)
                && (Hidden == other.Hidden)
                && (ParameterType == other.ParameterType)
                && (RamOnly == other.RamOnly)
                && (ScaleMultiplier == other.ScaleMultiplier)
                && (ScaleBase == other.ScaleBase)
                && (ScaleDivisor == other.ScaleDivisor)
                && (ScaleOffset == other.ScaleOffset)
                && (NotDatalinkIn == other.NotDatalinkIn);
        }

        /// <summary>
        /// Hashes exactly the fields compared in Equals, which keeps equal descriptors producing
        /// equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                ReadOnly,
                ReadOnlyIfRunning,
                Hidden,
                ParameterType,
                RamOnly,
                ScaleMultiplier,
                ScaleBase,
                ScaleDivisor,
                ScaleOffset,
                NotDatalinkIn);
        }

        /// <summary>
        /// Copies through the setters of a freshly constructed instance, so every FailIfImmutable
        /// check runs against the new object. The zero checks never drop a factor, because the
        /// source factors are never zero.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new DsiParameterDescriptor { 
                    ReadOnly = ReadOnly,
                    ReadOnlyIfRunning = ReadOnlyIfRunning,
                    Hidden = Hidden,
                    ParameterType = ParameterType,
                    RamOnly = RamOnly,
                    ScaleMultiplier = ScaleMultiplier,
                    ScaleBase = ScaleBase,
                    ScaleDivisor = ScaleDivisor,
                    ScaleOffset = ScaleOffset,
                    NotDatalinkIn = NotDatalinkIn,
                };
        }

        #endregion

        /// <summary>
        /// Maps six property names to localized display names. Any other name, including the four
        /// scale settings, is returned unchanged.
        /// </summary>
        public string GetAttributeString(string field)
        {
            if (field == "ReadOnly")
            {
                return Properties.Resources.Descriptor_ReadOnlyDisplayName;
            }
            if (field == "Hidden")
            {
                return Properties.Resources.Descriptor_HiddenDisplayName;
            }
            if (field == "RamOnly")
            {
                return Properties.Resources.Descriptor_RAMOnlyDisplayName;
            }
            if (field == "ReadOnlyIfRunning")
            {
                return Properties.Resources.Descriptor_NotWritableInRunDisplayName;
            }
            if (field == "NotDatalinkIn")
            {
                return Properties.Resources.Descriptor_NotDatalinkInDisplayName;
            }
            if (field == "ParameterType")
            {
                return Properties.Resources.Descriptor_ParameterTypeDisplayName;
            }
            return field;
        }
    }
}
