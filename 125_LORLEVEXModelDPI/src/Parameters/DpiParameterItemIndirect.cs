/*
 * Implements an integer DPI parameter whose value points at another parameter, written as
 * port.parameter or, in digital mode, port.parameter.bit, and translated to and from that
 * reference through DpiIndirect. Text input goes to the integer base parser first and is read in
 * the reference format only when that fails. Validation runs the base checks first. It then
 * decodes the raw number into a reference and checks that zero is allowed, that the target exists
 * and, in digital mode, that the target is a bit parameter wide enough for the bit. Scaling
 * changes only decimal places, and scaled data is rebuilt from the decoded reference. Candidate
 * targets come from the selector list on this parameter's own port and from descriptor-filtered
 * indirect lists on other ports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;


namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// Exposes the digital-mode flag and the allowed target numbers without letting callers change
    /// them.
    /// </summary>
    public interface IDpiParameterItemIndirect : IDpiParameterItemParRef
    {
        /// <summary>
        /// True if the value of zero should be replaced with a string
        /// </summary>
        bool IsDigitalIndirect { get; }

        /// <summary>
        /// list of acceptable parameters to point to.
        /// </summary>
        ReadOnlyCollection<ushort> SelectorList { get; }
    }

    /// <summary>
    /// An integer parameter whose stored number encodes a reference to another parameter and, in
    /// digital mode, a bit within it.
    /// </summary>
    internal class DpiParameterItemIndirect : DpiParameterItemInt, IDpiParameterItemIndirect
    {
        /// <summary>
        /// Backing store for SelectorList. It is filled only in the constructor, so the read-only
        /// wrapper never sees later changes.
        /// </summary>
        private readonly List<ushort> m_SelectorList = new List<ushort>();

        /// <summary>
        /// Set from the IndirectMode descriptor flag. It decides whether a bit is parsed, checked
        /// and passed to DpiIndirect.
        /// </summary>
        public bool IsDigitalIndirect { get; private set; }

        /// <summary>
        /// Allows easy reading of selection list
        /// </summary>
        public ReadOnlyCollection<ushort> SelectorList { get; private set; }

        /// <summary>
        /// The selector list is copied from the definition only when the definition is the
        /// indirect-specific type. For any other definition type it stays empty, and references on
        /// this parameter's own port then offer no candidates.
        /// </summary>
        internal DpiParameterItemIndirect(IDpiParametersClass owner, ushort parNumber, ParameterDefinitionItemData defData,
                                          StandardResourceStrings strings)
            : base(owner, parNumber, defData, strings)
        {
            // The wrapper reads through to m_SelectorList, so it can be created before the list is
            // filled.
            SelectorList = new ReadOnlyCollection<ushort>(m_SelectorList);

            IsDigitalIndirect = ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.IndirectMode);

            ParameterDefinitionItemIndirectData indirectData = defData as ParameterDefinitionItemIndirectData;
            if (indirectData.IsNotNull())
            {
                m_SelectorList.AddRange(indirectData.SelectorList);
            }
        }

        /// <summary>
        /// ZeroText is replaced on every language load. When the language data is not
        /// reference-specific it is reset to empty, so GetTextForZero falls back to the manager's
        /// disabled text.
        /// </summary>
        internal override void SetLanguageData(ParameterLanguageItemData langData)
        {
            base.SetLanguageData(langData);

            ParameterLanguageItemReferenceData refData = langData as ParameterLanguageItemReferenceData;

            if (refData.IsNotNull())
            {
                ZeroText = refData.ZeroText;
            }
            else
            {
                ZeroText = String.Empty;
            }
        }

        #region string -> internal/scaled

        /// <summary>
        /// Plain numeric input wins. The reference format is tried only after the base parser
        /// fails, and only in the form that matches IsDigitalIndirect.
        /// </summary>
        public override Result TryParseScaled(String scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
        {
            Result res = base.TryParseScaled(scaledString, utcTimeStamp, out scaledData);

            if (res.IsSuccess())
            {
                return res;
            }
            

            // Digital mode needs all three fields. For example "2.140.5" gives port 2, parameter
            // 140 and bit 5, while "2.140" is rejected here and falls through to the error result.
            if (IsDigitalIndirect)
            {
                IList<String> scanned;
                IList<String> read;
                // port.parameter.bit
                if (scaledString.TryParseFormattedString(Resources.IndirectStringWithBit, out scanned, out read) && read.Count == 3)
                {
                    byte port, bit;
                    ushort parNumber;

                    // Each field must fit its type. A port or bit above 255 or a parameter above
                    // 65535 makes TryParse fail, and the input is then reported as invalid.
                    if (byte.TryParse(read[0], out port) &&
                        ushort.TryParse(read[1], out parNumber) &&
                        byte.TryParse(read[2], out bit))
                    {
                        // The scaled value is built by DpiIndirect from the parsed parts, not from
                        // the text.
                        scaledData = new DpiIndirect(Manager.Node, port, parNumber, bit, GetTextForZero()).ScaledValue;
                        return Result.GetSuccessResult();
                    }
                }
            }
            else
            {
                IList<String> scanned;
                IList<String> read;
                // port.parameter
                if (scaledString.TryParseFormattedString(Resources.IndirectString, out scanned, out read) && read.Count == 2)
                {
                    byte port;
                    ushort parNumber;

                    if (byte.TryParse(read[0], out port) &&
                        ushort.TryParse(read[1], out parNumber))
                    {
                        // Non-digital references pass a null bit.
                        scaledData = new DpiIndirect(Manager.Node, port, parNumber, null, GetTextForZero()).ScaledValue;
                        return Result.GetSuccessResult();
                    }
                }
            }

            // Reached when the format does not match, when the field count is wrong, or when a
            // field does not fit its type.
            scaledData = null;
            return new Result("unable to parse string as port.parameter[.bit]", DescriptionHelper.InvalidValueHeader(ScaledValue),
                              String.Format(CultureInfo.CurrentCulture, Resources.InvalidSelectionX, scaledString));
        }

        #endregion

        #region InstanceValidate
        /// <summary>
        /// Only values that pass the base checks are decoded and checked as references. The line
        /// written on success comes from InternalValue.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
        {
            ValidateResponse<DpiParameterData> res = base.InstanceValidateInternal(value);

            return !res.Result.IsSuccess() ? res : SelfValidate(value, InternalValue.WriteValueLine(value));
        }

        /// <summary>
        /// Base scaled validation also produces internalData. The reference checks then run on the
        /// scaled value itself, with the write line taken from ScaledValue.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData,
                                                                                  out Datum<DpiParameterData> internalData)
        {
            ValidateResponse<DpiParameterData> res = base.InstanceValidateScaled(scaledData, out internalData);

            if (!res.Result.IsSuccess())
            {
                return res;
            }

            // WriteValueToLine is the same as setting scaledValue to scaledData then returning the scaledValue
            res = SelfValidate(scaledData.Value, ScaledValue.WriteValueLine(scaledData));

            // this internalData, even in the case of there being an error in the return, is safe to assume
            // to contain a possible writing value
            res.Result.IsSuccess();

            return res;
        }

        /// <summary>
        /// Checks run in a fixed order: disabled value first, then whether the target exists, then
        /// whether the target is a bit parameter, then the bit range. The first failure is returned
        /// with the original value and a user-facing message. On success the caller's writing line
        /// is returned unchanged.
        /// </summary>
        private ValidateResponse<DpiParameterData> SelfValidate(DpiParameterData value, String writingLine)
        {
            // should be the same as getting ScaledValue from both getting internal value from the outside
            // and converting from internal data to scaled data (internal will have a bias) because no bias 
            // factors into the indirect parameters and the only thing that a converter will do is change
            // the decimal place
            DpiIndirect indirect = new DpiIndirect(Manager.Node, value.GetUIntToWrite(), IsDigitalIndirect, GetTextForZero());

            // A disabled reference skips every target check. It is rejected only when the
            // descriptor carries DisallowZero.
            if (indirect.IsDisabled)
            {
                if (ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DisallowZero))
                {
                    return new ValidateResponse<DpiParameterData>(value,
                        new Result("cannot set value to disabled when 0 is not allowed", DescriptionHelper.InvalidValueHeader(ScaledValue),
                                   Resources.DisallowZero_Message));
                }

                return new ValidateResponse<DpiParameterData>(value, writingLine);
            }

            // use indirect.ParameterItem here because it bounces off a null reference returned in GetReferencedParameter if it fails
            if (indirect.ParameterItem == null)
            {
                return new ValidateResponse<DpiParameterData>(value,
                    new Result("referenced parameter doesn't exist", DescriptionHelper.InvalidValueHeader(ScaledValue),
                               String.Format(CultureInfo.CurrentCulture, Resources.InvalidParRef_Message, indirect.Slot,
                                             indirect.Parameter)));
            }

            // also enforce that indirect.Bit is within the range of the type of variable it's pointing at
            if (IsDigitalIndirect)
            {
                if (!(indirect.ParameterItem is IDpiBasicParameterItemBit))
                {
                    return new ValidateResponse<DpiParameterData>(value,
                        new Result("a digital indirect must point to a bit parameter.", DescriptionHelper.InvalidValueHeader(ScaledValue),
                                   String.Format(CultureInfo.CurrentCulture, Resources.InvalidParRefBit_Message, indirect.Slot,
                                                 indirect.Parameter)));
                }

                bool invalidBit = false;
                // The bit must be below the width of the target's type. With Bool_16, bit 15
                // passes and bit 16 fails. A type not listed leaves invalidBit false, so the bit
                // is not range-checked.
                switch (indirect.ParameterItem.Descriptor.ParameterType())
                {
                    case DpiParameterType.Bool_8:
                        if (indirect.Bit >= 8)
                        {
                            invalidBit = true;
                        }
                        break;
                    case DpiParameterType.Bool_16:
                        if (indirect.Bit >= 16)
                        {
                            invalidBit = true;
                        }
                        break;
                    case DpiParameterType.Bool_32:
                        if (indirect.Bit >= 32)
                        {
                            invalidBit = true;
                        }
                        break;
                }

                if (invalidBit)
                {
                    return new ValidateResponse<DpiParameterData>(value,
                        new Result("referenced bit is beyond the range of the referenced parameter's type", DescriptionHelper.InvalidValueHeader(ScaledValue),
                                   String.Format(CultureInfo.CurrentCulture, Resources.InvalidParRefBitTooHigh_Message, indirect.Slot, indirect.Parameter, indirect.Bit)));
                }
            }

            return new ValidateResponse<DpiParameterData>(value, writingLine);

        }
        #endregion

        #region ConvertScaledToInternal

        /// <summary>
        /// Throws rather than converting across data types. A mismatch means the caller passed a
        /// value that belongs to another parameter.
        /// </summary>
        public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType)
        {
            // CheckForRequiredException
            if (internalData.Value.ParameterType != Descriptor.ParameterType())
            {
                // cannot change the type of a parameter
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }

            // because indirect parameters are not biased, we only need to change the decimal places
            DpiParameterData scaled = internalData.Value.ScaleValue(1, 1, 1, 0, Descriptor.GetDecimalPlaces());

            // The result is rebuilt through GetFullScaledData and keeps the internal datum's
            // timestamp.
            return GetFullScaledData(scaled, valType, internalData.UtcTimeStamp);
        }

        /// <summary>
        /// Mirrors ConvertInternalToScaled, with the same type check that throws. On an unscale
        /// failure it returns the failing result with internalData set to null.
        /// </summary>
        public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType,
                                                          out Datum<DpiParameterData> internalData)
        {
            // CheckForRequiredException
            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
            {
                // cannot change the type of a parameter
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }

            DpiParameterData unscaled;
            Result res = scaledData.Value.TryUnscaleValue(1, 1, 1, 0, Descriptor.GetDecimalPlaces(), out unscaled);

            if (!res.IsSuccess())
            {
                internalData = null;
                return res;
            }

            internalData = GetFullInternalData(unscaled, valType, scaledData.UtcTimeStamp);
            return res;
        }

        #endregion

        #region GetFullData
        /// <summary>
        /// Ignores valType. The datum comes from a DpiIndirect decoded from the raw number, with
        /// its time replaced by utcTime.
        /// </summary>
        public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime)
        {
            DpiIndirect indirect = new DpiIndirect(Manager.Node, scaledValue.GetUIntToWrite(), IsDigitalIndirect, GetTextForZero());

            return indirect.ScaledValue.ChangeTime(utcTime);
        }

        #endregion

        #region indirect-spcific methods + properties

        /// <summary>
        /// Builds the list of parameters this one may point at, across every port of the node. For
        /// each port, port 0 is read from its Real module and every other port from its Virtual
        /// module. Ports with no module add nothing.
        /// </summary>
        public ICollection<DpiIndirect> GetAllAvailableReferences()
        {
            ICollection<DpiIndirect> references = new List<DpiIndirect>();

            foreach (DpiPort port in Manager.Node.Ports.Values)
            {
                IDpiModule module;

                if (port.Number == 0)
                    module = port.Real;
                else
                    module = port.Virtual;

                if (module != null)
                {
                    IDpiParametersClass pars = module.Parameters;
                    ICollection<IDpiParameterItem> possibleRefs = new List<IDpiParameterItem>();

                    // since an indirect of this type never points at a different device, we don't have to worry about global vs local ports
                    if (port.Number == Manager.Port.Number)
                    {
                        foreach (ushort slct in SelectorList)
                        {
                            IDpiParameterItem item;
                            // A listed number with no matching item is logged and skipped, so a
                            // definition that names a missing parameter does not stop the scan.
                            try
                            {
                                item = pars.Items[slct];
                            }
                            catch (KeyNotFoundException)
                            {
                                Logger.Instance.Warn(
                                    String.Format(CultureInfo.InvariantCulture, @"Parameter {0} was not present in the given dictionary.", slct));
                                continue;
                            }
                            possibleRefs.Add(item);
                        }
                    }
                    else
                    {
                        // look through the indirect lists and find those that match this parameter's allowed
                        // types
                        int bitShifter;
                        const ushort digitalIndirectBitMask = 1;
                        foreach (KeyValuePair<DpiIndirectTypeSpecificInstances, IList<ushort>> indirectList in pars.IndirectLists)
                        {
                            // Keys at the top of the ushort range map to low bit positions. A key
                            // of 65535 gives shift 1, mask 2. A key of 65520 gives shift 16, mask
                            // 0x10000.
                            bitShifter = 65535 - (ushort)indirectList.Key + 1;

                            if (((uint)ExtendedDescriptor & (digitalIndirectBitMask << bitShifter)) == 0)
                            {
                                // not present in this filter
                                continue;
                            }

                            // this is an acceptable list:
                            foreach (ushort parNum in indirectList.Value)
                            {
                                IDpiParameterItem item;
                                try
                                {
                                    // A missing item is handled the same way as in the
                                    // selector-list branch: it is logged and skipped.
                                    item = pars.Items[parNum];
                                }
                                catch (KeyNotFoundException)
                                {
                                    Logger.Instance.Warn(
                                        String.Format(CultureInfo.InvariantCulture, @"Parameter {0} was not present in the given dictionary.", parNum));
                                    continue;
                                }

                                possibleRefs.Add(item);
                            }
                        }
                    }

                    // Each candidate is wrapped as a DpiIndirect built from the item alone.
                    if (possibleRefs.Count != 0)
                    {
                        references.AddRange(possibleRefs.Select(item => new DpiIndirect(item)));
                    }
                }
            }

            return references;
        }

        /// <summary>
        /// The bit argument is dropped unless the parameter is in digital mode, so callers can pass
        /// any bit for non-digital references.
        /// </summary>
        public Datum<DpiParameterData> GetInternalValue(IDpiBasicParameterItem referencedItem, byte bit)
        {
            DpiIndirect indirect = new DpiIndirect(referencedItem, IsDigitalIndirect ? bit : (byte?)null);

            return indirect.InternalValue;
        }

        /// <summary>
        /// Same bit handling as GetInternalValue, but returns the scaled datum of the reference.
        /// </summary>
        public Datum<DpiParameterData> GetScaledValue(IDpiBasicParameterItem referencedItem, byte bit)
        {
            DpiIndirect indirect = new DpiIndirect(referencedItem, IsDigitalIndirect ? bit : (byte?)null);

            return indirect.ScaledValue;
        }

        /// <summary>
        /// Set only by SetLanguageData. It is empty or null until language data arrives.
        /// </summary>
        public string ZeroText { get; private set; }

        /// <summary>
        /// Language-specific zero text is used when it is present, otherwise the manager's disabled
        /// text. It is passed to every DpiIndirect this class builds from a number or parsed text.
        /// </summary>
        public string GetTextForZero()
        {
            if (!String.IsNullOrEmpty(ZeroText))
            {
                return ZeroText;
            }

            return Manager.DisabledText;
        }
    #endregion
    }
}
