/*
 * Validates a muting override instance with fixed counts instead of a function block definition.
 * It uses one or two inputs depending on the override type, one output, and the muting override
 * caption as the block name. Its row index is two below its instance ID, which puts its errors on
 * the row of the mute instance two slots earlier.
 */
using System;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;


namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Mute override instance validator.
    /// </summary>
    public class MuteOverrideInstanceValidator : SMFInstanceValidator
    {
        private static readonly int OneChannelOverrideInputCount = 1;
        private static readonly int TwoChannelOverrideInputCount = 2;
        private static readonly int OverrideOutputCount = 1;

        protected override int GetInputCount(byte type, byte instanceID)
        {
            if (type == (int)SMFTypes.MuteOverrideOneChannel)
            {
                return OneChannelOverrideInputCount;
            }
            if (type == (int)SMFTypes.MuteOverrideTwoChannel)
            {
                return TwoChannelOverrideInputCount;
            }
            // Any type other than the one-channel and two-channel overrides throws.
            throw new ArgumentOutOfRangeException("type", type, "No such muting override function exist.");
        }

        protected override int GetOutputCount(byte type, byte instanceID)
        {
            return OverrideOutputCount;
        }

        protected override string GetFunctionBlockName(byte type, byte instanceID)
        {
            return SafetyLogicEditorViewRes.MutingOverrideCaption;
        }

        protected override int GetRowIndex(int fwInstanceID)
        {
            return fwInstanceID - 2;
        }
    }
}
