/*
 * Reads a parameter's full definition from a device and turns it into a DsiOnlineFull. InitRead
 * picks the request message by the device's Unicode setting, and the instance TryParseData passes
 * that same setting to the static parser, so the request and the reply layout agree. The static
 * TryParseData decodes the DPI offline-full record and then calls InterpretDescriptor.
 * InterpretDescriptor maps the DPI descriptor flags and scaling fields onto a
 * DsiParameterDescriptor, or returns a failure for a type it does not support.
 */
namespace LORLEVEX.Model.DSI.Parameters
{
    using System;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Model.DSI.Properties;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;

    public class ParametersOnlineFullDpiAdapter : DpiItemTranslator<DsiOnlineFull>
    {
        public ParametersOnlineFullDpiAdapter(IDsiOnlineReadFull owner, IConnection connection)
            :base(owner, connection)
        {
        }

        /// <summary>
        /// Builds a DsiOnlineFull only when both the DPI decode and the descriptor interpretation
        /// succeed. Otherwise value stays null and the combined result is returned.
        /// </summary>
        public static Result TryParseData(Byte[] data, Boolean isUnicode, ref Int32 startIndex, out DsiOnlineFull value)
        {
            value = null;
            Result result;
            DpiOfflineFull dpiData;
            result = LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.TryGetOfflineFull(data, isUnicode, ref startIndex, out dpiData);

            DsiParameterDescriptor descriptor = null;
            if (result.IsSuccess())
            {   
                Response<DsiParameterDescriptor> response = InterpretDescriptor(dpiData);
                // The descriptor's result is merged into the decode result, so a descriptor
                // failure makes the whole parse fail even though the bytes decoded.
                result |= response.Result;
                descriptor = response.Data;
            }
                
            if(result.IsSuccess())
            {
                // Default, Maximum, Minimum and ParameterValue are cast to Int32 here.
                value = new DsiOnlineFull
                {
                    Default = (Int32)dpiData.Default,
                    Descriptor = descriptor,
                    Maximum = (Int32)dpiData.Maximum,
                    Minimum = (Int32)dpiData.Minimum,
                    Name = dpiData.ParameterName,
                    Units = dpiData.Units,
                    Value = (Int32)dpiData.ParameterValue
                };
            }

            return result;
        }

        /// <summary>
        /// Only the Bool_16 and Byte DPI types are accepted. Every other type, including Invalid
        /// and Int32, returns a failure Response with no descriptor.
        /// </summary>
        public static Response<DsiParameterDescriptor> InterpretDescriptor(DpiOfflineFull dpiFullData)
        {
            DsiParameterDescriptor descriptor = new DsiParameterDescriptor();

            // figure out parameter type
            DpiParameterType paramType = dpiFullData.DpiDescriptor.ParameterType();
            switch (paramType)
            {
                // A 16-bit boolean parameter with the Enum flag becomes a bit enumeration; without
                // that flag it becomes a plain boolean.
                case DpiParameterType.Bool_16:
                    if (dpiFullData.DpiDescriptor.HasFlag(DpiParameterDescriptor.Enum))
                    {
                        descriptor.ParameterType = DsiParameterType.BitEnum;
                    }
                    else
                    {
                        descriptor.ParameterType = DsiParameterType.Boolean;
                    }
                    break;

                // Byte parameters become a value enumeration when flagged Enum. Otherwise the
                // SignType flag chooses between a signed and an unsigned short.
                case DpiParameterType.Byte:
                    if (dpiFullData.DpiDescriptor.HasFlag(DpiParameterDescriptor.Enum))
                    {
                        descriptor.ParameterType = DsiParameterType.ValueEnum;
                    }
                    else
                    {
                        if (dpiFullData.DpiDescriptor.HasFlag(DpiParameterDescriptor.SignType))
                        {
                            descriptor.ParameterType = DsiParameterType.SignedShort;
                        }
                        else
                        {
                            descriptor.ParameterType = DsiParameterType.UnsignedShort;
                        }
                    }
                    break;

                case DpiParameterType.Invalid:
                case DpiParameterType.Int32:
                default:
                    return new Response<DsiParameterDescriptor>(new Result(
                        "DSI doesn't support this descriptor: " + paramType.ToString(),
                        String.Empty,
                        Resources.ParameterInvalid_Header,
                        null,
                        new [] { Resources.ParameterInvalid_Solution1 }));
            }

            // Zero scale factors are logged as warnings and replaced by 1 on dpiFullData before
            // they are copied, so ScaleMultiplier and ScaleBase are never zero.
            if (dpiFullData.Divisor == 0)
            {
                if(Logger.Instance.IsWarnEnabled)
                    Logger.Instance.Warn("Divisor of 0");
                dpiFullData.Divisor = 1;
            }

            if (dpiFullData.Base == 0)
            {
                if(Logger.Instance.IsWarnEnabled)
                    Logger.Instance.Warn("Base of 0");
                dpiFullData.Base = 1;
            }

            if (dpiFullData.Multiplier == 0)
            {
                if(Logger.Instance.IsWarnEnabled)
                    Logger.Instance.Warn("Multiplier of 0");
                dpiFullData.Multiplier = 1;
            }

            // Scaling that points at other parameters is only logged. The referenced parameters
            // are not resolved, and the local values are used as they are.
            if (dpiFullData.BaseParameter != 0
                || dpiFullData.MultiplierParameter != 0
                || dpiFullData.DivisorParameter != 0
                || dpiFullData.OffsetParameter != 0)
            {
                if(Logger.Instance.IsWarnEnabled)
                    Logger.Instance.Warn("Parameter Scaling references other parameters");
            }

            descriptor.ReadOnly = !dpiFullData.DpiDescriptor.HasFlag(DpiParameterDescriptor.Writable)
                                  || paramType == DpiParameterType.Invalid;
            descriptor.ReadOnlyIfRunning = dpiFullData.DpiDescriptor.HasFlag(DpiParameterDescriptor.NotWritableWhenEnabled);
            descriptor.Hidden = dpiFullData.DpiDescriptor.HasFlag(DpiParameterDescriptor.Hidden)
                                || paramType == DpiParameterType.Invalid;
            descriptor.NotDatalinkIn = dpiFullData.DpiExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DatalinkIn)
                                || paramType == DpiParameterType.Invalid;
            descriptor.RamOnly = dpiFullData.DpiDescriptor.HasFlag(DpiParameterDescriptor.NotRecallable);
            
            descriptor.ScaleMultiplier = dpiFullData.Multiplier;
            descriptor.ScaleBase = dpiFullData.Base;
            // The divisor absorbs the decimal places: a divisor of 5 with 2 decimal places gives 5
            // * 10^2 = 500. The product is cast to UInt16, so it must stay within 0 to 65535 to be
            // kept as is.
            descriptor.ScaleDivisor = (UInt16)(dpiFullData.Divisor * Math.Pow(10, dpiFullData.DpiDescriptor.GetDecimalPlaces()));
            descriptor.ScaleOffset = dpiFullData.Offset;

            return new Response<DsiParameterDescriptor>(descriptor, DateTime.UtcNow);
        }

        /// <summary>
        /// The translator token is ignored. The device's Unicode setting decides the record layout,
        /// matching the choice made in InitRead.
        /// </summary>
        protected override Result TryParseData(Byte[] data, Object translatorToken, ref Int32 startIndex, out DsiOnlineFull value)
        {
            // do the parse completely ignoring the token
            IDsiOnlineReadFull inputs = (IDsiOnlineReadFull)this.Owner;
            return TryParseData(data, inputs.Manager.DeviceInfo.IsUnicode,
                ref startIndex, out value);
        }

        /// <summary>
        /// Unicode devices get the internal offline-full read request and other devices get the
        /// standard one. Both requests target the owner's port and the parameter instance.
        /// </summary>
        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;
            IDsiOnlineReadFull readFull = (IDsiOnlineReadFull)base.Owner;
            if (readFull.Manager.DeviceInfo.IsUnicode)
            {
                return LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.MessageReadIntnlOfflineReadFull(readFull.Manager.PortNumber, false, readFull.ParameterItem.Instance);
            }
            else
            {
                return LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.MessageReadOfflineReadFull(readFull.Manager.PortNumber, false, readFull.ParameterItem.Instance);
            }
        }
    }
}
