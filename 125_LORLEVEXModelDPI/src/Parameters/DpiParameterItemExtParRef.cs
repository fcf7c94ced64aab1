/*
 * Handles a parameter whose value refers to another parameter by slot and parameter number, with
 * every value decoded through DpiIndirect against the manager's node. Parsing tries the base
 * parser first and falls back to a formatted pattern holding two integers. Validation runs the
 * base checks, then SelfValidate: a disabled value passes unless zero is disallowed, and any other
 * value must resolve to an existing parameter item. Scaling uses fixed factors, while display data
 * comes from DpiIndirect. GetAllAvailableReferences builds the selectable targets from port
 * modules, filtered by datalink and writable flags. ZeroText, set by SetLanguageData, supplies the
 * disabled-value text, with Manager.DisabledText as fallback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    ///   [INTERNAL DPI MODEL] Represents a concrete Extended Parameter Definition.
    /// </summary>
    /// <remarks>
    ///   <para>Only contains data that is common to all instances of <see cref = "DpiParameterItemExtParRef" />. For data
    ///     specific to it's
    ///     current value, see <see cref = "DpiParameterItemCurrentDataExtParRef" />. For data specific to a node,
    ///     see <see
    ///       cref = "DpiParameterItemOnlineDataExtParRef" /> .</para>
    /// </remarks>
    [UDCClass("4.0.0.0")]
    internal class DpiParameterItemExtParRef : DpiParameterItemInt, IDpiParameterItemExtParRef
    {
        /// <summary>
        ///   [INTERNAL DPI MODEL] Initializes a new instance of the <see cref = "DpiParameterItemExtParRef" /> class.
        /// </summary>
        /// <param name = "owner">The <see cref = "IDpiParametersClass" /> that owns this parameter.
        /// </param>
        /// <param name = "parNumber">The internal Logix-based number associated with this parameter.</param>
        /// <param name = "defData">The parameter definition data.</param>
        /// <param name="strings">The resource strings.</param>
        internal DpiParameterItemExtParRef(IDpiParametersClass owner, UInt16 parNumber, ParameterDefinitionItemData defData, StandardResourceStrings strings)
            : base(owner, parNumber, defData, strings)
        {
        }

        /// <summary>
        /// Only reference-type language data carries a zero text. For any other language data type,
        /// ZeroText is reset to empty, so GetTextForZero falls back to the manager's disabled text
        /// and no text is left over from an earlier language.
        /// </summary>
        internal override void SetLanguageData(ParameterLanguageItemData langData)
        {
            base.SetLanguageData(langData);
            var specificLangData = langData as ParameterLanguageItemReferenceData;

            if (specificLangData.IsNotNull())
            {
                ZeroText = specificLangData.ZeroText;
            }
            else
            {
                ZeroText = string.Empty;
            }
        }

        #region Scaling and Internal

        /// <inheritdoc/>
        public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
        {
            // The base parser gets the first attempt, and its success is returned unchanged; the
            // indirect pattern below is only a fallback.
            Result res = base.TryParseScaled(scaledString, utcTimeStamp, out scaledData);
            if (res.IsSuccess())
                return res;

            IList<string> outStrings;
            IList<string> outIntegers;

            // The pattern must yield exactly two integers, first the slot and then the parameter
            // number. For example, integers "3" and "17" give slot 3 and parameter 17. "300" as a
            // slot fails byte.TryParse (range 0–255) and drops to the error result.
            if (scaledString.TryParseFormattedString(Resources.IndirectString, out outStrings, out outIntegers))
            {
                if (outIntegers.Count == 2)
                {
                    byte slot;
                    UInt16 param;

                    if (byte.TryParse(outIntegers[0], out slot)
                        && UInt16.TryParse(outIntegers[1], out param))
                    {
                        // The parsed value is not built directly; it is taken from DpiIndirect's
                        // ScaledValue, so its text and data match what GetFullScaledData produces
                        // for the same reference.
                        scaledData = new DpiIndirect(Manager.Node, slot, param, null, GetTextForZero()).ScaledValue;
                        return Result.GetSuccessResult();
                    }
                }
            }

            // The out value is cleared because the failed base call may already have assigned it;
            // callers must get null with a failing result.
            scaledData = null;
            return new Result("string could not be parsed as port.parameter[.bit]", ScaledValue.InvalidValueHeader(),
                string.Format(CultureInfo.CurrentCulture, Resources.InvalidSelectionX, scaledString));
        }

        #endregion

        #region Validate blocks to validate "Hard Constraints" and "Request Constraints"

        /// <summary>
        /// SelfValidate runs only after the base constraints succeed, so a value failing both
        /// reports the base error.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
        {
            ValidateResponse<DpiParameterData> valFromBase = base.InstanceValidateInternal(value);
            if (!valFromBase.Result.IsSuccess())
                return valFromBase;

            // "Hard constraints" that applies to the entire type go here, these constraints are not allowed to be relaxed!
            return SelfValidate(value);
        }

        /// <inheritdoc/>
        public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalData)
        {
            // SelfValidate checks scaledData.Value, not the internalData the base produced; with
            // the fixed conversion factors used in this class, both describe the same reference.
            ValidateResponse<DpiParameterData> valFromBase = base.InstanceValidateScaled(scaledData, out internalData);
            if (!valFromBase.Result.IsSuccess())
                return valFromBase;
            valFromBase = SelfValidate(scaledData.Value);

            if (!valFromBase.Result.IsSuccess())
                return valFromBase;
            return valFromBase;
        }

        /// <summary>
        /// Decodes the raw unsigned value into a reference on the manager's node. The disabled case
        /// is decided first, so a disabled value never reaches the ParameterItem lookup below.
        /// </summary>
        private ValidateResponse<DpiParameterData> SelfValidate(DpiParameterData value)
        {
            var indirect = new DpiIndirect(Manager.Node, value.GetUIntToWrite(), false, GetTextForZero());

            // check if the disabled value
            if (indirect.IsDisabled)
            {
                // if 0 is disallowed
                if (ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DisallowZero))
                {
                    // The DisallowZero flag turns the disabled value into a hard rejection,
                    // reported with the DisallowZero message.
                    return new ValidateResponse<DpiParameterData>(value, new Result(
                            "cannot set to disabled if 0 is disallowed",
                            ScaledValue.InvalidValueHeader(),
                            Resources.DisallowZero_Message));
                }
                // otherwise write whatever the value is
                return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));

            }

            // if it's a valid reference, make sure it exists on the device
            if (indirect.ParameterItem == null)
            {
                // A reference that resolves to no parameter item on the device is rejected, and
                // its slot and parameter number are put in the message.
                return new ValidateResponse<DpiParameterData>(value, new Result("trying to point to a parameter that doesn't exist.", 
                    ScaledValue.InvalidValueHeader(),
                    string.Format(CultureInfo.CurrentCulture, Resources.InvalidParRef_Message, indirect.Slot, indirect.Parameter)));
            }

            // A reference to an existing item is passed on to WriteValueLine like any other value.
            return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));
        }

        #endregion

        #region Scaling

        /// <summary>
        /// A type mismatch throws instead of returning a Result as validation does. Conversion uses
        /// fixed factors 1,1,1,0,0, not the parameter's own scale settings.
        /// </summary>
        public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType)
        {
            if (internalData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            DpiParameterData retVal;
            retVal = internalData.Value.ScaleValue(1, 1, 1, 0, 0);
            return GetFullScaledData(retVal, valType, internalData.UtcTimeStamp);
        }

        public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData)
        {
            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            DpiParameterData internalValue;
            // The unscale step uses the same fixed factors as ConvertInternalToScaled, so the two
            // conversions stay symmetric.
            Result retVal = scaledData.Value.TryUnscaleValue(1, 1, 1, 0, 0, out internalValue);

            if (!retVal.IsSuccess())
            {
                // On failure the out value is null and the unscale Result is returned unchanged.
                internalData = null;
                return retVal;
            }
            internalData = GetFullInternalData(internalValue, valType, scaledData.UtcTimeStamp);
            return retVal;
        }

        public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime)
        {
            // valType is ignored. Text and data come from DpiIndirect's view of the raw value, and
            // ChangeTime replaces its timestamp with utcTime.
            var dpi = new DpiIndirect(Manager.Node, scaledValue.GetUIntToWrite(), false, GetTextForZero());
            return dpi.ScaledValue.ChangeTime(utcTime);
        }

        #endregion

        #region Ref

        /// <summary>
        /// Collects every parameter this reference may point to. Port 0 always contributes its Real
        /// module, and other ports contribute only a non-null Virtual module. For example, ports 0,
        /// 1 (with virtual) and 2 (without) yield port 0's real and port 1's virtual module. Both
        /// the Parameters and the Diagnostics of each module are scanned.
        /// </summary>
        public ICollection<DpiIndirect> GetAllAvailableReferences()
        {
            ICollection<DpiIndirect> retVal = new List<DpiIndirect>();
            var nodesToParse = new List<IDpiModule>();

            foreach (var port in Manager.Node.Ports.Values)
            {
                if (port.Number == 0) // add Real always
                {
                    nodesToParse.Add(port.Real);
                }
                else if (port.Virtual != null) // virtual only if it has one
                {
                    nodesToParse.Add(port.Virtual);
                }
            }

            // The writable restriction comes from this parameter's own extended descriptor and is
            // read once for all modules.
            var writableOnly = ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.WritableReferencedParam);
            foreach (var node in nodesToParse)
            {
                IDpiBasicParametersClass parameters = node.Parameters;
                retVal.AddRange(GetParameters(parameters, writableOnly));

                // get diagnostics...
                parameters = node.Diagnostics;
                retVal.AddRange(GetParameters(parameters, writableOnly));
            }

            return retVal;
        }

        /// <summary>
        /// Filters one parameter collection by this parameter's flags. Guard rejects a null
        /// collection. If this parameter has DatalinkIn or DatalinkOut, candidates need one of
        /// those flags. If it has DatalinkIn, candidates flagged NotDatalinkIn are also dropped.
        /// For example, with only DatalinkOut set here, a candidate with DatalinkIn and
        /// NotDatalinkIn is still kept.
        /// </summary>
        private ICollection<DpiIndirect> GetParameters(IDpiBasicParametersClass parameters, bool writableOnly)
        {
            Guard.ArgumentNotNull(parameters, "parameters");

            ICollection<DpiIndirect> retVal = new List<DpiIndirect>();

            var datalinkInOnly = ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DatalinkIn);
            var datalinkAny = datalinkInOnly
                              || ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DatalinkOut);

            foreach (var par in parameters.Items.Values)
            {
                var dpiPar = par;
                // ignore params that are neither Datalink In nor Out if datalinkAny
                if (datalinkAny
                    && !(dpiPar.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DatalinkIn)
                         || dpiPar.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DatalinkOut)))
                {
                    continue;
                }
                // ignore parameters flagged NotDatalinkIn if datalinkInOnly
                if (datalinkInOnly && dpiPar.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.NotDatalinkIn))
                    continue;

                // Without the writable restriction every candidate that passed the datalink
                // filters is added; with it, only those whose descriptor has Writable.
                if (writableOnly)
                {
                    if (dpiPar.Descriptor.HasFlag(DpiParameterDescriptor.Writable))
                        retVal.Add(new DpiIndirect(dpiPar));
                }
                else
                {
                    retVal.Add(new DpiIndirect(dpiPar));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the internal value of a DpiIndirect built from the item, the same wrapper used
        /// for entries in the reference list.
        /// </summary>
        public Datum<DpiParameterData> GetInternalValue(IDpiBasicParameterItem referencedItem)
        {
            var ind = new DpiIndirect(referencedItem);
            return ind.InternalValue;
        }

        /// <summary>
        /// Returns the scaled value of a DpiIndirect built from the item, the same wrapper used for
        /// entries in the reference list.
        /// </summary>
        public Datum<DpiParameterData> GetScaledValue(IDpiBasicParameterItem referencedItem)
        {
            var ind = new DpiIndirect(referencedItem);
            return ind.ScaledValue;
        }

        #endregion

        /// <summary>
        /// Null until SetLanguageData runs, and empty for non-reference language data;
        /// GetTextForZero treats both cases alike.
        /// </summary>
        public string ZeroText { get; private set; }

        /// <summary>
        /// Prefers the language-specific zero text. If none is set, the manager's DisabledText is
        /// used, so every DpiIndirect built here gets some disabled label.
        /// </summary>
        public string GetTextForZero()
        {
            if (!string.IsNullOrEmpty(ZeroText))
                return ZeroText;

            return Manager.DisabledText;
        }

        /// <summary>
        /// Reference parameters of this type are never digital indirects.
        /// </summary>
        public bool IsDigitalIndirect
        {
           [DebuggerStepThrough]
            get { return false; }
        }
    }
}
