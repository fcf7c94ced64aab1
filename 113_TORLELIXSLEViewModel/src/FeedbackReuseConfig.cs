/*
 * Three-input feedback record: Param4, Param3 and Param2 hold the inputs, and Param0/Param1 form a
 * 16-bit mask of assigned SOF instances, where bit n stands for instance n. ConvertParams takes a
 * record of either feedback type and turns a standard record's single instance into a mask. The
 * Add, Remove and Contain methods then read and write single bits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class FeedbackReuseConfig : FeedbackConfigBase
    {
        public FeedbackReuseConfig()
        {
            this.Params.Type = (byte)ConstDefines.FeedbackReuseTypeId;
        }

        public override int MaxInputCount => 3;

        public override void ConvertParams(SMFParams param)
        {
            if (param.Type == (Byte)ConstDefines.NotUsedTypeId)
            {
                return;
            }

            Params.Param4 = param.Param4;
            Params.Param3 = param.Param3;
            Params.Param2 = param.Param2;

            if (param.Type == (Byte)ConstDefines.FeedbackReuseTypeId)
            {
                Params.Param1 = param.Param1;
                Params.Param0 = param.Param0;
            }
            else if (param.Type == (Byte)ConstDefines.FeedbackTypeId)
            {
                // 255 in a standard record means no SOF instance and maps to an empty mask.
                if (param.Param0 != 255)
                {
                    FWMatrixHelper.ConvertStandardFeedbackParamsToReuseFeedbackParams(param.Param0, out Byte param0, out Byte param1);
                    Params.Param1 = param1;
                    Params.Param0 = param0;
                }
                else
                {
                    Params.Param1 = (byte)0;
                    Params.Param0 = (byte)0;
                }
            }
            else
            {
                // Any type other than not-used, reuse or standard is rejected.
                throw new GsrException(this.GetType().Name, "The parameter type is invalid.");
            }
        }

        public override void AddSofConfig(Byte sofInstance)
        {
            SetSofInstanceValue(sofInstance, true);
        }

        public override void RemoveSofConfig(Byte sofInstance)
        {
            SetSofInstanceValue(sofInstance, false);
        }

        public override bool ContainSofConfig(Byte sofInstance)
        {
            // BitArray puts Param0 bits 0-7 at indexes 0-7 and Param1 bits at 8-15, so instance 9
            // reads bit 1 of Param1; an instance above 15 makes Get throw
            // ArgumentOutOfRangeException.
            var dirAarray = new BitArray(new [] { Params.Param0, Params.Param1 });
            return dirAarray.Get(sofInstance);
        }

        private void SetSofInstanceValue(Byte instance, bool value)
        {
            // Round-trips the mask through a BitArray and back into the two bytes; setting
            // instance 3 when Param0 is 0x01 gives 0x09.
            Byte[] byteArray = { Params.Param0, Params.Param1 };
            var bitArray = new BitArray(byteArray);
            bitArray.Set(instance, value);

            bitArray.CopyTo(byteArray, 0);
            Params.Param0 = byteArray[0];
            Params.Param1 = byteArray[1];
        }

        public override SMFParams GetConfigData()
        {
            if (Params.Type == (Byte)ConstDefines.NotUsedTypeId)
            {
                Params.Type = (Byte)ConstDefines.FeedbackReuseTypeId;
            }
            return Params;
        }

        public override List<Byte?> GetInputsConfigs()
        {
            var dataCollect = new List<Byte?>();
            dataCollect.Add(Params.Param4);

            // Param4 is always listed; Param3 and Param2 count as inputs only when non-zero, so a
            // zero leaves no gap in the list.
            if (Params.Param3 > 0)
            {
                dataCollect.Add(Params.Param3);
            }

            if (Params.Param2 > 0)
            {
                dataCollect.Add(Params.Param2);
            }

            return dataCollect;
        }

        public override bool IsAssignToMultiSofs
        {
            get
            {
                var count = 0;
                var dirAarray = new BitArray(new[] { Params.Param0, Params.Param1 });
                for (int i = 0; i < dirAarray.Count; i++)
                {
                    if (dirAarray.Get(i))
                    {
                        count += 1;
                    }
                }
                // True only when two or more of the 16 bits are set, for example Param0 = 0x05
                // (instances 0 and 2).
                if (count > 1)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
