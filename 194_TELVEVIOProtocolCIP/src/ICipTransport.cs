using System;
using LORLEVEX.Utilities;

namespace TELVEVIO.Protocol.CIP
{
    public interface ICipTransport
    {
        /// <summary>
        /// Transport CIP message using underlying transport
        /// </summary>
        /// <param name="service">Service code to transport</param>
        /// <param name="classCode">Class code to transport</param>
        /// <param name="instance">Instance to transport</param>
        /// <param name="attribute">Attribute to transport</param>
        /// <param name="data">Data is any</param>
        /// <returns>CIP Response structure</returns>
        CipResponse SendMessage(uint service, uint classCode, uint instance, uint attribute, byte[] data);
    }
}
