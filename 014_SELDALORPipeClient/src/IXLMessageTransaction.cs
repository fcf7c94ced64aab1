/*
 * CIPMessageTransaction subclass that takes its command byte from the third payload byte and,
 * after the base execution, checks that the reply echoes that command. Any mismatch is reported as
 * an IXL error object with code 0xffffffff, which IXLClient recognises as a controller that
 * replied.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;
using System.Collections.Generic;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class IXLMessageTransaction : CIPMessageTransaction
    {
        public Byte Command { get; set; }

        public IXLMessageTransaction()
        {
        }

        public IXLMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode)
            : base(classCode, instance, attribute, serviceCode)
        {
            // Always throws after the base constructor runs, so every instance has to be built
            // with a payload.
            throw new NotImplementedException("Please don't use this constructor");
        }

        public IXLMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, byte[] data)
            : base(classCode, instance, attribute, serviceCode, data)
        {
            // The payload needs at least three bytes, otherwise indexing throws before the object
            // exists.
            Command = data[2];
        }

        public IXLMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, List<Byte> data)
            : base(classCode, instance, attribute, serviceCode, data)
        {
            Command = data[2];
        }

        /// <summary>
        /// The reply counts as valid only when GeneralStatus is 0, at least two bytes came back,
        /// and byte 0 equals Command with bit 0x80 set; Command 0x12, for example, expects 0x92.
        /// Otherwise an error object is added that quotes the first reply byte, or 0 if the reply
        /// is empty, along with the general status.
        /// </summary>
        public override void Execute(IPipeServer server)
        {
            Boolean repliedValid = false;

            base.Execute(server);

            /*
             * response[0] is command + 0x80 when general status is OK;
             * else response[0] is general status and response[1] is additional status
             */
            if (GeneralStatus == 0 && Data.Count >= 2)
            {
                repliedValid = Data[0] == (Command | 0x80);
            }

            if (!repliedValid)
            {
                AddErrorObject(new CCWIXLErrorObject(0xffffffff,
                    String.Format(@"IXL Reply Error: 0x{0:x2}, GeneralStatus: 0x{1:x2}", (Data.Count > 0 ? Data[0] : 0), GeneralStatus)));
            }
        }
    }
}
