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
    }
}
