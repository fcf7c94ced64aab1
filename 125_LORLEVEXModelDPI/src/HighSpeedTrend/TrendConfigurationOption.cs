using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
    /// <summary>
    /// One buffer count, buffer size and sample rate combination a drive reports for a single trend
    /// mode. Setters fail once the instance is frozen, so copies must go through CloneUnfrozen.
    /// </summary>
    public class TrendConfigurationOption
        : FreezableBase,
          IEquatable<TrendConfigurationOption>
    {
        private ushort m_numberOfBuffers;
        private uint m_bufferSize;
        private uint m_sampleRate;

        /// <summary>
        /// Gets and sets the number of Buffers for this trend configuration.
        /// </summary>
        /// <value>The number of buffers.</value>
        public ushort NumberOfBuffers
        {
            get { return m_numberOfBuffers; }
            set
            {
                FailIfImmutable();
                this.m_numberOfBuffers = value;
            }
        }

        /// <summary>
        /// Gets and sets the buffer size for this trend configuration.
        /// </summary>
        /// <value>The size of the buffer.</value>
        public uint BufferSize
        {
            get { return m_bufferSize; }
            set
            {
                FailIfImmutable();
                this.m_bufferSize = value;
            }
        }

        /// <summary>
        /// Gets and sets the sample rate for this trend configuration.
        /// </summary>
        /// <value>The sample rate.</value>
        public uint SampleRate
        {
            get { return m_sampleRate; }
            set
            {
                FailIfImmutable();
                this.m_sampleRate = value;
            }
        }

        /// <summary>
        /// Retrieves a copy of this IFreezable object in an unfrozen state.
        /// </summary>
        /// <returns>
        /// A copy of this instance that can be edited.
        /// </returns>
        public override IFreezable CloneUnfrozen()
        {
            // The copy is built through the setters, which works only because a new instance
            // starts unfrozen.
            return new TrendConfigurationOption
                   {
                       NumberOfBuffers = this.NumberOfBuffers,
                       BufferSize = this.BufferSize,
                       SampleRate = this.SampleRate,
                   };
        }

        /// <summary>
        /// Hashes the same three fields that Equals compares, so equal options always share a hash
        /// code.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(this.BufferSize,
                                                this.NumberOfBuffers,
                                                this.SampleRate);
        }

        /// <summary>
        /// Value equality over all three fields. A null argument returns false rather than
        /// throwing.
        /// </summary>
        public bool Equals(TrendConfigurationOption other)
        {
            if (other.IsNull())
            {
                return false;
            }

            return this.BufferSize == other.BufferSize &&
                   this.NumberOfBuffers == other.NumberOfBuffers &&
                   this.SampleRate == other.SampleRate;
        }

        public override bool Equals(object obj)
        {
            // A non-option argument becomes null through the cast and so compares unequal.
            return this.Equals(obj as TrendConfigurationOption);
        }
    }
}
