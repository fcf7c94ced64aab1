/*
 * Models a diagnostic item whose value is a bit field. A mask of settable bits comes from the
 * definition's maximum, and enumeration labels come from language data. Parsing builds parameter
 * data from a string and wraps it through GetFullInternalData or GetFullScaledData. Validation
 * checks, in order, the data type, the maximum and minimum (read under ItemSyncRoot), and the bit
 * mask; the scaled path then converts to the internal form. Conversion between internal and scaled
 * values goes through the unsigned write value, so both forms carry the same bits.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    internal class DpiDiagnosticItemBit : DpiDiagnosticItem, IDpiDiagnosticItemBit
    {
        /// <summary>
        /// Keyed by the enumeration byte and kept in key order, while m_enumList keeps the order
        /// the language data supplied; SetLanguageData fills both together.
        /// </summary>
        private SortedList<byte, string> m_enumerations = new SortedList<byte, string>();
        private List<KeyValuePair<byte, string>> m_enumList = new List<KeyValuePair<byte, string>>();

        #region Constructors

        internal DpiDiagnosticItemBit(IDpiDiagnosticsClass owner, ushort diagNumber, DiagnosticDefinitionItemData diagnosticInstanceDefinitionData)
            : base(owner, diagNumber, diagnosticInstanceDefinitionData)
        {
            // The definition's maximum, cast to Int32, becomes the mask of settable bits; for
            // example a maximum of 0x0F lets only bits 0 to 3 be set.
            AvailableBits = new BitVector32((Int32)diagnosticInstanceDefinitionData.Maximum);
            EnumValues = new ReadOnlySortedList<byte, string>(m_enumerations);
            // ReadOnlyCollection is a view over m_enumList, so entries added later by
            // SetLanguageData show through without replacing the property.
            EnumList = new ReadOnlyCollection<KeyValuePair<byte, string>>(m_enumList);
        }

        #endregion Constructors

        #region Public Properties

        public BitVector32 AvailableBits { get; private set; }
        public ReadOnlySortedList<byte, string> EnumValues { get; private set; }
        public ReadOnlyCollection<KeyValuePair<byte, string>> EnumList { get; private set; }

        #endregion Public Properties

        #region Protected Methods

        internal override void SetLanguageData(DiagnosticLanguageItemData langData)
        {
            // The base call comes first; the enumerations are then rebuilt from scratch on every
            // call.
            base.SetLanguageData(langData);
            // A language item that is not enumeration data gives null here, which leaves both
            // collections empty after the clears below.
            DiagnosticLanguageItemEnumData del = langData as DiagnosticLanguageItemEnumData;

            m_enumList.Clear();
            m_enumerations.Clear();
            if (del.IsNotNull())
            {
                foreach (var kvp in del.Enumerations)
                {
                    m_enumList.Add(kvp);
                    // SortedList.Add throws on a repeated key; by then the pair is already in
                    // m_enumList, so the two collections would differ in length.
                    m_enumerations.Add(kvp.Key, kvp.Value);
                }
            }
        }

        #endregion Protected Methods

        #region Public Methods

        #region Try Parse

        /// <summary>
        /// The current internal data value serves as the template that TryCreateFromString parses
        /// against; on failure the result gets this item's invalid-value header and internalData
        /// stays null.
        /// </summary>
        public override Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData)
        {
            internalData = null;
            DpiParameterData pData;
            var r = InternalValue.Data.Value.TryCreateFromString(internalString, out pData);
            if (!r.IsSuccess())
            {
                r.Header = DescriptionHelper.InvalidValueHeader(InternalValue);
                return r; // will return the error from the TryCreateFromString method
            }
            // On success the parsed data is wrapped with the Value type and the caller's
            // timestamp.
            internalData = GetFullInternalData(pData, MMDVType.Value, utcTimeStamp);
            return r;
        }

        /// <summary>
        /// Same flow as TryParseInternal, but parses against the scaled value and reports failures
        /// under the scaled header.
        /// </summary>
        public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
        {
            scaledData = null;
            DpiParameterData pData;
            var r = ScaledValue.Data.Value.TryCreateFromString(scaledString, out pData);
            if (!r.IsSuccess())
            {
                r.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
                return r; // will return the error from the TryCreateFromString method
            }
            scaledData = GetFullScaledData(pData, MMDVType.Value, utcTimeStamp);
            return r;
        }

        #endregion Try Parse

        #region Validate

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned: type, then maximum, then
        /// minimum, then the bit mask.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
        {
            // see if the value is the right data type
            if (value.ParameterType != ((DpiParameterDescriptor)Descriptor).ParameterType())
            {
                return new ValidateResponse<DpiParameterData>(value, new Result("value's type doesn't match parameter's type", DescriptionHelper.InvalidValueHeader(InternalValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, value.ToString())));
            }
            // The limit fields are read only while ItemSyncRoot is held.
            lock (ItemSyncRoot)
            {
                // see if the value is larger than the max allowed
                if (value > m_InternalMaximum.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value, new Result("value is beyond maximum", DescriptionHelper.InvalidValueHeader(InternalValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value.ToString(), m_InternalMaximum.Data.Value.ToString())));
                }

                // see if the value is lower than the min allowed
                if (value < m_InternalMinimum.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value, new Result("value is beyond minimum", DescriptionHelper.InvalidValueHeader(InternalValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value.ToString(), m_InternalMinimum.Data.Value.ToString())));
                }
            }

            // make sure the bits to be set are actually available to be set
            UInt32 desiredBits = ((DpiBitArray)value).GetUIntToWrite();
            // Any desired bit outside the mask is dropped here, so a mismatch means a masked-out
            // bit was requested; for example desired 0b1010 with mask 0b0011 gives 0b0010, which
            // differs, so the value is rejected.
            UInt32 availableDesiredBits = desiredBits & (UInt32)AvailableBits.Data;
            if (desiredBits != availableDesiredBits)
            {
                // The message shows the requested bits as a DpiBitArray built from the four bytes
                // of desiredBits with this item's descriptor.
                return new ValidateResponse<DpiParameterData>(value, new Result("trying to set bit that has been masked out", DescriptionHelper.InvalidValueHeader(InternalValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.BitStringHasBadActiveBit_Message, new DpiBitArray(BitConverter.GetBytes(desiredBits), 0, (DpiParameterDescriptor)Descriptor))));
            }

            // Once every check passes, the response carries the result of
            // InternalValue.WriteValueLine for the value.
            return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));
        }

        /// <summary>
        /// internalData stays null unless every check passes and the conversion below runs.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> value, out Datum<DpiParameterData> internalData)
        {
            internalData = null;
            // see if the value is the right data type
            if (value.Value.ParameterType != ((DpiParameterDescriptor)Descriptor).ParameterType())
            {
                return new ValidateResponse<DpiParameterData>(value.Value, new Result("value's type doesn't match parameter's type", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, value.ToString())));
            }
            // Same range checks as the internal path, but against the scaled limits.
            lock (ItemSyncRoot)
            {
                // see if the value is larger than the max allowed
                if (value.Value > m_ScaledMaximum.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value.Value, new Result("value is beyond maximum", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value.ToString(), m_ScaledMaximum.Data.Value.ToString())));
                }

                // see if the value is lower than the min allowed
                if (value.Value < m_ScaledMinimum.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value.Value, new Result("value is beyond minimum", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value.ToString(), m_ScaledMinimum.Data.Value.ToString())));
                }
            }

            // make sure the bits to be set are actually available to be set
            UInt32 desiredBits = ((DpiBitArray)value.Value).GetUIntToWrite();
            UInt32 availableDesiredBits = desiredBits & (UInt32)AvailableBits.Data;
            if (desiredBits != availableDesiredBits)
            {
                return new ValidateResponse<DpiParameterData>(value.Value, new Result("trying to set bit that has been masked out", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Properties.Resources.BitStringHasBadActiveBit_Message, new DpiBitArray(BitConverter.GetBytes(desiredBits), 0, (DpiParameterDescriptor)Descriptor))));
            }

            // The scaled value is converted to internal data only after the range and mask checks;
            // a failed conversion result is returned as is.
            var r = TryConvertScaledToInternal(value, MMDVType.Value, out internalData);
            if (!r.IsSuccess())
            {
                return new ValidateResponse<DpiParameterData>(value.Value, r);
            }
            // The response carries the result of ScaledValue.WriteValueLine for the scaled datum.
            return new ValidateResponse<DpiParameterData>(value.Value, ScaledValue.WriteValueLine(value));
        }

        #endregion Validate

        #region Scale

        /// <summary>
        /// A type mismatch throws ArgumentException here, where the validate methods return a
        /// failed result instead.
        /// </summary>
        public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType mmdType)
        {
            // see if the value is the right data type
            if (internalData.Value.ParameterType != ((DpiParameterDescriptor)Descriptor).ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            // The internal value is passed through ScaleValue with the fixed arguments 1, 1, 1, 0
            // and 0; the timestamp of the input datum is kept.
            DpiParameterData scaledValue = internalData.Value.ScaleValue(1, 1, 1, 0, 0);
            return GetFullScaledData(scaledValue, mmdType, internalData.UtcTimeStamp);
        }

        /// <summary>
        /// Rebuilds internal data from the scaled value's unsigned write value under this item's
        /// descriptor, so the bits carry over unchanged.
        /// </summary>
        public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType mmdType, out Datum<DpiParameterData> internalData)
        {
            // see if the value is the right data type
            if (scaledData.Value.ParameterType != ((DpiParameterDescriptor)Descriptor).ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            DpiParameterData internalValue = DpiParameterData.Create(scaledData.Value.GetUIntToWrite(), (DpiParameterDescriptor)Descriptor);
            internalData = GetFullInternalData(internalValue, mmdType, scaledData.UtcTimeStamp);
            // Once the type matches, this method always reports success.
            return Result.GetSuccessResult();
        }

        #endregion Scale

        #region Get Entire from Parameter

        /// <summary>
        /// The datum holds the value, its string form, a BitVector64 of its write value, and the
        /// given UTC time.
        /// </summary>
        public override Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType mmdType, DateTime utcTime)
        {
            return new Datum<DpiParameterData>(internalValue, internalValue.ToString(), new BitVector64(internalValue.GetUIntToWrite()), utcTime);
        }

        /// <summary>
        /// Built the same way as GetFullInternalData, here from the scaled value.
        /// </summary>
        public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType mmdType, DateTime utcTime)
        {
            return new Datum<DpiParameterData>(scaledValue, scaledValue.ToString(), new BitVector64(scaledValue.GetUIntToWrite()), utcTime);
        }


        #endregion Get Entire from Parameter

        #endregion Public Methods
    }
}
