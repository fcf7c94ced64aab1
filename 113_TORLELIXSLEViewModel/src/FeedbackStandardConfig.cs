/*
 * Four-input feedback record: Param4 to Param1 hold the inputs, and Param0 holds the single
 * assigned SOF instance, with 255 meaning none. ConvertParams accepts either feedback type and
 * folds a reuse bit mask into one instance.
 */
using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class FeedbackStandardConfig : FeedbackConfigBase
    {
        public FeedbackStandardConfig()
        {
            this.Params.Type = (byte)ConstDefines.FeedbackTypeId;
        }

        public override int MaxInputCount => 4;

        public override void ConvertParams(SMFParams param)
        {
            if (param.Type == (Byte)ConstDefines.NotUsedTypeId)
            {
                return;
            }
            Params.Param4 = param.Param4;
            Params.Param3 = param.Param3;
            Params.Param2 = param.Param2;

            if (param.Type == (Byte)ConstDefines.FeedbackTypeId)
            {
                Params.Param1 = param.Param1;
                Params.Param0 = param.Param0;
            }
            else if (param.Type == (Byte)ConstDefines.FeedbackReuseTypeId)
            {
                // The reuse form has no fourth input: its Param1 is the high byte of the SOF mask.
                Params.Param1 = 0;
                // An empty reuse mask has no instance to carry over, so it becomes 255.
                if (param.Param0 == 0 && param.Param1 == 0)
                {
                    Params.Param0 = 255;
                }
                else
                {
                    Params.Param0 = FWMatrixHelper.ConvertReuseFeedbackParamsToStandardFeedbackParams(param.Param0, param.Param1);
                }
            }
            else
            {
                // Rejects any type other than not-used, standard or reuse.
                throw new GsrException(this.GetType().Name, "The parameter type is invalid.");
            }
        }

        public override void AddSofConfig(Byte sofInstance)
        {
            // Replaces any earlier instance, because this form holds only one.
            Params.Param0 = sofInstance;
        }

        public override void RemoveSofConfig(Byte sofInstance)
        {
            // Clears the assignment no matter which instance is passed.
            Params.Param0 = 255;
        }

        public override bool ContainSofConfig(Byte sofInstance)
        {
            return Params.Param0 == sofInstance;
        }

        public override SMFParams GetConfigData()
        {
            if (Params.Type == (Byte)ConstDefines.NotUsedTypeId)
            {
                Params.Type = (Byte)ConstDefines.FeedbackTypeId;
            }
            return Params;
        }

        public override List<Byte?> GetInputsConfigs()
        {
            var dataCollect = new List<Byte?>();
            // Zero-valued inputs are skipped rather than kept as gaps: Param3 = 0 and Param2 = 7
            // give [Param4, 7].
            dataCollect.Add(Params.Param4);

            if (Params.Param3 > 0)
            {
                dataCollect.Add(Params.Param3);
            }

            if (Params.Param2 > 0)
            {
                dataCollect.Add(Params.Param2);
            }

            if (Params.Param1 > 0)
            {
                dataCollect.Add(Params.Param1);
            }
            return dataCollect;
        }

        /// <summary>
        /// FW已被分配給其他SOF的instance時, 無法再被設定給其他SOF。
        /// </summary>
        public override bool CanBeAssigned => (Params.Param0 == 255);
    }
}
