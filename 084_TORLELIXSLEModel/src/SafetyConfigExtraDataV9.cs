using System;
using System.Collections.Generic;

using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.Model
{
    /// <summary>
    /// This class contains the safety extra information: data need be saved in target file, which not be used at TA
    /// </summary>
    public class SafetyConfigExtraDataV9 : SafetyConfigExtraData
    {
        public SafetyConfigExtraDataV9(int smfTargetsCount, int llaTargetsCount, int llbTargetCount, int sofTargetCount)
            : base(smfTargetsCount, llaTargetsCount, llbTargetCount, sofTargetCount)
        {

        }

        /// <summary>
        /// Reads one lane's connection block: a count byte, then per block instance, unique ID and
        /// input count, each followed by its pin records.
        /// </summary>
        protected override void SetLogicFunctionConnectionData(byte[] buffer, ref int offset, SafetyFunctionLane dataTypeLogicFunction)
        {
            //extra data: to keep backward compatibility with earlier configuration bin file and SMIC SD. 
            //In earlier configuration data, the factory parameter block will not exist and can return directly, no exception will be thrown.
            if (CheckIfBufferIsEnd(offset))
            {
                // An older file may end before this block, so this returns with nothing read and
                // the lane's connection data is left as it was.
                return;
            }

            // Runs before the count byte is read, so the offset may move here.
            CheckDataBlockBoundry(buffer, ref offset);

            //Gets the total count of connection information
            var fbConnectionDataCount = buffer[offset++];

            //Fill in the information for each functionblock
            for (byte i = 0; i < fbConnectionDataCount; i++)
            {
                //Read the function block information ： instance number,unique number ,input pin number
                byte instanceNumber = buffer[offset++];
                byte uniqueNumber = buffer[offset++];
                byte inputPinCount = buffer[offset++];
                var fbConnectionData = new LogicFunctionConnectionData(instanceNumber, uniqueNumber, inputPinCount);

                //Read input pin connection information of functionblock
                SetPinConnectionInformation(fbConnectionData, buffer, ref offset);


                //After all pin connection information of the functionblock has been filled in, add it to the fbConnectionDatas array
                int tempID = instanceNumber;
                // Instance numbers outside the lane's target count are still read, so the offset
                // stays aligned, but the block is discarded.
                if ((dataTypeLogicFunction == SafetyFunctionLane.LLA) && PreCheckIndexRange(tempID, LLATargetsCount))
                {
                    this.llaConnectionDatas_[tempID] = fbConnectionData;
                }

                // The lane argument picks the array; any lane other than A or B reads the blocks
                // and stores none of them.
                if ((dataTypeLogicFunction == SafetyFunctionLane.LLB) && PreCheckIndexRange(tempID, LLBTargetsCount))
                {
                    this.llbConnectionDatas_[tempID] = fbConnectionData;
                }
            }
        }


        /// <summary>
        /// Writes the layout that SetLogicFunctionConnectionData reads, skipping null slots, so the
        /// count byte must match the non-null entries actually written.
        /// </summary>
        protected override List<byte> GetLogicFunctionConnectionData(LogicFunctionConnectionData[] logicFunctionConnectionDatas, int functionTargetCount)
        {
            List<byte> byteArray = new List<byte>();

            //Obtains the configuring count of logicFunctionConnectionDatas
            byte fbConnectionDataCount = GetConfiguredElementsCount(logicFunctionConnectionDatas, functionTargetCount);
            byteArray.Add(fbConnectionDataCount);

            // Entries go out in slot order, and each instance number becomes a slot index again
            // when read back.
            for (int i = 0; i < functionTargetCount; i++)
            {
                //The outer layer of the order: Add all LLB connection information
                LogicFunctionConnectionData logicFunctionConnectionData = logicFunctionConnectionDatas[i];

                if (logicFunctionConnectionData != null)
                {
                    //Adds the basic information for the functionblock : instance number,unique number and input pin number
                    byteArray.Add(logicFunctionConnectionData.InstanceID);
                    byteArray.Add(logicFunctionConnectionData.UniqueID);
                    byteArray.Add(logicFunctionConnectionData.InputCount);

                    //Nested layer 1 of the order: Add the basic pin information of a LLB functionblock
                    for (int j = 0; j < logicFunctionConnectionData.InputCount; j++)
                    {
                        //Get the input pin information
                        PinConnectionInformation pinConnectionInformation = logicFunctionConnectionData.GetPinConnectInformation(j);

                        //If function index exist,output index
                        if (pinConnectionInformation.PinDataType == ConnectedFunctionType.LLAPassThrough)
                        {
                            // A pass-through pin takes four bytes (type, instance, output index,
                            // inverted); every other pin type takes three.
                            byteArray.Add((byte)pinConnectionInformation.PinDataType);
                            byteArray.Add(pinConnectionInformation.InstanceID);
                            byteArray.Add(pinConnectionInformation.Index);

                            //Whether pin inverted
                            byteArray.Add(pinConnectionInformation.IsInverted ? (byte)1 : (byte)0);
                        }
                        else
                        { 
                            // No index byte here; the reader's switch must treat this type as a
                            // three-byte record or later pins will be misread.
                            byteArray.Add((byte)pinConnectionInformation.PinDataType);
                            byteArray.Add(pinConnectionInformation.InstanceID);
                            //Whether pin inverted
                            byteArray.Add(pinConnectionInformation.IsInverted ? (byte)1 : (byte)0);
                        }

                    }
                }
            }

            return byteArray;
        }


        /// <summary>
        /// Each record's length depends on its type byte, so an unknown type cannot be skipped and
        /// reading stops with an exception.
        /// </summary>
        protected override void SetPinConnectionInformation(LogicFunctionConnectionData fbConnectionData, byte[] buffer, ref int offset)
        {

            //Input pin information of LLB functionblock
            for (int i1 = 0; i1 < fbConnectionData.InputCount; i1++)
            {
                byte dataType = buffer[offset++];//Data type of the pin
                byte instanceNumber = buffer[offset++];//Instance number of the corresponding output pin
                bool valueNegation;
                
				byte indexNumber;

                //Set synchronization pin information according to data type
                ConnectedFunctionType pinDataType = (ConnectedFunctionType)dataType;
                switch (pinDataType)
                {
                    case ConnectedFunctionType.LLAPassThrough:
                        indexNumber = buffer[offset++];
                        // Only a value of exactly 1 means inverted; any other byte reads as not
                        // inverted.
                        valueNegation = (buffer[offset++] == 1);
                        fbConnectionData.SetPinConnectInformation(new PinConnectionInformation((ConnectedFunctionType)dataType, instanceNumber, indexNumber, valueNegation), i1);
                        break;
                    case ConnectedFunctionType.SMF:
                    case ConnectedFunctionType.LLA:
                    // Pins of these types have no output index; the three-byte form is used.
                    case ConnectedFunctionType.LLB:
                        valueNegation = (buffer[offset++] == 1);
                        fbConnectionData.SetPinConnectInformation(new PinConnectionInformation((ConnectedFunctionType)dataType,instanceNumber, valueNegation), i1);
                        break;
                    default:
                        string message = string.Format("The data type of pin doesn't exist.");
                        // Reached for any type byte the writer never produces, such as one from a
                        // damaged or newer file.
                        throw new GsrException(GetType().Name, message);
                }
               
            }
        }
    }
}
