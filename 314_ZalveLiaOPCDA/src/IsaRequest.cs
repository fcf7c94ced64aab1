/*
 * Extends the toolbox DaRequest with a server-specific transaction type, which starts as
 * IsaNoRequest, and exposes the request's element already cast to the server's element class.
 */
using System;

using Softing.OPCToolbox.Server;

namespace ZalveLia.OPC.DA
{
    public class IsaRequest : DaRequest
    {
        public IsaRequest(EnumTransactionType transactionType, IntPtr sessionHandle, DaAddressSpaceElement aDaAddressSpaceElement, int propertyID, IntPtr requestHandle)
            : base(transactionType, sessionHandle, aDaAddressSpaceElement, propertyID, requestHandle)
        {
            IsaTransactionType = EtcpRequestCode.IsaNoRequest;
        }

        virtual internal EtcpRequestCode IsaTransactionType { get; set; }

        /// <summary>
        /// The element of the request as the server creates it (MyCreator makes every element a
        /// ZalveLiaDaAddressSpaceElement), so the server's item fields can be read on it.
        /// </summary>
        public new ZalveLiaDaAddressSpaceElement AddressSpaceElement
        {
            // Throws InvalidCastException if the element is of another type; a null element comes
            // back as null.
            get { return (ZalveLiaDaAddressSpaceElement)base.AddressSpaceElement; }
        }
    }
}
