/*
 * Decides whether a variable may be wired onto a channel. Four checks run in a fixed order, and
 * each one adds a result to a shared list when it fails. An empty sequence means no check failed.
 * Each result carries a reason code and usually a localized message. The already-wired check is
 * the one check that sets no message.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    /// <summary>
    /// One failed check. Message stays null when only a reason is supplied.
    /// </summary>
    public class WireVariableValidationResult
    {
        public string Message { get; private set; }
        public WireVariableValidationResultReason Reason { get; private set; }

        public WireVariableValidationResult(WireVariableValidationResultReason reason)
        {
            Reason = reason;
        }

        public WireVariableValidationResult(string message, WireVariableValidationResultReason reason) :
            this(reason)
        {
            Message = message;
        }
    }

    public static class WireVariableValidator
    {
        public static IEnumerable<WireVariableValidationResult> Validate(IAcfVariable variableToWire,
                                                                         IChannelViewModel channelToWireOn)
        {
            var validationResults = new List<WireVariableValidationResult>();

            // Every check runs even after an earlier one fails, so a caller can get several
            // results for one request.
            ValidateVariableNotAlreadyWired(variableToWire, validationResults);
            ValidateVariableKind(variableToWire, validationResults);
            ValidateArrayVariableWillFit(variableToWire, channelToWireOn, validationResults);
            ValidateDataTypeCompatibility(variableToWire, channelToWireOn, validationResults);

            return validationResults;
        }

        private static void ValidateVariableNotAlreadyWired(IAcfVariable variableToWire,
                                                            ICollection<WireVariableValidationResult> validationResults)
        {
            // A variable already bound to any channel counts as wired.
            if (variableToWire.Channel != null)
            {
                validationResults.Add(new WireVariableValidationResult(WireVariableValidationResultReason.VariableAlreadyWired));
            }
        }

        private static void ValidateVariableKind(IAcfVariable variableToWire,
                                                 ICollection<WireVariableValidationResult> validationResults)
        {
            // Only variables of the GLOBAL kind can be wired.
            if (variableToWire.Kind != AcfVariableKind.GLOBAL)
            {
                validationResults.Add(new WireVariableValidationResult(
                    IoWiring.IncompatibleVariableType,
                    WireVariableValidationResultReason.InvalidVariableKind));
            }
        }

        private static void ValidateArrayVariableWillFit(IAcfVariable variableToWire, IChannelViewModel channelToWireOn,
                                                         ICollection<WireVariableValidationResult> validationResults)
        {
            // Scalar variables take a single channel, so this check does not apply to them.
            if (!variableToWire.IsAnArray())
            {
                return;
            }

            // An array takes one channel per element, starting at the target channel. For example,
            // order 2 with 4 elements needs orders 2 to 5. If the device's channels only reach
            // order 4, just 3 are found and the NotEnoughChannels result is added.
            int firstChannelUsedByArray = channelToWireOn.Order;
            int lastChannelUsedByArray = firstChannelUsedByArray + ((IAcfArrayType)variableToWire.DataType).GetNumberOfArrayElements() - 1;
            var channelsUsedByArray = channelToWireOn.ParentDevice.ChannelsView.OfType<IChannelViewModel>()
                .Where(c => (c.Order >= firstChannelUsedByArray) && (c.Order <= lastChannelUsedByArray))
                .ToList();

            if (channelsUsedByArray.Count() < ((IAcfArrayType)variableToWire.DataType).GetNumberOfArrayElements())
            {
                validationResults.Add(new WireVariableValidationResult(
                    IoWiring.NotEnoughChannelsToWireAllArrayElements,
                    WireVariableValidationResultReason.NotEnoughChannels));
                return;
            }

            // The first channel in the range that already holds a variable adds one
            // NotEnoughFreeChannels result and ends the check.
            foreach (var channelUsedByArray in channelsUsedByArray)
            {
                if (channelUsedByArray.WiredVariable == null)
                {
                    continue;
                }
                validationResults.Add(new WireVariableValidationResult(
                    IoWiring.NotEnoughFreeChannelsToWireAllArrayElements,
                    WireVariableValidationResultReason.NotEnoughFreeChannels));
                return;
            }
        }

        private static void ValidateDataTypeCompatibility(IAcfVariable variableToWire, IChannelViewModel channelToWireOn,
                                                          ICollection<WireVariableValidationResult> validationResults)
        {
            // Compares against the data type of the device that owns the target channel, whose
            // Info is cast to IAcfIoDeviceInfo.
            var deviceDataType = ((IAcfIoDeviceInfo)channelToWireOn.ParentDevice.Info).DataType;

            if (!deviceDataType.IsStandardDataTypeEqual(variableToWire))
            {
                //Special case: ToB's on OAI devices
                if ((deviceDataType.StandardDataType == AcfStandardDataType.Boolean) &&
                    (variableToWire.GetStandardDataType() == AcfStandardDataType.Byte))
                {
                    return;
                }

                // Any other mismatch of standard data types gives an IncompatibleDataType result.
                validationResults.Add(new WireVariableValidationResult("The variable data type is not compatible with this I/O device.",
                                                                       WireVariableValidationResultReason.IncompatibleDataType));
            }
        }
    }
}
