/*
 * Checks every LLA pass-through row of the extra data. Each pass-through must have a source SMF
 * assigned and must feed at least one LLB input. The validator first scans all LLB rows to build a
 * map from each LLA instance to the pass-through indexes that LLB inputs use, then checks each
 * pass-through row against that map. Errors go into a list owned by this object, which is cleared
 * at the start of each Validate and returned as the same object.
 */
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// LLA pass through validator.
    /// </summary>
    public class LLAPassThroughValidator
    {
        /// <summary>
        /// Reused across calls, so the returned list is cleared by the next Validate.
        /// </summary>
        private List<ValidationError> errorsList_ = new List<ValidationError>();

        /// <summary>
        /// Validates a LLA pass throuh input.
        /// </summary>
        /// <param name="extradata">Extra data file.</param>
        /// <returns>A <see cref="List{T}"/> containing validation errors</returns>
        public List<ValidationError> Validate(ISafetyConfigExtraData extradata)
        {
            errorsList_.Clear();

            int passThroughCount = extradata.LLAPassThroughRowCount;

            // The key is the LLA instance ID and the value is the pass-through indexes on it that
            // some LLB input uses. An index can appear more than once when several LLB inputs use
            // it.
            Dictionary<int,List<int>> llaPassThroughConnectedwithLLB = new Dictionary<int, List<int>>();  //dic contains LLA number and their passthrough which are connected with LLB
            GetPassThroughConnectWithLLB(llaPassThroughConnectedwithLLB, extradata);

            // Null rows are skipped. The row index serves both as the LLA instance ID for the map
            // lookup and as the error row.
            for (byte i = 0; i < passThroughCount; ++i)
            {
                PassThroughConnectionData passThrough = extradata.GetLLAPassThroughConnectionData(i);

                if (passThrough != null)
                {
                    int index = i;
                    ValidateLLAPassThroughInRow(index, passThrough, llaPassThroughConnectedwithLLB);
                }
            }

            return errorsList_;
        }

        private void ValidateLLAPassThroughInRow(int instanceID, PassThroughConnectionData passThrough, Dictionary<int, List<int>> llaPassThroughConnectedwithLLB)
        {
            // Each pass-through is checked for both conditions separately, so one pass-through can
            // add two errors to the same row.
            for (byte j = 0; j < passThrough.PassThroughCount; ++j)
            {
                byte smfInstanceId = passThrough.SMFIDList[j];
                // An SMF ID of 254 is reported with the not-defined message, formatted with the
                // zero-based pass-through index j.
                if (smfInstanceId == 254)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.LLAPassThroughInputsNotDefinedCaption, j);
                    AddError(instanceID, LLAColumn, errorMsg);
                }

                // For example, if LLB inputs use pass-throughs 0 and 2 of LLA 1, row 1 reports
                // pass-through 1 as unconnected.
                var isPassThroughFBConnected = llaPassThroughConnectedwithLLB.ContainsKey(instanceID)
                    ? llaPassThroughConnectedwithLLB[instanceID].Contains(j)
                    : false;
                if (!isPassThroughFBConnected)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.LLAPassThroughUnconnectedOutputCaption, j);
                    AddError(instanceID, LLAColumn, errorMsg);
                }
            }
        }

        private void GetPassThroughConnectWithLLB(Dictionary<int, List<int>> llaPassThroughConnectedwithLLB, ISafetyConfigExtraData extradata)
        {
            // Every LLB target row, with all of its input pins, is scanned before any pass-through
            // row is checked.
            for (int i = 0; i < extradata.LLBTargetsCount; i++)
            {
                LogicFunctionConnectionData llbRowdata = extradata.GetLLBConnectionData(i);
                if (llbRowdata == null)
                {
                    continue;
                }

                for (int j = 0; j < llbRowdata.InputCount; j++)
                {
                    PinConnectionInformation pinInfo = llbRowdata.GetPinConnectInformation(j);
                    // Only pins fed from an LLA pass-through are counted; pins from other function
                    // types are ignored.
                    if (pinInfo.PinDataType != ConnectedFunctionType.LLAPassThrough)
                    {
                        continue;
                    }

                    if (llaPassThroughConnectedwithLLB.ContainsKey((int)pinInfo.InstanceID))
                    {
                        llaPassThroughConnectedwithLLB[(int)pinInfo.InstanceID].Add((int)pinInfo.Index);
                    }
                    else
                    {
                        List<int> passthrughnumLst = new List<int>();
                        passthrughnumLst.Add((int)pinInfo.Index);
                        llaPassThroughConnectedwithLLB.Add((int)pinInfo.InstanceID, passthrughnumLst);
                    }
                }
            }
        }

        private void AddError(int row, int column, string errorMsg)
        {
            errorsList_.Add(new ValidationError { Row = row, Column = column, Message = errorMsg });
        }

        /// <summary>
        /// All pass-through errors are placed in column 1 of their row.
        /// </summary>
        private static readonly int LLAColumn = 1;
    }
}
