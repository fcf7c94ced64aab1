using System.Collections.Generic;

using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.Model
{
    /// <summary>
    /// This class contains the safety extra information: data need be saved in target file, which not be used at TA
    /// </summary>
    public class SafetyConfigExtraDataV10 : SafetyConfigExtraDataV9
    {
        /// <summary>
        /// Indexed by function block instance ID, with one slot for each SMF target.
        /// </summary>
        private FunctionBlockTerminalInformation[] statusInExtraParaArray_;


        /// <summary>
        /// Constructor, set the targets need be saved
        /// </summary>
        public SafetyConfigExtraDataV10(int smfTargetsCount, int llaTargetsCount, int llbTargetsCount, int sofTargetsCount)
            : base(smfTargetsCount, llaTargetsCount, llbTargetsCount, sofTargetsCount)
        {

        }


        /// <summary>
        /// Initialize the ExtraDataArrays
        /// </summary>
        protected override void InitializeExtraDataArrays()
        {
            //Some information in the extra data block is never set to GUI,
            //but somewhere may need judge whether information is empty,
            //so it is necessary to initialize the array
            base.InitializeExtraDataArrays();

            //Local data arrays
            statusInExtraParaArray_ = new FunctionBlockTerminalInformation[SMFTargetsCount];
        }

        /// <summary>
        /// Clear the extra config datas, which create by GUI
        /// </summary>
        public override void ClearConfigData()
        {
            // Only the StatusIn slots are emptied; the array keeps its length.
            base.ClearConfigData();

            for (int i = 0; i < this.SMFTargetsCount; i++)
            {
                statusInExtraParaArray_[i] = null;
            }
        }

        /// <summary>
        /// ExtraDataArrays: read from byte array to each data array
        /// </summary>
        /// <param name="sourceBuffer">the data buffer to be read from</param>
        /// <param name="offset">offset</param>
        protected override void ReadExtraDataArraysFromBytes(byte[] sourceBuffer, ref int offset)
        {
            // The base blocks come first, so the StatusIn block is read from wherever they end.
            base.ReadExtraDataArraysFromBytes(sourceBuffer, ref offset);

            //Read ExtraPara block
            SetFunctionBlockTerminalInformation(sourceBuffer, ref offset, statusInExtraParaArray_);
        }

        /// <summary>
        /// ExtraDataArrays: read from each data array to byte array
        /// </summary>
        /// <returns>the byte array content of the extra datas</returns>
        protected override List<byte> ConvertExtraDataArrayToBytes()
        {
            List<byte> byteArray = base.ConvertExtraDataArrayToBytes();
            // This 0xFF sits between the base blocks and the StatusIn block, and the reader
            // expects it there.
            byteArray.Add(0xFF);

            //ExtraPara block
            byteArray.AddRange(GetFunctionBlockTerminalInformation(this.statusInExtraParaArray_, this.SMFTargetsCount));
            return byteArray;
        }

        public override void SetStatusInInputInformation(FunctionBlockTerminalInformation statusInInputInformation)
        {
            // A null argument changes nothing; it does not clear a slot.
            if (statusInInputInformation == null)
            {
                return;
            }

            int id = statusInInputInformation.FunctionBlockInstanceID;
            // An instance ID outside 0..SMFTargetsCount-1 is ignored without error.
            if (PreCheckIndexRange(id, SMFTargetsCount))
            {
                statusInExtraParaArray_[id] = statusInInputInformation;
            }
        }

       
        /// <summary>
        /// Get StatusIn information by target index
        /// </summary>
        public override FunctionBlockTerminalInformation GetStatusInInputInformation(int index)
        {
            if (PreCheckIndexRange(index, SMFTargetsCount))
            {
                return this.statusInExtraParaArray_[index];
            }

            // Null is returned both for an index out of range and for an empty slot.
            return null;
        }
    }
}
