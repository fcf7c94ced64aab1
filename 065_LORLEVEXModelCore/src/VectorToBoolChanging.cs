using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Uses a <see cref="IChangingData"/> where the bit is a <see cref="DatumVariantType.BitVector64"/> value.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Constructed when needed")]
    public class VectorToBoolChanging : IChangingData<bool>
    {
        /// <summary>
        /// Zero-based index of the isolated bit, always in 0..63 once the constructor returns.
        /// </summary>
        readonly int m_bit;
        readonly IChangingData m_source;
        readonly string m_desc;
        readonly object m_syncRoot = new object ();

        /// <summary>
        /// Initializes a new instance of the <see cref="VectorToBoolChanging" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="bit">The bit.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">bit</exception>
        public VectorToBoolChanging(ITrendData source, int bit)
        {
            // Only a BitVector64 source can be split into bits; any other data usage is rejected
            // before any field is assigned.
            if(source.DataUsage != DatumVariantType.BitVector64)
            {
                throw new ArgumentException("Can only isolate single bit from BitVector64");
            }

            // A 64-bit vector has bits 0 through 63, so 64 or a negative index is out of range.
            if(bit < 0 || bit >= 64)
            {
                throw new ArgumentOutOfRangeException ("bit");
            }

            m_source = source;
            m_bit = bit;
            // Description is built once from the source's description plus the localized bit
            // label, e.g. bit 5 gives the source text followed by " (Bit 5)"; later renames of the
            // source are not reflected.
            m_desc = m_source.Description + " (" + string.Format(CultureInfo.CurrentCulture, Resources.Bit_Num, bit) + ")";
            // Starts at the default false value stamped with DateTime.MinValue, so Data is never
            // null before any update.
            Data = Default.ChangeTime (DateTime.MinValue);
        }

        /// <summary>
        /// Gets the current data.
        /// </summary>
        public Datum<bool> Data { get; private set; }

        /// <summary>
        /// Gets a specific piece of data
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="utcTimeStamp"> </param>
        /// <returns></returns>
        public Datum<bool> GetData(bool value, DateTime utcTimeStamp)
        {
            // The bool serves as both the value and its raw form, with its ToString text as
            // display text.
            return new Datum<bool>(value, value.ToString(), value, utcTimeStamp);
        }

        #region IChangingData<bool> Members
        /// <summary>
        /// Gets the data that managers this data
        /// </summary>
        /// <value></value>
        public IDataManager Manager
        {
            // Manager, support, read source and the sync object of the source are shared or passed
            // through, so this item follows the source it was cut from.
            get { return m_source.Manager; }
        }

        /// <summary>
        /// Gets a textual description of the data item
        /// </summary>
        /// <value></value>
        public string Description
        {
            get { return m_desc; }
        }

        /// <summary>
        /// Gets a value indicating whether the module/node/etc supports this data item
        /// </summary>
        /// <value><c>true</c> if this instance is supported; otherwise, <c>false</c>.</value>
        /// <remarks>If <see cref="IsSupported"/> is <c>false</c>, attempts to directly use 
        /// <see cref="IChangingData{T}.Data"/> will result in the return of the <see cref="Datum{T}.Invalid"/> constant</remarks>
        public virtual bool IsSupported
        {
            get { return m_source.IsSupported; }
        }

        /// <summary>
        /// Explicit non-generic implementation that hands back the same typed Data.
        /// </summary>
        Datum IChangingData.Data
        {
            get { return Data; }
        }

        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <value>The default.</value>
        public Datum<bool> Default
        {
            get { return GetData(false, DateTime.MinValue); }
        }

        /// <summary>
        /// Gets the read source.
        /// </summary>
        /// <value>The read source.</value>
        public IReadable ReadSource
        {
            get { return m_source.ReadSource; }
        }

        /// <summary>
        /// Unsure how to properly implement this, and this class isn't used directly, so isn't needed
        /// </summary>
        public string PathId
        {
            // This member always throws, so callers that walk paths must not reach this item.
            get { throw new System.NotSupportedException(); }
        }
        #endregion

        #region ITrendData Members

        /// <summary>
        /// Attempts to set the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="updater"></param>
        /// <returns><c>true</c> if the data was set, <c>false</c> otherwise</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public bool SetData(Datum data, UpdatedDataSet updater)
        {
            // Writes are refused; this item is read-only with respect to SetData.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Gets an object that can be used to determine when no other code is trying to modify the contents of this data
        /// </summary>
        /// <value>The sync root.</value>
        public object SyncRoot
        {
            [DebuggerStepThrough]
            get { return m_syncRoot; }
        }

        /// <summary>
        /// Gets the kind of value this data holds.
        /// </summary>
        public DatumVariantType DataUsage
        {
            get
            {
                // Reports Boolean even though the source is BitVector64, so consumers treat it as
                // a plain flag.
                return DatumVariantType.Boolean;
            }
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        public Datum Minimum
        {
            // The range of a single bit is false to true.
            get { return GetData(false, DateTime.MinValue); }
        }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        public Datum Maximum
        {
            get { return GetData (true, DateTime.MinValue); }
        }

        /// <summary>
        /// Converts a trend value into data.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The trend value is the source's 64-bit vector; this item's bit is taken from it.
            data = GetData(trendValue.BitVector64[m_bit], utcTimeStamp);

            // Conversion never reports failure.
            return Result.GetSuccessResult();
        }
        #endregion
    }
}
